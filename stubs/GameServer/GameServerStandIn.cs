// Stand-in for the game's server, the host that HttpSocketHelper posts to (port 30319); the server
// itself is not rebuilt. It listens on 127.0.0.1 only, logs each request's topic and size, and answers
// by sending the request's content back under the reply header that HttpSocketHelper reads. Set to
// a rank (TournamentEndRank), it answers a tournament submit (topic 1001, REQUEST_TOURNAMENT_SUBMIT)
// that the tournament has ended (REPLY_TOURNAMENT_END) with the player at that rank.
// Request: 16-byte client GUID, int64 checksum, header (topicId int64, eventId int64, commandId int32),
// then the content. Reply: the client GUID (16 bytes, skipped by the client), clientVersion int64,
// topic int64, guid int64 (the GUID's first 8 bytes), length int32, then the content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>One request as the server received it.</summary>
	public class GameServerRequest
	{
		public Guid ClientId;
		public long CheckSum;
		public long Topic;
		public long EventId;
		public int CommandId;
		/// <summary>Size of the whole request in bytes.</summary>
		public int Size;
		/// <summary>The record's content after the header (what the reply sends back).</summary>
		public byte[] Body;
	}

	/// <summary>The running server: Start it on a port, read what it received, Stop it.</summary>
	public class GameServerStandIn : IDisposable
	{
		public const int DefaultPort = 30319;
		public const long ClientVersion = 1L;
		private const int HeaderSize = 16 + 8 + 8 + 8 + 4;

		private readonly HttpListener listener = new HttpListener();
		private readonly List<GameServerRequest> requests = new List<GameServerRequest>();
		private readonly TextWriter log;
		private Task loop;

		public int Port { get; private set; }

		/// <summary>The rank a tournament submit is told it finished at; 0 echoes the submit.</summary>
		public int TournamentEndRank;

		private GameServerStandIn(int port, TextWriter log)
		{
			Port = port;
			this.log = log;
		}

		/// <summary>Listens on http://127.0.0.1:port/; each request is logged as one line to log (stdout if null).</summary>
		public static GameServerStandIn Start(int port, TextWriter log = null)
		{
			GameServerStandIn server = new GameServerStandIn(port, log ?? Console.Out);
			server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.listener.Start();
			server.loop = Task.Run(server.Serve);
			return server;
		}

		/// <summary>The requests received so far, oldest first.</summary>
		public GameServerRequest[] Requests
		{
			get { lock (requests) return requests.ToArray(); }
		}

		public void Stop()
		{
			if (listener.IsListening)
				listener.Close();
			try { loop.Wait(); } catch (AggregateException) { }
		}

		public void Dispose()
		{
			Stop();
		}

		private async Task Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception e)
				{
					// Stop closes the listener, which ends the wait for the next request.
					if (listener.IsListening)
						log.WriteLine("error: " + e.Message);
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					log.WriteLine("error: " + e.Message);
					try { context.Response.Abort(); } catch (Exception) { }
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			MemoryStream received = new MemoryStream();
			context.Request.InputStream.CopyTo(received);
			byte[] data = received.ToArray();
			HttpListenerResponse response = context.Response;
			if (data.Length < HeaderSize)
			{
				log.WriteLine("bad request: " + data.Length + " bytes");
				response.StatusCode = 400;
				response.Close();
				return;
			}

			BinaryReader reader = new BinaryReader(new MemoryStream(data));
			GameServerRequest request = new GameServerRequest();
			byte[] guid = reader.ReadBytes(16);
			request.ClientId = new Guid(guid);
			request.CheckSum = reader.ReadInt64();
			request.Topic = reader.ReadInt64();
			request.EventId = reader.ReadInt64();
			request.CommandId = reader.ReadInt32();
			request.Size = data.Length;
			request.Body = reader.ReadBytes(data.Length - HeaderSize);
			lock (requests)
				requests.Add(request);
			log.WriteLine("topic " + request.Topic + ", " + request.Size + " bytes");

			byte[] body = request.Topic == 1001 && TournamentEndRank > 0 ? EndTournament(request.Body) : request.Body;
			MemoryStream reply = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(reply);
			writer.Write(guid);
			writer.Write(ClientVersion);
			writer.Write(request.Topic);
			writer.Write(BitConverter.ToInt64(guid, 0));
			writer.Write(body.Length);
			writer.Write(body);
			writer.Flush();
			byte[] bytes = reply.ToArray();
			response.ContentType = "application/octet-stream";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		/// <summary>
		/// A TournamentMessage (compressed flag, id, user id, name, country, score, rank, room, room
		/// rank, two times, command) with its rank and command set to the end's, if it is a submit.
		/// </summary>
		private byte[] EndTournament(byte[] body)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(body));
			reader.ReadBytes(1 + 4);
			for (int i = 0; i < 3; i++) reader.ReadBytes(reader.ReadInt32());
			reader.ReadDouble();
			int rankAt = (int)reader.BaseStream.Position;
			reader.ReadBytes(4 + 4);
			reader.ReadBytes(reader.ReadInt32());
			reader.ReadBytes(8 + 8);
			int commandAt = (int)reader.BaseStream.Position;
			if (Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32())) != "REQUEST_TOURNAMENT_SUBMIT")
				return body;
			MemoryStream ended = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(ended);
			writer.Write(body, 0, rankAt);
			writer.Write(TournamentEndRank);
			writer.Write(body, rankAt + 4, commandAt - rankAt - 4);
			byte[] command = Encoding.UTF8.GetBytes("REPLY_TOURNAMENT_END");
			writer.Write(command.Length);
			writer.Write(command);
			writer.Flush();
			return ended.ToArray();
		}
	}
}
