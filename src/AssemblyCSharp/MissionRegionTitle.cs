/*
 * Shows a region header and a subtitle as UI texts that shrink from double size into place,
 * restarts a particle effect, and then slides both texts off to the left.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class MissionRegionTitle : MonoBehaviour
	{
		public Text titleRegion;

		public Text stageNumber;

		public ParticleSystem particle;

		public static MissionRegionTitle instance;

		private float titleY = -221f;

		private float subTitleY = -278f;

		private void Awake()
		{
			instance = this;
		}
		public static MissionRegionTitle GetInstance()
		{
			return instance;
		}
		/// <summary>
		/// Both texts are placed at x = 600 on their own rows. The subtitle's 0.4 second scale
		/// tween is the one whose completion starts the exit.
		/// </summary>
		public void ShowBattleNotiText(string headerString, string subTitleString)
		{
			this.titleRegion.rectTransform.anchoredPosition = new Vector2(600f, this.titleY);
			this.stageNumber.rectTransform.anchoredPosition = new Vector2(600f, this.subTitleY);
			this.titleRegion.text = headerString;
			this.stageNumber.text = subTitleString;
			LeanTween.scale(this.titleRegion.rectTransform, new Vector3(1f, 1f, 1f), 0.4f).setFrom(new Vector3(2f, 2f, 2f));
			LeanTween.scale(this.stageNumber.rectTransform, new Vector3(1f, 1f, 1f), 0.4f).setFrom(new Vector3(2f, 2f, 2f)).setOnComplete(delegate
			{
                this.RunExitAnimation();
			});
			// Stopping before playing restarts the effect even if it is still running.
			this.particle.Stop();
			this.particle.Play();
		}

		private void RunExitAnimation()
		{
			// The header leaves after 2.5 seconds and the subtitle after 2.9, each over 0.4
			// seconds, so the subtitle trails behind.
			LeanTween.move(this.titleRegion.rectTransform, new Vector3(-2000f, this.titleY, 0f), 0.4f).setDelay(2.5f);
			LeanTween.move(this.stageNumber.rectTransform, new Vector3(-2000f, this.titleY, 0f), 0.4f).setDelay(2.9f);
		}
	}
}
