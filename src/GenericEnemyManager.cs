using UnityEngine;

/// <summary>
/// Marks an enemy built on the shared generic model: such an enemy keeps its default skin and gets
/// no album colour (MissionManager checks EnemyModel.genericEnemy for it).
/// </summary>
public class GenericEnemyManager : MonoBehaviour {
}
