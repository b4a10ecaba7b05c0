// Stand-in for Stan's Android Native GooglePlayConnection (global namespace): signing in to Google
// Play games. Connect always succeeds: on the next frame the state becomes STATE_CONNECTED and the
// state-changed, connection-result and player-connected events are raised.
using System;
using UnityEngine;

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public enum GP_ConnectionResultCode { SUCCESS, SIGN_IN_REQUIRED, NETWORK_ERROR, CANCELED }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;

	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static Action ActionPlayerConnected = delegate { };
	public static Action ActionPlayerDisconnected = delegate { };
	public static Action<GPConnectionState> ActionConnectionStateChanged = delegate { };
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	private GPConnectionState current = GPConnectionState.STATE_DISCONNECTED;

	/// <summary>The account the player signed in with (null for the default one).</summary>
	public string accountName;

	public static GPConnectionState State
	{
		get { return Existing != null ? Existing.current : GPConnectionState.STATE_DISCONNECTED; }
	}

	public static GPConnectionState state { get { return State; } }

	public void Connect()
	{
		Connect(null);
	}

	public void connect()
	{
		Connect(null);
	}

	public void Connect(string accountName)
	{
		if (current == GPConnectionState.STATE_CONNECTED || current == GPConnectionState.STATE_CONNECTING)
			return;
		this.accountName = accountName;
		SetState(GPConnectionState.STATE_CONNECTING);
		Engine.RunOnMainThread(() =>
		{
			if (this == null || current != GPConnectionState.STATE_CONNECTING)
				return;
			SetState(GPConnectionState.STATE_CONNECTED);
			ActionConnectionResultReceived(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
			ActionPlayerConnected();
		});
	}

	private void SetState(GPConnectionState s)
	{
		current = s;
		ActionConnectionStateChanged(s);
	}
}
