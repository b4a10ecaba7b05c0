/*
 * Plays a quest-complete popup that reveals up to three stars, flies them to the quest progress
 * button and then removes itself. Setup uses timed Invoke calls to schedule each star's pop, its
 * sound and particle burst, and the moment the confirm button unlocks; starNo decides how many
 * stars play. Exit is reached either from the button or automatically four seconds after
 * unlocking. It runs the chain exitAni, exitAni2, exitAni3, realExit, with each stage invoking the
 * next once its tween time has passed. The exited flag lets that chain start only once.
 */
using UnityEngine;
using UnityEngine.UI;


using CodeStage.AntiCheat.ObscuredTypes;

using AssemblyCSharp;

using DataObject;

public class QuestCompleteBoxScript : MonoBehaviour {

    public GameObject diableObject;
    public Image Starbg;
    public Text message;
    public Button ConfirmBtn;
    public RectTransform starPart;

    public GameObject[] Star = new GameObject[3];
    public GameObject[] StarFx = new GameObject[3];

    /// <summary>
    /// Stars pop in from 1.5x down to 1x, grow to 1.3x before leaving and shrink to 0.2x while
    /// flying; 0.4 s and 0.8 s are the matching tween durations.
    /// </summary>
    private float SCALE = 1.5f;
    private float SCALE2 = 1.3f;
    private float SCALE3 = 0.2f;
    private float SCALE_TIME = 0.4f;
    private float SCALE_TIME2 = 0.8f;

    /// <summary>
    /// TARGET is where the particle effects are parked so they burst on arrival; TARGET2 is where
    /// the stars fly to.
    /// </summary>
    private Vector3 TARGET = new Vector3(-525, 300, 0);
    private Vector3 TARGET2 = new Vector3(-525, 240, 0);

    private int starNo = 0;
    private bool canExit = false;
    private bool exited = false;

    // Use this for initialization
    void Start () {
        // Slides the star row and the panel into place on start.
        LeanTween.move(starPart, new Vector3(0, 122, 0), 0.5f);
        LeanTween.move(diableObject.GetComponent<RectTransform>(), new Vector3(0, 0, 0), 0.5f);
    }

    private void Test ()
    {
        Setup(3);
    }

    public void Setup (int _starNo)
    {
        // The canvas renders through the camera under the BigUI object, so that object must exist
        // when Setup runs.
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("BigUI").transform.Find("Camera").GetComponent<Camera>();
        starNo = _starNo;
        message.text = GameText.getInstance().QuestProgress_TakeStar.Replace("<VALUE>", starNo.ToString());

        Star[0].SetActive(false);
        Star[1].SetActive(false);
        Star[2].SetActive(false);
        ConfirmBtn.interactable = false;

        float currentTime = 0;
        canExit = false;
        // The stars start at 0.1, 0.7 and 1.3 s, and each pop lasts 0.4 s. currentTime therefore
        // sums to 0.5, 1.1 or 1.7 s for one, two or three stars, which is the end of the last pop.
        // With starNo 0 no star plays and the button unlocks without delay.
        if (starNo >= 1)
        {
            Invoke("playStar1", 0.1f);
            currentTime += SCALE_TIME + 0.1f;
        }

        if (starNo >= 2)
        {
            Invoke("playStar2", SCALE_TIME + 0.2f + 0.1f);
            currentTime += SCALE_TIME + 0.2f;
        }

        if (starNo >= 3)
        {
            Invoke("playStar3", SCALE_TIME *2 + 0.4f + 0.1f);
            currentTime += SCALE_TIME + 0.2f;
        }

        Invoke("canExitNow", currentTime);
    }

    void playStar1 ()
    {
        Star[0].SetActive(true);
        Star[0].transform.localScale = new Vector3(SCALE, SCALE, 1);
        LeanTween.scale(Star[0], new Vector3(1, 1, 1), SCALE_TIME).setEase(LeanTweenType.easeInExpo);
        // The sound and particles fire 0.1 s before the 0.4 s shrink ends.
        Invoke("playStar1Fx", SCALE_TIME - 0.1f);
    }

    void playStar1Fx ()
    {
        SoundFXManager.GetInstance().PlayStarAchievemnt(1);
        StarFx[0].GetComponent<ParticleSystem>().Play();
    }

    void playStar2()
    {
        Star[1].SetActive(true);
        Star[1].transform.localScale = new Vector3(SCALE, SCALE, 1);
        LeanTween.scale(Star[1], new Vector3(1, 1, 1), SCALE_TIME).setEase(LeanTweenType.easeInExpo);
        Invoke("playStar2Fx", SCALE_TIME - 0.1f);
    }

    void playStar2Fx()
    {
        SoundFXManager.GetInstance().PlayStarAchievemnt(2);
        StarFx[1].GetComponent<ParticleSystem>().Play();
    }

    void playStar3()
    {
        Star[2].SetActive(true);
        Star[2].transform.localScale = new Vector3(SCALE, SCALE, 1);
        LeanTween.scale(Star[2], new Vector3(1, 1, 1), SCALE_TIME).setEase(LeanTweenType.easeInExpo);
        Invoke("playStar3Fx", SCALE_TIME - 0.1f);
    }

