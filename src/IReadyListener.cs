/// <summary>
/// Called by MissionManager once the profile and the databases are loaded, before the first
/// mission runs. Listeners subscribe with MissionManager.SubscribeStartGame in Awake.
/// </summary>
public interface IReadyListener
{
	void OnReady ();
}
