/*
 * Pops a notice image in and out frame by frame: ShowNotice picks one entry of imageInventory and
 * shows it transparent at scale 1.4. Update then shrinks it to 1 while fading it in, holds it for
 * delayToFade seconds, and fades it out while growing it back toward 1.4. startFade, isExit and
 * delay carry the phase from one frame to the next.
 */
using UnityEngine;
using UnityEngine.UI;
namespace AssemblyCSharp
{
		public class SelfFadingImage : MonoBehaviour
		{
				/// <summary>
				/// ShowNotice subtracts one from its index, so passing TaskCompleted selects
				/// imageInventory[0] and PowerUpSuccess selects imageInventory[1].
				/// </summary>
				public static int TaskCompleted = 1;
				public static int PowerUpSuccess = 2;
		
						public Image[] imageInventory;

						float currentAlpha = 1;
						float currentScale;
						float currentY = 1000;

						float delay;
						float delayToFade;
						bool startFade; 
						bool isExit;
    					int currentIndex;
						private Image cacheImage;

						public void ShowNotice (int imageIndex, float startY, float _delayToFade)
						{
								delayToFade = _delayToFade;
								currentY = startY;
								cacheImage = imageInventory [imageIndex - 1];
								cacheImage.gameObject.SetActive (true);
								cacheImage.rectTransform.anchoredPosition = new Vector2 (0, startY);

								currentAlpha = 0;
								startFade = false;
								isExit = false;

								cacheImage.rectTransform.localScale = new Vector3 (1.4f, 1.4f, 1.4f);
								currentScale = 1.4f;
								cacheImage.color = new Color (1f, 1f, 1f, 0f);
						}

						private void Update ()
						{
								if (!startFade)
								{
										// Scale drops 0.05 per frame, about 8 frames from 1.4,
										// while alpha rises by twice deltaTime, so it is opaque
										// after half a second; the hold timer is armed when scale
										// reaches 1.
										if (currentScale > 1 || currentAlpha < 1) {
												if (!isExit) {
														currentScale -= 0.05f;
														if (currentScale <= 1) {
																currentScale = 1;
																delay = delayToFade;
														}
							
														cacheImage.rectTransform.localScale = new Vector3 (currentScale, currentScale, currentScale);

							
														currentAlpha += Time.deltaTime * 2;
														// Setting isExit stops this branch after the
														// fade-out, when scale is above 1 again.
														if (currentAlpha >= 1 && currentScale <= 1) {
																currentAlpha = 1;
																startFade = true;
																isExit = true;
														} 
							
														cacheImage.color = new Color (1, 1, 1, currentAlpha);
												}
										} 			
								}
								// start fading after the initial period elapsed
								if (delay <= 0 && startFade) {
										currentAlpha -= Time.deltaTime * 2;
					
										currentScale += 0.05f;
										if (currentScale > 1.4f) {
												
												currentScale = 1.4f;
										}
					
										cacheImage.rectTransform.localScale = new Vector3 (currentScale, currentScale, currentScale);
					
										if (currentAlpha <= 0) {
						
												startFade = false;
												currentAlpha = 0;
										}
										cacheImage.color = new Color (1, 1, 1, currentAlpha);
										
								} else if (startFade && delay > 0) {
										
										delay -= Time.deltaTime;
								}
						}
		}
}
