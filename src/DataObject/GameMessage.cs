namespace Util
{
	/// <summary>
	/// Game message type of the Util namespace. BattleResult and CardManageRequest name it only in
	/// an alias (UtilGameMessage) and use nothing of it.
	/// </summary>
	public class GameMessage
	{
	}
}
