// Stand-in for Unity's legacy Network and MasterServer (UnityEngine), in process: a server started
// here is registered with a master server that lists it to this same process, and connecting to it
// raises the connect messages of both sides here. Messages arrive on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Network
	{
		private static bool serverRunning;
		private static int serverPort;
		private static bool clientConnected;
		private static NetworkPlayer clientPlayer;
		private static int nextPlayer = 1;
		private static readonly List<NetworkPlayer> clients = new List<NetworkPlayer>();

		static Network() { Engine.OnReset += Reset; }

		public static int maxConnections { get; set; }
		public static bool isServer { get { return serverRunning; } }
		public static bool isClient { get { return clientConnected; } }

		public static NetworkPeerType peerType
		{
			get { return serverRunning ? NetworkPeerType.Server : clientConnected ? NetworkPeerType.Client : NetworkPeerType.Disconnected; }
		}

		// The server is player 0; a client gets the next number.
		public static NetworkPlayer player
		{
			get { return serverRunning ? new NetworkPlayer(0, serverPort) : clientConnected ? clientPlayer : new NetworkPlayer(-1, 0); }
		}

		// A server's clients; a client's server.
		public static NetworkPlayer[] connections
		{
			get
			{
				if (serverRunning)
					return clients.ToArray();
				return clientConnected ? new NetworkPlayer[] { new NetworkPlayer(0, serverPort) } : new NetworkPlayer[0];
			}
		}

		public static double time { get { return Time.realtimeSinceStartup; } }

		// No public address: only 127.0.0.1 is reachable.
		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (serverRunning || clientConnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			serverRunning = true;
			serverPort = listenPort;
			maxConnections = connections;
			clients.Clear();
			NetworkMessages.SendToAll("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData host)
		{
			if (host == null)
				return NetworkConnectionError.EmptyConnectTarget;
			return Connect(host.ip != null && host.ip.Length > 0 ? host.ip[0] : "127.0.0.1", host.port);
		}

		// Only this process's own server answers; anything else fails to connect.
		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			if (clientConnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			if (!serverRunning || remotePort != serverPort || (IP != "127.0.0.1" && IP != "localhost"))
				NetworkMessages.SendToAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			else if (clients.Count >= maxConnections)
				NetworkMessages.SendToAll("OnFailedToConnect", NetworkConnectionError.TooManyConnectedPlayers);
			else
			{
				clientConnected = true;
				clientPlayer = new NetworkPlayer(nextPlayer++, serverPort);
				clients.Add(clientPlayer);
				MasterServer.SetConnectedPlayers(1 + clients.Count);
				// The server learns of the connection before the client does.
				NetworkMessages.SendToAll("OnPlayerConnected", clientPlayer);
				NetworkMessages.SendToAll("OnConnectedToServer");
			}
			return NetworkConnectionError.NoError;
		}

		// Leaves the server this process joined, and shuts down the server this process runs.
		public static void Disconnect() { Disconnect(200); }

		public static void Disconnect(int timeout)
		{
			if (clientConnected)
			{
				clientConnected = false;
				clients.Remove(clientPlayer);
				MasterServer.SetConnectedPlayers(1 + clients.Count);
				NetworkMessages.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
				if (serverRunning)
					NetworkMessages.SendToAll("OnPlayerDisconnected", clientPlayer);
			}
			if (serverRunning)
			{
				serverRunning = false;
				clients.Clear();
				MasterServer.UnregisterHost();
				NetworkMessages.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
			}
		}

		private static void Reset()
		{
			maxConnections = 0;
			serverRunning = false;
			clientConnected = false;
			clients.Clear();
			nextPlayer = 1;
		}
	}

	public static class MasterServer
	{
		private static HostData registered;
		private static readonly List<HostData> received = new List<HostData>();

		static MasterServer() { Engine.OnReset += Reset; }

		public static string ipAddress { get; set; } = "127.0.0.1";
		public static int port { get; set; } = 23466;

		public static void RegisterHost(string gameTypeName, string gameName) { RegisterHost(gameTypeName, gameName, string.Empty); }

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer)
			{
				Debug.LogError("It's not possible to register a host until it is running.");
				NetworkMessages.SendToAll("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer);
				return;
			}
			HostData h = new HostData();
			h.gameType = gameTypeName;
			h.gameName = gameName;
			h.comment = comment;
			h.ip = new string[] { "127.0.0.1" };
			h.port = Network.player.port;
			h.playerLimit = Network.maxConnections;
			h.connectedPlayers = 1 + Network.connections.Length;
			h.useNat = !Network.HavePublicAddress();
			h.guid = "host-" + h.port;
			registered = h;
			NetworkMessages.SendToAll("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded);
		}

		public static void UnregisterHost() { registered = null; }

		// The list holds this process's host when its game type matches.
		public static void RequestHostList(string gameTypeName)
		{
			received.Clear();
			if (registered != null && registered.gameType == gameTypeName)
				received.Add(registered.Copy());
			NetworkMessages.SendToAll("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}

		public static HostData[] PollHostList()
		{
			HostData[] list = new HostData[received.Count];
			for (int i = 0; i < list.Length; i++)
				list[i] = received[i].Copy();
			return list;
		}

		public static void ClearHostList() { received.Clear(); }

		internal static void SetConnectedPlayers(int count)
		{
			if (registered != null)
				registered.connectedPlayers = count;
		}

		private static void Reset()
		{
			registered = null;
			received.Clear();
		}
	}
}
