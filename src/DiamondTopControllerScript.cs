/*
 * Feeds an EnhancedScroller with a fixed five cells taken from one DiamondTopObjectScript prefab,
 * each as tall as the prefab's rect. Start sets this object as delegate and reloads. GetCellView
 * only fetches a view from the scroller and does not fill it with data.
 */
using UnityEngine;
using ThirdParty.Json.LitJson;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;


using EnhancedUI.EnhancedScroller;

using AssemblyCSharp;

public class DiamondTopControllerScript : MonoBehaviour, IEnhancedScrollerDelegate
{

	public EnhancedScroller myScroller;	
	public DiamondTopObjectScript ListObject_pf;	
	public GameObject Parent;


	private int size = 5;



	void Start()
	{
		this.Setup ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return this.size;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform>().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		
		DiamondTopObjectScript cellView = scroller.GetCellView(this.ListObject_pf) as DiamondTopObjectScript;


		return cellView;

	}


	public void Setup()
	{
		this.myScroller.Delegate = this;
		this.myScroller.ReloadData ();
	}


	public void Exit()
	{
		// Closes the popup through PopUpBoardScript.
		PopUpBoardScript.KillDiamondPopUp ();
	}

}
