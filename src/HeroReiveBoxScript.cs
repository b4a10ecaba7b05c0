/*
 * Shows one revived hero with icon, orange level, name and career, and a confirm button.
 * Confirming revives that hero by id, saves the game at once and closes the box.
 */
using AssemblyCSharp;
using DataObject;

using UnityEngine;
using UnityEngine.UI;

public class HeroReiveBoxScript : MonoBehaviour {
	public TextInputter TI;
	public Image headIcon;
	public smallIconSprite sis;

	private GameCharacter CasheHero;
	private System.TimeSpan reviveTime;

	void Awake()
	{		
	}

	void Start () 
	{	
	
	}
	
	public void Setup(GameCharacter _gc)
	{
		CasheHero = _gc;
		dataInput(CasheHero);
		
	}
	
	private void dataInput(GameCharacter _gc)
	{	
		// The sprite uses the id minus one, while the name and career tables are indexed by the id
		// itself.
		headIcon.sprite = sis.GetSprite(_gc.getCharacterId()-1);	
		TI.PutText(0, "Lv." + MelsatixUtils.colorWord( _gc.getLevel().ToString(), "ffa500"));			
		TI.PutText(1, GameText.getInstance().Hero_Name[_gc.getCharacterId()] + "["+GameText.getInstance().Hero_Career_WithColor[_gc.getCharacterId()]+"]");
		TI.PutText(2, GameText.getInstance().HeroDie_reviveAlready);
		TI.PutText(3, GameText.getInstance().Common_Confirm);
	}

	public void Exit()
	{
        PopUpBoardScript.KillHeroReiveBox();
    }
    /// <summary>
    /// The confirm button: the shown hero comes back on the field, the revive is saved, and the box
    /// closes.
    /// </summary>
    public void ReviveNow()
	{
		HeroHelperManager.GetInstance().ReviveHero(CasheHero.getCharacterId());
		SaveDataManager.SaveGame_Now();
		Exit();
    }
}
