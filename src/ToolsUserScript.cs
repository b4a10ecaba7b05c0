/*
 * Drives one consumable tool slot, whose ItemID (0–5) selects a pair of user-setting entries. A
 * 70x entry's id and value pick the icon sprite and the stock cap, and a 75x entry holds the stock
 * count. Setup caches both through rolling; GetNew adds stock up to the cap and saves the profile,
 * and OnClickTools spends one unit and hands the use to OnScreenManager. The mask covers the slot
 * when stock is zero, and the amount text turns cyan at the cap.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class ToolsUserScript : MonoBehaviour {
    public int ItemID;
    public ChildRedirector child;
    public Text amount;
    public GameObject mask;
    public RectTransform bg;
    public ParticleSystem cube, splash;

    /// <summary>
    /// casheSetting is the 70x entry and casheSetting_Usage the 75x entry. Both are null until
    /// rolling finds them, and Activate, GetNew, RefreshColor and OnClickTools all dereference
    /// them.
    /// </summary>
    DataObject.UserSetting casheSetting, casheSetting_Usage;
    bool Locked;

    /// <summary>
    /// The cached cap is set in rolling and again in ReCalculateMaxCapacity; GetNew and
    /// RefreshColor compare the stock against it.
    /// </summary>
    ObscuredDouble maxCapacity = 0;

    public void Setup () {
        rolling();
        RefreshColor();
    }
    public void Disactivate () {
        gameObject.SetActive(false);
    }
    public void Close () {
        mask.SetActive(true);
    }
    /// <summary>
    /// The slot is shown only when the 70x value is at least 1, and masked when stock is zero or
    /// below.
    /// </summary>
    public void Activate () {
        if((double)casheSetting.getItemValue() >= 1) {
            gameObject.SetActive(true);
        }else {
            gameObject.SetActive(false);
        }

        if((double) casheSetting_Usage.getItemValue() <= 0) {
            Close();
        }else {
            Open();
        }
    }
    public void Open () {
        mask.SetActive(false);
    }

    void rolling () {
        DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
        int selectKey = 0, selectKey2 = 0;
        // ItemID maps to keys 0→700/750, 1→701/751, 2→705/755, 3→702/752, 4→703/753 and 5→704/754.
        // A missing key, or any other ItemID, leaves that field at its previous value.
        switch(ItemID) {
            case 0:
            if(userData.getUserSettingMap().ContainsKey(700)) {
                casheSetting = userData.getUserSettingMap()[700];
                selectKey = 700;
            }
            if(userData.getUserSettingMap().ContainsKey(750)) {
                casheSetting_Usage = userData.getUserSettingMap()[750];
                selectKey2 = 750;
            }
            break;
            case 1:
            if(userData.getUserSettingMap().ContainsKey(701)) {
                casheSetting = userData.getUserSettingMap()[701];
                selectKey = 701;
            }
            if(userData.getUserSettingMap().ContainsKey(751)) {
                casheSetting_Usage = userData.getUserSettingMap()[751];
                selectKey2 = 750;
            }
            break;
            case 2:
            if(userData.getUserSettingMap().ContainsKey(705)) {
                casheSetting = userData.getUserSettingMap()[705];
                selectKey = 705;
            }

            if(userData.getUserSettingMap().ContainsKey(755)) {
                casheSetting_Usage = userData.getUserSettingMap()[755];
                selectKey2 = 755;
            }
            break;
            case 3:
            if(userData.getUserSettingMap().ContainsKey(702)) {
                casheSetting = userData.getUserSettingMap()[702];
                selectKey = 702;
            }
            if(userData.getUserSettingMap().ContainsKey(752)) {
                casheSetting_Usage = userData.getUserSettingMap()[752];
                selectKey2 = 752;
            }
            break;
            case 4:
            if(userData.getUserSettingMap().ContainsKey(703)) {
                casheSetting = userData.getUserSettingMap()[703];
                selectKey = 703;
            }
            if(userData.getUserSettingMap().ContainsKey(753)) {
                casheSetting_Usage = userData.getUserSettingMap()[753];
                selectKey2 = 753;
            }
            break;
            case 5:
            if(userData.getUserSettingMap().ContainsKey(704)) {
                casheSetting = userData.getUserSettingMap()[704];
                selectKey = 704;
            }
            if(userData.getUserSettingMap().ContainsKey(754)) {
                casheSetting_Usage = userData.getUserSettingMap()[754];
                selectKey2 = 754;
            }
            break;
        }

        // GetKeyOfItem's result is shifted down by one to give the zero-based sprite index for
        // child 1.
        int spriteKey = OnScreenBomb.GetKeyOfItem(casheSetting.getItemId(), (int)casheSetting.getItemValue()) - 1;
        child.GetObject(1).GetComponent<SpriteChooser>().ChangeSprite(spriteKey);
        amount.text = "x" + FormatUtils.FormatNoDecimal(casheSetting_Usage.getItemValue());

        // Cap is keyed by the item's level setting key, the 70x family used above.
        maxCapacity = FormulaUtils.Tool_GetMaxCapacity(casheSetting.getItemId(), casheSetting.getItemValue());

        if(casheSetting_Usage.getItemValue() <= 0) {
            Close();
        }else {
            Open();
        }

        
    }
    /// <summary>
    /// Builds a new setting entry holding only the given id and value.
    /// </summary>
    DataObject.UserSetting blankSetting (int id, int value) {
        DataObject.UserSetting user = new DataObject.UserSetting();
        user.setItemId(id);
        user.setItemValue(value);
        return user;
    }
    public void PlayEffect () {
        cube.Play();
        splash.Play();
    }
    /// <summary>
    /// Punch tweens are skipped while one is running, so rapid gains don't stack scales.
    /// </summary>
    public void GetNew (int add) {
        PlayEffect();
        if(!LeanTween.isTweening(bg.gameObject)) {
            LeanTween.scale(bg, new Vector3(1, 1, 1), .5f).setEase(LeanTweenType.punch);
        }
        if(!LeanTween.isTweening(amount.gameObject)) {
            LeanTween.scale(amount.GetComponent<RectTransform>(), new Vector3(1, 1, 1), .5f).setEase(LeanTweenType.punch);
        }
        DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
        // Stock is clamped to the cap. With cap 10: stock 8 plus 3 becomes 10, and stock 10 plus 1
        // stays 10.
        if(casheSetting_Usage.getItemValue() + add <= maxCapacity) {
            casheSetting_Usage.setItemValue(casheSetting_Usage.getItemValue() + add);
        }else if(casheSetting_Usage.getItemValue() < maxCapacity) {
            casheSetting_Usage.setItemValue(maxCapacity);
        }

        // The entry is written back only under an id the map already has, and then the whole
        // profile is saved.
        if(userData.getUserSettingMap().ContainsKey(casheSetting_Usage.getItemId())) {
            userData.getUserSettingMap()[casheSetting_Usage.getItemId()] = casheSetting_Usage;
        }

        StaticDataManager.getInstance().UpdateGameProfile(userData);
        amount.text = "x" + FormatUtils.FormatNoDecimal(casheSetting_Usage.getItemValue());
        // The mask is hidden whatever the resulting stock.
        mask.SetActive(false);
        RefreshColor();
    }
    public void ReCalculateMaxCapacity () {
        maxCapacity = FormulaUtils.Tool_GetMaxCapacity(casheSetting.getItemId(), casheSetting.getItemValue());
        RefreshColor();
    }

    /// <summary>
    /// Cyan marks stock at or above the cap, white marks below it.
    /// </summary>
    public void RefreshColor () {
        if(casheSetting_Usage.getItemValue() >= maxCapacity) {
            amount.color = Color.cyan;
        }else {
            amount.color = Color.white;
        }
    }

    public void OnClickTools () {
        // OnScreenManager must report availability, and SetAvailable(false) runs before anything
        // else so a second tool can't start until the manager re-enables it.
        if(casheSetting_Usage.getItemValue() > 0 && OnScreenManager.GetInstance().IsAvailableNow()) {
            OnScreenManager.GetInstance().SetAvailable(false);
            // Math.Max keeps the stock from dropping below zero.
            casheSetting_Usage.setItemValue(Math.Max(0, casheSetting_Usage.getItemValue() - 1));
            amount.text = "x" + FormatUtils.FormatNoDecimal(casheSetting_Usage.getItemValue());
            SoundFXManager.GetInstance().PlayCollectItemOrMenu();


            // The manager receives the tool's ItemID and the pointer position at the time of the
            // tap.
            OnScreenManager.GetInstance().OnCountDownFinish(ItemID, Input.mousePosition);
            if(casheSetting_Usage.getItemValue() <= 0) {
                mask.SetActive(true);
            }
            RefreshColor();

            // Each successful use adds 1 to user setting 118.
            StaticDataManager.addUserSettingMapValue(118, 1);
        }else {
        }
    }
}
