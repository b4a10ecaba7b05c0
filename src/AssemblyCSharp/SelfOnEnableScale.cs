/*
 * Plays a punch-scale effect: OnShowEffect cancels any tween on the object, resets its scale to
 * one, then punches toward double size over 0.6 seconds.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class SelfOnEnableScale : MonoBehaviour
    {
        public void OnShowEffect()
        {
            LeanTween.cancel(this.gameObject);
            this.gameObject.transform.localScale = Vector3.one;
            LeanTween.scale(this.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 0.6f).setEase(LeanTweenType.punch);
        }
    }
}
