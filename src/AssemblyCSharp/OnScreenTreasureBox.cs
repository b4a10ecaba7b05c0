/*
 * Runs one open-and-collect cycle of an on-screen chest. AssignAction stores a callback and rearms
 * the box. OnClick2DBox opens the box once, playing effects, hiding icons and recording the
 * pointer position; when the lid tween completes, it runs the callback. OnFinishBurstCoin slides
 * the box, saves, reports the purchase use, and HideAndResume restores the box for the next cycle.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class OnScreenTreasureBox : MonoBehaviour
	{
		public GameObject boxOpen;
		public GameObject boxBody;
		public ParticleSystem boxLight;
		public ParticleSystem boxOpenPE;

		public GameObject flashingIcon;
		public GameObject movingIcon;

		System.Action actionFollow;
		bool isOpened=false;
		Vector3 storedPosition;

		public void AssignAction(System.Action _action)
		{
			isOpened = false;
			actionFollow = _action;
		}

		public void SwitchSkin(int skin)
		{
			// skin is 1-based. An index out of range or a missing component is swallowed, leaving
			// the current materials in place.
			try{
				Material mat = GetComponent<EnemySkinManager> ().skins [skin - 1];
				boxOpen.GetComponent<Renderer> ().material = mat;
				boxBody.GetComponent<Renderer> ().material = mat;
			}
			catch (System.Exception){

			}
		}

		public void OnClick2DBox(Vector3 hitPoint)
		{
			if(isOpened)
				return;

			isOpened = true;

			SoundFXManager.GetInstance ().PlayCollectItemOrMenu ();

			boxOpenPE.Stop ();
			boxOpenPE.Play ();
			boxLight.Stop ();
			boxLight.Play ();

			flashingIcon.SetActive (false);
			movingIcon.SetActive (false);
			storedPosition = Input.mousePosition;

			// The punch scale is skipped while any tween is already running on the box, such as
			// the slide from OnFinishBurstCoin.
			if (!LeanTween.isTweening (gameObject)) {
				LeanTween.scale (gameObject, new Vector3 (0.88f, 1.1f, 1.1f), 0.4f).setEase (LeanTweenType.punch);
			}

			LeanTween.rotateLocal (boxOpen, new Vector3 (-120, 0, 0), 0.4f).setEase (LeanTweenType.linear).setOnComplete (() => {

				OnBoxOpened();

			}); // open the lid

		}

		void OnBoxOpened()
		{
			// The action is cleared after use, so each AssignAction yields at most one run.
			actionFollow ();
			actionFollow = null;

			IntroManager.GetInstance ().OnTapRichChestBox ();

			SoundFXManager.GetInstance ().PlayCollectCashBonus ();
		}

		public void OnFinishBurstCoin()
		{
			LeanTween.moveLocalX (gameObject, 30, 0.5f).setOnComplete (() => {
				SaveDataManager.SaveGame_Now();
				MissionBoard.GetInstance().OnUsedPurchaseRichCoinBox();
				HideAndResume();
			});
		}

		void HideAndResume()
		{
			transform.parent.gameObject.SetActive(false);
			// Restores the start position and closed lid that the slide and lid tweens changed, so
			// the next open starts from the same pose.
			gameObject.transform.localPosition = new Vector3(3.21f, -1.79f, 4.1599f);
			boxOpen.transform.localRotation = Quaternion.Euler (0, 0, 0);
			flashingIcon.SetActive (true);
			movingIcon.SetActive (true);
			boxLight.Stop ();
			boxOpenPE.Stop ();
		}

		public Vector3 GetStoredPosition()
		{
			return storedPosition;
		}
	}
}
