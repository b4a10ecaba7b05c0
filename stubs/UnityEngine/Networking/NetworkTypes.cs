// Stand-in for the value types of Unity's legacy networking (UnityEngine): NetworkPlayer, HostData,
// NetworkMessageInfo, [RPC] and the enums.
using System;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }

	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

	public enum MasterServerEvent
	{
		RegistrationFailedGameName = 0, RegistrationFailedGameType = 1, RegistrationFailedNoServer = 2,
		RegistrationSucceeded = 3, HostListReceived = 4
	}

	public enum NetworkConnectionError
	{
		InternalDirectConnectFailed = -5, EmptyConnectTarget = -4, IncorrectParameters = -3,
		CreateSocketOrThreadFailure = -2, AlreadyConnectedToAnotherServer = -1, NoError = 0,
		ConnectionFailed = 15, TooManyConnectedPlayers = 18, RSAPublicKeyMismatch = 21,
		ConnectionBanned = 22, InvalidPassword = 23, NATTargetNotConnected = 69,
		NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}

	public struct NetworkPlayer
	{
		private readonly int index;

		internal NetworkPlayer(int index, int port)
		{
			this.index = index;
			this.port = port;
		}
		public int port { get; }

		// Unity writes a player as its index; the server is player 0.
		public override string ToString() { return index.ToString(); }
		public override bool Equals(object other) { return other is NetworkPlayer && ((NetworkPlayer)other).index == index; }
		public override int GetHashCode() { return index; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
	}

	public struct NetworkMessageInfo
	{
		internal NetworkMessageInfo(NetworkPlayer sender, double timestamp, NetworkView networkView)
		{
			this.sender = sender;
			this.timestamp = timestamp;
			this.networkView = networkView;
		}

		public NetworkPlayer sender { get; }
		public double timestamp { get; }
		public NetworkView networkView { get; }
	}

	/// <summary>
	/// Unity's HostData also has ip, guid, playerLimit, comment and other fields, and holds them as
	/// fields; this stub keeps only these four, as properties.
	/// </summary>
	public sealed class HostData
	{
		public string gameType { get; set; }
		public string gameName { get; set; }
		public int connectedPlayers { get; set; }
		public int port { get; set; }

		internal HostData Copy() { return (HostData)MemberwiseClone(); }
	}
}
