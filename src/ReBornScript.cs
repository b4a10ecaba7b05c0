/*
 * Fills and runs the time travel popup. dataInput reads the game profile to work out the current
 * and next travel milestones, their reward multipliers, the cube reward and the diamond price, and
 * writes these into numbered slots of two TextInputter components. From the popup the player can
 * leave, travel normally, or pay diamonds to skip. Both travel paths pass CalculateActualReward to
 * BigUIScript and then kill the popup. A confirmation box is tweened in and out, and while it is
 * open Update polls the diamond balance so the displayed value stays current.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

using System;

using AssemblyCSharp;

using DataObject;

public class ReBornScript : MonoBehaviour {

    //UI
    public Image rebornIcon;
    public TextInputter TI;

    public TextInputter TI2;
    public GameObject progress;

    //Immersive command
    public Button decideButton;
    public RectTransform ConfirmBox;
    public RectTransform ConfirmBox_hb;

    /// <summary>
    /// Floor for mission ids in the milestone math; lower ids are treated as 100.
    /// </summary>
    private ObscuredInt TRAVEL_MISSION = 100;
    private bool openBox = false;

    // Use this for initialization
    void Awake()
    {
        init();
    }

	void Start () {
	
	}

    void init ()
    {
        // Parks the dimming overlay 2000 units up, off screen until OpenPopBox moves it.
        ConfirmBox_hb.anchoredPosition3D = new Vector3(0, 2000, 0);
    }

    public void Setup ()
    {
        dataInput();
    }

    private void dataInput()
    {
        GameProfile game = StaticDataManager.getInstance().GetGameProfile();

        //Icon
        if (game.getMainHeroMap()[1].getElementType() == 0)
        {
            // Hero key 1 with element type 0 uses sprite 0; any other type uses sprite 1.
            rebornIcon.GetComponent<SpriteChooser>().ChangeSprite(0);
        }
        else
        {
            rebornIcon.GetComponent<SpriteChooser>().ChangeSprite(1);
        }

        int currentMissionId = (int)(double)game.getUserCurrentMissionId();
        if (currentMissionId < TRAVEL_MISSION)
        {
            currentMissionId = TRAVEL_MISSION;
        }

        // Rounds down to a multiple of 20; for example mission 173 gives difference 13, current
        // milestone 160 and next milestone 180.
        int differenceMissionId = currentMissionId % 20;
        int currentTravelMissionId = currentMissionId - differenceMissionId;

        if(currentTravelMissionId < TRAVEL_MISSION)
        {
            currentTravelMissionId = TRAVEL_MISSION;
        }

        int nextTravelMissionId = currentTravelMissionId + 20;

        // Every 20 missions past 100 add 0.4, so next always starts 0.4 above current before the
        // bonus below; milestone 160 gives 2.2 and 2.6.
        var currentMultiplier = 1 + (2 * (currentTravelMissionId - TRAVEL_MISSION))/100f;
        var nextMultiplier = currentMultiplier + 0.4f;

        // Adds 0.1 for each started 50 missions beyond 150. For 180 that is ceil(30 / 50) = 1, so
        // next becomes 2.7; 160 likewise raises current to 2.3.
        nextMultiplier += (Mathf.CeilToInt(Mathf.Max(0, nextTravelMissionId - 150) / 50f)) * 0.1f ;
        currentMultiplier += (Mathf.CeilToInt(Mathf.Max(0, currentTravelMissionId - 150) / 50f )) * 0.1f;

        TI2.PutText(0, GameText.getInstance().langMap[120018]);
        TI2.PutText(1, currentTravelMissionId + "(x" + FormatUtils.FormatOneDecimal(currentMultiplier) + ")");
        TI2.PutText(2, GameText.getInstance().langMap[120018]);
        TI2.PutText(3, nextTravelMissionId + "(x" + FormatUtils.FormatOneDecimal(nextMultiplier) + ")");

        // Slot 4 shows the raw mission id, while TI slot 13 shows the id after clamping to at
        // least 100.
        TI2.PutText(4, (int)(double)game.getUserCurrentMissionId());

        // The marker rises 383 units across one 20-mission span from y -218; difference 13 gives
        // 383 × 0.65 − 218 ≈ 31.
        progress.GetComponent<RectTransform>().anchoredPosition = new Vector2(435, 383 * (differenceMissionId / 20f) - 218);

        //Reward
        TI.PutText(13, currentMissionId);
        TI.PutText(14, "x " + currentMultiplier.ToString());

        ObscuredDouble cubeConversionAdditionalEffect = FormulaUtils.GetCubeConversionAdditionalEffect();
        // Shown as a truncated whole percent clamped at zero, so 0.257 shows "+ 25%".
        var cubeConversionAdditionalEffectPercent = (int) System.Math.Max(0, cubeConversionAdditionalEffect * 100);
        TI.PutText(15, "+ " + cubeConversionAdditionalEffectPercent + "%");
        ObscuredDouble reward = CalculateActualReward();
        TI.PutText(12, FormatUtils.FormatNoDecimal(reward));

        string desc = GameText.getInstance().langMap[4050015];
        string itemName = MelsatixUtils.colorWord(GameText.getInstance().Text_SpaceCube,"00ffff");
        desc = desc.Replace("<ITEM>", itemName);
        TI.PutText(17, desc);

        //Create Energy Cube Text
        TI.PutText(16, GameText.getInstance().langMap[9990039]);

        TI.PutText(18,"+ " + FormatUtils.FormatNoDecimal(StaticDataManager.getUserSettingMapItem(149).getItemValue()*5) + "%");

        string summary = MelsatixUtils.colorWord(GameText.getInstance().langMap[4050030] + " x " + FormatUtils.FormatNoDecimal(reward), "0000ff");
        TI.PutText(19, GameText.getInstance().langMap[4050048].Replace("<VALUE>", summary));

        TI.PutText(20, FormatUtils.FormatNoDecimal(game.getUserDiamond()));




        // The price rises 50 per hundred missions; mission 250 gives (2 − 1) × 50 + 300 = 350.
        // Negative results reset to 300.
        costOfDiamond = ((int)(game.getUserCurrentMissionId() / 100) - 1) * 50 + 300;
        if(costOfDiamond < 0)
        {
            costOfDiamond = 300;
        }
        TI.PutText(21, FormatUtils.FormatNoDecimal(costOfDiamond));
    }

    public void Exit ()
    {
        // Disabled before leaving so the button cannot be pressed again.
        decideButton.interactable = false;
        SoundFXManager.GetInstance().PlaySwitchPage();

        BigUIScript.GetInstance().HideTimeTravel();
        PopUpBoardScript.KillRebornBox();
    }

    public void DecideToGo ()
    {
        decideButton.interactable = false;
        //Change the time
	    BigUIScript.GetInstance().DecideTimeTravel(CalculateActualReward());
        PopUpBoardScript.KillRebornBox();
    }

    private ObscuredDouble CalculateActualReward ()
    {
        ObscuredDouble cubeCount = FormulaUtils.GetRebornCube();
        // Cubes times the conversion effect, plus cubes times (1 + value × 5 / 100) from setting
        // 149. For example, 100 cubes with effect 0.2 and setting value 20 give 20 + 100 × 2 =
        // 220.
        ObscuredDouble reward = cubeCount * FormulaUtils.GetCubeConversionAdditionalEffect() + cubeCount * (1 + StaticDataManager.getUserSettingMapItem(149).getItemValue() * 5 / 100);
        return reward;
    }

    /// <summary>
    /// dataInput overwrites this, so DecideToGoWithDiamond charges the displayed price only after
    /// Setup has run.
    /// </summary>
    ObscuredDouble costOfDiamond = 300;//The starting diamond to reborn.
    public void DecideToGoWithDiamond ()
    {
        GameProfile game = StaticDataManager.getInstance().GetGameProfile();
        // With enough diamonds, skips the travel, closes the box and deducts the price by adding
        // its negative.
        if (game.getUserDiamond() >= costOfDiamond)
        {
            //Change the time
            BigUIScript.GetInstance().SkipTimeTravel(CalculateActualReward());
            PopUpBoardScript.KillRebornBox();

            //deduct the diamond
            StaticDataManager.getInstance().AddDiamondValue(0 - costOfDiamond);
            SoundFXManager.GetInstance().PlayCashout(); //Play Sound
        }
        else
        {
            // When short of diamonds, opens the diamond box with the shortfall; for example a
            // price of 350 and a balance of 120 ask for 230.
            PopUpBoardScript.CallPopDiamondBox((int)(double)costOfDiamond - (int)(double)game.getUserDiamond());
            SoundFXManager.GetInstance().PlaySwitchPage();
        }
    }

    public void OpenPopBox()
    {

        LeanTween.move(ConfirmBox, Vector3.zero, 0.6f).setEase(LeanTweenType.easeOutCubic);
        // The overlay is moved on screen instantly and then faded to about 47% opacity.
        ConfirmBox_hb.anchoredPosition3D = new Vector3(0, 0, 0);
        LeanTween.alpha(ConfirmBox_hb, 0.47058824f, 0.4f);

        openBox = true;
        SoundFXManager.GetInstance().PlaySwitchPage();
    }

    public void ClosePopBox()
    {

        LeanTween.move(ConfirmBox, new Vector3(0, 2000, 0), 0.4f).setEase(LeanTweenType.easeInCubic);
        // The overlay is moved off screen only after its fade completes, so it stays visible while
        // fading out.
        LeanTween.alpha(ConfirmBox_hb, 0, 0.4f).setEase(LeanTweenType.easeOutBounce).setOnComplete(delegate()
        {
            ConfirmBox_hb.anchoredPosition3D = new Vector3(0, 2000, 0);
        });

        openBox = false;
        SoundFXManager.GetInstance().PlayCancelButton();
    }

    /// <summary>
    /// Starts at the 0.8 s threshold so that the first frame after opening refreshes at once.
    /// </summary>
    float currentTime = 0.8f;

    /// <summary>
    /// Sentinel -1 so that the first poll rewrites the balance text unless the balance is exactly
    /// -1.
    /// </summary>
    ObscuredDouble currentDiamond = -1;
    // Update is called once per frame
    void Update()
    {
        if(openBox)
        {
            currentTime += Time.deltaTime;
            // Reads the profile roughly every 0.8 s and rewrites slot 20 only when the balance has
            // changed.
            if (currentTime > 0.8f)
            {
                currentTime = 0;
                GameProfile game = StaticDataManager.getInstance().GetGameProfile();
                if(currentDiamond != game.getUserDiamond())
                {
                    currentDiamond = game.getUserDiamond();
                    TI.PutText(20, FormatUtils.FormatNoDecimal(game.getUserDiamond()));
                }
            }
        }

    }
}
