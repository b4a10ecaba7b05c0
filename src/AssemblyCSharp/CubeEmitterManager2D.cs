using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	/// <summary>
	/// Emits space cubes toward the cube counter. Each cube carries its value and RollingCube2D adds
	/// it to the profile through StaticDataManager.AddSpaceCube when it arrives. Cubes are pooled;
	/// a pooled cube taken again while still flying first pays out what it carries.
	/// </summary>
	public class CubeEmitterManager2D : MonoBehaviour
	{
		public GameObject cubesRef;
		public Image emitPoint;
		public Image cubeIcon;
		public FadingUIText cubeAddLabel;
		public bool skipInstance = false;
		private List<RollingCube2D> cubeList = new List<RollingCube2D>();
		private int pointer = 0;
		private int DEFAULT_LIMIT = 31;
		private static CubeEmitterManager2D instance;

		public static CubeEmitterManager2D GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			if (!skipInstance) {
				instance = this;
			}
		}

		void OnDestroy()
		{
			if (instance == this) {
				instance = null;
			}
		}

		/// <summary>
		/// Cubes dropped by a defeated enemy: they burst out of the emit point, land and then fly to
		/// the counter. Each of the numberOfCube cubes is worth valuePerCube.
		/// </summary>
		public void Emit(ObscuredInt numberOfCube, ObscuredDouble valuePerCube)
		{
			for (int i = 0; i < numberOfCube; i++) {
				RollingCube2D cube = NextCube ();
				if (cube == null) {
					StaticDataManager.getInstance ().AddSpaceCube (valuePerCube);
					continue;
				}
				cube.isGift = false;
				cube.InitCoinAndPlay (valuePerCube, emitPoint.GetComponent<RectTransform> (), cubeIcon.GetComponent<RectTransform> (), cubeAddLabel, true);
			}
		}

		/// <summary>
		/// Returns null when the cube object carries no RollingCube2D; the caller then credits the
		/// value at once.
		/// </summary>
		private RollingCube2D NextCube()
		{
			RollingCube2D cube = null;
			if (cubeList.Count > DEFAULT_LIMIT) {
				cube = cubeList [pointer % DEFAULT_LIMIT];
				pointer++;
				if (cube.GetCoinValue () > 0) {
					StaticDataManager.getInstance ().AddSpaceCube (cube.GetCoinValue ());
					cube.ResetCoinValue ();
				}
			} else {
				if (cubesRef == null) {
					Debug.Log ("No ref cube");
					return null;
				}
				GameObject go = Instantiate (cubesRef) as GameObject;
				cube = go.GetComponent<RollingCube2D> ();
				if (cube == null) {
					Destroy (go);
					return null;
				}
				cube.transform.parent = gameObject.transform.parent;
				cubeList.Add (cube);
			}
			cube.gameObject.SetActive (true);
			return cube;
		}
	}
}
