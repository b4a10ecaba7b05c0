/*
 * Cancels any running tween on this object, then ping-pongs its scale toward scaleFactor,
 * timeFactor seconds each way.
 */
using UnityEngine;

public class SelfScaleScript : MonoBehaviour
{
	public float scaleFactor = 1.3f;
	public float timeFactor = 0.5f;
	public bool isRotating = true;
	private float _f;
	
	private void Start()
	{
        if (LeanTween.isTweening(gameObject)) {
            LeanTween.cancel(gameObject);
        }
		LeanTween.scale(base.gameObject, new Vector3(this.scaleFactor, this.scaleFactor, this.scaleFactor), this.timeFactor).setLoopPingPong();
	}
	
	private void Update()
	{
	}
}
