/*
 * Runs a limited-time welcome offer panel that removes itself when its window ends. Start fixes
 * the deadline seven days after the first launch in the WelcomePack_End PlayerPrefs key. Update
 * counts the remaining seconds down, deleting the key and the object once they run out.
 * SwitchToButton and SwitchToBoard move the panel between a small timer button in
 * UiCanvasRightDown and the full board in UiCanvasMiddle, and ShowOut fills the board's contents.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class WelcomePack : MonoBehaviour
{


    public Text attackText;
    public GameObject weaponImage;
    public GameObject diamondImage;
    public Text diamondCount;

    public GameObject PackPart_Board;
    public GameObject ButtonPart_Frame;
    public GameObject ButtonPart_TimerFrame;
    public Text ButtonPart_TimerText;

    private bool inBoard;
    DateTime endTime;
    float remainSecond;
    private static WelcomePack instance;

    public static WelcomePack GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void Start()
    {
        inBoard = false;

        // The key is written only when absent, so the deadline stays fixed across launches; it is
        // saved with DateTime.ToString and read back with DateTime.Parse, both in local time and
        // the current culture.
        if (!PlayerPrefs.HasKey("WelcomePack_End"))
        {
            DateTime dateTime = new DateTime();
            dateTime = DateTime.Now.AddDays(7);
            PlayerPrefs.SetString("WelcomePack_End", dateTime.ToString());
        }

        endTime = new DateTime();
        endTime = DateTime.Parse(PlayerPrefs.GetString("WelcomePack_End"));
        remainSecond = (float)(endTime - DateTime.Now).TotalSeconds;
    }

    public  void ShowOut()
    {
        DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
        DataObject.GameWeapon mega_w = profile.getMainHeroMap()[(int)Type_MainCharacter.MAIN_HERO_MELRANOR].getWeaponMap()[(int)Type_MainWeapon.SNOW_BOTTLE];
        // If the SNOW_BOTTLE weapon already has a level, the weapon reward is hidden and the
        // diamond icon is centred horizontally; otherwise the board shows that weapon's effect
        // value as a percentage.
        if ((double)mega_w.getGameWeaponLevel() > 0)
        {
            weaponImage.SetActive(false);
            diamondCount.text = "x850";
            diamondImage.transform.localPosition=new Vector3(0, diamondImage.transform.localPosition.y, diamondImage.transform.localPosition.z);
        }
        else
        {
            attackText.text = GameText.getInstance().SuperTool_Effect[12] + ":" + HeroCharacterDatabase.getInstatnce().GetMainWeapon()[(int)Type_MainWeapon.SNOW_BOTTLE].getGameWeaponEffectValue() + "%";
        }

        if (gameObject.transform.localScale.x < 1)
        {
            LeanTween.scale(this.gameObject, new Vector3(1f, 1f, 1f), 0.25f);
        }
    }

    public void BuyWelcomeBox()
    {

        InAppPurchaseManager.GetInstance().InAppPurchaseRequest(8, 500, 3.99, gameObject.transform.position);
    }



    public void ExitPage()
    {
        LeanTween.scale(this.gameObject, new Vector3(0f, 0f, 0f), 0.2f).setOnComplete(() =>
        {
            instance = null;
            Destroy(gameObject);
        });

    }

    public void SwitchToButton(bool fromBoard=false)
    {
        inBoard = true;
        float t = 0.5f;
        // Without fromBoard, the switch takes 0.01 seconds, so it looks instant.
        if (!fromBoard)
        {
            t = 0.01f;
        }

        this.gameObject.transform.parent = GameObject.Find("UiCanvasRightDown").transform;
        // The board shrinks in a third of the move time, so it is gone before the panel reaches
        // the corner.
        LeanTween.scale(PackPart_Board, new Vector3(0, 0, 0), t/3);
        LeanTween.scale(this.gameObject, new Vector3(0.65f, 0.65f, 0.65f), t);
        LeanTween.moveLocal(ButtonPart_Frame, new Vector3(-100, 210, 0), t);
        LeanTween.moveLocal(this.gameObject, new Vector3(568, -370, 0), t).setOnComplete(() =>
        {
            ButtonPart_TimerFrame.SetActive(true);
        });
    }

    public void SwitchToBoard()
    {
        SoundFXManager.GetInstance().PlaySwitchPage();

        inBoard = false;
        float t = 0.5f;

        this.gameObject.transform.parent = GameObject.Find("UiCanvasMiddle").transform;
        LeanTween.scale(PackPart_Board, new Vector3(1.3f, 1.3f, 1.3f), t/3);
        LeanTween.moveLocal(ButtonPart_Frame, new Vector3(-280, 210, 0), t);

        LeanTween.scale(this.gameObject, new Vector3(1f, 1f, 1f), t);
        LeanTween.moveLocal(this.gameObject, new Vector3(0, 0, 0), t).setOnComplete(() =>
        {
            ButtonPart_TimerFrame.SetActive(false);
            // Refreshes the offer contents and brings the panel to full scale once it is back in
            // the middle.
            ShowOut();
        });
    }
    // Update is called once per frame
    void Update()
    {

        if (remainSecond > 0)
        {
            remainSecond -= Time.deltaTime;
            if (ButtonPart_TimerText.gameObject.activeInHierarchy)
            {
                ButtonPart_TimerText.text = FormatUtils.TimeInMinHour(remainSecond);
            
            }
        }
        else
        {
            // This also runs on the first frame if the deadline has already passed; with the key
            // gone, the next Start begins a new seven-day window.
            PlayerPrefs.DeleteKey("WelcomePack_End");
            instance = null;
            Destroy(this.gameObject);

        }


    }


}
