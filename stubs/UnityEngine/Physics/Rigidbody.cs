// Stand-in for Unity's Rigidbody and ForceMode (UnityEngine): a body's settings and velocity, kept as
// state. Nothing is simulated: gravity and forces do not move the object.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		private bool sleeping;

		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;

		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		// Changes the velocity as one physics step (one frame) of the force would.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Engine.FrameSeconds / mass); break;
				case ForceMode.Acceleration: velocity += force * Engine.FrameSeconds; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}
}
