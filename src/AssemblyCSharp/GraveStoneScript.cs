/*
 * Exposes one SelfTimerCountingLabel field so other code can reach this object's countdown label.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GraveStoneScript : MonoBehaviour
    {
        public SelfTimerCountingLabel timeLabel;
    }
}
