/*
 * On entering the animator state, finds the scene object named Blade_Warrior_Main and calls
 * JumpToZ on its WarriorManager with jumpToZ.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class WarriorComboJump : StateMachineBehaviour
	{
		public float jumpToZ = 4.67f;
		
		void InitIfNeed ()
		{
		}


		override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			
			InitIfNeed ();

			GameObject gHero = GameObject.Find ("Blade_Warrior_Main");
			gHero.GetComponent<WarriorManager> ().JumpToZ (jumpToZ);
		}

	}
	
}
