/*
 * Fills one skill row of a scrolling list from a GameCombo and its owning GameCharacter. Setup
 * stores both with the row index, and dataInput writes the icon, localized name, effect text,
 * required level and the index-based sprite.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using DataObject;

public class MiniSkillObject : EnhancedScrollerCellView {
	public Image HeadIcon;
	public GameObject HeroNo;
	public GameObject Disable;
	public Text Name,Des,UnLock;
	public GameObject UpLvBtn;

	public smallIconSprite IconDB;

	int dataIndex;
	GameCombo CasheCombo;
	GameCharacter CasheCharacter;
	public void Setup(int _id, GameCombo _gcb , GameCharacter _gcc) {
		dataIndex = _id;
		CasheCombo = _gcb;
		CasheCharacter = _gcc;
		dataInput(_gcb, _gcc);
	}

	private void dataInput(GameCombo _gcb , GameCharacter _gcc) {

		// A character at or above the combo's required level sees it in full color; below that
		// level, HeroNo is greyed to 0.4 and the Disable overlay is shown.
		if (_gcc.getLevel() >= _gcb.getGameComboReqLevel ()) {
			HeroNo.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			Disable.SetActive (false);
		} else {
			Color _DisableColor = new Color (.4f, .4f, .4f, 1f);
			HeroNo.GetComponent<Image> ().color = _DisableColor;
			Disable.SetActive (true);
		}
	
		HeadIcon.sprite = IconDB.GetSprite (_gcb.getGameComboId ());			
		Name.text = GameText.getInstance ().HeroSkill_Name [_gcb.getGameComboId ()];
		Des.text = GameText.getInstance ().GetSkillEffectDesc (_gcb.getGameComboType (), _gcb.getGameBaseComboEffect ());
		HeroNo.GetComponent<SpriteChooser>().ChangeSprite(dataIndex);
		UnLock.text = _gcb.getGameComboReqLevel().ToString() + "Lv";
	}

}
