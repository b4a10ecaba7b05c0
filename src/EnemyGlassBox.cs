/*
 * Holds references to the Breakable planes of a glass box; no behaviour.
 */
using UnityEngine;
using AssemblyCSharp;

public class EnemyGlassBox : MonoBehaviour
{
    public Breakable[] breakablePlane;

}
