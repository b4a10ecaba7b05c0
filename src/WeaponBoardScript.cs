/*
 * Drives the main hero's weapon board: a slide-in and slide-out animation, a per-category stats
 * page, and unlocking the weapon picked in the list. UpdateUnlock stores the chosen weapon and
 * list item and shows its requirement. UnlockClick then checks the diamond, level or stage
 * requirement. On success it sets the weapon to level 1 and calls UnlockDataAndText, which updates
 * settings, text and hero stats. Red dots count unlockable weapons per apply-to category, seeded
 * from SmallUIScript and decremented through addRedDot.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponBoardScript : MonoBehaviour
{
    public GameObject WeaponBoard;
    public GameObject ButtonList;
    public GameObject Info;

    public Button exitButton;
    public Button unlockButton;
    public ScreenNotification screenNotification;

    public TextInputter TI;

    public GameObject unlockPanel;
    public GameObject unlockedPanel;
    public Text unlockPrice;
    public GameObject unlock_diamond;
    public GameObject unlock_Lv;
    public GameObject unlock_stage;

    /// <summary>
    /// Index n holds the dot for apply-to category n+1. It is shown whenever redDot_num at the same
    /// index is above 0.
    /// </summary>
    public GameObject[] redDot_btn = new GameObject[5];

    /// <summary>
    /// UpdateUnlock sets unlockWeaponId and currentSelectedEquip, and UnlockClick and
    /// UnlockDataAndText read them, so UpdateUnlock must run before the unlock button is pressed.
    /// </summary>
    ObscuredLong unlockWeaponId = 0;
    private EquipListObjectItem currentSelectedEquip;
    static WeaponBoardScript instance = null;
    /// <summary>
    /// Last page given to RefreshAllData. preSetText reuses it, so a redraw after an unlock stays
    /// on the same page.
    /// </summary>
    int currentPage = 1;

    int[] redDot_num = new int[5];
    public static WeaponBoardScript GetWeaponBoard() { return instance; }
    void Awake()
    {
        instance = this;
        SetupRedDot();
    }

    void Start()
    {
        Setup();
    }

    void init()
    {

    }
    public void Setup()
    {
        //setting
        opening();
        preSetText();
    }

    public void opening()
    {
        float time = 0.3f;
        // Each ValueTo tweens a number over 0.3 s and calls the named move method on this object
        // every update. WeaponBoard goes from x 1000 to -599, ButtonList from 1000 to -671, and
        // Info from y -200 to 296. ending plays the same paths in reverse.
        iTween.ValueTo(WeaponBoard, iTween.Hash("from", 1000, "to", -599f, "time", time, "onupdate", "moveWeaponBoard", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ValueTo(ButtonList, iTween.Hash("from", 1000, "to", -671f, "time", time, "onupdate", "moveButtonList", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ValueTo(Info, iTween.Hash("from", -200, "to", 296, "time", time, "onupdate", "moveInfo", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
    }

    public void ending()
    {
        float time = 0.3f;
        iTween.ValueTo(WeaponBoard, iTween.Hash("from", -599f, "to", 1000f, "time", time, "onupdate", "moveWeaponBoard", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ValueTo(ButtonList, iTween.Hash("from", -671f, "to", 1000f, "time", time, "onupdate", "moveButtonList", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ValueTo(Info, iTween.Hash("from", 296, "to", -200, "time", time, "onupdate", "moveInfo", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
    }
    public void PressExit()
    {
        GameObject.Find("BigUI").GetComponent<BigUIScript>().UiCenter("None");
    }

    public void HideUnlock()
    {
        unlockPanel.SetActive(false);
        unlockedPanel.SetActive(true);
    }

    public void UpdateUnlock(int unlockType, int unlockPriceValue, long UnlockWeapon, EquipListObjectItem equipObject)
    {
        currentSelectedEquip = equipObject;
        unlockWeaponId = UnlockWeapon;
        unlockPanel.SetActive(true);
        unlockedPanel.SetActive(false);
        unlock_Lv.SetActive(false);
        unlock_diamond.SetActive(false);
        unlock_stage.SetActive(false);
        // Type 1 shows the stage icon, 2 the level icon and 3 the diamond icon. Any other value
        // leaves all three hidden.
        switch (unlockType)
        {
            case 1:
                unlock_stage.SetActive(true);
                break;
            case 2:
                unlock_Lv.SetActive(true);
                break;
            case 3:
                unlock_diamond.SetActive(true);
                break;
        }

        unlockPrice.text = FormatUtils.FormatNoDecimal(unlockPriceValue);
    }

    public void UnlockClick()
    {
        var gProfile = StaticDataManager.getInstance().GetGameProfile();
        var tarWeapon = HeroCharacterDatabase.getInstatnce().GetMainWeapon()[(int)unlockWeaponId];

        // The weapon's data picks one requirement in a fixed order: a diamond price above 0, then
        // an unlock level above 0, then an unlock stage above 0. If none is above 0, the click
        // does nothing.
        if (tarWeapon.getGameWeaponPurchaseDiamond() > 0)
        {
            var needPrice = (double)tarWeapon.getGameWeaponPurchaseDiamond();
            if (gProfile.getUserDiamond() >= needPrice)
            {
                var pWeapon = gProfile.getMainHeroMap()[1].getWeaponMap()[(int)unlockWeaponId];

                // Only a weapon still at level 0 or below is unlocked and charged, so a repeat
                // click on an unlocked weapon spends nothing.
                if (pWeapon.getGameWeaponLevel() <= 0)
                {
                    pWeapon.setGameWeaponLevel((ObscuredDouble)1d);
                    // The price is subtracted with a floor of 0. For example, 500 diamonds minus a
                    // price of 300 leaves 200, and label 5 is then redrawn with the new total.
                    StaticDataManager.getInstance().UpdateDiamondValue(System.Math.Max(0d, (double)gProfile.getUserDiamond() - needPrice), false);
                    TI.PutText(5, FormatUtils.FormatNoDecimal(gProfile.getUserDiamond()));
                    UnlockDataAndText(pWeapon);
                }
            }
            else
            {
                ShortNoticeWordManager.GetInstance().PlayText(Input.mousePosition, GameText.getInstance().Common_Diamond_Not_enough);
                SoundFXManager.GetInstance().PlayCancelButton();
            }
        }
        else if (tarWeapon.getGameWeaponUnlockLv() > 0)
        {
            if (gProfile.getMainHeroMap()[1].getLevel() >= tarWeapon.getGameWeaponUnlockLv())
            {
                var pWeapon = gProfile.getMainHeroMap()[1].getWeaponMap()[(int)unlockWeaponId];

                if (pWeapon.getGameWeaponLevel() <= 0)
                {
                    pWeapon.setGameWeaponLevel((ObscuredDouble)1d);
                    UnlockDataAndText(pWeapon);
                }
            }
            else
            {
                ShortNoticeWordManager.GetInstance().PlayText(Input.mousePosition, GameText.getInstance().Common_LV_Not_enough);
                SoundFXManager.GetInstance().PlayCancelButton();
            }
        }
        else if (tarWeapon.getGameWeaponUnlockStage() > 0)
        {
            // Setting 114 is compared with the weapon's unlock stage. RefreshAllData shows the
            // same value as the mission count.
            DataObject.UserSetting userStageSetting = StaticDataManager.getUserSettingMapItem(114);
            var curStageValue = userStageSetting.getItemValue();
            if (curStageValue >= tarWeapon.getGameWeaponUnlockStage())
            {
                var pWeapon = gProfile.getMainHeroMap()[1].getWeaponMap()[(int)unlockWeaponId];

                if (pWeapon.getGameWeaponLevel() <= 0)
                {
                    pWeapon.setGameWeaponLevel((ObscuredDouble)1d);
                    UnlockDataAndText(pWeapon);
                }
            }
            else
            {

                ShortNoticeWordManager.GetInstance().PlayText(Input.mousePosition, GameText.getInstance().Common_Stage_Not_enough);
                SoundFXManager.GetInstance().PlayCancelButton();
            }
        }
    }

    void UnlockDataAndText(DataObject.GameWeapon gw)
    {
        var value = (double)gw.getGameWeaponEffectValue();

        LeanTween.scale(currentSelectedEquip.GetComponent<RectTransform>(), new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setEase(LeanTweenType.punch);
        currentSelectedEquip.UnLockItem(true);
        unlockPanel.SetActive(false);
        unlockedPanel.SetActive(true);
        // Effect text comes from SuperTool_Effect at weapon type minus 1, and the effect value is
        // cut to an int, so 12.7 shows as "+12%".
        screenNotification.PlayNotice(GameText.getInstance().SuperTool_Effect[gw.getGameWeaponType() - 1] + " +" + (int)(value) + "%");
        preSetText();
        Camera.main.GetComponent<BattleManager>().GetMainHero().TriggerPowerUpEffect();
        SoundFXManager.GetInstance().PlayUnlockEquip();

        // Apply-to categories 1 to 5 write their total of unlocked main weapons to settings 131 to
        // 135. Any other category writes nothing.
        if (gw.getGameWeaponApplyTo() == 1)
        {
            StaticDataManager.setUserSettingMapValue(131, (double)FormulaUtils.GetTotalUnlockedMainWeapon(gw.getGameWeaponApplyTo()));
        }
        else if (gw.getGameWeaponApplyTo() == 2)
        {
            StaticDataManager.setUserSettingMapValue(132, (double)FormulaUtils.GetTotalUnlockedMainWeapon(gw.getGameWeaponApplyTo()));
        }
        else if (gw.getGameWeaponApplyTo() == 3)
        {
            StaticDataManager.setUserSettingMapValue(133, (double)FormulaUtils.GetTotalUnlockedMainWeapon(gw.getGameWeaponApplyTo()));
        }
        else if (gw.getGameWeaponApplyTo() == 4)
        {
            StaticDataManager.setUserSettingMapValue(134, (double)FormulaUtils.GetTotalUnlockedMainWeapon(gw.getGameWeaponApplyTo()));
        }
        else if (gw.getGameWeaponApplyTo() == 5)
        {
            StaticDataManager.setUserSettingMapValue(135, (double)FormulaUtils.GetTotalUnlockedMainWeapon(gw.getGameWeaponApplyTo()));
        }

        var gProfile = StaticDataManager.getInstance().GetGameProfile();
        // Hero costs and main hero stats are recomputed after the weapon level has changed.
        FormulaUtils.RefreshAllHeroCost(gProfile);
        FormulaUtils.RefreshMainHero(gProfile);
    }

    void preSetText()
    {
        TI.PutText(0, GameText.getInstance().Hero_changeName);
        TI.PutText(1, GameText.getInstance().Hero_heroStatus);
        TI.PutText(11, StaticDataManager.getInstance().GetGameProfile().getUserDisplayName());
        TI.PutText(12, FormatUtils.FormatHP(StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getLevel()));

        // The page is redrawn with the stored currentPage, which starts at 1.
        RefreshAllData(currentPage);
    }

    public void RefreshAllData(int pageNum)
    {
        currentPage = pageNum;
        var gProfile = StaticDataManager.getInstance().GetGameProfile();
        var tarHero = gProfile.getMainHeroMap()[1];
        var complishedMission = StaticDataManager.getUserSettingMapItem(114).getItemValue();
        TI.PutText(2, GameText.getInstance().Mission_Text + " " + FormatUtils.FormatNoDecimal(complishedMission));
        TI.PutText(5, FormatUtils.FormatNoDecimal(gProfile.getUserDiamond()));
        // Pages 1 to 5 read main weapon effects 13, 3, 6, 4 and 1 with the matching langMap title.
        // For any other page only the mission and diamond labels change.
        if (pageNum == 1)
        {
            TI.PutText(13, GameText.getInstance().langMap[880013]);
            TI.TextItems[6].GetComponent<SelfTextCountingLabel>().AssignValueFromZero(FormulaUtils.GetMainWeaponEffect(13));
        }
        else if (pageNum == 2)
        {
            TI.PutText(13, GameText.getInstance().langMap[880003]);
            TI.TextItems[6].GetComponent<SelfTextCountingLabel>().AssignValueFromZero(FormulaUtils.GetMainWeaponEffect(3));
        }
        else if (pageNum == 3)
        {
            TI.PutText(13, GameText.getInstance().langMap[880006]);
            // Page 3 shows its effect negated, so an effect of -15 is counted up to 15.
            TI.TextItems[6].GetComponent<SelfTextCountingLabel>().AssignValueFromZero(-FormulaUtils.GetMainWeaponEffect(6));
        }
        else if (pageNum == 4)
        {
            TI.PutText(13, GameText.getInstance().langMap[880004]);
            TI.TextItems[6].GetComponent<SelfTextCountingLabel>().AssignValueFromZero(FormulaUtils.GetMainWeaponEffect(4));
        }
        else if (pageNum == 5)
        {
            TI.PutText(13, GameText.getInstance().langMap[880001]);
            TI.TextItems[6].GetComponent<SelfTextCountingLabel>().AssignValueFromZero(FormulaUtils.GetMainWeaponEffect(1));
        }
    }

    void setRedDot()
    {
        for(int loop = 0; loop < 5; loop++)
        {
            if(redDot_num[loop] > 0)
            {
                redDot_btn[loop].SetActive(true);
            }
            else
            {
                redDot_btn[loop].SetActive(false);
            }
        }
    }

    public void addRedDot(int _id, bool _b)
    {
        // A true flag changes no counter. A false flag lowers the category's counter and asks
        // SmallUIScript to recheck. The counter has no floor, and setRedDot hides the dot at 0 or
        // below.
        if (_b == true)
        {
        }
        else
        {
            redDot_num[_id - 1]--;
            GameObject.Find("BigUI").GetComponent<SmallUIScript>().CheckWeaponRedDot();
        }
        setRedDot();
    }
    public void SetupRedDot()
    {
        for(int loop = 0; loop < 5; loop++)
        {
            // Every dot and counter is reset first, so a repeat call rebuilds the counts rather
            // than adding to them.
            redDot_btn[loop].SetActive(false);
            redDot_num[loop] = 0;
        }

        List<GameWeapon> wList = GameObject.Find("BigUI").GetComponent<SmallUIScript>().GetUnlockWEaponList();
        foreach (var i in wList)
        {
            // Each unlockable weapon adds one to its category at index category minus 1. A
            // category outside 1 to 5 would index outside the array.
            redDot_num[i.getGameWeaponApplyTo() - 1]++;
        }
        setRedDot();
    }

    void moveWeaponBoard(float _x)
    {
        // Only x is replaced and y is kept, so the tween moves the board sideways.
        WeaponBoard.GetComponent<RectTransform>().anchoredPosition = new Vector3(_x, WeaponBoard.GetComponent<RectTransform>().anchoredPosition.y, 0);
    }

    void moveButtonList(float _x)
    {
        ButtonList.GetComponent<RectTransform>().anchoredPosition = new Vector3(_x, ButtonList.GetComponent<RectTransform>().anchoredPosition.y, 0);
    }

    void moveInfo(float _y)
    {
        Info.GetComponent<RectTransform>().anchoredPosition = new Vector3(Info.GetComponent<RectTransform>().anchoredPosition.x, _y, 0);
    }

    void OnDestroy()
    {
        // Clears the static reference so GetWeaponBoard returns null once this board is destroyed.
        instance = null;
        currentSelectedEquip = null;
    }
}
