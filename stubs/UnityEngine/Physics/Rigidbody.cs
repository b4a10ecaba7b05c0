// Stand-in for Unity's Rigidbody and ForceMode (UnityEngine): a body's settings and velocity, kept as
// state. Nothing is simulated: gravity and forces do not move the object.
namespace UnityEngine
{

	public sealed class Rigidbody : Component
	{
		private bool sleeping;

		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;

		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
	}
}
