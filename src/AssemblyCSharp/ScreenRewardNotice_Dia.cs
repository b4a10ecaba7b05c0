/*
 * Shows a diamond reward message and flies an icon to the object named Main_Diamond_Icon, adding
 * the diamonds when the icon lands. The message shows the formatted amount with the same slide-in
 * and delayed slide-out as the cube reward notice.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class ScreenRewardNotice_Dia : MonoBehaviour
    {
        public Image background;

        public Image cubeIcon;

        public Image flyingCube;

        public Text title;

        public Text cubeLabel;

        public Button onScreenButton;

        private static ScreenRewardNotice_Dia instance;

        private void Awake()
        {
            instance = this;
        }
        public static ScreenRewardNotice_Dia GetInstance()
        {
            return instance;
        }
        //Play On Screen Effect
        public void PlayNotice(ObscuredDouble value)
        {
            this.cubeIcon.gameObject.SetActive(true);
            SoundFXManager.GetInstance().PlaySwitchPage();
            // One formatted string fills both the colored <VALUE> placeholder in the message and
            // the label.
            string text = FormatUtils.FormatNoDecimal((double)value);
            this.title.text = GameText.getInstance().Text_TimeTravel_Dia.Replace("<VALUE>", MelsatixUtils.colorWord(text, "ffff00"));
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
            // The target is found by name on every call, so an active object named
            // Main_Diamond_Icon must exist for FlyItem.
            this.FlyItem(this.cubeIcon.gameObject, GameObject.Find("Main_Diamond_Icon"), this.flyingCube.gameObject, value);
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
        /// The path runs start, two middle points, target. Both middle points sit 40% of the way
        /// across in x, one 2 units and one 0.5 units below the start. For a start at (2, 1) and a
        /// target at x = 12, those points are (6, -1) and (6, 0.5). The move begins after 0.2
        /// seconds and lasts 1.2 seconds.
        /// </summary>
        public void FlyItem(GameObject pos, GameObject targetPosition, GameObject flyObject, ObscuredDouble reward_diamond)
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
                StaticDataManager.getInstance().AddDiamondValue(reward_diamond);
            });
        }
    }
}
