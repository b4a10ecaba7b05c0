/*
 * Chat panel for multiplayer rooms. Sending goes out as an RPC on the room manager's NetworkView,
 * and incoming lines are added through the printMessage overloads as Unity rich text. The panel
 * slides between two positions and keeps only the latest six lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiPlayer_ChatBox : MonoBehaviour
{
    public Text chatContent;
    public GameObject chatContentPage;
    public MultiPlayer_OpenOrJoinRoom_Manager mom;
    public InputField chatInputField;
    public GameObject chatWindow;
    public Image hideShowChatRoomButton;

    public SpriteChooser sc;

    /// <summary>
    /// True while the chat window is expanded.
    /// </summary>
    private bool showingRoom = true;

    // Use this for initialization
    void Start()
    {
        chatContent.text = string.Empty;

        HideOrShow(false);
    }

    public void HideOrShow(bool _show)
    {
        // Stores the opposite of the wanted state so the toggle below lands on _show. Start uses
        // this to begin hidden.
        showingRoom = !_show;
        HideOrShow();
    }

    public void HideOrShow()
    {
        showingRoom = !showingRoom;
        if (showingRoom)
        {
            gameObject.GetComponent<RectTransform>().localPosition = new Vector3(-792, 135, 0);
            chatWindow.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            hideShowChatRoomButton.sprite = sc.GetSprite(0);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().localPosition = new Vector3(-462, 135, 0);
            // Setting the X and Z scale to 0 collapses the window while the toggle button stays at
            // the other position.
            chatWindow.GetComponent<RectTransform>().localScale = new Vector3(0.0f, 1.0f, 0.0f);
            hideShowChatRoomButton.sprite = sc.GetSprite(1);
        }
    }

    public void sendChatContent()
    {
        // RPCMode.All delivers the message to every peer, including the sender. The payload is the
        // display name and the typed text joined by '='.
        mom.gameObject.GetComponent<NetworkView>().RPC(
            "MultiPlayer_Chat",
            RPCMode.All,
            StaticDataManager.getInstance().GetGameProfile().getUserDisplayName() + "=" + chatInputField.text
        );
        chatInputField.text = string.Empty;
    }

    public void printMessage(string playerName, string playerChatContent)
    {
        // The name is wrapped in a light-blue rich-text color tag, and the message is appended as
        // one line.
        string newText = "<color=lightblue>" + playerName + "</color> : " + playerChatContent;
		addToText(newText);
    }

	public void printMessage(string playerName, string skillName, string damageValue)
	{
		string newText = "<color=lightblue>" + playerName + "</color> use <color=red>"+skillName+"</color> with damage <color=orange>"+damageValue+"</color>.";
		addToText(newText);
	}

    public void printMessage(string systemNoti)
    {
        string newText = "<color=magenta>" + systemNoti + "</color>";
		addToText(newText);
    }

	private void addToText(string newText)
	{
		if (chatContent.text == string.Empty)
		{
			chatContent.text = newText;
		}
		else
		{
			chatContent.text = chatContent.text + '\n' + newText;
		}
		checkContentSize();
	}

	/// <summary>
	/// Drops the oldest line when there are more than six, e.g. seven lines become lines two to
	/// seven. Only one line is removed per call, so a message with its own line breaks can leave
	/// more than six.
	/// </summary>
	private void checkContentSize()
	{
		int chatContenLength = chatContent.text.Split('\n').Length;
		if (chatContenLength > 6)
		{
			string newText = string.Empty;
			for (int i = 1; i < chatContent.text.Split('\n').Length; i++)
			{
				if (newText == string.Empty)
				{
					newText = chatContent.text.Split('\n')[i];
				}
				else
				{
					newText = newText + '\n' + chatContent.text.Split('\n')[i];
				}
			}
			chatContent.text = newText;
		}
	}
}
