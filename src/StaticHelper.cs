/*
 * Static helpers shared across scenes: fixed colors, toggling colliders and renderers, iTween
 * fades, flat-colored overlays cloned from a sprite, time conversions shifted eight hours from
 * UTC, label text updates, delayed callbacks and light tweens, width-based line wrapping for
 * TextMesh, playing voice files from disk, and instantiating prefabs from asset bundles. Helpers
 * that run over time take a live MonoBehaviour and start their coroutines on it, so that object's
 * lifetime bounds theirs. The label routines read and write state kept on a CountingLabel
 * component (prefix, postfix, format, current and end values, delta and a queue of pending
 * values).
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UIKIT;
using TMPro;
using AssemblyCSharp;

public class StaticHelper : MonoBehaviour
{
	/// <summary>
	/// Channels are written as 0-255 values divided by 255f, so Color_Red is (1, 0, 0, 1).
	/// </summary>
	public static Color Color_Red = new Color (255 / 255f, 0 / 255f, 0 / 255f, 1f);
	public static Color Color_PurplePink = new Color (255 / 255f, 0 / 255f, 248 / 255f, 1f);
	public static Color Color_PurpleDark = new Color (114 / 255f, 0 / 255f, 255 / 255f, 1f);
	public static Color Color_Blue = new Color (0 / 255f, 0 / 255f, 255 / 255f, 1f);
	public static Color Color_BlueSky = new Color (0 / 255f, 107 / 255f, 255 / 255f, 1f);
	public static Color Color_BluePink = new Color (0 / 255f, 202 / 255f, 255f, 1f);
	public static Color Color_GreenLake = new Color (0 / 255f, 255 / 255f, 160 / 255f, 1f);
	public static Color Color_Green = new Color (0 / 255f, 255 / 255f, 0 / 255f, 1f);
	public static Color Color_GreenYellow = new Color (146 / 255f, 255 / 255f, 0 / 255f, 1f);
	public static Color Color_YellowGem = new Color (230 / 255f, 255 / 255f, 0 / 255f, 1f);
	public static Color Color_Yellow = new Color (255 / 255f, 248 / 255f, 0 / 255f, 1f);
	public static Color Color_Orange = new Color (255 / 255f, 111 / 255f, 0 / 255f, 1f);

	public static bool devMode = true;

	/// <summary>
	/// Shared instance returned by getInstance; AsyncLoadAsset reaches imageUtils through it to
	/// build bundle file paths.
	/// </summary>
	private static StaticHelper Instance = new StaticHelper ();

	public static StaticHelper getInstance(){
		return Instance;
	}

	public HelperMethods.ImageFileUtils imageUtils = new HelperMethods.ImageFileUtils();

	/// <summary>
	/// Matching is by substring after lowercasing, so "On" and "turn on" both store "on"; a string
	/// with neither leaves the stored value untouched, and one with both, such as "onoff", stores
	/// "on" because that test runs first.
	/// </summary>
	public static void turnOnOffMusic(string onOff,string key){
		if (onOff.ToLower ().Contains ("on")) {
			PlayerPrefs.SetString (key, "on");
		} else if (onOff.ToLower ().Contains ("off")) {
			PlayerPrefs.SetString (key, "off");
		}
	}

	/// <summary>
	/// Replaces only the alpha of the SpriteRenderer's material color, keeping r, g and b;
	/// ChangeAlpha below does the same for a MeshRenderer.
	/// </summary>
	public static void ChangeImageAlpha(GameObject objectValue, float value){

		Color s = objectValue.GetComponent<SpriteRenderer> ().material.color;
		objectValue.GetComponent<SpriteRenderer> ().material.color = new Color (s.r, s.g, s.b, value);

	}

	public static void ChangeAlpha(GameObject objectValue, float value){
		
		Color s = objectValue.GetComponent<MeshRenderer> ().material.color;
		objectValue.GetComponent<MeshRenderer> ().material.color = new Color (s.r, s.g, s.b, value);

	}

	/// <summary>
	/// Only the BoxCollider is toggled, so the object stays visible; objects without one are left
	/// alone.
	/// </summary>
	public static void turnOffOrOnButton(GameObject button,bool enable){
		if (button.GetComponent<BoxCollider> () != null) {
			button.GetComponent<BoxCollider> ().enabled = enable;
		}
	}

	/// <summary>
	/// Also shows or hides the Renderer, which must exist on the object or GetComponent returns
	/// null and the call throws.
	/// </summary>
	public static void turnOffOrOnButtonWithRender(GameObject button,bool enable){
		if (button.GetComponent<BoxCollider> () != null) {
			button.GetComponent<BoxCollider> ().enabled = enable;
		}
		button.GetComponent<Renderer> ().enabled = enable;
	}

	/// <summary>
	/// A disabled button is tinted 30% grey instead of hidden; enabling resets the tint to plain
	/// white, replacing any other tint it had.
	/// </summary>
	public static void turnOffOrOnButtonWithColor(GameObject button,bool enable){
		if (button.GetComponent<BoxCollider> () != null) {
			button.GetComponent<BoxCollider> ().enabled = enable;
		}

		if (!enable) {
			button.GetComponent<SpriteRenderer> ().color = new Color (0.3f, 0.3f, 0.3f);
		} else {
			button.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Passes iTween a hashtable of FadeTo arguments: alpha 0 over time seconds; the overload below
	/// adds a delay before the fade starts.
	/// </summary>
	public static void FadeOut(GameObject imageObject,float time){
		Hashtable argument = new Hashtable ();
		argument.Add("alpha",0);
		argument.Add("time", time);

		iTween.FadeTo(imageObject,argument);
	}

	public static void FadeOut(GameObject imageObject,float time,float waitTime){
		Hashtable argument = new Hashtable ();
		argument.Add("alpha",0);
		argument.Add("time", time);
		argument.Add("delay", waitTime);

		iTween.FadeTo(imageObject,argument);
	}

	public static void FadeIn(GameObject imageObject,float time){
		Hashtable argument = new Hashtable ();
		argument.Add("alpha",1);
		argument.Add("time", time);

		iTween.FadeTo(imageObject,argument);
	}

	/// <summary>
	/// Sets the material to transparent white and the sprite tint to fully opaque, then tweens the
	/// color up to alpha with iTween.ColorTo, so the fade starts from invisible whatever the object
	/// showed before.
	/// </summary>
	public static void FadeInWithInit(GameObject imageObject,float time,float alpha){

		imageObject.GetComponent<Renderer>().material.color = new Color(1,1,1,0f);

		Color s = imageObject.GetComponent<SpriteRenderer> ().color;
		imageObject.GetComponent<SpriteRenderer> ().color = new Color(s.r,s.g,s.b,1f);

		Hashtable argument = new Hashtable ();
		argument.Add("alpha",alpha);
		argument.Add("time", time);

		iTween.ColorTo (imageObject, argument);
	}

	public static void FadeInWithInit(GameObject imageObject,float time){
		FadeInWithInit (imageObject, time, 1f);
	}

	/// <summary>
	/// These overloads fill in includechildren true and a white color where not given and call the
	/// four-argument createFlashSprite.
	/// </summary>
	public static GameObject createFlashSprite(GameObject parent, GameObject objectValue, float timeToFade)
	{
		return createFlashSprite(objectValue,timeToFade,true,Color.white);
	}

	public static GameObject createFlashSprite(GameObject objectValue, float timeToFade)
	{
		return createFlashSprite(objectValue,timeToFade,true,Color.white);
	}

	public static GameObject createFlashSprite(GameObject objectValue, float timeToFade,bool includeChild)
	{
		return createFlashSprite(objectValue,timeToFade,includeChild,Color.white);
	}

	public static GameObject createFlashSprite(GameObject objectValue, float timeToFade,Color customColor)
	{
		return createFlashSprite(objectValue,timeToFade,true,customColor);
	}

	/// <summary>
	/// Builds a mail whose subject joins the current mission id and three user setting values with
	/// underscores, for example "12_a_b_c", and whose content is the log, then sends it with
	/// HttpSocketHelper under the code 3333.
	/// </summary>
	public static void SendErrorMessageToServer(string errorLog){
		DataObject.GameProfile profile = null;
		DataObject.MailReceived mailReceived = new DataObject.MailReceived();
		// Any exception while reading the profile or settings is swallowed, so the mail is still
		// sent, with no subject set.
		try{			
			profile = StaticDataManager.getInstance().GetGameProfile();
			string mailSubject = profile.getUserCurrentMissionId() + "";
			mailSubject = mailSubject + "_" + StaticDataManager.getUserSettingMapItem(114).getItemValue();
			mailSubject = mailSubject + "_" + StaticDataManager.getUserSettingMapItem(138).getItemValue();
			mailSubject = mailSubject + "_" + StaticDataManager.getUserSettingMapItem(149).getItemValue();
			mailReceived.setMailSubject(mailSubject);
		}catch(Exception){
		}
		mailReceived.setMailContent(errorLog);
		HttpSocketHelper.GetInstance().SendObject(mailReceived,3333);		
	}

	/// <summary>
	/// Builds a new empty object and copies only the sprite onto it; the GUI/Text Shader draws the
	/// sprite's shape in one flat color, giving a solid silhouette in flashColor, and
	/// SelfFlashingItem is then attached.
	/// </summary>
	public static GameObject createFlashSprite(GameObject objectValue, float timeToFade,bool includechildren,Color flashColor)
	{
		// Returns null when the source sprite has no material; an object with no SpriteRenderer
		// throws here instead.
		if (objectValue.GetComponent<SpriteRenderer> ().material == null) {
			return null;
		}
		GameObject clone = new GameObject ();
		clone.name = "Clone_Flash" + objectValue.name;        
		
		Shader textShader = Shader.Find( "GUI/Text Shader" );

		clone.AddComponent<SpriteRenderer> ();
		clone.GetComponent<SpriteRenderer>().sprite = objectValue.GetComponent<SpriteRenderer>().sprite;
		clone.GetComponent<SpriteRenderer> ().material.shader = textShader;
		clone.GetComponent<SpriteRenderer> ().material.color = flashColor;
		clone.AddComponent<SelfFlashingItem> ();

		// Parent, scale, world position, rotation and layer are copied so the clone sits exactly
		// over the source, and sorting order plus one draws it on top.
		clone.transform.parent = objectValue.transform.parent;
		clone.transform.localScale = new Vector3 (objectValue.transform.localScale.x, objectValue.transform.localScale.y, objectValue.transform.localScale.z);
		clone.transform.position = new Vector3 (objectValue.transform.position.x, objectValue.transform.position.y, objectValue.transform.position.z);
		clone.transform.rotation = objectValue.transform.rotation;
		clone.layer = objectValue.layer;
		clone.GetComponent<Renderer> ().sortingOrder = objectValue.GetComponent<Renderer> ().sortingOrder + 1;

		return clone;
	}

	/// <summary>
	/// Builds the same flat-color overlay as createFlashSprite but attaches SelfFlashingReuseItem.
	/// </summary>
	public static GameObject createReuseFlashSprite(GameObject objectValue){
		if (objectValue.GetComponent<SpriteRenderer> ().material == null) {
			return null;
		}
		GameObject clone = new GameObject ();
		clone.name = "Clone_Flash" + objectValue.name;        

		Shader textShader = Shader.Find( "GUI/Text Shader" );

		clone.AddComponent<SpriteRenderer> ();
		clone.GetComponent<SpriteRenderer>().sprite = objectValue.GetComponent<SpriteRenderer>().sprite;
		clone.GetComponent<SpriteRenderer> ().material.shader = textShader;
		clone.GetComponent<SpriteRenderer> ().material.color = Color.white;
		clone.AddComponent<SelfFlashingReuseItem> ();
		// Alpha is set to 0 after the component is added, so the clone starts invisible until
		// something raises its alpha.
		clone.GetComponent<SpriteRenderer> ().material.color = new Color(1,1,1,0);

		clone.transform.parent = objectValue.transform.parent;
		clone.transform.localScale = new Vector3 (objectValue.transform.localScale.x, objectValue.transform.localScale.y, objectValue.transform.localScale.z);
		clone.transform.position = new Vector3 (objectValue.transform.position.x, objectValue.transform.position.y, objectValue.transform.position.z);
		clone.transform.rotation = objectValue.transform.rotation;
		clone.layer = objectValue.layer;
		clone.GetComponent<Renderer> ().sortingOrder = objectValue.GetComponent<Renderer> ().sortingOrder + 1;

		return clone;
	}

	/// <summary>
	/// Milliseconds since the Unix epoch in UTC, the same count Java's System.currentTimeMillis
	/// returns.
	/// </summary>
	public static long getTimeNowInJavaLong(){
		System.DateTime java_base = new System.DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		long currentTimeStamp = (long)(System.DateTime.UtcNow - java_base).TotalMilliseconds;
		return currentTimeStamp;
	}

	/// <summary>
	/// The base is 08:00 on the epoch day rather than midnight, so the result is UTC plus eight
	/// hours; for example 0 gives 08:00 on that day.
	/// </summary>
	public static DateTime getTimeFromJavaLong(long javaTime){
		System.DateTime java_base = new System.DateTime (1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
		java_base = java_base.AddMilliseconds ((double)(javaTime));
		return java_base;
	}

	/// <summary>
	/// Treats the fields as UTC and adds eight hours, so 10:00 becomes 18:00 the same day; fields
	/// out of range, such as month 13, make the DateTime constructor throw.
	/// </summary>
	public static DateTime getTimeByDate(int year,int month,int date,int hour,int min,int sec){
		DateTime timeValue = new System.DateTime (year,month,date,hour,min,sec,DateTimeKind.Utc);
		timeValue = timeValue.AddHours (8);
		return timeValue;
	}

	/// <summary>
	/// Current UTC time plus eight hours, the same offset getTimeFromJavaLong and getTimeByDate
	/// apply; the Kind stays Utc.
	/// </summary>
	public static DateTime getTimeNow(){
		DateTime now;

		now =  new System.DateTime ();

		now = System.DateTime.UtcNow.AddHours(8);

		return now;
	}

	/// <summary>
	/// DateTime.Now.Ticks counts 100-nanosecond units of local time.
	/// </summary>
	public static long getTimeNowInNano(){
		return System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Clones the whole object with its children and components; the clone's collider is disabled
	/// only when includechildren is false, and its material is switched to the text shader, tinted
	/// white at the given alpha and drawn one sorting order above the source.
	/// </summary>
	public static GameObject createSelectedWhite(GameObject objectValue, float alpha,bool includechildren){
		if (objectValue.GetComponent<SpriteRenderer> ().material == null) {
			return null;
		}
		GameObject clone = GameObject.Instantiate (objectValue);
		if(clone.GetComponent<Collider>() != null && !includechildren){
			clone.GetComponent<Collider>().enabled = false;
		}
		clone.name = "Clone_Selected" + objectValue.name;        

		Shader textShader = Shader.Find( "GUI/Text Shader" );

		clone.transform.parent = objectValue.transform.parent;
		clone.transform.localScale = new Vector3 (objectValue.transform.localScale.x, objectValue.transform.localScale.y, objectValue.transform.localScale.z);
		clone.transform.position = new Vector3 (objectValue.transform.position.x , objectValue.transform.position.y , objectValue.transform.position.z );
		clone.GetComponent<SpriteRenderer> ().material.shader = textShader;
		clone.GetComponent<SpriteRenderer> ().material.color = new Color (1f, 1f, 1f, alpha);
		clone.GetComponent<Renderer> ().sortingOrder = objectValue.GetComponent<Renderer> ().sortingOrder + 1;
		return clone;
	}

	/// <summary>
	/// Stores value in currentValue and shows it with the label's currentFormat; prefix and postfix
	/// are not added here.
	/// </summary>
	public static void UpdateLabelValue(GameObject label, int value){
		CountingLabel countingLabel = label.GetComponent<CountingLabel>();
		countingLabel.currentValue = value;
		TextMeshPro textPro = label.GetComponent<TextMeshPro>();
		textPro.text = value.ToString(countingLabel.currentFormat);
	}

	/// <summary>
	/// Splits the change into 30 equal steps, so going from 0 to 3 over 1.5 s adds 0.1 every 0.05
	/// s; the coroutine runs on parent and stops if parent's object is destroyed or deactivated.
	/// </summary>
	public static void AnimateLight(MonoBehaviour parent, Light light, float targetIntensity,float time){
		float delta = (targetIntensity - light.intensity) / 30.0f;
		parent.StartCoroutine(UpdateLightImp(30, time / 30.0f, light, targetIntensity, delta));
	}

	/// <summary>
	/// The thirtieth step sets the exact target so float rounding cannot leave it short; steps 1 to
	/// 29 add delta unless target equals delta.
	/// </summary>
	private static IEnumerator UpdateLightImp(int noOfFrame, float waitTime, Light light, float target, float delta){
		for (int t = 1;t<=noOfFrame;t++){
			if(t == 30){
				light.intensity = target;
			}
			else if(target != delta){
				light.intensity += delta;
			}
			yield return new WaitForSeconds(waitTime);
		}
	}

	public static void CountDownLabel(MonoBehaviour parent, GameObject label, int toValue, float periodInSecond){
		CountDownLabel (parent, label, toValue, periodInSecond, false);
	}

	/// <summary>
	/// The text changes at once to prefix + toValue + postfix, without currentFormat, and
	/// currentValue is not updated.
	/// </summary>
	public static void CountDownLabel(MonoBehaviour parent, GameObject label, int toValue, float periodInSecond,bool isPro){
		CountingLabel countingLabel = label.GetComponent<CountingLabel>();
		if (isPro) {
			label.GetComponent<TextMeshPro>().text = countingLabel.prefix + toValue + countingLabel.postfix;
		} else {
			label.GetComponent<TextMesh>().text = countingLabel.prefix + toValue + countingLabel.postfix;
		}
		return;
	}	

	public static void CountDownLabelProFast(MonoBehaviour parent, GameObject label, int toValue){
		CountingLabel countingLabel = label.GetComponent<CountingLabel>();
		label.GetComponent<TextMeshPro>().text = countingLabel.prefix + toValue + countingLabel.postfix;
		return;
	}

	/// <summary>
	/// TextMeshPro-only form of the same immediate update; the Pro coroutines call it to show a
	/// value taken from countList.
	/// </summary>
	public static void CountDownLabelPro(MonoBehaviour parent, GameObject label, int toValue, float periodInSecond){
		CountingLabel countingLabel = label.GetComponent<CountingLabel>();
		label.GetComponent<TextMeshPro>().text = countingLabel.prefix + toValue + countingLabel.postfix;
		return;
	}


	/// <summary>
	/// Each pass adds cl.delta to currentValue and shows it with currentFormat, waiting waitTime
	/// between passes; the last pass shows endValue and sets currentValue to finalValue, while an
	/// earlier exact match with endValue shows endValue without the format and stops.
	/// </summary>
	private static IEnumerator CountDownLabelImp(int noOfFrame, float waitTime, GameObject label, bool isPro, int finalValue){
		for (int t = 1;t<=noOfFrame;t++){
			// A destroyed label compares equal to null in Unity, so the routine waits once more
			// and ends without touching it.
			if (label == null) {
				yield return new WaitForSeconds (waitTime);
				break;
			}
			CountingLabel cl = label.GetComponent<CountingLabel>();
			cl.currentFrame ++;

			cl.currentValue = cl.currentValue + cl.delta;

			string labelText;

			if(t == noOfFrame){
				labelText = cl.endValue.ToString(cl.currentFormat);
				if (labelText == null) {
					labelText = cl.endValue.ToString();
				}
				if(!isPro){
					cl.GetComponent<TextMesh>().text = cl.prefix + labelText + cl.postfix;
					cl.currentValue = finalValue;
				}else{
					cl.GetComponent<TextMeshPro>().text = cl.prefix + labelText + cl.postfix;
					cl.currentValue = finalValue;
				}
			}
			else if (cl.currentValue == cl.endValue){
				labelText = cl.endValue.ToString();
				if (labelText == null) {
					labelText = cl.endValue.ToString();
				}
				if(!isPro){
					cl.GetComponent<TextMesh>().text = cl.prefix + labelText + cl.postfix;
				}else{
					cl.GetComponent<TextMeshPro>().text = cl.prefix + labelText + cl.postfix;
				}
				break;
			}else{
				labelText = cl.currentValue.ToString(cl.currentFormat);
				if (labelText == null) {
					labelText = cl.endValue.ToString();
				}
				if(!isPro){
					cl.GetComponent<TextMesh>().text = cl.prefix + labelText + cl.postfix;
				}else{
					cl.GetComponent<TextMeshPro>().text = cl.prefix + labelText + cl.postfix;
				}
				
			}


			yield return new WaitForSeconds (waitTime);
		}
	}

	/// <summary>
	/// Same stepping as CountDownLabelImp on TextMeshPro only, also stopping when parent is gone;
	/// when it finishes it clears isCounting and, if countList holds values, dequeues just one and
	/// shows it through CountDownLabelPro.
	/// </summary>
	private static IEnumerator CountDownLabelImpPro(MonoBehaviour parent, int noOfFrame, float waitTime, GameObject label){
		for (int t = 1;t<=noOfFrame;t++){
			if (label == null || parent == null) {
				yield return new WaitForSeconds (waitTime);
				break;
			}

			CountingLabel cl = label.GetComponent<CountingLabel>();
			cl.currentFrame ++;			
			
			cl.currentValue = cl.currentValue + cl.delta;
			if(t == noOfFrame){
				string labelText = cl.prefix + cl.endValue.ToString(cl.currentFormat) + cl.postfix;
				cl.GetComponent<TextMeshPro>().text = labelText;

				cl.isCounting = false;
				if(cl.countList.Count > 0){
					int newValue = cl.countList.Dequeue();
					CountDownLabelPro(parent, label, newValue, 0.2f);
				}
				break;
			}else if(cl.currentValue == cl.endValue){
				string labelText = cl.prefix + cl.endValue.ToString(cl.currentFormat) + cl.postfix;
				cl.GetComponent<TextMeshPro>().text = labelText;
				
				cl.isCounting = false;
				if(cl.countList.Count > 0){
					int newValue = cl.countList.Dequeue();
					CountDownLabelPro(parent, label, newValue, 0.2f);
				}
				break;
			}else{
				string labelText = cl.prefix + cl.currentValue.ToString(cl.currentFormat) + cl.postfix;
				cl.GetComponent<TextMeshPro>().text = labelText;
			}

			yield return new WaitForSeconds (waitTime);
		}
	}

	/// <summary>
	/// Same as CountDownLabelImpPro, but each step waits for the next physics update through
	/// WaitForFixedUpdate instead of waitTime.
	/// </summary>
	private static IEnumerator CountDownLabelImpProFast(MonoBehaviour parent, int noOfFrame, float waitTime, GameObject label){
		for (int t = 1;t<=noOfFrame;t++){
			if (label == null || parent == null) {
				yield return new WaitForFixedUpdate ();
				break;
			}
			
			CountingLabel cl = label.GetComponent<CountingLabel>();
			cl.currentFrame ++;			
			
			cl.currentValue = cl.currentValue + cl.delta;
			if(t == noOfFrame){
				string labelText = cl.prefix + cl.endValue.ToString(cl.currentFormat) + cl.postfix;
				cl.GetComponent<TextMeshPro>().text = labelText;
				
				cl.isCounting = false;
				if(cl.countList.Count > 0){
					int newValue = cl.countList.Dequeue();
					CountDownLabelPro(parent, label, newValue, 0.2f);
				}
				break;
			}else if(cl.currentValue == cl.endValue){
				string labelText = cl.prefix + cl.endValue.ToString(cl.currentFormat) + cl.postfix;
				cl.GetComponent<TextMeshPro>().text = labelText;
				
				cl.isCounting = false;
				if(cl.countList.Count > 0){
					int newValue = cl.countList.Dequeue();
					CountDownLabelPro(parent, label, newValue, 0.2f);
				}
				break;
			}else{
				string labelText = cl.prefix + cl.currentValue.ToString(cl.currentFormat) + cl.postfix;
				cl.GetComponent<TextMeshPro>().text = labelText;
			}
			
			yield return new WaitForFixedUpdate ();
		}
	}

	public delegate void DispatchAfterDelegate();

	/// <summary>
	/// Runs work once after time seconds on parent's coroutine; if parent's object is destroyed or
	/// deactivated first, work never runs.
	/// </summary>
	public static void DispatchAfter(MonoBehaviour parent, DispatchAfterDelegate work, float time)
	{
		parent.StartCoroutine(RunAfterTime(work,time));
	}

	private static IEnumerator RunAfterTime(DispatchAfterDelegate work, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		work.Invoke ();
		work = null;
		yield break;
	}

	public static void ClearSprite(GameObject image){
		image.GetComponent<SpriteRenderer> ().sprite = null;
	}

	/// <summary>
	/// Sets the sorting order on the particle systems of the object, its children and its
	/// grandchildren; deeper descendants keep their own order.
	/// </summary>
	public static void ReSortingOrderParticle(GameObject particle, int layer){

		ParticleSystem particleEffect = particle.GetComponent<ParticleSystem>();
		if (particleEffect != null) {
			particleEffect.GetComponent<Renderer>().sortingOrder = layer;
		}

		foreach (Transform secondChild in particle.transform) {
			ParticleSystem secondEffect = secondChild.GetComponent<ParticleSystem>();
			if (secondEffect != null) {
				secondEffect.GetComponent<Renderer>().sortingOrder = layer;
			}

			foreach(Transform childChildParticle in secondChild.transform){
				ParticleSystem childEffect = childChildParticle.GetComponent<ParticleSystem>();
				if(childEffect != null){
					childEffect.GetComponent<Renderer>().sortingOrder = layer;
				}
			}
		}
	}

	/// <summary>
	/// TextMesh wins when both components exist; an object with neither is left unchanged.
	/// </summary>
	public static void StaticPutText(GameObject g, string _s){
		if(g.GetComponent<TextMesh>() != null){
			TextMesh tm = g.GetComponent<TextMesh>();
			tm.text = _s;
		}else if(g.GetComponent<TextMeshPro>() != null){
			TextMeshPro tmp = g.GetComponent<TextMeshPro>();
			tmp.text = _s;	
		}
	}

	/// <summary>
	/// When the rendered width exceeds length, rebuilds the text five characters at a time,
	/// measuring the renderer bounds after each trial assignment; a fitting chunk is kept whole,
	/// otherwise its characters are tried one by one and a newline goes before each that overflows.
	/// For "abcdefghij" where "abcdefg" fits but "abcdefgh" does not, the result is "abcdefg\nhij",
	/// since the bounds then follow the widest line.
	/// </summary>
	public static void BreakLine(GameObject _go, float length){
		TextMesh tm = _go.GetComponent<TextMesh> ();

		// The original text is captured first because the trial assignments overwrite tm.text.
		String s = tm.text + "";
		if (tm.GetComponent<Renderer>().bounds.size.x > length){
			int index = 0;
			String newStr = string.Empty;
			while(index < s.Length){
				String part;
				// The last chunk may be shorter than five characters.
				if(index + 5 > s.Length){
					part = s.Substring(index,s.Length - index);
				}else{
					part = s.Substring(index,5);
				}

				tm.text = newStr + part;
				if(tm.GetComponent<Renderer>().bounds.size.x < length){
					newStr += part;		
					index += 5;
				}else{
					int charIndex = index;
					while(charIndex < index + 5){
						if(charIndex >= s.Length){
							break;
						}
						part = s.Substring(charIndex,1);
						tm.text = newStr + part;
						if(tm.GetComponent<Renderer>().bounds.size.x < length){
							newStr += part;		
							charIndex ++;
						}else{
							newStr = newStr + '\n' + part;
							charIndex ++;
						}
					}
					index += 5;
				}
			}
			// Replaces the last trial text with the wrapped result.
			tm.text = newStr;
		}

	}

	public static void PlayCharacterVoice(string audio,GameObject audioPlayer){
		try{
			string storedImageFilePath = HelperMethods.ImageFileUtils.imageUtils_FilePath();
			String folderPath = storedImageFilePath + "/Voice/";
			var info = new DirectoryInfo(folderPath);
			var fileInfo = getFileRecurve(info,audio);
			if(fileInfo == null){
				return;
			}
			
			WWW www = new WWW("file://" + fileInfo.FullName);
			while(!www.isDone){
			}
			AudioClip myAudioClip = www.audioClip;

			// Adds a new AudioSource on every call and removes it once the clip has finished
			// playing.
			AudioSource audioSource = audioPlayer.AddComponent<AudioSource>();
			audioSource.clip = myAudioClip;
			audioSource.Play();
			Destroy(audioSource, myAudioClip != null ? myAudioClip.length : 0f);
		}catch(UnityException){

		}catch(Exception){

		}
		
	}
	
	/// <summary>
	/// audio is used as a search pattern, so wildcards such as *.ogg match, and the first entry
	/// GetFiles returns is taken, in no specified order.
	/// </summary>
	public static FileInfo getFileRecurve (DirectoryInfo info, string audio)
	{
		var files = info.GetFiles (audio,SearchOption.AllDirectories);
		if (files != null && files.Length > 0) {
			return files [0];
		}
		return null;
	}

	/// <summary>
	/// Forwards with no listener, so the object is created and nobody is notified.
	/// </summary>
	public static void instantiateGameObjectFromBundle(MonoBehaviour caller, string BundleName, string LoadAssetName, string defaultName){
		instantiateGameObjectFromBundle (caller,BundleName,LoadAssetName,defaultName,null);
	}

	/// <summary>
	/// Packs the arguments into an AssetLoadingHandler and starts AsyncLoadAsset on caller; this
	/// returns before the object exists, so the result arrives only through listener.
	/// </summary>
	public static void instantiateGameObjectFromBundle(MonoBehaviour caller, string BundleName, string LoadAssetName, string defaultName, ILoadedAssetListener listener){
		AssetLoadingHandler assetHandler = new AssetLoadingHandler ();
		assetHandler.defaultName = defaultName;
		assetHandler.bundleName = BundleName;
		assetHandler.assetName = LoadAssetName;
		assetHandler.listener = listener;

		caller.StartCoroutine(AsyncLoadAsset(assetHandler));
	}

	/// <summary>
	/// Opens the bundle file from the path built by imageUtils, loads assetName as a GameObject
	/// asynchronously while yielding each physics step, instantiates it and names it defaultName
	/// when non-empty or else the asset's own name, then unloads the bundle with false so the
	/// loaded assets stay in use.
	/// </summary>
	private static IEnumerator AsyncLoadAsset(AssetLoadingHandler assetHandler)
	{
		AssetBundle bundle = AssetBundle.CreateFromFile(getInstance().imageUtils.imageUtils_PathForAssestBundle(assetHandler.bundleName));
		Debug.Log ("pass bundle with Access Name = " + assetHandler.assetName);
		AssetBundleRequest request = bundle.LoadAssetAsync(assetHandler.assetName, typeof(GameObject));
		while(!request.isDone){
			yield return new WaitForFixedUpdate();
		}
		Debug.Log ("pass asset");
		var go = GameObject.Instantiate(request.asset) as GameObject;
		if (assetHandler.defaultName != null && assetHandler.defaultName != string.Empty) {
			go.name = assetHandler.defaultName;
		} else {
			go.name = request.asset.name;
		}
		bundle.Unload (false);

		// The listener is cleared from the handler before the callback, so the handler no longer
		// holds a reference to it.
		ILoadedAssetListener listener = assetHandler.listener;
		assetHandler.listener = null;

		if (listener != null) {
			Debug.Log("OnLoadedAsset asset" + go.name);
			listener.OnLoadedAsset(go);
		}
	}
}
