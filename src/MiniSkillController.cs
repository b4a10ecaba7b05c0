using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System;
using DataObject;

/// <summary>
/// Scroller delegate that lists a hero's skills, one cell per entry, reusing cells built from
/// ListObject_pf.
/// </summary>
public class MiniSkillController : MonoBehaviour, IEnhancedScrollerDelegate {
	public EnhancedScroller myScroller;
	public MiniSkillObject ListObject_pf;
	private GameCharacter casheCharacter;
	
	/// <summary>
	/// Cell count reported before Setup runs; Setup replaces it with the skill map count minus one.
	/// </summary>
	private int listSize = 1;


	public int GetNumberOfCells(EnhancedScroller scroller)   {
		return listSize;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		// Every cell takes the prefab's height, so all rows are the same size.
		return ListObject_pf.GetComponent<RectTransform>().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		MiniSkillObject ListObject = scroller.GetCellView(ListObject_pf) as MiniSkillObject;
		// Cell index is offset by two into the skill map: cell 0 shows key 2, cell 1 shows key 3.
		ListObject.Setup(dataIndex, casheCharacter.getSkillMap()[dataIndex+2], casheCharacter);      

		return ListObject;
	}

	/// <summary>
	/// Must run before the scroller asks for cells, since GetCellView reads the cached character.
	/// </summary>
	public void Setup(GameCharacter _gc) {
		
		casheCharacter = _gc;
		listSize = _gc.getSkillMap().Count-1;
		
		
		// set the scroller's delegate to this in order to receive the scroller events here.
		// this should always be set in code rather than in the inspector to prevent accidental
		// deletion of this reference.
		float cacheScrollerPos = myScroller.ScrollPosition;
		myScroller.Delegate = this;
		myScroller.ReloadData();
		myScroller.ScrollPosition = cacheScrollerPos;
		
	}

}
