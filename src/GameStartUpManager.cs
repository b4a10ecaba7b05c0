/*
 * Runs the character-select and name-entry screen. Start animates in two portraits, then fills the
 * default name and, one second later, ShowMainCharacterModel pulls two named scene models under
 * this object at marker positions. startGame calls the callback at once if a local profile loads,
 * and otherwise shows the input screen. OnSelectGender and ResumeBackToCharacter toggle between
 * choosing and naming. inputNameEnd, then startCreateAccount and OnEnterConfirmed, build and save
 * the profile, turn off the screen's cameras, start the mission and destroy this object.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// Select man lady panel and input profile name panel.
/// </summary>
public class GameStartUpManager : MonoBehaviour
{
    public GameObject InputPanel;
    public GameObject InputBox;
    public GameObject BlackMask;
    public GameObject SelectChar;
    public GameObject manPosition;
    public GameObject ladyPosition;
    public GameObject LoadingBar;
    public Camera modelCamera;
    public Camera particleCamera;
    public Image warrior;
    public Image lady;
    public ParticleSystem selectParticle;
    public InputField inputFieldBox;

    /// <summary>
    /// Stored by startGame and invoked there only when a saved profile loads.
    /// </summary>
    private DispatchCallback callBack;
    private string newUserName;
    /// <summary>
    /// 0 selects the male model; any other value is taken as female in OnSelectGender.
    /// </summary>
    private int genderId;

    // Use this for initialization
    void Start()
    {
        // Each portrait scales down from 1.5 to 1 and fades in from 0 to full alpha over half a
        // second.
        LeanTween.scale(warrior.GetComponent<RectTransform>(), new Vector3(1.0f, 1.0f, 1.0f), 0.5f).setFrom(new Vector3(1.5f, 1.5f, 1.5f));
        LeanTween.alpha(warrior.GetComponent<RectTransform>(), 1.0f, 0.5f).setFrom(0.0f);
        LeanTween.scale(lady.GetComponent<RectTransform>(), new Vector3(1.0f, 1.0f, 1.0f), 0.5f).setFrom(new Vector3(1.5f, 1.5f, 1.5f));
        LeanTween.alpha(lady.GetComponent<RectTransform>(), 1.0f, 0.5f).setFrom(0.0f);
        StaticHelper.DispatchAfter(this, delegate
        {
            inputFieldBox.text = GameText.getInstance().DefaultPlayerName;
            // Invoke looks the method up by its string name, so renaming ShowMainCharacterModel
            // breaks this call without a compile error.
            Invoke("ShowMainCharacterModel", 1);

            SoundFXManager.GetInstance().PlayShowPage();

        }, 0.1f);
    }

    private void ShowMainCharacterModel()
    {
        // GameObject.Find matches these exact names and returns null if no such object exists in
        // the scene, in which case the GetComponent calls below throw.
        GameObject maleCharacter = GameObject.Find("Blade_Warrior_Main");
        GameObject femaleCharacter = GameObject.Find("Akane_phoenix");

        maleCharacter.GetComponent<WarriorManager>().DemoPlay();
        femaleCharacter.GetComponent<WarriorManager>().DemoPlay();

        // Reparenting makes the marker-based local positions apply, and means the models are
        // destroyed together with this object in OnEnterConfirmed.
        maleCharacter.transform.parent = this.gameObject.transform;
        femaleCharacter.transform.parent = this.gameObject.transform;

        maleCharacter.transform.localPosition = manPosition.transform.localPosition;
        femaleCharacter.transform.localPosition = ladyPosition.transform.localPosition;
        maleCharacter.transform.localRotation = manPosition.transform.localRotation;
        femaleCharacter.transform.localRotation = ladyPosition.transform.localRotation;
        maleCharacter.transform.localScale = new Vector3(200, 200, 200);
        femaleCharacter.transform.localScale = new Vector3(200, 200, 200);

        SoundFXManager.GetInstance().PlayWelcomeMusic();
    }

    public delegate void DispatchCallback();

    public void startGame(DispatchCallback _callBack)
    {
        callBack = _callBack;
        
        // A successful local load skips name entry entirely.
        if (StaticDataManager.LoadGameProfile_Locally())
        {
            callBack();
        }
        else
        {
            //show input
            inputFieldBox.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            this.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    public void OnSelectGender(int gender)
    {
        SoundFXManager.GetInstance().PlayUnlockRaisingItem();
        genderId = gender;
        InputPanel.SetActive(true);
        LeanTween.cancel(BlackMask);
        LeanTween.cancel(InputBox);
        LeanTween.alpha(BlackMask.GetComponent<RectTransform>(), 0.8f, 0.5f);
        LeanTween.move(InputBox.GetComponent<RectTransform>(), new Vector3(0.0f, 120.0f, 0.0f), 0.8f).setEase(LeanTweenType.easeOutQuad);

        GameObject maleCharacter = GameObject.Find("Blade_Warrior_Main");
        GameObject femaleCharacter = GameObject.Find("Akane_phoenix");

        // The chosen model slides to x -317 or 317, while the other one is moved 2000 units up and
        // its portrait greyed; ResumeBackToCharacter puts both back at their markers.
        if (gender == 0)
        {
            this.lady.color = Color.gray;
            this.selectParticle.transform.localPosition = new Vector3(-250.0f, 0f, 0f);
            this.selectParticle.Play();
            femaleCharacter.transform.localPosition = new Vector3(0f, 2000f, 0f);

            LeanTween.moveLocalX(maleCharacter, -317f, 0.3f);
        }
        else
        {
            this.warrior.color = Color.gray;
            this.selectParticle.transform.localPosition = new Vector3(250.0f, 0.0f, 0.0f);
            LeanTween.moveLocalX(femaleCharacter, 317f, 0.3f);
            maleCharacter.transform.localPosition = new Vector3(0f, 2000f, 0f);
            this.selectParticle.Play();
        }
    }

    public void ResumeBackToCharacter()
    {
        // The panel is deactivated only after the slide-out finishes, so it stays visible while
        // the box animates away.
        LeanTween.move(InputBox.GetComponent<RectTransform>(), new Vector3(0.0f, 2000.0f, 0.0f), 0.8f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
            {
                InputPanel.SetActive(false);
            }
        );
        LeanTween.alpha(BlackMask.GetComponent<RectTransform>(), 0.0f, 0.5f);

        SoundFXManager.GetInstance().PlayMenuClick();

        GameObject maleCharacter = GameObject.Find("Blade_Warrior_Main");
        GameObject femaleCharacter = GameObject.Find("Akane_phoenix");

        this.lady.color = Color.white;
        this.warrior.color = Color.white;

        maleCharacter.transform.localPosition = manPosition.transform.localPosition;
        femaleCharacter.transform.localPosition = ladyPosition.transform.localPosition;

        maleCharacter.SetActive(true);
        femaleCharacter.SetActive(true);
    }

    public void startCreateAccount()
    {
        // newUserName is filled by inputNameEnd, and genderId by OnSelectGender, before this runs.
        StaticDataManager.BuildNewProfile(newUserName, genderId);
        SaveDataManager.SaveGame_Now();
        OnEnterConfirmed();
    }

    public void OnEnterConfirmed()
    {

        // Both cameras that render this screen are turned off before it is destroyed.
        particleCamera.gameObject.SetActive(false);
        modelCamera.gameObject.SetActive(false);

        SoundFXManager.GetInstance().PlayUnlockRaisingItem();

        MissionManager.GetInstance().StartMission2();
        // Destroying this object also removes the reparented character models.
        Destroy(this.gameObject);
    }

    public void inputNameEnd()
    {
        newUserName = inputFieldBox.text;
        startCreateAccount();
    }
}
