/// <summary>
/// Shop product groups: the page PopUpBoardScript.CallPopShop opens.
/// </summary>
public static class ShopItem {
	public enum ProductSaveGroup {
		Coin = 0,
		Diamond = 1
	}
}
