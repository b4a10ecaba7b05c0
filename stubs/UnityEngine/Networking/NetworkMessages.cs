// Stand-in for the message delivery of Unity's legacy networking (UnityEngine): delivers the network messages
// (OnServerInitialized, OnPlayerConnected, ...) and RPCs to the scripts of this process on the main thread,
// in the next frame, by name through reflection as Unity does (public or private).
using System;
using System.Reflection;

namespace UnityEngine
{
	internal static class NetworkMessages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Sends the message to every script of an active object at the next frame.
		public static void SendToAll(string message, params object[] args)
		{
			Engine.RunOnMainThread(() =>
			{
				foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
				{
					if (mb == null || !mb.gameObject.activeInHierarchy)
						continue;
					MethodInfo m = FindMethod(mb.GetType(), message, args, false);
					if (m != null)
						Call(mb, m, args, null);
				}
			});
		}

		// Calls the [RPC] method on the scripts of the given view, or (for an RPC from another process) of
		// every object carrying a NetworkView, at the next frame.
		public static void SendRpc(NetworkView only, string name, object[] args, NetworkPlayer sender)
		{
			Engine.RunOnMainThread(() =>
			{
				foreach (NetworkView view in Object.FindObjectsOfType<NetworkView>())
				{
					if (view == null || (only != null && view != only))
						continue;
					NetworkMessageInfo info = new NetworkMessageInfo(sender, Network.time, view);
					foreach (MonoBehaviour mb in view.GetComponents<MonoBehaviour>())
					{
						MethodInfo m = FindMethod(mb.GetType(), name, args, true);
						if (m != null)
							Call(mb, m, args, info);
					}
				}
			});
		}

		// The method whose parameters take the arguments (an RPC may add a NetworkMessageInfo); for a
		// message, a method without parameters also does.
		private static MethodInfo FindMethod(Type type, string name, object[] args, bool rpc)
		{
			MethodInfo bare = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || (rpc && !m.IsDefined(typeof(RPC), false)))
						continue;
					ParameterInfo[] ps = m.GetParameters();
					int n = ps.Length;
					if (rpc && n == args.Length + 1 && ps[n - 1].ParameterType == typeof(NetworkMessageInfo))
						n--;
					if (n == args.Length && Fits(ps, args))
						return m;
					if (!rpc && ps.Length == 0 && bare == null)
						bare = m;
				}
			}
			return bare;
		}

		private static bool Fits(ParameterInfo[] ps, object[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				Type p = ps[i].ParameterType;
				if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i]))
					return false;
			}
			return true;
		}

		private static void Call(MonoBehaviour target, MethodInfo m, object[] args, NetworkMessageInfo? info)
		{
			int n = m.GetParameters().Length;
			object[] values = new object[n];
			Array.Copy(args, values, Math.Min(n, args.Length));
			if (info.HasValue && n == args.Length + 1)
				values[n - 1] = info.Value;
			try
			{
				m.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}
