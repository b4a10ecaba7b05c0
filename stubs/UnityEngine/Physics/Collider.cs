// Stand-in for Unity's Collider, BoxCollider and CapsuleCollider (UnityEngine): their settings, kept
// as state. Nothing collides.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}
}
