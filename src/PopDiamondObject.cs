/*
 * Fills one row of the diamond purchase popup from a pack and forwards a tap on its button as a
 * purchase request. Setup caches the pack and the best flag, then dataInput writes the icon, texts
 * and sprites; upLevel later reads the cached pack.
 */
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
//실제 보석 구매 리스트
public class PopDiamondObject : EnhancedScrollerCellView
{
	public Image SkillIcon;

	public TextInputter TI;

	public GameObject levelUp_btn;

	public SpriteChooser bg;

	public GameObject discountPart;

	public Text title_txt;

	public GameObject controller;

	public GameObject discountLabel;
	public smallIconSprite sis;

	private GameCharacter casheGameCharacter;
	private int id;
	private bool isBest;

	public void Setup(int dataIndex, GameCharacter gc, bool _ib)
	{
		dataIndex = id;
		casheGameCharacter = gc;
		isBest = _ib;
		dataInput (gc);
	}
	void dataInput (GameCharacter _gc)
	{
		// Zeroes the cell's z position, keeping x and y.
		Vector3 calcPosition = gameObject.GetComponent<RectTransform> ().anchoredPosition3D;
		gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (calcPosition.x, calcPosition.y, 0);

		// Pack ids start at 1 while icon indices start at 0.
		SkillIcon.sprite = sis.GetSprite (_gc.getCharacterId () - 1);
		TI.PutText (0, _gc.getCharacterDisplayName ());
		TI.PutText (1, string.Empty);
		if (_gc.getCharacterId () != 8) {
			TI.PutText (2, "US$" + _gc.getBaseCost ().ToString ());
			// A bonus below 10 percent shows the plain price and hides the discount parts;
			// otherwise the price moves to slot 4 and slot 3 shows an inflated price, e.g. 1.99 at
			// 24% gives 1.99 × 1.24 = 2.4676 before formatting.
			if (_gc.getAttack () < 10) {
				discountLabel.SetActive (false);
				discountPart.SetActive (false);
				TI.TextItems [7].SetActive (false);
				TI.PutText (5, string.Empty);
			} else {
				discountLabel.SetActive (true);
				discountPart.SetActive (true);
				TI.PutText (2, string.Empty);
				TI.PutText (3, "US$" + FormatUtils.FormatTwoDecimal (_gc.getBaseCost () * (1 + _gc.getAttack () / 100d)));
				TI.PutText (4, "US$" + _gc.getBaseCost ().ToString ());
				TI.PutText (5, GameText.getInstance ().Diamond_extraBouns + " " + _gc.getAttack () + "%");
				TI.PutText (7, "+" + _gc.getAttack () + "%");

			}
			levelUp_btn.GetComponent<SpriteChooser> ().ChangeSprite (0);
		} else {
			TI.PutText (2, string.Empty);
			TI.PutText (4, string.Empty);
			TI.PutText (5, string.Empty);
			TI.PutText (6, GameText.getInstance ().Common_Recovery);
			levelUp_btn.GetComponent<SpriteChooser> ().ChangeSprite (2);
		}
		// This runs after the id branch and sets the button sprite again, so its choice replaces
		// sprite 0 or 2.
		if (!isBest) {
			
			bg.ChangeSprite (1);
			levelUp_btn.GetComponent<SpriteChooser> ().ChangeSprite (3);

			title_txt.text = GameText.getInstance ().langMap [4050028];
		} else {
			bg.ChangeSprite (0);
			levelUp_btn.GetComponent<SpriteChooser> ().ChangeSprite (0);

			title_txt.text = GameText.getInstance ().langMap [4050029];
		}
		levelUp_btn.GetComponent<Button> ().interactable = true;
	}

	public void upLevel ()
	{
		// Hp carries the diamond amount and base cost the price; the cell's world position is
		// passed along too.
		controller.GetComponent<InAppPurchaseManager> ().InAppPurchaseRequest (casheGameCharacter.getCharacterId (), casheGameCharacter.getHp (), casheGameCharacter.getBaseCost (), transform.GetComponent<RectTransform> ().position);
	}



}
