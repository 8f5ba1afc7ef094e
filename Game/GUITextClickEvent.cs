/*
 * Makes the GUIText on the parent object act as a touch button, using this object's GUITexture as
 * the hit area. A touch beginning on the area enlarges the font by 20%. Release restores the font
 * size saved in Start, sends clickSignal and plays audio, and a touch off the area restores the
 * size. With fireOnce set, input stops after the first release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GUITextClickEvent : MonoBehaviour {
	public SignalSender clickSignal;
	public bool fireOnce;
	
	private GUITexture gui;
	private GUIText gui2show;
	private int fontSize;
	private bool isFired;
	// Use this for initialization
 	public virtual IEnumerator Start () {

		gui = gameObject.guiTexture;
		yield return 50;
		gui2show = (GUIText)transform.parent.GetComponent(typeof(GUIText));
		gui2show.anchor = TextAnchor.MiddleCenter;
		fontSize = gui2show.fontSize;
		isFired = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		var count = Input.touchCount;
	 
		// gui2show is assigned only after Start's yield, so this check keeps Update idle until
		// then.
		if (count <= 0 || !gui2show)
			return;
		if(fireOnce && isFired)
			return;
		if (gui.HitTest(Input.GetTouch(0).position)){
		  
		 
			if( Input.GetTouch(0).phase == TouchPhase.Began){
				
				// The font grows from its current size, not the saved one; for example, 50 becomes
				// 60.
				gui2show.fontSize = (int)(gui2show.fontSize * 1.2f);
				
			}
			 
			if(Input.GetTouch(0).phase == TouchPhase.Stationary){
				
				print("Touch is on image");
			}
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				
				print("Touch is moving on image");
			}
 			 
			if( Input.GetTouch(0).phase == TouchPhase.Ended){
				
				print("Touch has been ended on image");
				gui2show.fontSize = fontSize;
				clickSignal.SendSignals(this);
				isFired = true;
				audio.Play();
			}
			
		}
		else {//reset to normal image!
			if(gui2show)
				gui2show.fontSize = fontSize;
		}
		
	}
	
}
