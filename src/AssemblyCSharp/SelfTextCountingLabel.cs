/*
 * Counts a number shown in a UI Text from the value it currently shows toward a new target in 20
 * per-frame steps, and punches the object's scale when a count starts. A change under 1 is written
 * at once; larger changes set startCountingCoin, and Update adds or subtracts the step magnitude
 * each frame, clamping to the target and stopping once reached. There is no delay before counting.
 * All of AssignValue runs inside a try block that logs any exception instead of throwing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using System;

namespace AssemblyCSharp
{
    public class SelfTextCountingLabel : MonoBehaviour
    {
        /// <summary>
        /// When true, FormatCoins is used and postFix is not appended; when false, FormatDPS output
        /// gets postFix added.
        /// </summary>
        public bool isCoins = false;
        public float scalePunch = 1.2f;

        private bool startCountingCoin;
        private double currentCoinDisplay;
        private double deltaCount;

        private ObscuredDouble totalValue = 0;
        private Text coinNumber;

        public string postFix = String.Empty;

        void Awake()
        {
            coinNumber = GetComponent<Text>();
        }

        public void AssignValueFromZero(ObscuredDouble value)
        {
            // Resetting the shown value makes the count start from 0 instead of from the previous
            // display.
            currentCoinDisplay = 0;
            AssignValue(value);
        }

        public void AssignValue(ObscuredDouble value)
        {
            try
            {
                // Fetching the Text here covers calls that arrive before Awake has set it.
                if (coinNumber == null)
                {
                    coinNumber = GetComponent<Text>();
                }

                totalValue = value;
                // For example, going from 100 to 500 gives a step of 20 per frame, which finishes
                // in 20 frames.
                deltaCount = (totalValue - currentCoinDisplay) / 20;
                // A gap under 1, including no change, is shown directly, because a zero step would
                // never reach the target.
                if (System.Math.Abs(totalValue - currentCoinDisplay) < 1)
                {
                    currentCoinDisplay = value;
                    if (isCoins)
                    {
                        string coinFormat = FormatUtils.FormatCoins(value);
                        coinNumber.text = coinFormat;
                    }
                    else
                    {
                        string coinFormat = FormatUtils.FormatDPS(value);
                        coinNumber.text = coinFormat + postFix;
                    }
                }
                else
                {
                    startCountingCoin = true;
                    // The punch is skipped while any tween runs on this object, so repeated
                    // assignments don't stack.
                    if (!LeanTween.isTweening(this.gameObject))
                    {
                        LeanTween.scale(this.gameObject, new Vector3(scalePunch, scalePunch, scalePunch), 0.6f).setEase(LeanTweenType.punch);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (startCountingCoin)
            {
                if (currentCoinDisplay != totalValue)
                {
                    if (currentCoinDisplay > totalValue)
                    {
                        currentCoinDisplay -= System.Math.Abs(deltaCount);
                        // This clamp removes any overshoot from the last step and ends counting.
                        if (currentCoinDisplay <= totalValue)
                        {
                            currentCoinDisplay = totalValue;
                            startCountingCoin = false;
                        }

                    }
                    else
                    {
                        currentCoinDisplay += System.Math.Abs(deltaCount);
                        if (currentCoinDisplay >= totalValue)
                        {
                            currentCoinDisplay = totalValue;
                            startCountingCoin = false;
                        }
                    }
                    if (isCoins)
                    {
                        string coinFormat = FormatUtils.FormatCoins(currentCoinDisplay);
                        coinNumber.text = coinFormat;
                    }
                    else
                    {
                        string coinFormat = FormatUtils.FormatDPS(currentCoinDisplay);
                        coinNumber.text = coinFormat + postFix;
                    }
                }
            }
        }
    }
}
