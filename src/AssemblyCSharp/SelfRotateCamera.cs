/*
 * Spins this object about its local Y axis by adding speed to a stored angle every frame, not
 * scaled by frame time, while keeping its current X and Z angles; StopRotate and StartRotate pause
 * and resume it.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class SelfRotateCamera : MonoBehaviour
	{

		public bool isStop;
		public float speed = 0.1f;
		private float localY = 179.1351f;

		private void Update()
		{
			if (this.isStop)
			{
				return;
			}
			this.localY += this.speed;
			// The object's actual Euler x and z are kept; only the Y angle is driven here.
			base.gameObject.transform.localRotation = Quaternion.Euler(base.gameObject.transform.localEulerAngles.x, this.localY, base.gameObject.transform.localEulerAngles.z);
		}

		public void StartRotate()
		{
			this.isStop = false;
		}


		public void StopRotate()
		{
			this.isStop = true;
		}

		public Vector3 GetLastPosition(GameObject reference)
		{
			return new Vector3(reference.gameObject.transform.position.x, reference.transform.position.y, reference.gameObject.transform.position.z);
		}

		/// <summary>
		/// Combines the reference's local X and Z angles with this object's tracked Y angle.
		/// </summary>
		public Quaternion GetLastRotation(GameObject reference)
		{
			return Quaternion.Euler(reference.transform.localEulerAngles.x, this.localY, reference.transform.localEulerAngles.z);
		}
	}
}
