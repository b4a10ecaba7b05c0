/*
 * Shows a cube reward message and flies a cube icon to an on-screen target, adding the cubes when
 * the icon lands. PlayNotice writes the formatted amount into the localized message and runs the
 * same slide-in and delayed slide-out as the other screen notices. It then calls FlyItem with the
 * object named Main_Cube_Icon as the target.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class ScreenRewardNotice : MonoBehaviour
    {
        public Image background;

        public Image cubeIcon;

        public Image flyingCube;

        public Text title;

        public Text cubeLabel;

        public Button onScreenButton;

        private static ScreenRewardNotice instance;

        private void Awake()
        {
            instance = this;
        }
        public static ScreenRewardNotice GetInstance()
        {
            return instance;
        }
        //Play On Screen Effect
        public void PlayNotice(ObscuredDouble value)
        {
            this.cubeIcon.gameObject.SetActive(true);
            SoundFXManager.GetInstance().PlaySwitchPage();
            // One formatted string fills both the colored <VALUE> placeholder in the message and
            // the cube label.
            string text = FormatUtils.FormatNoDecimal((double)value);
            this.title.text = GameText.getInstance().Text_TimeTravel_Reward.Replace("<VALUE>", MelsatixUtils.colorWord(text, "ffff00"));
            this.onScreenButton.gameObject.SetActive(true);
            this.background.gameObject.SetActive(true);
            LeanTween.cancel(this.title.gameObject);
            LeanTween.cancel(this.background.gameObject);
            LeanTween.alpha(this.background.rectTransform, 1f, 0.3f).setFrom(0f);
            LeanTween.move(this.background.rectTransform, new Vector3(0f, 0f, 0f), 0.3f).setFrom(new Vector3(0f, -40f, 0f)).setOnComplete(delegate
            {
                this.OnScreenRemove();
            });
            this.cubeLabel.text = text;
            // GameObject.Find looks up the target by name on every call, so FlyItem needs an
            // active object with that name to exist.
            this.FlyItem(this.cubeIcon.gameObject, GameObject.Find("Main_Cube_Icon"), this.flyingCube.gameObject, value);
        }

        //On Screen Effect
        public void OnScreenRemove()
        {
            LeanTween.move(this.background.rectTransform, new Vector3(0f, -40f, 0f), 0.45f).setDelay(2.5f).setOnComplete(delegate
            {
                this.onScreenButton.gameObject.SetActive(false);
                this.background.gameObject.SetActive(false);
            });
            LeanTween.alpha(this.background.rectTransform, 0f, 0.45f).setDelay(2.5f);
        }
        public void OnClickOnScreenNotice()
        {
            this.OnScreenRemove();
        }
        /// <summary>
        /// Moves flyObject along a four-point LeanTween path whose two middle points lie 40% of the
        /// way across in x and 2 and 0.5 units below the start. For a start at (0, 0) and a target
        /// at x = 10, those points are (4, -2) and (4, -0.5). The icon scales up from zero over 0.3
        /// seconds; the 1.2 second cubic ease-in move starts after 0.2 seconds.
        /// </summary>
        public void FlyItem(GameObject pos, GameObject targetPosition, GameObject flyObject, ObscuredDouble reward_cube)
        {
            flyObject.transform.position = pos.transform.position + new Vector3(0f, 0f, 0f);
            flyObject.SetActive(true);
            Vector3 vector = new Vector3(pos.transform.position.x + (targetPosition.transform.position.x - pos.transform.position.x) * 0.4f, pos.transform.position.y + -0.5f, pos.transform.position.z);
            Vector3 vector2 = new Vector3(pos.transform.position.x + (targetPosition.transform.position.x - pos.transform.position.x) * 0.4f, pos.transform.position.y - 2f, pos.transform.position.z);
            Vector3[] array = new Vector3[]
            {
                pos.transform.position,
                vector2,
                vector,
                targetPosition.transform.position
            };
            LeanTween.scale(flyObject, Vector3.one, 0.3f).setFrom(Vector3.zero);
            LeanTween.move(flyObject, array, 1.2f).setDelay(0.2f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate
            {
                flyObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                flyObject.SetActive(false);
                StaticDataManager.getInstance().AddSpaceCube(reward_cube);
                IntroManager.GetInstance().PlayFirstTimeTravelIntro();
            });
        }
    }
}
