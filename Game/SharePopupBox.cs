/*
 * Draws a modal share popup over a gray full-screen layer, with two share buttons and a close
 * button. Clicking a share button while online sends sender1 or sender2. init must be called after
 * AddComponent to supply the message, styles and senders. Start then loads the textures from
 * Resources, marks the share page open and checks connectivity. When offline, OnGUI overlays a
 * message box with Retry, which re-checks the network, and Skip, which forces the online flag on.
 */
using System;
using UnityEngine;

[Serializable]
public class SharePopupBox : MonoBehaviour
{
	public Texture2D bgImage;
	public Texture2D bgImage2;
	public string messageStr;	
	public SignalSender sender1;
	public SignalSender sender2;
	
	private Texture2D facebook;
	private Texture2D twitter;
	private Texture2D closeButton;
	
	public GUIStyle textStyle;
	public GUIStyle textStyle2;
	public Texture2D grayLayer;
	
	
	public virtual void init (string messageS, GUIStyle style, GUIStyle style2, SignalSender event1, SignalSender event2) 
	{
			// Called right after AddComponent, so the styles and senders are in place before OnGUI
			// first uses them.
			messageStr = messageS;
			textStyle = style;
			textStyle2 = style2;
			sender1 = event1;
			sender2 = event2;
	}
	
	public virtual void Start () 
	{
			facebook = Resources.Load("FacebookIcon") as Texture2D;
			twitter = Resources.Load("TwitterIcon") as Texture2D;
			closeButton = Resources.Load("closeShareButton") as Texture2D;
			// Replaces any inspector-assigned backgrounds with these resource textures.
			bgImage = Resources.Load("PopupBoxBGWithClose") as Texture2D;
			bgImage2 = Resources.Load("PopupBoxBG") as Texture2D;
			
			GameFlagController.isSharePageOpened = true;
			GameLevelController.isNetworkAvailable();
			
			grayLayer = Resources.Load("GrayMask2") as Texture2D;
	}	
	
	public virtual void OnGUI() {
			GUI.depth = 2 ;
			// The panel fills the middle two thirds of the screen, starting one sixth in from the
			// top and left.
			float scaleW = ( 2f * Screen.width )/ 3;
			float scaleH = ( 2f * Screen.height )/ 3;
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),grayLayer,ScaleMode.StretchToFill);	
			GUI.DrawTexture(new Rect(Screen.width/6, Screen.height/6, scaleW , scaleH ),bgImage,ScaleMode.StretchToFill);		
			
			if( GUI.Button( new Rect( (Screen.width/1.8f),(Screen.height/2.3f),(scaleW)/7,(scaleW)/7),facebook,textStyle)) {	
				// While isShareBoxOpened is set, clicks on any of the three buttons do nothing.
				// Returning here also ends OnGUI for this event, so the controls after it are
				// skipped.
				if(GameFlagController.isShareBoxOpened) {
					return;
				}
				if(GameFlagController.isConnectedToInternet) {
					sender1.SendSignals(this) ;
				}
			}
			
			if( GUI.Button( new Rect(Screen.width/2.7f,Screen.height/2.3f, (scaleW)/7, (scaleW)/7),twitter,textStyle)) {		
				if(GameFlagController.isShareBoxOpened) {
					return;
				}
				if(GameFlagController.isConnectedToInternet) {
					sender2.SendSignals(this) ;
				}
			}	
			
			if( GUI.Button( new Rect( Screen.width/8+scaleW,Screen.height/3.5f,(scaleW)/7,(scaleW)/7),closeButton,textStyle)) {		
				if(GameFlagController.isShareBoxOpened) {
					return;
				}
				GameFlagController.isSharePageOpened = false;
				// Destroys only this component; isSharePageOpened is cleared first so that other
				// code sees the page as closed.
				UnityEngine.Object.Destroy(this);
			}		
			
			if(!GameFlagController.isConnectedToInternet) {				
				// The offline box is 400 by 200 at the 960 by 640 reference and is centred: on a
				// 960 by 640 screen it starts at 280, 220, and the buttons sit at y 363.
				scaleW = (400 * Screen.width)/ 960f;
				scaleH = (200 * Screen.height)/ 640f;
				
				int startx = (int)((Screen.width -scaleW)/ 2);
				int starty = (int)((Screen.height -scaleH)/ 2);				
				
				float buttonW = (100 * Screen.width)/ 960f;
				float buttonH = (40 *Screen.height)/ 640f;
				
				// Sets the font size on the shared style, scaling 16 points at a width of 960.
				textStyle2.fontSize=(16 * Screen.width)/ 960;
				
				GUI.DrawTexture(new Rect(startx,starty,scaleW,scaleH),bgImage2,ScaleMode.StretchToFill);	
				GUI.Box(new Rect(startx*1.2f , starty*1.2f, (scaleW/1.4f), (scaleH/1.3f) ),messageStr,textStyle2);
				
				if( GUI.Button( new Rect((Screen.width/2 -3*buttonW/2.5f),(starty*1.65f),buttonW,buttonH),"Retry"))
					 GameLevelController.isNetworkAvailable();
				
				if( GUI.Button( new Rect((Screen.width/2 +1*buttonW/4),(starty*1.65f),buttonW,buttonH),"Skip")) {
					Debug.Log("Clicked the button with an image");
					// Skip only sets the flag, so the share buttons then send signals without a
					// recheck.
					GameFlagController.isConnectedToInternet = true;
				}
			}
	}

}
