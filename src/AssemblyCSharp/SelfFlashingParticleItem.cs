/*
 * Pulses an object's alpha between its current value and 0.1 with a looping iTween ping-pong
 * tween. When isSprite is false the tween drives the material's _TintColor property; when it is
 * true it drives the main color. Start launches the pulse unless isStop is set, and queues
 * destruction after five seconds unless skipDestroy is set. StopFlash halts every tween on the
 * object, StartFlash resets alpha to full and restarts the pulse, and Show and Hide switch the
 * SpriteRenderer on and off.
 */
using System;

namespace AssemblyCSharp
{
public class SelfFlashingParticleItem : UnityEngine.MonoBehaviour {
	public bool 	skipDestroy	= false;
	public bool		isStop		= false;
	public bool		isSprite	= false;

	public float 	timeToFadeOut 	= 0.6f;
	
	//--------------------------------------------------o
	// Use this for initialization
	void Start ()
	{
		// When isStop is set, neither the tween nor the timed destroy is started, so the effect
		// stays idle until StartFlash is called.
		if (isStop == true)
		{
			return;
		}
		// 놀고있는 Spark ..\
		if (isSprite == false) {
			iTween.ColorTo(gameObject, iTween.Hash(
				"namedcolorvalue", "_TintColor",
				"a", 0.1f,
				"time", timeToFadeOut,
				"looptype", iTween.LoopType.pingPong,
				"easetype", iTween.EaseType.easeOutSine
				));
		} else {
			iTween.ColorTo(gameObject, iTween.Hash(
				"a", 0.1f,
				"time", timeToFadeOut,
				"looptype", iTween.LoopType.pingPong,
				"easetype", iTween.EaseType.easeOutSine
				));			
		}
		if (skipDestroy == false) {
			UnityEngine.Object.Destroy (gameObject, 5);
		}
	}

	//--------------------------------------------------o
	// pause spark ..
	public void StopFlash()
	{
		// Stops every iTween on this object, so the alpha stays wherever the pulse left it.
		iTween.Stop (gameObject);
	}

	//--------------------------------------------------o
	// show and hide effect
	public void Show()
	{
		UnityEngine.Renderer _renderer	= gameObject.GetComponent<UnityEngine.SpriteRenderer>();
		_renderer.enabled = true;
	}
	
	public void Hide()
	{
		UnityEngine.Renderer _renderer	= gameObject.GetComponent<UnityEngine.SpriteRenderer>();
		_renderer.enabled = false;
	}
	
	public void StartFlash()
	{
		if (isSprite == false) {
			iTween.ColorTo(gameObject, iTween.Hash(
				"namedcolorvalue", "_TintColor",
				"a", 0.1f,
				"time", timeToFadeOut,
				"looptype", iTween.LoopType.pingPong,
				"easetype", iTween.EaseType.easeOutSine
				));
			
			UnityEngine.Renderer _renderer	= gameObject.GetComponent<UnityEngine.SpriteRenderer>();
			_renderer.material.SetColor("_TintColor", new UnityEngine.Color(1f, 1f, 1f, 1f));
		} else {
			UnityEngine.Renderer _renderer	= gameObject.GetComponent<UnityEngine.SpriteRenderer>();
			// Alpha is set to 1 before the tween starts, so each restart pulses down from opaque.
			_renderer.material.color = new UnityEngine.Color(1f, 1f, 1f, 1f);

			iTween.ColorTo(gameObject, iTween.Hash(
				"a", 0.1f,
				"time", timeToFadeOut,
				"looptype", iTween.LoopType.pingPong,
				"easetype", iTween.EaseType.easeOutSine
				));
		}
	}
		
	//--------------------------------------------------o
	// Update is called once per frame
	void Update ()
	{
	}
}
}
