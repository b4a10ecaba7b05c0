/*
 * Hosts the cloud save panel and routes its actions to the Android or iOS save helper, depending
 * on the running platform; other platforms do nothing. Awake publishes the instance, and Start
 * initialises the matching helper. Upload and download each ask for confirmation first. ShowUp and
 * FadeOutBoard slide the panel in and out, and ShowNotice stores a callback that ExitNotice runs
 * when the notice closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveManager : MonoBehaviour {

	public CloudSave_An save_AN;
	public CloudSave_IOS save_IOS;

	public GameObject saveBox;
	public GameObject noticeBox;

	public Text noticeWord;
	public Text noticeContent;

	NoticeBoxScript.DispatchCallback followUpAction;

	public GameObject loadingText;

	public static CloudSaveManager instance;

	public static CloudSaveManager GetInstance()
	{
		return instance;
	}

	void Awake () {
		// Each Awake overwrites the static, so GetInstance returns the most recently awakened
		// manager.
		instance = this;
	}

	void Start () {

		if (Application.platform == RuntimePlatform.Android) {
			save_AN.init (null);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			save_IOS.init (null);
		}		
	}

	public void UploadSaveToCloud()
	{
		PopUpBoardScript.CallYesNoBox (GameText.getInstance().CloudSave_Upload, GameText.getInstance().CloudSave_Upload_Notification, delegate {
			
			// If on Android
			if (Application.platform == RuntimePlatform.Android) {
				save_AN.UploadSaveToCloud ();
			} 
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				// Only iOS shows a success notice from this method, and only when its upload
				// returns true.
				if(save_IOS.UploadSaveToCloud()){
					PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice ,GameText.getInstance().CloudSave_Success , delegate {});
				}

			}                       
		}, delegate() {
		});
	}

	public void LoadSaveFromCloud()
	{

		PopUpBoardScript.CallYesNoBox (GameText.getInstance().CloudSave_Download, GameText.getInstance().CloudSave_Download_Notification, delegate {
			
			if (Application.platform == RuntimePlatform.Android) {
				save_AN.LoadSavedGames ();
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				save_IOS.LoadSavedGames ();
			}

		}, delegate() {
		});
	}

	public void ShowUp()
	{
		gameObject.SetActive (true);
		LeanTween.cancel (gameObject);
		// Slides the box back to the origin from where FadeOutBoard parked it, 2000 units up.
		LeanTween.move (saveBox.GetComponent<RectTransform> (), new Vector3 (0, 0), 0.4f);

		// If on Android
		if (Application.platform == RuntimePlatform.Android) {
			save_AN.RequestConnect ();
		}
	}

	public void FadeOutBoard()
	{
		LeanTween.move (saveBox.GetComponent<RectTransform> (), new Vector3 (0,2000), 0.4f).setOnComplete (() => {
			gameObject.SetActive(false);
		});
	}

	public void ExitNotice()
	{
		noticeBox.SetActive (false);
		// A null callback just closes the box.
		if (followUpAction != null)
			followUpAction ();
	}

	public void ShowNotice(string word,string content, NoticeBoxScript.DispatchCallback cb)
	{
		noticeWord.text = word;
		noticeContent.text = content;
		noticeBox.SetActive (true);
		followUpAction = cb;
	}


	/// <summary>
	/// Copies the sprite's region into a new texture when it does not fill the whole texture;
	/// otherwise the texture itself is returned.
	/// </summary>
	public static Texture2D textureFromSprite(Sprite sprite) {
		// A size mismatch means the sprite is a sub-region, for example of an atlas. A 64x64
		// sprite in a 512x512 atlas gets its 64x64 pixel block copied into a new texture.
		if(sprite.rect.width != sprite.texture.width || sprite.rect.height != sprite.texture.height){
			Texture2D newText = new Texture2D((int)sprite.rect.width,(int)sprite.rect.height);
			Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x, 
				(int)sprite.textureRect.y, 
				(int)sprite.textureRect.width, 
				(int)sprite.textureRect.height ); 

			newText.SetPixels(newColors);
			newText.Apply();
			return newText;
		} else
			return sprite.texture;
	}

}
