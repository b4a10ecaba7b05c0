// Stand-in for Xft's XWeaponTrail (namespace Xft): a sword trail effect. It keeps who listens to it
// and the renderer whose material styles the trail; nothing is drawn.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		public MonoBehaviour listener;

		private MeshRenderer trailRenderer;

		/// <summary>The renderer that draws the trail (its material sets the trail's look).</summary>
		public MeshRenderer GetTrailRender()
		{
			if (trailRenderer == null)
			{
				trailRenderer = GetComponent<MeshRenderer>();
				if (trailRenderer == null)
					trailRenderer = gameObject.AddComponent<MeshRenderer>();
			}
			return trailRenderer;
		}
	}
}
