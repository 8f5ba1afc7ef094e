/*
 * Shows two horizontal scrollbars for music and sound volume, sized and placed relative to a 960
 * by 640 reference screen. Start loads both values from PlayerPrefs. OnGUI redraws the bars and
 * reads the user's changes. LateUpdate saves any changed value and fires the matching signal.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GameMenuCOntroller : MonoBehaviour
{
	public float hSbarValue1;		
	public float hSbarValue2;	
	
	public GUISkin sliderStyle;
	
	private float silderX;
	private float silderY1;	
	private float silderY2;

	private float silderH;
	private float silderW;
	
	private float lastV1;	
	private float lastV2;	
	
	public SignalSender clickSignal1 ; //create variables referencing external SignalSender components	
	public SignalSender clickSignal2 ;
	
	public virtual void Start () 
	{
		// Scales a 180 by 80 reference size: on a 1920 by 1280 screen the bar is 360 by 160,
		// centred horizontally at x 780.
		silderW= (180 * Screen.width)/ 960f;
        silderH= (80 *Screen.height)/ 640f;
		silderX= (Screen.width /2 - silderW/2f);
        silderY1= (390 * Screen.height)/ 640f;
        silderY2= (475 * Screen.height)/ 640f;
		
		// Missing keys read as 0, so on a first run both bars start at zero.
		hSbarValue1 = lastV1 = PlayerPrefs.GetFloat("Music Volume");		
		hSbarValue2 = lastV2 = PlayerPrefs.GetFloat("Sound Volume");		
	}
	
	public virtual IEnumerator getQRCode (  ) 
	{
		Debug.Log("getQRCode");
		
		WWWForm form = new WWWForm();										
		
		Hashtable headers = new Hashtable();		
		headers["appId"] = "YOUR_APP_ID";
		headers["secret"] = "YOUR_SECRET";		
		
		WWW w = new WWW("https://www.token-registry.example/e2/ws/accessToken",form.data, headers);
		
		yield return w;
		 
		if (!String.IsNullOrEmpty(w.error))
		{
			print(w.error);
			Debug.Log("w.error"+w.error);
		}	
	}
	
	//Create GUI and set the width and height values for it    
public virtual void OnGUI() {
//Assign our skin
GUI.depth = 2 ;
GUI.skin = sliderStyle;
// A thumb size of 0.1 on a 0 to 1.1 range lets the value reach 1.0 at the right end.
hSbarValue1 = GUI.HorizontalScrollbar (new Rect(silderX, silderY1, silderW, silderH), hSbarValue1, 0.1f, 0.0f, 1.1f);
hSbarValue2 = GUI.HorizontalScrollbar (new Rect(silderX, silderY2, silderW, silderH), hSbarValue2, 0.1f, 0.0f, 1.1f);		
}	
	
public virtual void LateUpdate() {
	// Compared with the last saved value, so PlayerPrefs writes and signals happen only on frames
	// where a bar moved.
	if( hSbarValue1 != lastV1) {
		lastV1 = hSbarValue1;
		PlayerPrefs.SetFloat("Music Volume",hSbarValue1);
		PlayerPrefs.Save();			
    	clickSignal1.SendSignals(this) ;			
	}		
	
	if( hSbarValue2 != lastV2) {
		lastV2 = hSbarValue2;
		PlayerPrefs.SetFloat("Sound Volume",hSbarValue2);
		PlayerPrefs.Save();			
    	clickSignal2.SendSignals(this) ;					
	}
}

public virtual void Update() {	
}		
	
}
