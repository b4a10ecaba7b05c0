/*
 * Relays touch messages from TouchScreenHandler to a configured target. Each handler runs only
 * when its flag is set and no scale effect is in progress. sendSignal then picks the message name
 * and argument from callInfo. The optional scale effect blocks further events for 0.6 s.
 */
using UnityEngine;

public class UIButtonII : MonoBehaviour 
{
	public GameObject target;
	public bool customeMethodName;
	public string methodName;
	public int ID;
	
	public bool isOntouch;
	public bool isOnRelease;
	public bool isLongPressed;
	public bool isMovedRelease;
	
	public bool isOntouchII;
	public bool isOnReleaseII;

	public bool canPressThrough=false;
	
	public bool isScaleEffect;

	public bool needFlashOnClick = false;

	public enum callMethod{
		None=0,
		Normal,
		NameOnly,
		InfoOnly,
		IdOnly,
		InfoName,
		HitPoint
		
	}
	
	public callMethod callInfo;
		
	bool isWorking = false;
	// Use this for initialization
	void Start () 
	{

		
	}
	
	/// <summary>
	/// Raises the touch event.
	/// </summary>
	void OnTouch(Vector3 hitPoint)	{
		if(!isOntouch||isWorking)
			return;
		sendSignal("OnTouch" , hitPoint);
		if(isScaleEffect){
			isWorking = true;
			ScaleEffect();
		}
		
	}
	void OnRelease(Vector3 hitPoint)	{
		
		if(!isOnRelease||isWorking)
			return;
	
		sendSignal("OnRelease" , hitPoint);
		if(isScaleEffect){
			isWorking = true;
			ScaleEffect();
		}
		
		if(needFlashOnClick)
			StaticHelper.createFlashSprite(gameObject,0.4f);
		
		playClick();
	}
	void OnLongPressed(Vector3 hitPoint)	{
		
		
		
		if(!isLongPressed||isWorking)
			return;
		
		sendSignal("OnLongPressed" , hitPoint);
		if(isScaleEffect){
			isWorking = true;
			ScaleEffect();
		}
		
	}
		
	void OnMovedRelease(Vector3 hitPoint)	{
		
		if(!isMovedRelease||isWorking)
			return;
		sendSignal("OnMovedRelease" , hitPoint);
		
		if(isScaleEffect){
			isWorking = true;
			ScaleEffect();
		}
		
		}

	void sendSignal(string _type, Vector3 hitPoint){

		
		// Without customeMethodName, any inspector value is replaced by passSignal, which the
		// target must then define.
		if(!customeMethodName)
			methodName = "passSignal";
		
		// None sends no argument, InfoName sends {type, name}, InfoOnly sends the type, NameOnly
		// the name, IdOnly the ID, and HitPoint the point. Normal falls to the last branch: {type,
		// name, ID text}.
		if(callInfo == callMethod.None){
			target.SendMessage( methodName );
		}
		else if(callInfo ==callMethod.InfoName)
		{
			string[] _infoNameArray = {_type, this.name};
			target.SendMessage( methodName , _infoNameArray);
		}
		else if(callInfo ==callMethod.InfoOnly)
		{
			target.SendMessage( methodName , _type);
		}
		else if(callInfo ==callMethod.NameOnly)
		{
			target.SendMessage( methodName , this.name);
		}
		else if(callInfo ==callMethod.IdOnly)
		{
			target.SendMessage( methodName , ID );
		}
		else if (callInfo ==callMethod.HitPoint)
		{
			// A long press goes to methodName plus Long, so passSignal becomes passSignalLong.
			if(isLongPressed && _type.Equals("OnLongPressed"))
				target.SendMessage( methodName+"Long" , hitPoint );
			else 
				target.SendMessage( methodName , hitPoint );
		}
		else
		{
			string[] _infoNameIDArray = {_type, gameObject.name, ID.ToString()};
			target.SendMessage( methodName , _infoNameIDArray);
		}
		
		
		
	}
	
	void ScaleEffect(){
		Transform tf = gameObject.transform; 
		// Both tweens read the current scale: it goes up by 1.2 over 0.3 s, then back after a 0.3
		// s delay, for example 1.0 to 1.2 to 1.0. stopWorking then clears isWorking at 0.6 s.
		iTween.ScaleTo(gameObject,iTween.Hash("x", tf.localScale.x*1.2f , "y",tf.localScale.y*1.2f,"time",0.3f,"delay",0 ,"islocal",true,"easetype",iTween.EaseType.easeOutCubic));     
		iTween.ScaleTo(gameObject,iTween.Hash("x", tf.localScale.x , "y",tf.localScale.y,"time",0.3f,"delay",0.3f ,"islocal",true ,"easetype",iTween.EaseType.easeOutCubic));     
		Invoke("stopWorking",0.6f);
	}
	
	void stopWorking(){
		
		isWorking = false;
	}
	
	void playClick()
	{
		
	}
	
	}
