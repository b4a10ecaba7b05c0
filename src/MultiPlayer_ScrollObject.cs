/*
 * Shows one profile as a list row. setUp fills the texts and treats the row as a joinable room
 * only when the IP field contains "/4". Such a row shows the join image, and clicking it calls
 * mom.joinRoom. Any other row has its button disabled and the image hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using DataObject;
using AssemblyCSharp;

public class MultiPlayer_ScrollObject : MonoBehaviour
{
	

	public Text playerName;        // 玩家名稱
	public Text mainTitle;
	public Text valueCount;
	public MultiPlayer_OpenOrJoinRoom_Manager mom;
	public GameObject readyPG;

	private MiniUserProfile mup;

	private bool isRoom;

	public void removeObject ()
	{
		Destroy (gameObject);
	}

	public void setUp (MiniUserProfile _mup)
	{
		mup = new MiniUserProfile ();
		mup = _mup;
		playerName.text = _mup.getUserName ();
		mainTitle.text = _mup.getUserlastOnlineTime ();
		valueCount.text = _mup.getUserIP ();

		if (_mup.getUserIP ().Contains ("/4")) {
			isRoom = true;
			ShowJoinImg ();
		} else {
			isRoom = false;
			gameObject.GetComponent<Button> ().interactable = false;
			DontShowJoinImg ();
		}

	}

	public void buttonReact ()
	{
		if (isRoom) {
			// The room number comes from the last-online-time field, and int.Parse throws if that
			// text isn't an integer.
			mom.joinRoom (int.Parse (mup.getUserlastOnlineTime ()));
		}
	}

	public void DontShowJoinImg ()
	{
		readyPG.SetActive (false);
	}

	public void ShowJoinImg ()
	{
		readyPG.SetActive (true);
	}
}
