/*
 * Animator state behaviour: entering its state tells the main camera's BattleManager to stop the
 * mega combo.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class WarriorSuperCancel : StateMachineBehaviour
	{
		

		private void InitIfNeed()
		{

		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			InitIfNeed();
			Camera.main.GetComponent<BattleManager>().StopMegaCombo();

		}

	}
}
