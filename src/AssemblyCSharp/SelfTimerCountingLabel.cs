/*
 * Counts a stored time down by Time.deltaTime on a TextMesh, formatted with TimeInMinHour, and
 * calls HeroHelperManager to revive the stored hero id when it reaches zero. Clamping to 0 fails
 * the outer check afterwards, so the revive runs once per AssignTime.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
    public class SelfTimerCountingLabel : MonoBehaviour
    {
        private TextMesh textMesh;

        private ObscuredDouble totalSec = 0;
        private ObscuredInt heroId = 0;

        // Use this for initialization
        void Start()
        {
            textMesh = GetComponent<TextMesh>();
        }

        void OnDestroy()
        {
            heroId = 0;
        }

        public void AssignTime(ObscuredDouble totalTimeInSec, ObscuredInt _heroId)
        {
            // A new call replaces both the remaining time and the hero id.
            totalSec = totalTimeInSec;
            heroId = _heroId;
        }

        // Update is called once per frame
        void Update()
        {
            if (totalSec > 0)
            {
                totalSec -= Time.deltaTime;
                if (totalSec <= 0)
                {
                    totalSec = 0;
                    HeroHelperManager.GetInstance().ReviveHero(heroId);
                }
                textMesh.text = FormatUtils.TimeInMinHour(totalSec);
            }
        }
    }
}
