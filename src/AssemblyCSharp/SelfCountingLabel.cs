/*
 * Animates a number on a TextMeshProUGUI from the value it currently shows toward a new target
 * over about 15 frames, after an optional delay in seconds, with an optional scale punch.
 * AssignValue stores the target and the per-frame step, and a change under 1 is written at once.
 * Otherwise it sets startCountingCoin and lets Update move the shown value one step per frame
 * until it reaches or passes the target, where it is clamped and counting stops. Both paths pick
 * the formatter by isLongCoinFormat first, then isDiamondFormat, else FormatDPS, and put prefix in
 * front.
 */
using UnityEngine;
using TMPro;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
    public class SelfCountingLabel : MonoBehaviour
    {
        public float scalePunch = 1f;
        Vector3 punchVector = new Vector3(1.2f, 1.2f, 1.2f);
        public string prefix = string.Empty;

        public float delay;
        private float delayCount;

        private bool startCountingCoin;
        private double currentCoinDisplay;
        private double deltaCount;

        /// <summary>
        /// The target is held as an ObscuredDouble, while the shown value stays a plain double that
        /// persists between calls, so each new AssignValue counts from whatever is on screen at
        /// that moment.
        /// </summary>
        private ObscuredDouble totalValue = 0;
        private TextMeshProUGUI coinNumber;

        public bool isLongCoinFormat;
        public bool isDiamondFormat;

        void Awake()
        {
            coinNumber = GetComponent<TextMeshProUGUI>();
        }

        public void ClearText()
        {
            if (coinNumber != null)
            {
                coinNumber.text = string.Empty;
            }
        }

        public void AssignValueFromZero(ObscuredDouble value)
        {
            // Resetting the shown value makes the next count run from 0, and the text is blanked
            // so no stale number shows during the delay.
            currentCoinDisplay = 0;
            if (coinNumber == null)
            {
                coinNumber = GetComponent<TextMeshProUGUI>();
            }
            coinNumber.text = string.Empty;
            AssignValue(value);
        }

        public void AssignValue(ObscuredDouble value)
        {
            AssignValue(value, true);
        }

        public void AssignValue(ObscuredDouble value, bool needPunch)
        {
            totalValue = value;
            // The step is a fixed fraction of the gap, so the count takes about 15 frames whatever
            // the size of the gap. For example, going from 0 to 300 gives 20 per frame, and going
            // from 300 to 0 gives -20, whose sign Update discards.
            deltaCount = (totalValue - currentCoinDisplay) / 15;
            // A gap under 1 is shown directly. This also covers an equal target, where the step
            // would be 0 and counting would never finish.
            if (System.Math.Abs(totalValue - currentCoinDisplay) < 1)
            {
                currentCoinDisplay = value;

                if (coinNumber == null)
                {
                    coinNumber = GetComponent<TextMeshProUGUI>();
                }

                if (isLongCoinFormat)
                {
                    string coinFormat = FormatUtils.FormatLongCostNoSign(currentCoinDisplay);
                    coinNumber.text = prefix + coinFormat;
                }
                else if (isDiamondFormat)
                {
                    string coinFormat = FormatUtils.FormatOneDecimal(currentCoinDisplay);
                    coinNumber.text = prefix + coinFormat;
                }
                else
                {
                    string coinFormat = FormatUtils.FormatDPS(currentCoinDisplay);
                    coinNumber.text = prefix + coinFormat;
                }
            }
            else
            {
                startCountingCoin = true;
                // The delay restarts on every call that needs counting, so reassigning during a
                // delay pushes the count back again.
                delayCount = delay;
                // Skipping the punch while any tween runs on this object keeps rapid updates from
                // stacking scale punches; the punch waits for the same delay as the count.
                if (needPunch && !LeanTween.isTweening(this.gameObject))
                {
                    LeanTween.scale(this.gameObject, new Vector3(scalePunch, scalePunch, scalePunch), 0.6f).setEase(LeanTweenType.punch).setDelay(delay);
                }
            }

        }

        // Update is called once per frame
        void Update()
        {
            if (startCountingCoin)
            {
                // Time.deltaTime is in seconds, so delay is measured in seconds, while the count
                // after it advances per frame, not per second.
                if (delayCount > 0)
                {
                    delayCount -= Time.deltaTime;
                    return;
                }

                if (currentCoinDisplay != totalValue)
                {
                    // The direction comes from this comparison, so only the magnitude of
                    // deltaCount is used in either branch.
                    if (currentCoinDisplay > totalValue)
                    {
                        currentCoinDisplay -= System.Math.Abs(deltaCount);
                        // Without this clamp the last step could overshoot the target, and the
                        // inequality would keep counting.
                        if (currentCoinDisplay <= totalValue)
                        {
                            currentCoinDisplay = (double)totalValue;
                            startCountingCoin = false;
                        }
                    }
                    else
                    {
                        currentCoinDisplay += System.Math.Abs(deltaCount);
                        if (currentCoinDisplay >= totalValue)
                        {
                            currentCoinDisplay = (double)totalValue;
                            startCountingCoin = false;
                        }
                    }

                    if (isLongCoinFormat)
                    {
                        string coinFormat = FormatUtils.FormatLongCostNoSign(currentCoinDisplay);
                        coinNumber.text = prefix + coinFormat;
                    }
                    else if (isDiamondFormat)
                    {
                        string coinFormat = FormatUtils.FormatOneDecimal(currentCoinDisplay);
                        coinNumber.text = prefix + coinFormat;
                    }
                    else
                    {
                        string coinFormat = FormatUtils.FormatDPS(currentCoinDisplay);
                        coinNumber.text = prefix + coinFormat;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the target, not the value currently on screen, so it can differ from the text
        /// while counting.
        /// </summary>
        public ObscuredDouble GetCurrentTotal()
        {
            return this.totalValue;
        }
    }
}
