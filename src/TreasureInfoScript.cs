/*
 * Fills the detail panel for one treasure item: icon, name, effect text, level-up bonus and
 * upgrade cost. The action label reads Unlock when the item is unowned or at level 0, and level up
 * otherwise. The upgrade button is enabled only when the user's coin-expo total covers the cost.
 * upLevel passes the item and this panel to LootCollectionScript.OnUnlockItem, and BtnDown shows a
 * shortage notice when the button is disabled.
 */
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class TreasureInfoScript : MonoBehaviour {
    public TextInputter TI;
    public ChildRedirector CR;
    public GameObject AnimateFx;
    public smallIconSprite sis;
    /// <summary>
    /// Null until Setup runs; RefreshBlock, upLevel and GetTool all read it.
    /// </summary>
    DataObject.GameWeapon CasheData;
    int dataIndex;

    public void Setup (int id, DataObject.GameWeapon _gw) {
        dataIndex = id;
        CasheData = _gw;
        dataInput(_gw);
    }
    void dataInput (DataObject.GameWeapon _gw) {
        DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
        // Item ids are 1-based, so the icon and name lookups use id−1.
        CR.GetObject(0).GetComponent<Image>().sprite = sis.GetSprite(_gw.getGameWeaponId() - 1);
        TI.PutText(0, GameText.getInstance().TreasureRoom_Items[(int)_gw.getGameWeaponId() - 1]);
        TI.PutText(1, GameText.getInstance().GetSkillEffectDesc((int)_gw.getGameWeaponType(), (double)_gw.getGameWeaponEffectValue()));
        TI.PutText(3, GameText.getInstance().BtnCommon_levelUp + " +" + _gw.getGameWeaponNextLevelAddValue().ToString() + "%");
        if(CasheData.getGameWeaponLevel() == 0 || !userData.getUserItemLibrary().ContainsKey((int)CasheData.getGameWeaponId())) {
            TI.PutText(4, GameText.getInstance().Common_Unlock);
        }else {
            TI.PutText(4, GameText.getInstance().BtnCommon_levelUp);
        }
        // Keeps the loot collection view on the same item when that view exists.
        if(LootCollectionScript.GetInstance() != null) {
            LootCollectionScript.GetInstance().SwitchToObject(_gw);
        }


        RefreshBlock();
    }

    public void RefreshBlock () {
        DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
        ObscuredDouble totalExp = userData.getUserCoinExpo();
        // The cost comes from the item's next-level cost and its current level through
        // FormulaUtils, then is shown in text slot 2.
        ObscuredInt cost = FormulaUtils.GetCostOfUpgradeForBuildItem(CasheData.getGameWeaponNextLevelUpCost(), CasheData.getGameWeaponLevel());
        TI.PutText(2, FormatUtils.FormatCostNoSign(cost));
        // Button 2 is enabled exactly when the coin-expo total is at least the cost, and BtnDown
        // relies on that state.
        if((double)totalExp >= cost) {
            CR.GetObject(2).GetComponent<Button>().interactable = true;
        }else {
            CR.GetObject(2).GetComponent<Button>().interactable = false;
        }
    }
    public void upLevel () {
        LootCollectionScript.GetInstance().OnUnlockItem(CasheData, this);
    }
    public void BtnDown () {
        if(!CR.GetObject(2).GetComponent<Button>().interactable) {
            ShortNoticeWordManager.GetInstance().PlayText(Input.mousePosition, GameText.getInstance().Common_Not_Enough_Cube);
        }
    }
    public void PlayFx () {
        playFx();
    }
    /// <summary>
    /// Plays the two particle systems held at children 3 and 4 of AnimateFx.
    /// </summary>
    void playFx () {
        GameObject Fx_1 = AnimateFx.GetComponent<ChildRedirector>().GetObject(3);
        Fx_1.GetComponent<ParticleSystem>().Play();

        GameObject Fx_2 = AnimateFx.GetComponent<ChildRedirector>().GetObject(4);
        Fx_2.GetComponent<ParticleSystem>().Play();
    }
    /// <summary>
    /// Child 2 of AnimateFx is the sheen image, which stays white and takes only the given alpha.
    /// </summary>
    void SetColor (float alpha) {
        GameObject SheenEffect = AnimateFx.GetComponent<ChildRedirector>().GetObject(2);
        SheenEffect.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
    }

    public DataObject.GameWeapon GetTool () {
        return CasheData;
    }
}
