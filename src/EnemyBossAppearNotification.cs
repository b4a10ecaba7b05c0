/*
 * Shows a two-second danger banner: bars slide in, the danger text flashes, then every piece
 * returns to its start. Start records each piece's starting color and local position.
 * PlayBossAppearNotification resets them, starts the slides and schedules a reset after 2 seconds.
 * Update flashes the text alpha while Showing is true.
 */
using UnityEngine;

public class EnemyBossAppearNotification : MonoBehaviour {
    private static EnemyBossAppearNotification Instance;

    public GameObject Base;
    public GameObject UpperBar;
    public GameObject UpperBar_Text;
    public GameObject LowerBar;
    public GameObject LowerBar_Text;
    public TextMesh DangerText;
    public TextMesh DangerText_Outline;

    // Flash Danger Text
    private float flashCounter = 0f;
    private Color DangerText_Color;
    private Color DangerText_Outline_Color;
    /// <summary>
    /// Flash direction: false while alpha rises, true while it falls.
    /// </summary>
    private bool FlashDown = false;

    private bool Showing = false;

    // Reset Element Pos
    private Vector3 UpperBar_Pos;
    private Vector3 UpperBar_Text_Pos;
    private Vector3 LowerBar_Pos;
    private Vector3 LowerBar_Text_Pos;
    private Vector3 Base_Pos;

    private void Awake()
    {
        Instance = this;
    }

    void Start () {
        DangerText_Color = DangerText.color;
        DangerText_Outline_Color = DangerText_Outline.color;

        UpperBar_Pos = UpperBar.transform.localPosition;
        UpperBar_Text_Pos = UpperBar_Text.transform.localPosition;
        LowerBar_Pos = LowerBar.transform.localPosition;
        LowerBar_Text_Pos = LowerBar_Text.transform.localPosition;
        Base_Pos = Base.transform.localPosition;

    }

    public static EnemyBossAppearNotification GetInstance()
    {
        return Instance;
    }
    
    private void ResetPos()
    {
        Base.transform.localPosition = Base_Pos;
        // Alpha is zeroed in the stored colors too, so the next flash starts from transparent.
        DangerText_Color.a = 0;
        DangerText_Outline_Color.a = 0;
        DangerText.color = DangerText_Color;
        DangerText_Outline.color = DangerText_Outline_Color;

        UpperBar.transform.localPosition = UpperBar_Pos;
        UpperBar_Text.transform.localPosition = UpperBar_Text_Pos;
        LowerBar.transform.localPosition = LowerBar_Pos;
        LowerBar_Text.transform.localPosition = LowerBar_Text_Pos;
    }
    
    public void PlayBossAppearNotification()
    {
        Showing = true;
        ResetPos();
        flashCounter = 0f;
        FlashDown = false;

        // Base is moved to this spot for the banner; ResetPos later returns it to the position
        // recorded in Start.
        Base.transform.localPosition = new Vector3(0f, 0.75f, 1f);

        // Showing
        iTween.MoveTo(UpperBar, iTween.Hash("x", 0f, "time", 0.3f, "islocal", true));
        // The bars reach x 0 in 0.3 s, and their texts then drift for 1.5 s after a 0.3 s delay.
        iTween.MoveTo(UpperBar_Text, iTween.Hash("x", -0.013f, "time", 1.5f, "islocal", true, "delay", 0.3f));
        iTween.MoveTo(LowerBar, iTween.Hash("x", 0f, "time", 0.3f, "islocal", true));
        iTween.MoveTo(LowerBar_Text, iTween.Hash("x", 0.024f, "time", 1.5f, "islocal", true, "delay", 0.3f));


        StaticHelper.DispatchAfter(this, () => {
            // Cancel Show
            ResetPos();

            // Clearing Showing stops the flashing in Update, leaving the text at the zero alpha
            // ResetPos just set.
            Showing = false;
        }, 2f);
    }

    // Update is called once per frame
    void Update () {
	    if(Showing)
        {
            // Alpha steps by 0.1 each frame, so one rise or fall takes about ten frames and the
            // flash speed follows the frame rate. flashCounter tracks the same value to decide
            // when to turn.
            if (flashCounter > 0f && FlashDown)
            {
                flashCounter -= 0.1f;
                DangerText_Color.a -= 0.1f;
                DangerText_Outline_Color.a -= 0.1f;
                DangerText.color = DangerText_Color;
                DangerText_Outline.color = DangerText_Outline_Color;

                if (flashCounter <= 0f)
                {
                    FlashDown = false;
                }
            }
            else
            {
                flashCounter += 0.1f;
                DangerText_Color.a += 0.1f;
                DangerText_Outline_Color.a += 0.1f;
                DangerText.color = DangerText_Color;
                DangerText_Outline.color = DangerText_Outline_Color;

                if (flashCounter >= 1f)
                {
                    FlashDown = true;
                }
            }
        }

    }
}
