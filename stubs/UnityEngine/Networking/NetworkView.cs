// Stand-in for Unity's NetworkView (UnityEngine): sends RPCs to this view here and over the network
// (stubs/UnityEngine/Networking/Network.cs) to the other game processes; the arguments travel as strings
// (the game sends only strings).
using System;
using System.Globalization;

namespace UnityEngine
{
	public sealed class NetworkView : Behaviour
	{
		// All runs here and on the others, Others only there, Server only on the server.
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (Network.peerType == NetworkPeerType.Disconnected)
			{
				Debug.LogError("Can't send RPC function since no connection was started");
				return;
			}
			string[] values = Array.ConvertAll(args ?? new object[] { null }, a => Convert.ToString(a, CultureInfo.InvariantCulture) ?? string.Empty);
			bool server = Network.peerType == NetworkPeerType.Server;
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && server))
				NetworkMessages.SendRpc(this, name, values, Network.player);
			if (mode != RPCMode.Server || !server)
				Network.SendRpc(name, mode == RPCMode.Server, values);
		}
	}
}
