/*
 * Counts a number on a 3D TextMesh from the value it currently shows toward a new target in 20
 * per-frame steps, formatted with FormatCoins. AssignValue writes a change under 1 at once;
 * otherwise it starts counting and may punch the scale. Update then moves the shown value by the
 * step magnitude each frame, clamps at the target and stops. Exceptions inside AssignValue are
 * logged instead of thrown.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace AssemblyCSharp
{
    public class SelfTextMeshCountingLabel : MonoBehaviour
    {
        public float scalePunch = 1.2f;

        private bool startCountingCoin;
        private double currentCoinDisplay;
        private double deltaCount;

        private ObscuredDouble totalValue = 0;
        private TextMesh coinNumber;
        // Use this for initialization
        void Start()
        {
            // coinNumber is set only here, so AssignValue and Update depend on Start having run
            // first.
            coinNumber = GetComponent<TextMesh>();
        }

        public void AssignValue(ObscuredDouble value)
        {
            AssignValue(value, true);
        }

        public void AssignValue(ObscuredDouble value, bool needPunch)
        {
            try
            {
                totalValue = value;
                // For example, going from 0 to 40 gives 2 per frame over 20 frames.
                deltaCount = (totalValue - currentCoinDisplay) / 20;
                // A gap under 1, including no change, is written directly, because a zero step
                // would never finish.
                if (System.Math.Abs(totalValue - currentCoinDisplay) < 1)
                {
                    currentCoinDisplay = value;
                    string coinFormat = FormatUtils.FormatCoins(value);
                    coinNumber.text = coinFormat;
                }
                else
                {
                    startCountingCoin = true;
                    // needPunch lets callers update silently, and the punch is skipped while
                    // another tween runs on this object.
                    if (needPunch && !LeanTween.isTweening(this.gameObject))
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
                        // The branch sets the direction, so only the step's magnitude is applied.
                        currentCoinDisplay -= System.Math.Abs(deltaCount);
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
                    string coinFormat = FormatUtils.FormatCoins(currentCoinDisplay);
                    coinNumber.text = coinFormat;
                }
            }
        }
    }
}
