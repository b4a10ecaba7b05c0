// Stand-in for Colorful's RadialBlur camera effect (namespace Colorful): the effect's settings,
// kept as state; nothing is drawn.
using UnityEngine;

namespace Colorful
{
	public class RadialBlur : MonoBehaviour
	{
		public float Strength = 0.1f;
		public int Samples = 10;
		public Vector2 Center = new Vector2(0.5f, 0.5f);
		public float Sharpness = 40f;
		/// <summary>How dark the blurred edge gets, 0 to 100.</summary>
		public float Darkness = 35f;
	}
}
