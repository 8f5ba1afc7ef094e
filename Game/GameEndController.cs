/*
 * Drives the end-of-game menu actions: a quit confirmation popup, a share popup, replaying from
 * level 1, and returning to the main screen. back2MainPage and share add PopupBox and
 * SharePopupBox components to this same object and turn on a gray mask behind each. Update turns
 * the share mask off once the share popup is gone. The back-to-main coroutines remove the border
 * objects, load the MainScreen scene, restore the time scale and set a flag so that OnGUI paints a
 * full-screen background while loading.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GameEndController : MonoBehaviour
{
	public GUITexture gameOver;
		
	public GUIStyle textStyle;
	public GUIStyle buttonStyle;
	public GUIStyle dialogboxTextStyle;
	
	public Texture2D bgImage;	
	
	public Texture2D background;	
	
	public SignalSender sender; //create variables referencing external SignalSender components	
	public SignalSender sender2;
	
	public SignalSender shareSender1; //create variables referencing external SignalSender components	
	public SignalSender shareSender2;	
	
	public GameObject grayMask;
	public GameObject grayMask1;
	public GameObject topborder;
	public GameObject bottomBorder;
	
	private PopupBox dialog;
    private SharePopupBox shareDialog;
	
	private bool displayBackground;
	
	public virtual void back2MainPage () 
 	{
 		// No quit dialog opens while the share popup exists; a destroyed Unity component tests
 		// false, so this check stops blocking once that popup closes itself.
 		if( shareDialog) {
			return;
		}
 		
			grayMask1.active= true ;
	        dialog = (PopupBox)gameObject.AddComponent(typeof(PopupBox)) ;
	        dialog.init("YES",
	                    "NO",
	                    "ARE YOU SURE YOU WANT TO QUIT THE GAME ?",
	                    false,
	                    textStyle, 
	                    bgImage,
	                    sender,
	                    sender2
	                    );			
 }
 	
	public virtual void cancelBack () 
 	{
		grayMask1.active= false ;
	}	
	
	public virtual IEnumerator replay ( ) 
	{  
		
		// Replay is ignored while a quit dialog component is present.
		if( dialog ) {
			yield break;
		}	
		print("replay started");
        GameFlagController.currentLevel = 1;
		Application.LoadLevel("NavyBase");
		// Resets the time scale, which showCongrats sets to 0, so the loaded scene is not frozen.
		Time.timeScale = 1f ;
      	while (Application.isLoadingLevel) {
            yield return null;
        }	       
		
	}
	
	public virtual void share() 
	{
  		shareDialog = (SharePopupBox)gameObject.AddComponent(typeof(SharePopupBox));
		shareDialog.init("Share ?",
		                    buttonStyle,
		                    dialogboxTextStyle,
							shareSender1,
                            shareSender2
						 );
		
		grayMask.active= true ;
	}
	
	public virtual void Update() 
	{
		if( ! shareDialog ) {
			grayMask.active= false  ;
		}		
	}	
	
	public virtual IEnumerator onBack2MainPagePause() 
 	{
		Destroy(this.topborder) ;
        Destroy(this.bottomBorder) ;
		Application.LoadLevel("MainScreen");
		displayBackground = true;
		Time.timeScale = 1f ;
	      while (Application.isLoadingLevel) {
	          yield return null;
	      }	       
 	}
	
	public virtual IEnumerator onBack2MainPage() 
 	{  
					
					Destroy(this.topborder) ;
       		Destroy(this.bottomBorder) ;				
					Application.LoadLevel("MainScreen");
					// Unlike onBack2MainPagePause, this also removes the quit dialog component.
					Destroy(dialog) ;
					displayBackground = true;
					Time.timeScale = 1f ;
	      	while (Application.isLoadingLevel) {
	          yield return null;
	      	}	       
 	}
		
	public virtual void OnGUI() {
			if(displayBackground) {
				
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background,ScaleMode.StretchToFill,false);	
				print(" Game loading");
			}
	}
}
