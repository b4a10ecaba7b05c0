/*
 * Sets each slash particle's start size to 4.5 when the component starts, and SetupForWarrior
 * records the given warrior index.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SlashEffectSystem : MonoBehaviour
	{
		public ParticleSystem[] slashParticles;

		int warriorIndex;

		// Use this for initialization
		void Start ()
		{
			foreach (var ps in slashParticles) {
				ps.startSize = 4.5f;
			}
		}

		public void SetupForWarrior (int _warriorIndex)
		{
			warriorIndex = _warriorIndex;
		}

		public void PlayNextSlash (int slashPtr)
		{
		}
	}
}