    void playStar3Fx()
    {
        SoundFXManager.GetInstance().PlayStarAchievemnt(3);
        StarFx[2].GetComponent<ParticleSystem>().Play();
    }

    void canExitNow ()
    {
        ConfirmBtn.interactable = true;
        canExit = true;

        // If confirm is not pressed, the popup closes itself four seconds after unlocking.
        Invoke("Exit", 4);
    }

    public void Exit ()
    {
        // Stops the button and the automatic Invoke from both running the exit chain.
        if(exited)
        {
            return;
        }

        SoundFXManager.GetInstance().PlayCollectTreasure();
        exited = true;
        punchBtn(ConfirmBtn.gameObject);

        //Shrink at the same time, move to the question icon
        exitAni();
    }

    private void punchBtn (GameObject btn)
    {
        // Locks the button so it cannot fire again during the exit animation.
        ConfirmBtn.interactable = false;
    }

    private void exitAni ()
    {
        StarFx[0].GetComponent<ParticleSystem>().Stop();
        // Each effect is stopped and moved to TARGET so exitAni3 can replay it there when the
        // stars arrive.
        StarFx[0].GetComponent<RectTransform>().anchoredPosition3D = TARGET;
        if (starNo >= 2)
        {
            StarFx[1].GetComponent<ParticleSystem>().Stop();
            StarFx[1].GetComponent<RectTransform>().anchoredPosition3D = TARGET;
        }
        if (starNo >= 3)
        {
            StarFx[2].GetComponent<ParticleSystem>().Stop();
            StarFx[2].GetComponent<RectTransform>().anchoredPosition3D = TARGET;
        }

        // Stars grow to 1.3x over 0.4 s, and exitAni2 is invoked when that tween ends.
        LeanTween.scale(Star[0], new Vector3(SCALE2, SCALE2, 1), SCALE_TIME).setEase(LeanTweenType.linear);
        if (starNo >= 2)
        {
            LeanTween.scale(Star[1], new Vector3(SCALE2, SCALE2, 1), SCALE_TIME).setEase(LeanTweenType.linear);
        }
        if (starNo >= 3)
        {
            LeanTween.scale(Star[2], new Vector3(SCALE2, SCALE2, 1), SCALE_TIME).setEase(LeanTweenType.linear);
        }

        Invoke("exitAni2", SCALE_TIME);
    }

    private void exitAni2 ()
    {
        // The panel slides far off screen and the star background is hidden, while the stars fly
        // to TARGET2 and shrink to 0.2x over 0.8 s.
        LeanTween.move(diableObject.GetComponent<RectTransform>(), new Vector3(0, 3000, 0), 0.5f);
        Starbg.enabled = false;

        LeanTween.move(Star[0].GetComponent<RectTransform>(), TARGET2, SCALE_TIME2).setEase(LeanTweenType.easeInQuad);
        LeanTween.scale(Star[0], new Vector3(SCALE3, SCALE3, 1), SCALE_TIME2).setEase(LeanTweenType.easeInQuad);
        if (starNo >= 2)
        {
            LeanTween.move(Star[1].GetComponent<RectTransform>(), TARGET2, SCALE_TIME2).setEase(LeanTweenType.easeInQuad);
            LeanTween.scale(Star[1], new Vector3(SCALE3, SCALE3, 1), SCALE_TIME2).setEase(LeanTweenType.easeInQuad);
        }
        if (starNo >= 3)
        {
            LeanTween.move(Star[2].GetComponent<RectTransform>(), TARGET2, SCALE_TIME2).setEase(LeanTweenType.easeInQuad);
            LeanTween.scale(Star[2], new Vector3(SCALE3, SCALE3, 1), SCALE_TIME2).setEase(LeanTweenType.easeInQuad);
        }

        Invoke("exitAni3", SCALE_TIME2);
    }

    private void exitAni3 ()
    {
        Star[0].SetActive(false);
        StarFx[0].GetComponent<ParticleSystem>().Play();
        if (starNo >= 2)
        {
            Star[1].SetActive(false);
            StarFx[1].GetComponent<ParticleSystem>().Play();
        }
        if (starNo >= 3)
        {
            Star[2].SetActive(false);
            StarFx[2].GetComponent<ParticleSystem>().Play();
        }


        //BIG UI stuff goes here
        SoundFXManager.GetInstance().PlayCollectCashBonus();
        // The scale is reset to 1 before the punch so the punch always starts from the same size.
        BigUIScript.GetInstance().questProgressButton.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        LeanTween.scale(BigUIScript.GetInstance().questProgressButton.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.8f).setEase(LeanTweenType.punch);

        // Waits another 0.4 s after the bursts and the punch begin before the popup is destroyed.
        Invoke("realExit", SCALE_TIME);
    }

    private void realExit ()
    {
        PopUpBoardScript.KillQuestStarBox();
    }
}
