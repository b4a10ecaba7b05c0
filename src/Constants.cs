/// <summary>
/// Shared constants. Constants.MissionType holds mission-board quest types: BOSS is the type on
/// which ShopObjectScript gives its auto tap free during the shop tutorial (mission 18's
/// MissionBoard.eMissionType.launchRichCoin, as PopShopObject and IntroManager test it).
/// </summary>
public static class Constants {
	public static class MissionType {
		public const int BOSS = (int)MissionBoard.eMissionType.launchRichCoin;
		public const int SANDBOX_BOSS = MissionBoardType.SANDBOX_BOSS;
	}
}
