/*
 * Declares a MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;


using AssemblyCSharp;

using DataObject;

public class ReBootBoxScript : MonoBehaviour {

}
