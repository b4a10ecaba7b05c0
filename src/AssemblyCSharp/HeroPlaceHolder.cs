/*
 * Holds an Inspector reference to a WarriorManager in mainHero.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class HeroPlaceHolder : MonoBehaviour
	{
		
		public WarriorManager mainHero;
	}
}
