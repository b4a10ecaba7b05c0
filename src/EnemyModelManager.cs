using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Builds the enemy models that MissionManager puts on the battlefield. The view of enemy N is
/// Resources "Enemy/N", else the shared generic model "Enemy/Generic"; models are kept per enemy
/// id and an inactive one is handed out again before a new copy is made, so the current and the
/// pre-built next enemy never share a model.
/// </summary>
public class EnemyModelManager {

	private static EnemyModelManager instance = new EnemyModelManager ();
	private Dictionary<int, List<EnemyModel>> pool = new Dictionary<int, List<EnemyModel>> ();

	public static EnemyModelManager GetInstance() {
		return instance;
	}

	/// <summary>
	/// The model comes back inactive, with its enemy id set; BattleManager shows it when its wave
	/// starts.
	/// </summary>
	public void CreateEnemy(int enemyId, MissionManager.FollowUpAction action) {
		if (!pool.ContainsKey (enemyId)) {
			pool.Add (enemyId, new List<EnemyModel> ());
		}
		List<EnemyModel> models = pool [enemyId];
		models.RemoveAll (m => m == null);
		EnemyModel model = models.Find (m => !m.gameObject.activeSelf && m != BattleManager.GetInstance ().GetMainBoss ());
		if (model == null) {
			GameObject view = Resources.Load ("Enemy/" + enemyId) as GameObject;
			if (view == null || view.GetComponent<EnemyModel> () == null) {
				view = Resources.Load ("Enemy/Generic") as GameObject;
			}
			GameObject go = (GameObject)Object.Instantiate (view);
			go.name = "Enemy_" + enemyId;
			model = go.GetComponent<EnemyModel> ();
			if (model == null) {
				model = go.AddComponent<EnemyModel> ();
			}
			GameObject scene = GameObject.Find ("3DScene");
			if (scene != null) {
				go.transform.SetParent (scene.transform, false);
			}
			models.Add (model);
			BattleManager.GetInstance ().RegisterEnemy (model);
		}
		model.gameObject.SetActive (false);
		model.AssignEnemyId (enemyId);
		action (model);
	}
}
