/*
 * Turns a GUITexture into a touch button. Start yields once, then records the inset's original
 * size and center. Update then watches the first touch: a touch beginning on the texture enlarges
 * it by 20%, and release restores the size, fires clickSignal, plays any attached audio and starts
 * a cooldown of nextFireTime seconds. A touch off the texture restores the original size, and
 * input is ignored while GameFlagController.isSharePageOpened is true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIClickEvent : MonoBehaviour {
	public SignalSender clickSignal;
	public bool canScale = true;
	public bool isInitFinished ;
	public float nextFireTime;
	
	private float leftTime2Fire;
	private GUITexture gui;
	private Vector2 guiRect;
	private Vector2 guiCenter;
	// Use this for initialization
 	public virtual IEnumerator Start () {

		gui = gameObject.guiTexture;
		yield return 50;
		guiRect = new Vector2(gui.pixelInset.width,gui.pixelInset.height);
		guiCenter = gui.pixelInset.center;
		
		// Update skips everything until this flag is set, so guiRect and guiCenter are never used
		// before they are recorded.
		isInitFinished = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(!isInitFinished)
			return;
		// Cooldown counter; for example, nextFireTime 0.5 blocks further clicks for half a second
		// after a release.
		leftTime2Fire -= Time.deltaTime;
		if(leftTime2Fire > 0)
			return;
		if(GameFlagController.isSharePageOpened == true)
			return;
		var count = Input.touchCount;
	 
		if (count > 0){
	 		if (gui.HitTest(Input.GetTouch(0).position)){
				if( Input.GetTouch(0).phase == TouchPhase.Began){
					if( !canScale  )
						return;
					Rect inset = gui.pixelInset;
					inset.width = inset.width * 1.2f;
					inset.height = inset.height * 1.2f;
					// Recentering on the stored center makes the button grow evenly around its
					// middle rather than from a corner.
					inset.center = guiCenter;
					gui.pixelInset = inset;
					
					
				} 
	 			 
				if( Input.GetTouch(0).phase == TouchPhase.Ended){
					if(canScale){
						Rect inset = gui.pixelInset;
						inset.width = guiRect.x  ;
						inset.height = guiRect.y;
						inset.center = guiCenter;
						gui.pixelInset = inset;
					}
					// The signal fires only on release over the texture; a touch that ends
					// elsewhere only restores the size through the else branch.
					clickSignal.SendSignals(this);
					
					leftTime2Fire = nextFireTime;
					if(audio)
						audio.Play();
				}
				
			}
			 else {//reset to normal image!
				if( canScale ){
					Rect inset = gui.pixelInset;
					inset.width = guiRect.x  ;
					inset.height = guiRect.y;
					inset.center = guiCenter;
					gui.pixelInset = inset;
				} 
			}
		
		}
 
	}
	
}
