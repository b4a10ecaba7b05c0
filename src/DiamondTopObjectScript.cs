/*
 * A list cell filled from its index alone. It shows the sprite at that index, two literal texts
 * with the index appended, the number 2799 plus the index, and an empty fourth slot.
 */
using UnityEngine;
using ThirdParty.Json.LitJson;

using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;



using EnhancedUI.EnhancedScroller;

public class DiamondTopObjectScript : EnhancedScrollerCellView
{
	public Image SkillIcon;
	public TextInputter TI;
	public Image LevelUp_btn;


	public smallIconSprite sis;


	private int dataIndex;


	public void Setup(int i) {
		this.dataIndex = i;
		this.dataInput ();

	}

	private void dataInput()
	{
		GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
		SkillIcon.sprite = sis.GetSprite (this.dataIndex);
		TI.PutText(0,"石頭包"+this.dataIndex.ToString());
		TI.PutText(1,"只是個石頭包"+this.dataIndex.ToString());
		TI.PutText(2,2799 + this.dataIndex);
		TI.PutText(3,string.Empty);


	}

	public void Buy()
	{

	}

}
