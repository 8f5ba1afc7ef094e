/*
 * A modal dialog drawn in OnGUI: a gray full-screen mask, a background image over the middle
 * two-thirds of the screen, a message label and one or two buttons. The caller configures it
 * through an init overload, and Start loads the mask from Resources. Pressing any button removes
 * the component. In a two-button box, the first button sends sender and the second sends sender2
 * if it is set, while the single button sends nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PopupBox : MonoBehaviour {
	
	public Texture2D bgImage;
	public bool isSingleButton;
	public string messageStr;
	public string firstButtonStr;
	public string secondButtonStr;
	public SignalSender sender;
	public SignalSender sender2;
	public GUIStyle textStyle;
	public Texture2D grayLayer;
	public int depth = 0;
	
	public virtual void init(string str1,string str2,string messageS,bool isSingle,GUIStyle style, Texture2D bg,SignalSender  @event){
		isSingleButton = isSingle;
		firstButtonStr = str1;
		secondButtonStr = str2;
		messageStr = messageS;
		textStyle = new GUIStyle(style);
		// The font scales with screen height against 640, so 20 becomes 30 on a 960-high screen.
		// The style is copied first, which leaves the caller's style unchanged.
		textStyle.fontSize = (int)(textStyle.fontSize*(Screen.height/640f));
		bgImage = bg;
		sender = @event;
	}
	
	
	/// <summary>
	/// Same as the first overload plus a depth for OnGUI; the other overloads leave depth as it
	/// was.
	/// </summary>
	public virtual void init(string str1,string str2,string messageS,bool isSingle,GUIStyle style, Texture2D bg,SignalSender  @event, int dep){
		isSingleButton = isSingle;
		firstButtonStr = str1;
		secondButtonStr = str2;
		messageStr = messageS;
		textStyle = new GUIStyle(style);
		textStyle.fontSize = (int)(textStyle.fontSize*(Screen.height/640f));
		bgImage = bg;
		sender = @event;
		depth = dep;
	}

	/// <summary>
	/// Adds sender2, which the second button of a two-button box sends.
	/// </summary>
	public virtual void init(string str1,string str2,string messageS,bool isSingle,GUIStyle style, Texture2D bg,SignalSender  @event,SignalSender  event2){
		isSingleButton = isSingle;
		firstButtonStr = str1;
		secondButtonStr = str2;
		messageStr = messageS;
		textStyle = new GUIStyle(style);
		textStyle.fontSize = (int)(textStyle.fontSize*(Screen.height/640f));
		bgImage = bg;
		sender = @event;
		sender2 = event2;
	}
	
	public virtual void Start () {
		
		grayLayer = (Texture2D) Resources.Load("GrayMask2");
	}
	
	/// <summary>
	/// Waits on real time, so the wait still ends when timeScale is zero.
	/// </summary>
	public virtual IEnumerator onWait4Second (int sec) {
		float pauseEndTime = Time.realtimeSinceStartup + sec;
		while (Time.realtimeSinceStartup< pauseEndTime) {
			yield return null;
		}
	}
 
	public virtual void OnGUI () {
		// A depth of 0 leaves GUI.depth as it is.
		if(depth!=0)
			GUI.depth = depth;
	
  		// Button sizes derive from two-thirds of screen width; a 960-wide screen gives cwf 640,
  		// and buttons about 106.7 by 42.7.
  		var cwf = 2f*Screen.width/3;
		var chf =  2f*Screen.height/3;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), grayLayer, ScaleMode.ScaleToFit,true,1f*Screen.width/Screen.height);
		GUI.DrawTexture(new Rect(Screen.width/6, Screen.height/6,cwf,chf), bgImage,ScaleMode.ScaleToFit);
		
		if(isSingleButton){
			if (GUI.Button(new Rect(Screen.width/2.2f, Screen.height/1.9f,cwf/6,cwf/15),firstButtonStr,textStyle)) {
				print("clicked");
				StartCoroutine(onWait4Second(1));
				// Only this component is destroyed, which stops the popup drawing and leaves its
				// GameObject in place.
				Destroy(this);
			}
		} else {
			if (GUI.Button(new Rect( Screen.width/2f, Screen.height/1.9f,cwf/6, cwf/15),secondButtonStr,textStyle)) {
				if(sender2!=null){
					print("cancel clicked");
					sender2.SendSignals(this);
				}
				StartCoroutine(onWait4Second(1));
				Destroy(this);
			}
			// The first button is drawn left of the second, at width/2.5 against width/2.
			if (GUI.Button(new Rect( Screen.width/2.5f, Screen.height/1.9f, cwf/6, cwf/15),firstButtonStr,textStyle)) {
				sender.SendSignals(this);
				StartCoroutine(onWait4Second(2));
				Destroy(this);
			}
		}
		
		GUI.Label(new Rect( Screen.width/4.5f, Screen.height/2.8f ,cwf/1.2f ,cwf/6), messageStr,textStyle);
		
	}
}
