/*
 * Drives one cell in the scrolling list of drop-off tools. Setup caches the index and the tool's
 * setting, then dataInput writes the name and either the level or a locked label. It also decides
 * whether the dark mask covers the cell, based on the player's current mission id or whether the
 * tool is already owned. PressDown handles a tap: it tells the controller which button to
 * highlight, then opens DropOffInfo on the cached setting. Rehresh reloads the setting from the
 * profile, and OtherPressed swaps the button sprite between selected and unselected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using EnhancedUI;
using EnhancedUI.EnhancedScroller;

using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
#pragma warning disable 0219, 0414
public class DropOffObjectScript : EnhancedScrollerCellView
{
    public DropOffController dropOffController;
    public TextInputter TI;
	public SpriteChooser ButtonImage;
    public DropOffInfo dropOffInfo;
    public Button pickBtn;
    public GameObject darkMask;
    public Text unlockLv;
    private int dataIndex;
    private bool isCoin = true;
    /// <summary>
    /// Rehresh reads the item id from here, and PressDown passes it to the info panel.
    /// </summary>
    private DataObject.UserSetting CasheSetting;
    public void Setup(int _id, DataObject.UserSetting _us)
    {
        dataIndex=_id;
        CasheSetting = _us;
        dataInput(_us);
    }

    private void dataInput(DataObject.UserSetting _us)
    {
        DataObject.GameProfile GameProfile = StaticDataManager.getInstance().GetGameProfile();
		TI.PutText(0,""+GameText.getInstance().DropOff_Name[dataIndex]);
		
        // A level of 0 or less shows the locked text at font size 36; any positive level shows "Lv
        // " plus the number at size 48.
        if( _us.getItemValue() <= 0 )
        {
		    TI.PutText(1,""+GameText.getInstance().Common_Locked);
            TI.TextItems[1].GetComponent<Text>().fontSize = 36;
        }
        else
        {
		    TI.PutText(1, "Lv " + FormatUtils.FormatNoDecimal(_us.getItemValue()));
            TI.TextItems[1].GetComponent<Text>().fontSize = 48;
        }
		
        if( _us.getItemValue() > 0 )
        {
            pickBtn.interactable = true;
        }
        else
        {
            pickBtn.interactable = true;
        }

        // 解鎖達成後移除黑圖
        if( dataIndex == 0)
        {
            darkMask.SetActive(false);
        }
        else if( dataIndex == 1 )
        {
            unlockLv.text = "21";
            if( GameProfile.getUserCurrentMissionId() >= 21 || _us.getItemValue() > 0 )
            {
                darkMask.SetActive(false);
            }
            else
            {
                darkMask.SetActive(true);
            }
        }
        else if( dataIndex == 2 )
        {
            unlockLv.text = "36";
            if( GameProfile.getUserCurrentMissionId() >= 36 || _us.getItemValue() > 0 )
            {
                darkMask.SetActive(false);
            }
            else
            {
                darkMask.SetActive(true);
            }
        }
        else if( dataIndex == 3 )
        {
            unlockLv.text = "120";
            if( GameProfile.getUserCurrentMissionId() >= 100 || _us.getItemValue() > 0 )
            {
                darkMask.SetActive(false);
            }
            else
            {
                darkMask.SetActive(true);
            }
        }
        else if( dataIndex == 4 )
        {
            unlockLv.text = "200";
            if( GameProfile.getUserCurrentMissionId() >= 200 || _us.getItemValue() > 0 )
            {
                darkMask.SetActive(false);
            }
            else
            {
                darkMask.SetActive(true);
            }
        }
        else if( dataIndex == 5 )
        {
            unlockLv.text = "250";
            if( GameProfile.getUserCurrentMissionId() >= 250 || _us.getItemValue() > 0 )
            {
                darkMask.SetActive(false);
            }
            else
            {
                darkMask.SetActive(true);
            }
        }
        else
        {
            darkMask.SetActive(true);
        }
    }

    /// <summary>
    /// Looks up the current entry by the cached item id, so the cell shows the new level after an
    /// upgrade.
    /// </summary>
    public void Rehresh()
    {
        DataObject.GameProfile GP = StaticDataManager.getInstance().GetGameProfile();
        Setup(dataIndex, GP.getUserSettingMap()[CasheSetting.getItemId()] );
    }
    
	/// <summary>
	/// The cell whose index matches id shows sprite 1 and all others show sprite 0. A
	/// non-interactable pick button is also switched to sprite 2.
	/// </summary>
	public void OtherPressed(int id){
        if (dataIndex != id)
        {
            ButtonImage.ChangeSprite(0);
        }
        else
        {
            ButtonImage.ChangeSprite(1);
        }
        
        if(!pickBtn.interactable)
        {
            pickBtn.GetComponent<SpriteChooser>().ChangeSprite(2);
        }
	}
	
    /// <summary>
    /// The controller highlights this cell before the info panel is filled, and then the sound and
    /// the intro hook run.
    /// </summary>
    public void PressDown(){
		//  換地道具窗口
        dropOffController.RefreshBtn(dataIndex);
        dropOffInfo.Setup(dataIndex, CasheSetting);
        SoundFXManager.GetInstance().PlayChangeEquip();
		IntroManager.GetInstance().OnPressToolButton(CasheSetting.getItemId());
    }

    public DataObject.UserSetting GetCacheItem()
    {
        return CasheSetting;
    }
}
