/*
 * Spins a RectTransform about Z at rotateFactor degrees per second while isRotating, and eases a
 * scale punch back down.
 */
using UnityEngine;
public class SelfRotateScript : MonoBehaviour
{
	public float rotateFactor = 100f;
	public bool isRotating = true;
	public float defaultValue = 1f;
	private RectTransform _rectT;
	private float _f;
	private float currentScale = 1f;

	private void Start()
	{
		this.defaultValue = base.gameObject.transform.localScale.x;
		this._rectT = base.gameObject.GetComponent<RectTransform>();
	}

	/// <summary>
	/// Scale then drops 0.2 per frame to the Start-time X scale: from 1.5 with a default of 1 it
	/// goes 1.3, 1.1, then clamps to 1.
	/// </summary>
	public void ScalePunch(float large)
	{
		this.currentScale = large;
	}
	
	
	private void Update()
	{
		float num = Time.deltaTime * this.rotateFactor;
		if (this._rectT != null && this.isRotating)
		{
			this._rectT.Rotate(Vector3.forward, num);
		}
		if (this.currentScale > this.defaultValue)
		{
			this.currentScale -= .2f;

			if (this.currentScale < this.defaultValue) {
				this.currentScale = this.defaultValue;
			}
			base.gameObject.transform.localScale = new Vector3(this.currentScale, this.currentScale, this.currentScale);
		}
	}
}
