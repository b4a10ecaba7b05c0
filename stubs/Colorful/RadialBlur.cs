// Stand-in for Colorful's RadialBlur camera effect (namespace Colorful): the effect's settings,
// kept as state; nothing is drawn.
using UnityEngine;

namespace Colorful
{
	public class RadialBlur : MonoBehaviour
	{
		/// <summary>How dark the blurred edge gets, 0 to 100.</summary>
		public float Darkness = 35f;
	}
}
