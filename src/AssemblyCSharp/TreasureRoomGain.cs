/*
 * Shows the popup for a newly unlocked treasure room, with its name, picture and particle burst.
 * ShowGetNewRoom fills the popup and stores a target position and a callback. OnClickConfirm then
 * chains tweens: the picture flies to the target, the callback runs, and the picture and then the
 * whole popup shrink away before the popup is deactivated. ShowGetNewRoom must run before
 * OnClickConfirm, since OnClickConfirm invokes the stored callback.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

namespace AssemblyCSharp
{
	public class TreasureRoomGain : MonoBehaviour
	{
		[SerializeField]
		public Text roomNameLabel;
		[SerializeField]
		public Image roomSprite;
		[SerializeField]
		public SpriteChooser spriteChooser;

		[SerializeField]
		public ParticleSystem getParticle;
	
		Action afterAction;
		Vector3 targetPosition;

		public void ShowGetNewRoom(int roomId, Vector3 _targetPosition, Action _afterAction)
		{
			SoundFXManager.GetInstance ().PlayCollectTreasure();
			roomSprite.gameObject.SetActive(true);
			roomSprite.transform.localScale = Vector3.one;
			// Resets the picture's scale and position, because the previous confirm animation left
			// it shrunk and moved.
			roomSprite.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 20.0f, 0.0f);
			roomNameLabel.text = GameText.getInstance().TreasureRoom_Unlocks[roomId - 1];
			// Names are indexed from roomId - 1 and sprites from roomId - 2, so roomId 2 uses name
			// 1 and sprite 0.
			roomSprite.sprite = spriteChooser.GetSprite(roomId - 2);
			afterAction = _afterAction;
			targetPosition = _targetPosition;
			LeanTween.scale(gameObject, Vector3.one, 0.5f).setFrom(Vector3.zero).setEase(LeanTweenType.easeOutCubic);

			// Stop and then Play restarts the burst even if it is still running.
			getParticle.Stop();
			getParticle.Play();
		}

		public void OnClickConfirm()
		{
			SoundFXManager.GetInstance ().PlayUnlockEquip();
			LeanTween.move(roomSprite.rectTransform, targetPosition, 1f).setOnComplete(() =>
			{
				// The callback runs when the picture reaches the target, before the shrink tweens
				// start.
				afterAction.Invoke();
				LeanTween.scale(roomSprite.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.linear)
					.setOnComplete(() =>
				{
					LeanTween.scale(gameObject, Vector3.zero, 0.5f).setOnComplete(() =>
					{
						gameObject.SetActive(false);
					});
				});
			});

		}
	}
}
