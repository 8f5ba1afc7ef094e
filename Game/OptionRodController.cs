/*
 * A slider for a stored option. The value under optionName in PlayerPrefs is a fraction of the bar
 * width, and a child named Rod marks it. Awake scales the bar from the 960x640 layout and places
 * the rod. A touch beginning on the bar moves the rod there, saves the new fraction and sends
 * clickSignal.
 */
using UnityEngine;

[System.Serializable]
public class OptionRodController : MonoBehaviour {
	public string optionName;
	public SignalSender clickSignal;
	
	private GUITexture rod;
	private float currentValue;
	public float offsetX;
	public float offsetY;
			
	public int textureWidth = 128;
	public int textureHeight = 128;
	public virtual void Awake () {
		rod = transform.FindChild("Rod").guiTexture;
		// A missing key reads as 0, which puts the rod at the bar's left edge.
		var x = PlayerPrefs.GetFloat(optionName);
		Rect inset = transform.guiTexture.pixelInset;
		inset.width = textureWidth*Screen.width/960f;
		inset.height = textureHeight*Screen.height/640f;
		inset.x = inset.x + offsetX*Screen.width/960f;
		inset.y = inset.y + offsetY*Screen.height/640f;
		transform.guiTexture.pixelInset = inset;
		 
		print("x music volume : " + transform.guiTexture.pixelInset.x + " "+ (x * transform.guiTexture.pixelInset.width));
		print("load music volume : "+ x);
		Rect rodInset = rod.pixelInset;
		// For example, a bar at x 100 and width 400 with a stored 0.25 puts the rod at x 200.
		rodInset.x = transform.guiTexture.pixelInset.x + x * transform.guiTexture.pixelInset.width;
		rod.pixelInset = rodInset;
	}
	public virtual void Update () {
		var count = Input.touchCount;
 
		if (count <= 0)
			return;
 		if (transform.guiTexture.HitTest(Input.GetTouch(0).position))
 		 
			if( Input.GetTouch(0).phase == TouchPhase.Began){

				Rect rodInset = rod.pixelInset;
				rodInset.x = Input.GetTouch(0).position.x;
				rod.pixelInset = rodInset;
				// This is the inverse of the Awake mapping: on that bar, a touch at x 300 stores
				// 0.5.
				currentValue = (rod.pixelInset.x - transform.guiTexture.pixelInset.x ) / transform.guiTexture.pixelInset.width;
			 
				print(currentValue);
				PlayerPrefs.SetFloat(optionName,currentValue);
				PlayerPrefs.Save();
				clickSignal.SendSignals(this);
			}
		 
	}
}
