/*
 * A scroller cell for one weapon. Setup caches the weapon and its row index and writes the name
 * from TreasureRoom_Items at weapon id minus 1, so id 1 reads entry 0. RefreshBlock derives
 * unlocked from the player's item library. The pick button sprite combines selection and lock
 * state.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class TreasureObjectScript : EnhancedScrollerCellView
{
    public TextInputter TI;
    public TreasureInfoScript treasureInfoScript;
    public TreasureController treasureController;
    public GameObject pickBtn;
    bool unlocked = false;
    DataObject.GameWeapon CasheData;
    int dataIndex;
    /// <summary>
    /// unlocked is reset before dataInput so that RefreshBlock alone decides it for this weapon.
    /// </summary>
    public void Setup(int id, DataObject.GameWeapon _gw)
    {
        unlocked = false;
        CasheData = _gw;
        dataIndex = id;
        dataInput(_gw);
    }

    void dataInput(DataObject.GameWeapon _gw)
    {
        var ui = this.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(ui.x, ui.y, 0);

        TI.PutText(0, GameText.getInstance().TreasureRoom_Items[(int)(_gw.getGameWeaponId() - 1)]);

        RefreshBlock();
        pickBtn.GetComponent<SpriteChooser>().ChangeSprite(0);
        // The sprite is set to 0 first and replaced with 2 when the weapon is locked.
        if (!unlocked)
        {
            pickBtn.GetComponent<SpriteChooser>().ChangeSprite(2);
        }
    }

    public void RefreshBlock()
    {
        var gProfile = StaticDataManager.getInstance().GetGameProfile();
        // The weapon counts as unlocked only when it is in the library with a level above 0. A
        // missing entry and a level of 0 or below both show the locked text.
        if (gProfile.getUserItemLibrary().ContainsKey((int)CasheData.getGameWeaponId()))
        {
            var bigInt = gProfile.getUserItemLibrary()[(int)CasheData.getGameWeaponId()].getGameWeaponLevel();
            if (bigInt > 0)
            {
                unlocked = true;
                TI.PutText(1, "Lv." + bigInt.ToString());
            }
            else
            {
                unlocked = false;
                TI.PutText(1, GameText.getInstance().Common_Locked);
            }
        }
        else
        {
            unlocked = false;
            TI.PutText(1, GameText.getInstance().Common_Locked);
        }
    }

    public void Pressed()
    {
        treasureController.RefreshBtn(dataIndex);
        treasureInfoScript.Setup(dataIndex, CasheData);
    }

    /// <summary>
    /// Sprite by state: selected and unlocked gives 1, unselected and unlocked gives 0, selected
    /// and locked gives 3, unselected and locked gives 2.
    /// </summary>
    public void OtherPressed(int id)
    {
        if (dataIndex == id)
        {
            pickBtn.GetComponent<SpriteChooser>().ChangeSprite(1);
        }
        else
        {
            pickBtn.GetComponent<SpriteChooser>().ChangeSprite(0);
        }
        if (!unlocked)
        {
            if (dataIndex == id)
            {
                pickBtn.GetComponent<SpriteChooser>().ChangeSprite(3);
            }
            else
            {
                pickBtn.GetComponent<SpriteChooser>().ChangeSprite(2);

            }
        }
    }

    public DataObject.GameWeapon GetCache()
    {
        return CasheData;
    }

}
