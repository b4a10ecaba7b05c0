// Stand-in for Unity's legacy Network and MasterServer (UnityEngine), between game processes on this
// machine. A server listens on 127.0.0.1 at the port the game asks for, or at the setting NETWORK_PORT
// (so two games can run side by side); a client connects to a listed host over loopback, never to
// another address, and not while its own process is the server. What arrives from the other process
// (a connection, an RPC) is handed to the main thread and delivered in the frame loop, and logged as a
// "Network: ..." line, so that a run shows it. The master server is a folder, the setting
// MASTER_SERVER_FOLDER (else master-server in the temp folder): a registered host is a file there, listed
// while its process runs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	public static class Network
	{
		// Message kinds on the wire: the server's welcome (the client's player number), its refusal
		// (room full) and an RPC.
		const byte Welcome = 0, Full = 1, Rpc = 2;

		// One connection, read by a thread of its own.
		sealed class Peer
		{
			public int index;
			public TcpClient tcp;
			public BinaryWriter writer;
			public bool closed;

			public void Close()
			{
				closed = true;
				tcp.Dispose();
			}
		}

		static TcpListener listener;
		static readonly List<Peer> clients = new List<Peer>();
		static int limit, nextPlayer;
		static Peer server;
		static bool connected;
		static int playerIndex = -1;

		static Network() { Engine.OnReset += Close; }

		internal static int port { get; private set; }

		public static NetworkPeerType peerType
		{
			get { return listener != null ? NetworkPeerType.Server : server == null ? NetworkPeerType.Disconnected : connected ? NetworkPeerType.Client : NetworkPeerType.Connecting; }
		}

		// The server is player 0; a client has the number its server gave it.
		internal static NetworkPlayer player
		{
			get { return new NetworkPlayer(listener != null ? 0 : playerIndex, port); }
		}

		internal static int connectionCount { get { return clients.Count; } }

		public static double time { get { return Time.realtimeSinceStartup; } }

		// No public address: only 127.0.0.1 is reachable.
		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peerType != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			string setting = Environment.GetEnvironmentVariable("NETWORK_PORT");
			port = string.IsNullOrEmpty(setting) ? listenPort : int.Parse(setting);
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			try
			{
				l.Start();
			}
			catch (SocketException e)
			{
				Debug.LogError("Failed to initialize network interface. Is the listen port " + port + " already in use? " + e.Message);
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			listener = l;
			limit = connections;
			nextPlayer = 1;
			new Thread(() => Accept(l)) { IsBackground = true }.Start();
			NetworkMessages.SendToAll("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		static void Accept(TcpListener l)
		{
			try
			{
				while (true)
				{
					TcpClient c = l.AcceptTcpClient();
					Engine.RunOnMainThread(() => Admit(l, c));
				}
			}
			catch (Exception)
			{
				// The server stopped.
			}
		}

		// A client of this server: it gets the next number, or is refused when the room is full.
		static void Admit(TcpListener l, TcpClient c)
		{
			Peer p = Open(c, nextPlayer++);
			if (listener != l || clients.Count >= limit)
			{
				Send(p, w => w.Write(Full));
				p.Close();
				return;
			}
			clients.Add(p);
			Send(p, w => { w.Write(Welcome); w.Write(p.index); });
			Debug.Log("Network: player " + p.index + " connected");
			MasterServer.SetConnectedPlayers(1 + clients.Count);
			NetworkMessages.SendToAll("OnPlayerConnected", new NetworkPlayer(p.index, port));
		}

		// Connects to the host's port on 127.0.0.1; the connect messages follow in the frame loop.
		public static NetworkConnectionError Connect(HostData host)
		{
			if (host == null)
				return NetworkConnectionError.EmptyConnectTarget;
			if (listener != null)
			{
				Debug.LogError("Can't connect while this process is itself the server.");
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			}
			if (server != null)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			TcpClient c = new TcpClient();
			try
			{
				c.Connect(IPAddress.Loopback, host.port);
			}
			catch (SocketException)
			{
				c.Dispose();
				NetworkMessages.SendToAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				return NetworkConnectionError.NoError;
			}
			port = host.port;
			server = Open(c, 0);
			return NetworkConnectionError.NoError;
		}

		// Leaves the server this process joined, and shuts down the server this process runs.
		public static void Disconnect()
		{
			bool was = connected || listener != null;
			Close();
			if (was)
				NetworkMessages.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		// Closes every connection and the server, with no messages.
		static void Close()
		{
			if (server != null)
				server.Close();
			server = null;
			connected = false;
			playerIndex = -1;
			foreach (Peer p in clients)
				p.Close();
			clients.Clear();
			if (listener != null)
			{
				listener.Stop();
				listener = null;
				MasterServer.UnregisterHost();
			}
		}

		// Sends an RPC from this process: a server to its clients, a client to its server (which runs it
		// and, unless it was for the server only, passes it on to its other clients).
		internal static void SendRpc(string name, bool toServerOnly, string[] args)
		{
			Action<BinaryWriter> write = RpcMessage(listener != null ? 0 : playerIndex, !toServerOnly, name, args);
			if (server != null)
				Send(server, write);
			else if (!toServerOnly)
				foreach (Peer p in clients)
					Send(p, write);
		}

		static Action<BinaryWriter> RpcMessage(int sender, bool passOn, string name, string[] args)
		{
			return w =>
			{
				w.Write(Rpc);
				w.Write(sender);
				w.Write(passOn);
				w.Write(name);
				w.Write(args.Length);
				foreach (string a in args)
					w.Write(a);
			};
		}

		static void Received(Peer p, int sender, bool passOn, string name, string[] args)
		{
			if (p.closed)
				return;
			Debug.Log("Network: RPC " + name + "(" + string.Join(", ", args) + ") from player " + sender);
			NetworkMessages.SendRpc(null, name, args, new NetworkPlayer(sender, port));
			if (passOn && p != server)
				foreach (Peer other in clients)
					if (other != p)
						Send(other, RpcMessage(sender, false, name, args));
		}

		// The connection's end: a client's server went away, or a server's client left.
		static void Lost(Peer p)
		{
			if (p.closed)
				return;
			p.Close();
			if (p == server)
			{
				bool was = connected;
				server = null;
				connected = false;
				playerIndex = -1;
				Debug.Log("Network: the connection to the server ended");
				if (was)
					NetworkMessages.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
				else
					NetworkMessages.SendToAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			}
			else if (clients.Remove(p))
			{
				Debug.Log("Network: player " + p.index + " disconnected");
				MasterServer.SetConnectedPlayers(1 + clients.Count);
				NetworkMessages.SendToAll("OnPlayerDisconnected", new NetworkPlayer(p.index, port));
			}
		}

		static Peer Open(TcpClient c, int index)
		{
			Peer p = new Peer { index = index, tcp = c, writer = new BinaryWriter(c.GetStream()) };
			new Thread(() => Read(p)) { IsBackground = true }.Start();
			return p;
		}

		// The connection's reader: each message goes to the main thread.
		static void Read(Peer p)
		{
			try
			{
				BinaryReader r = new BinaryReader(p.tcp.GetStream());
				while (true)
				{
					byte kind = r.ReadByte();
					if (kind == Welcome)
					{
						int index = r.ReadInt32();
						Engine.RunOnMainThread(() => Welcomed(p, index));
					}
					else if (kind == Full)
					{
						Engine.RunOnMainThread(() => Refused(p));
					}
					else
					{
						int sender = r.ReadInt32();
						bool passOn = r.ReadBoolean();
						string name = r.ReadString();
						string[] args = new string[r.ReadInt32()];
						for (int i = 0; i < args.Length; i++)
							args[i] = r.ReadString();
						Engine.RunOnMainThread(() => Received(p, sender, passOn, name, args));
					}
				}
			}
			catch (Exception)
			{
				// The connection ended.
			}
			Engine.RunOnMainThread(() => Lost(p));
		}

		static void Welcomed(Peer p, int index)
		{
			if (p.closed || p != server)
				return;
			connected = true;
			playerIndex = index;
			Debug.Log("Network: connected to 127.0.0.1:" + port + " as player " + index);
			NetworkMessages.SendToAll("OnConnectedToServer");
		}

		static void Refused(Peer p)
		{
			if (p.closed || p != server)
				return;
			p.Close();
			server = null;
			NetworkMessages.SendToAll("OnFailedToConnect", NetworkConnectionError.TooManyConnectedPlayers);
		}

		static void Send(Peer p, Action<BinaryWriter> write)
		{
			try
			{
				write(p.writer);
				p.writer.Flush();
			}
			catch (Exception)
			{
				// The other side is gone: its reader reports the end.
			}
		}
	}

	public static class MasterServer
	{
		private static HostData registered;
		private static string registeredFile;
		private static HostData[] received = new HostData[0];

		static MasterServer() { Engine.OnReset += () => { UnregisterHost(); received = new HostData[0]; }; }

		// The folder of the host list.
		static string Folder()
		{
			string folder = Environment.GetEnvironmentVariable("MASTER_SERVER_FOLDER");
			if (string.IsNullOrEmpty(folder))
				folder = Path.Combine(Path.GetTempPath(), "master-server");
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static void RegisterHost(string gameTypeName, string gameName)
		{
			if (Network.peerType != NetworkPeerType.Server)
			{
				Debug.LogError("It's not possible to register a host until it is running.");
				NetworkMessages.SendToAll("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer);
				return;
			}
			UnregisterHost();
			registered = new HostData { gameType = gameTypeName, gameName = gameName, port = Network.port, connectedPlayers = 1 + Network.connectionCount };
			registeredFile = Path.Combine(Folder(), Network.port + ".host");
			Write();
			NetworkMessages.SendToAll("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded);
		}

		// The host's file: the process id, game type, game name, port and connected players, one a line.
		static void Write()
		{
			string temp = Path.ChangeExtension(registeredFile, "tmp");
			File.WriteAllLines(temp, new[] { Environment.ProcessId.ToString(), registered.gameType, registered.gameName, registered.port.ToString(), registered.connectedPlayers.ToString() });
			File.Move(temp, registeredFile, true);
		}

		public static void UnregisterHost()
		{
			if (registeredFile != null)
				File.Delete(registeredFile);
			registeredFile = null;
			registered = null;
		}

		// The list holds the hosts of the game type whose processes still run; a dead process's file goes.
		public static void RequestHostList(string gameTypeName)
		{
			List<HostData> list = new List<HostData>();
			foreach (string file in Directory.GetFiles(Folder(), "*.host"))
			{
				string[] lines;
				try
				{
					lines = File.ReadAllLines(file);
				}
				catch (IOException)
				{
					continue;
				}
				if (lines.Length < 5)
					continue;
				if (!Running(int.Parse(lines[0])))
					File.Delete(file);
				else if (lines[1] == gameTypeName)
					list.Add(new HostData { gameType = lines[1], gameName = lines[2], port = int.Parse(lines[3]), connectedPlayers = int.Parse(lines[4]) });
			}
			received = list.ToArray();
			NetworkMessages.SendToAll("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}

		static bool Running(int pid)
		{
			try
			{
				using (Process p = Process.GetProcessById(pid))
					return !p.HasExited;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		public static HostData[] PollHostList()
		{
			HostData[] list = new HostData[received.Length];
			for (int i = 0; i < list.Length; i++)
				list[i] = received[i].Copy();
			return list;
		}

		public static void ClearHostList() { received = new HostData[0]; }

		internal static void SetConnectedPlayers(int count)
		{
			if (registered == null)
				return;
			registered.connectedPlayers = count;
			Write();
		}
	}
}
