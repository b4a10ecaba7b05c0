/*
 * Forwards a release at hitPoint to the current battle's main hero as a battle click.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class UIQuickButton : MonoBehaviour
	{
		public bool isOnRelease;
		bool isWorking = false;
		
		public void OnRelease(Vector3 hitPoint){
			BattleManager.GetInstance().GetMainHero().OnBattleClick(hitPoint);
		}
	}
}
