/*
 * Animator state behaviour: entering its state asks the main camera's BattleManager to run super
 * combo SuperComboId.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class WarriorSuperCall : StateMachineBehaviour
	{

		public int SuperComboId=0;

		private void InitIfNeed()
		{

		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			InitIfNeed();

			Camera.main.GetComponent<BattleManager>().MainCharacterSuperCombo(SuperComboId);

		}

	}
}
