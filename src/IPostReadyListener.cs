/// <summary>
/// Called by MissionManager right after every IReadyListener has had OnReady. Listeners subscribe
/// with MissionManager.SubscribePostStartGame in Awake.
/// </summary>
public interface IPostReadyListener
{
	void OnPostReady ();
}
