// Stand-in for Unity's Camera (UnityEngine): a camera's settings kept as state; the headless player
// maps screen, viewport and world points one to one.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{

		// The first enabled camera on an active object tagged MainCamera, else the first enabled one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
						continue;
					if (c.gameObject.tag == "MainCamera")
						return c;
					if (first == null)
						first = c;
				}
				return first;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}
}
