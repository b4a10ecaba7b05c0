/*
 * Turns mouse or single-touch input into messages sent to scene objects. On "down", Touch3D sends
 * OnTouch top-down through every hit, ordered by sorting order. On "up", it releases the buttons
 * it remembered. Touch3DX is a single-raycast variant. Update opens the Android quit window on
 * Escape and, after a down, feeds held-press reports to LongPressGuesturer_OnScreen objects.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
// NOTE: use this with mouse function to test while not running on mobile
public class TouchScreenHandler : MonoBehaviour
{
	public bool touchEnable = true;
	
	RaycastHit hit;
	GameObject touchObject;
	public LayerMask touchInputMask;
	public Camera targetCamera;
	float pressedTime;
	GameObject[] touchesOld;
	Vector3 deltaPosition;
	Vector3 firstMousePosition;
	bool isLongPressing;

	float touchTimer = 0;

	List<GameObject> touchList = new List<GameObject> ();

	List<Transform> lastPickedObject = new List<Transform> ();
	
	int test;
	
	string preSelectedObject = string.Empty;

	public static bool isShowingQuit = false;
	
	void OnDestroy ()
	{
		touchObject = null;
	}
	
	public void Touch3D (string _s)
	{
		if (!touchEnable) {
			return;
		}

		// Every call snapshots touchList into touchesOld and empties it, which also discards any
		// down state left by Touch3DX.
		touchesOld = new GameObject[touchList.Count];
		touchList.CopyTo(touchesOld);
		touchList.Clear ();
		 
		deltaPosition = Input.mousePosition;
	   Ray ray = targetCamera.ScreenPointToRay (deltaPosition);
		
		if (_s == "down") {
			RaycastHit[] hitList = Physics.RaycastAll (ray,100);
			List<Transform> orderedHitObjects = new List<Transform>();
			foreach(RaycastHit _h in hitList){
				// The first hit is taken as is. Later hits need a Renderer and go before the first
				// entry with a lower sortingOrder, or at the end; others are dropped. For example,
				// orders 1, 5, 3 become 5, 3, 1.
				List<Transform> _ordered = new List<Transform>(orderedHitObjects);
				if(_ordered.Count==0)
				{
					orderedHitObjects.Add(_h.transform);
					continue;
				}
				
				if(_h.transform.GetComponent<Renderer>()!=null)
				{
					for(int i=0; i<_ordered.Count; i++)
					{
                        if (_ordered[i].GetComponent<Renderer>() != null &&
                            _h.transform.GetComponent<Renderer>().sortingOrder > _ordered[i].GetComponent<Renderer>().sortingOrder)
                        {
                            orderedHitObjects.Insert(i, _h.transform);
                            break;
                        }
                        else if (i == _ordered.Count - 1)
                        {
                            orderedHitObjects.Add(_h.transform);
                        }

					}
				}
			}

			foreach(Transform _t in orderedHitObjects){
				GameObject touchObject =_t.gameObject;
				preSelectedObject = touchObject.name;
				// hit is the field set by the last Physics.Raycast in Update or Touch3DX, not this
				// RaycastAll hit, so the point may come from another object or frame.
				touchObject.SendMessage ("OnTouch", hit.point, SendMessageOptions.DontRequireReceiver);  
				
				if(_t.gameObject.GetComponent<UIButtonII>() != null){
					if(_t.gameObject.GetComponent<UIButtonII>().isOnRelease||
						_t.gameObject.GetComponent<UIButtonII>().isMovedRelease){
						lastPickedObject.Add(_t);
					}
				}
				
				// Delivery stops at the first UIButtonII without canPressThrough; objects without
				// a UIButtonII never block.
				if(_t.gameObject.GetComponent<UIButtonII>() != null&&
					!(_t.gameObject.GetComponent<UIButtonII>().canPressThrough))
					break;
			}
			
			firstMousePosition = Input.mousePosition;
			isLongPressing = true;
			touchTimer = 0;
			
		} 
		else if(_s=="up")
		{
			foreach (Transform _t in lastPickedObject)
			{
				GameObject touchObject = _t.gameObject;
				
				if(touchObject.GetComponent<UIButtonII>() != null){
					touchObject.SendMessage ("OnRelease", hit.point, SendMessageOptions.DontRequireReceiver);
				}
				
				if(touchObject.GetComponent<UIButtonII>() != null){
					if(touchObject.GetComponent<UIButtonII>().isMovedRelease)
						touchObject.SendMessage ("OnMovedRelease", hit.point, SendMessageOptions.DontRequireReceiver);
					
				}
				
				
			}
				lastPickedObject.Clear();
		}
		
		
	}
	
	public void Touch3DX (string _s)
	{
		if (!touchEnable) {
			return;
		}
		
		if (_s == "down") {
			Ray ray = targetCamera.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast (ray, out hit)) {
				GameObject touchObject = hit.transform.gameObject;

				// A repeated down on an object already in touchList counts as a long press rather
				// than a new touch.
				if (!touchList.Contains (touchObject)) {
					touchObject.SendMessage ("OnTouch", hit.point, SendMessageOptions.DontRequireReceiver);  
					touchList.Add (touchObject);
				} else if (touchList.Contains (touchObject)) {
					touchObject.SendMessage ("OnLongPressed", hit.point, SendMessageOptions.DontRequireReceiver);
				}
			}
			
		} else if (_s == "up") {
			// A single touched object gets the release directly. Otherwise the highest
			// sortingOrder wins, and ties go to the later entry. Renderer-less objects are skipped
			// through the caught exception. Because maxSortOrder starts at 0, negative orders
			// never win.
			if (touchList.Count == 1) {
				touchList [0].SendMessage ("OnRelease", hit.point, SendMessageOptions.DontRequireReceiver);
			}
			else 
			{
				GameObject maxSortOb=null;
				int maxSortOrder = 0;
				for(int i=0;i<touchList.Count;i++)
				{
					try{
						int _order = touchList[i].GetComponent<Renderer>().sortingOrder;
					if(maxSortOrder<=_order)
					{
						maxSortOrder= _order;
						maxSortOb = touchList[i];
					}
					}
					catch(System.Exception _e)
					{
					}
					
				}
				if(maxSortOb!=null)
				 maxSortOb.SendMessage("OnRelease",hit.point,SendMessageOptions.DontRequireReceiver);
			}
			touchList.Clear ();

		}

	}
	
	void Update ()
	{		
		// multitouch is not supported
		Input.multiTouchEnabled = false;
		
		if (Application.platform == RuntimePlatform.Android) {
			// isShowingQuit blocks further quit windows until one of the window's two actions
			// resets it.
			if (Input.GetKeyDown (KeyCode.Escape) && !isShowingQuit){
				isShowingQuit = true;
				GameObject box =  (GameObject)Instantiate (Resources.Load ("Admin/QuitWindow"));
				box.GetComponent<QuitWindows>().AssignActions(delegate {
					isShowingQuit = false;
					Application.Quit();					
				},delegate {
					isShowingQuit = false;
					Destroy(box);
				});
			}
		} 
		
		if(isLongPressing){

			// This stays armed after a Touch3D down. It ends only on a mouse-up over a
			// LongPressGuesturer_OnScreen object; a release elsewhere leaves it armed.
			if (Input.GetMouseButton (0) || Input.GetMouseButtonDown (0) || Input.GetMouseButtonUp (0)) {
				Ray ray = targetCamera.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit)) {				
					GameObject touchObject = hit.transform.gameObject;
					if(touchObject.GetComponent<Renderer>()!=null&&
						touchObject.GetComponent<LongPressGuesturer_OnScreen>()  != null){
						if (Input.GetMouseButtonUp (0)) {
							touchObject.GetComponent<LongPressGuesturer_OnScreen> ().OnTouchExit (hit.point);
							isLongPressing = false;
		            	} else {
							touchObject.GetComponent<LongPressGuesturer_OnScreen> ().OnLongPress (hit.point);
						}
					}
				}
			}
		}
	}
}
