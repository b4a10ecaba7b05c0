/*
 * Controls one loot item's 3D look and touch response. It swaps the item's renderers between their
 * original materials and a transparent one, writes the level and name to text meshes, and scales
 * the item on press, click and level-up. Awake caches each renderer's original material array and
 * the starting scale, and the later restores rely on both. assignID must precede SwitchToColor,
 * which reads the level from the user's item library by that ID.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace AssemblyCSharp
{
	public class LootItemScripts : MonoBehaviour {

		public GameObject cameraReference;
		public GameObject sideCameraReference;

		public float x_adj=0;
		public float z_adj=0;

		//labels showing level and item name
		public TextMesh name;
		public TextMesh nameOutline;

		public float o_x = 1;
		public float o_y = 1;
		public float o_z = 1;

		public Renderer[] materialsToChange;
		public Material transparentMaterial;
		private Dictionary<int,Material> materialsToChangeMap = new Dictionary<int,Material>();
		private Dictionary<int,Material[]> originalMaterial = new Dictionary<int, Material[]>();
		/// <summary>
		/// Item ID as an anti-cheat ObscuredInt; LootCollectionScript assigns it as the object's
		/// index plus one.
		/// </summary>
		private ObscuredInt itemID;
		private bool unlocked;

		// Use this for initialization
		void Awake(){
			// Originals are keyed by renderer index so SwitchToColor can restore them in the same
			// order. The scale read here overwrites the o_x, o_y and o_z inspector values.
			for(int a=0; a<materialsToChange.Length ; a++){
				originalMaterial.Add(a,materialsToChange[a].materials);
			}
			unlocked = false;
			o_x = gameObject.transform.localScale.x;
			o_y = gameObject.transform.localScale.y;
			o_z = gameObject.transform.localScale.z;
		}

		/// <summary>
		/// A press shrinks the item to 88% of its original scale.
		/// </summary>
		public void OnPressItem(){
			gameObject.transform.localScale = new Vector3(o_x*0.88f,o_y*0.88f,o_z*0.88f);
		}

		public void OnLeaveArea(){
			gameObject.transform.localScale = new Vector3(o_x*1f,o_y*1f,o_z*1f);
		}

		/// <summary>
		/// If the panel is collapsed and the current UI is "None", the panel expands before the
		/// click is forwarded. If the panel is already expanded, only the click is forwarded. With
		/// another UI open, nothing is forwarded. The item then scales back over 0.2 s unless it is
		/// already tweening.
		/// </summary>
		public void OnClickItem(){
			if(!BigUIScript.GetInstance().getIsTreasureRoomExpand() && BigUIScript.GetInstance().GetCurrrentUI()=="None"){
				BigUIScript.GetInstance().OnClickExpandButton();
				TreasureController.GetInstance().ClickItem(itemID);
			}else if(BigUIScript.GetInstance().getIsTreasureRoomExpand()){
				TreasureController.GetInstance().ClickItem(itemID);
			}

			if(!LeanTween.isTweening(gameObject)){
				LeanTween.scale(gameObject,new Vector3(o_x,o_y,o_z),.2f);
			}
		}

		/// <summary>
		/// Sets the loot item identifier.
		/// </summary>
		/// <param name="_itemID">Item identifier.</param>
		public void assignID(ObscuredInt _itemID){
			itemID = _itemID;
		}

		/// <summary>
		/// Switchs to transparent. if no item found
		/// </summary>
		public void SwitchToTransparent(){
			unlocked = false;
			for(int a=0; a<materialsToChange.Length ; a++){
				// Renderers with several slots get a new array filled with the transparent
				// material, so every slot changes; the name turns grey.
				if(materialsToChange[a].materials.Length > 1){
					Material[] newMaterial = new Material[materialsToChange[a].materials.Length];
					for(int b=0; b<materialsToChange[a].materials.Length ; b++){
						newMaterial[b] = transparentMaterial;
					}
					materialsToChange[a].materials = newMaterial;
				}else{
					materialsToChange[a].material = transparentMaterial;
				}
			}
			name.color = new Color(150f/255f,150f/255f,150f/255f,1);
		}


		/// <summary>
		/// Switches back to the original materials and shows the item level and name.
		/// </summary>
		public void SwitchToColor(string itemName){
			unlocked = true;
			for(int a=0; a<materialsToChange.Length ; a++){
				// Restores the cached arrays, then adds a FlashObj to each renderer's object and
				// starts it with the item's level.
				materialsToChange[a].materials = originalMaterial[a];
				FlashObj flashing = materialsToChange[a].gameObject.AddComponent<FlashObj>();
				flashing.StartFlash_ForLootItem((int)StaticDataManager.getInstance().GetGameProfile().getUserItemLibrary()[itemID].getGameWeaponLevel());
			}
			// The label reads "Lv.<level>" followed by a newline and the name, and the outline
			// mirrors it.
			name.text = "Lv."+StaticDataManager.getInstance().GetGameProfile().getUserItemLibrary()[itemID].getGameWeaponLevel()+"\n"+itemName;
			nameOutline.text = name.text;
			name.color = new Color(255f/255f,255f/255f,255f/255f,1);
		}

		public void LevelUpShake(){
			// Cancelling first lets the 0.4 s punch start even if another tween is running.
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject,new Vector3(o_x,o_y,o_z),.4f).setEase(LeanTweenType.punch);
		}
	}


}
