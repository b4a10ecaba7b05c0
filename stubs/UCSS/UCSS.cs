// Stand-in for the UCSS HTTP client (namespace Ucss): GET and POST over System.Net.Http.HttpClient
// on worker threads, each request a "transaction" with an id; the reply, error or timeout is handed
// to the caller's callback on the main thread (Engine.RunOnMainThread). Only this machine
// (127.0.0.1 / localhost) is reached: any other host is answered with an error, without a request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Ucss
{
	public delegate void HttpStringHandler(string text, string transactionId);
	public delegate void HttpBytesHandler(byte[] bytes, string transactionId);
	public delegate void HttpErrorHandler(string error, string transactionId);
	public delegate void HttpTimeOutHandler(string transactionId);

	public static class UCSS
	{
		public static class HTTP
		{
			private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
			private static readonly Dictionary<string, CancellationTokenSource> transactions = new Dictionary<string, CancellationTokenSource>();

			/// <summary>GETs the url as text. timeOut is in seconds; 0 or less waits as long as it takes.</summary>
			public static string GetString(string url, HttpStringHandler onComplete, HttpErrorHandler onError, HttpTimeOutHandler onTimeOut, int timeOut)
			{
				return Send(url, null, null, timeOut, onError, onTimeOut,
					async (response, id) =>
					{
						string text = await response.Content.ReadAsStringAsync();
						return () => { if (onComplete != null) onComplete(text, id); };
					});
			}

			/// <summary>POSTs the bytes and hands back the reply's bytes. timeOut is in seconds.</summary>
			public static string PostBytes(string url, byte[] data, Dictionary<string, string> headers, HttpBytesHandler onComplete, HttpErrorHandler onError, HttpTimeOutHandler onTimeOut, int timeOut)
			{
				return Send(url, data ?? new byte[0], headers, timeOut, onError, onTimeOut,
					async (response, id) =>
					{
						byte[] bytes = await response.Content.ReadAsByteArrayAsync();
						return () => { if (onComplete != null) onComplete(bytes, id); };
					});
			}

			/// <summary>Forgets a transaction; one still running is cancelled and reports nothing.</summary>
			public static void RemoveTransaction(string transactionId)
			{
				CancellationTokenSource cts = null;
				lock (transactions)
				{
					if (transactionId != null && transactions.TryGetValue(transactionId, out cts))
						transactions.Remove(transactionId);
				}
				if (cts != null)
					cts.Cancel();
			}

			/// <summary>Hands the final callback of a transaction to the main thread, unless it was removed.</summary>
			private static void Deliver(string id, Action callback)
			{
				Engine.RunOnMainThread(() =>
				{
					bool open;
					lock (transactions)
						open = transactions.Remove(id);
					if (open)
						callback();
				});
			}

			private static bool IsLocal(Uri uri)
			{
				string host = uri.Host.Trim('[', ']');
				return host == "127.0.0.1" || host == "::1" || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);
			}

			private static string Send(string url, byte[] body, Dictionary<string, string> headers, int timeOut,
				HttpErrorHandler onError, HttpTimeOutHandler onTimeOut,
				Func<HttpResponseMessage, string, Task<Action>> onSuccess)
			{
				string id = Guid.NewGuid().ToString("N");
				CancellationTokenSource cts = new CancellationTokenSource();
				lock (transactions)
					transactions[id] = cts;

				Uri uri;
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !IsLocal(uri))
				{
					Deliver(id, () => { if (onError != null) onError("Only 127.0.0.1 can be reached: " + url, id); });
					return id;
				}

				CancellationTokenSource timer = timeOut > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeOut)) : new CancellationTokenSource();
				CancellationTokenSource both = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, timer.Token);
				Task.Run(async () =>
				{
					try
					{
						HttpRequestMessage request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, uri);
						if (body != null)
							request.Content = new ByteArrayContent(body);
						if (headers != null)
						{
							foreach (KeyValuePair<string, string> h in headers)
							{
								if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
									request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
						using (HttpResponseMessage response = await client.SendAsync(request, both.Token))
						{
							if (!response.IsSuccessStatusCode)
							{
								string error = (int)response.StatusCode + " " + response.ReasonPhrase;
								Deliver(id, () => { if (onError != null) onError(error, id); });
								return;
							}
							Action done = await onSuccess(response, id);
							Deliver(id, done);
						}
					}
					catch (OperationCanceledException)
					{
						if (timer.IsCancellationRequested && !cts.IsCancellationRequested)
							Deliver(id, () => { if (onTimeOut != null) onTimeOut(id); });
					}
					catch (Exception e)
					{
						string error = e.GetBaseException().Message;
						Deliver(id, () => { if (onError != null) onError(error, id); });
					}
					finally
					{
						both.Dispose();
						timer.Dispose();
					}
				});
				return id;
			}
		}
	}
}
