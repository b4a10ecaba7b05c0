// Stand-in for Unity's NetworkView (UnityEngine): sends RPCs to the scripts of this process. Every
// view belongs to this process.
namespace UnityEngine
{
	public sealed class NetworkView : Behaviour
	{
		private static int nextViewId = 1;
		private readonly NetworkViewID id = new NetworkViewID(nextViewId++);

		public NetworkViewID viewID { get { return id; } }
		public bool isMine { get { return true; } }
		public Component observed { get; set; }

		// In process every receiver is here: Server and All reach every view, Others all but this one.
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (!CanSend())
				return;
			bool others = mode == RPCMode.Others || mode == RPCMode.OthersBuffered;
			NetworkMessages.SendRpc(this, view => !others || view != this, name, args ?? new object[] { null });
		}

		// To one player: this process's own player is this view, anyone else the other views.
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (!CanSend())
				return;
			bool self = target == Network.player;
			NetworkMessages.SendRpc(this, view => (view == this) == self, name, args ?? new object[] { null });
		}

		private static bool CanSend()
		{
			if (Network.peerType != NetworkPeerType.Disconnected)
				return true;
			Debug.LogError("Can't send RPC function since no connection was started");
			return false;
		}
	}
}
