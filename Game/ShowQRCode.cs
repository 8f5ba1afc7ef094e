using System;
using System.IO;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fetches a QR code image for this device into tempGUI through two web requests, draws Retry/Skip
/// alerts when offline or when fetching fails, and saves a screenshot of the screen as a PNG.
/// </summary>
public class ShowQRCode : MonoBehaviour {

	public GUITexture tempGUI;
	public GUIStyle TextStyle;
	public Texture2D alertBG;
	public GUIStyle TextStyle2;
	public Texture2D bgImage;
	public SignalSender sender;

	private string alphabet1 = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ~!@#$%^&*()_+-=`";
	private string alphabet2 = "12345678901234567890123456789012345678901234567890123456789012345678";
	private string uid = String.Empty;
	private string fileName;
	private bool creatingFile = false;
	private PopupBox dialog;
	/// <summary>
	/// Retry budget shared by getQRCode and resend: each failed request lowers it by one, and a
	/// fetch that starts below zero sets getQRCodeError instead; starting from 3, that allows four
	/// attempts (at 3, 2, 1 and 0).
	/// </summary>
	private int resendTimes = 3;
	/// <summary>
	/// When true and the device counts as connected, OnGUI draws the "Connection failed" alert.
	/// </summary>
	private bool getQRCodeError = false;
	public void Start () {
	}

	/// <summary>
	/// Resets the retry state before the first fetch.
	/// </summary>
	public void Awake(){
		resendTimes = 3;
		getQRCodeError = false;
		showQRCode();
	}
	
	public void showQRCode(){
		GameLevelController.isNetworkAvailable();
		StartCoroutine(getQRCode());
	}

	public void onClose(){
		transform.active = false;
	}                  
	                   
	/// <summary>
	/// Maps each uid character found in alphabet1 to the character at the same index in alphabet2
	/// and copies other characters unchanged; the parameters hide the fields of the same names.
	/// </summary>
	public string encode(string alphabet1, string alphabet2) {
		string str=String.Empty;
		for(int i=0;i<uid.Length;i++){
			int j=alphabet1.IndexOf(uid[i]);
			if(j==-1)
				str+=uid[i];
			else
				str+=alphabet2[j];
		}
		print("New message:"+str);
		return str;
	}
	
	public void resend(){
		StartCoroutine(getQRCode());
	}
	/// <summary>
	/// Coroutine that gets a token and a cookie, then requests the QR image with them; a failure
	/// spends one retry and starts a fresh coroutine through resend rather than looping here.
	/// </summary>
	public IEnumerator getQRCode () {
	  	if(resendTimes < 0)
	  	{
	  		getQRCodeError = true;
	  		Debug.Log("getQRCodeError = true;");
	  		yield break;
	  	}
	 
	    Hashtable headers = new Hashtable();
	    headers["appId"]="YOUR_APP_ID";
	    headers["secret"]="YOUR_SECRET";
	    // The first request sends credentials in headers; its JSON body holds the token and its
	    // SET-COOKIE header holds the cookie, and the second request needs both.
	    WWW w = new WWW("https://qrservice.example/e2/ws/accessToken",null,headers);
	    yield return w;
	    if (!String.IsNullOrEmpty(w.error)) {
	      print(w.error);
	      Debug.Log("w.error"+w.error);
	      resendTimes--;
	      resend();
	      yield break;
	    }
			// Without a SET-COOKIE header the coroutine ends with no image, no retry and no change
			// to the error flag.
			if(w.responseHeaders.ContainsKey("SET-COOKIE"))
			{
				json parsed = json.fromString(w.text);

				string token = parsed._get("token").toString();  
			  
			     Hashtable headers2 = new Hashtable();
			     headers2["token"]=token;
			     headers2["Cookie"]=w.responseHeaders["SET-COOKIE"];

				// create dynamic QR code
				string id = SystemInfo.deviceUniqueIdentifier;
				// Only the first 16 characters of the device identifier are sent; Substring throws
				// if it is shorter.
				uid = id.Substring(0,16);
						print("encoded str"+uid);
				Debug.Log("encoded str"+uid);
					string str="https://qrservice.example/e2/ws/generateQRCode?id="+uid;
					print(str);
		      		WWW w2 = new WWW("https://qrservice.example/e2/ws/generateQRCode?id="+uid,null,headers2);
		   	 yield return w2;
		       if (!String.IsNullOrEmpty(w2.error)) {
			     print("Resend:"+resendTimes+"  "+w2.error);
			     resendTimes--;
			     resend();
			     yield break;
		    	}
				print(w2.text);
				// The response is decoded as an image for tempGUI, and clearing the flag hides the
				// failure alert.
				tempGUI.texture = w2.texture;
				getQRCodeError = false;
			}
	}

	public void OnGUI () {
		GUI.depth = 0;
		// The offline alert takes priority, so at most one alert is drawn per frame.
		if(!GameFlagController.isConnectedToInternet){
			// Sizes scale from a 960x640 layout: on a 1920x1280 screen the box is 800x400 at (560,
			// 440).
			int box_w = (int)(400 * Screen.width / 960f);
			int box_h = (int)(200 * Screen.height / 640f);

			int pos_x = (Screen.width - box_w)/2;
			int pos_y = (Screen.height - box_h)/2;

			float _w = 100 * Screen.width / 960f;
			float _h = 40 * Screen.height / 640f;
			TextStyle.fontSize = (int)(18 * Screen.width / 960f);

			GUI.DrawTexture(new Rect (pos_x, pos_y, box_w, box_h), alertBG, ScaleMode.ScaleToFit, true, 1.0F*Screen.width/Screen.height);
            GUI.Box(new Rect(pos_x*1.2f, pos_y*1.2f, box_w/1.4f, box_h/1.3f), "Network connection required. \nPlease turn on your network connection.", TextStyle);
            if(GUI.Button(new Rect(Screen.width/2-3*_w/2.5f,pos_y*1.65f,_w,_h), "Retry",TextStyle)){
            	
            	// Retry restores the full budget and clears the error before fetching again.
            	resendTimes=3;
				getQRCodeError = false;
            	showQRCode();
            }	
            if(GUI.Button(new Rect(Screen.width/2+1*_w/4,pos_y*1.65f,_w,_h), "Skip",TextStyle)){
                // Code here gets executed when the clicked
                Debug.Log("Clicked the button with an image");
                // Skip marks the device as connected so this alert stops drawing, without
                // fetching.
                GameFlagController.isConnectedToInternet = true;
				getQRCodeError = false;
            }
      	}
		else if(getQRCodeError){
			int box_w = (int)(400 * Screen.width / 960f);
			int box_h = (int)(200 * Screen.height / 640f);

			int pos_x = (Screen.width - box_w)/2;
			int pos_y = (Screen.height - box_h)/2;

			float _w = 100 * Screen.width / 960f;
			float _h = 40 * Screen.height / 640f;
			TextStyle.fontSize = (int)(18 * Screen.width / 960f);

			GUI.DrawTexture(new Rect (pos_x, pos_y, box_w, box_h), alertBG, ScaleMode.ScaleToFit, true, 1.0F*Screen.width/Screen.height);
            GUI.Box(new Rect(pos_x*1.2f, pos_y*1.2f, box_w/1.4f, box_h/1.3f), "Connection failed. \nPlease try again later.", TextStyle);
            if(GUI.Button(new Rect(Screen.width/2-3*_w/2.5f,pos_y*1.65f,_w,_h), "Retry",TextStyle)){
            	// reset resend times
            	resendTimes=3;
            	// getQRCodeError stays true until a fetch succeeds, so this alert remains up while
            	// the new attempt runs.
            	StartCoroutine(getQRCode());
            }	
            if(GUI.Button(new Rect(Screen.width/2+1*_w/4,pos_y*1.65f,_w,_h), "Skip",TextStyle)){
                // Code here gets executed when the clicked
                Debug.Log("Clicked the button with an image");
				getQRCodeError = false;
            }
		}
		
	}

	public IEnumerator onWait4Second(int sec){
		// Uses real time, so the wait still ends while Time.timeScale is 0.
		float pauseEndTime = Time.realtimeSinceStartup + sec;   
		while (Time.realtimeSinceStartup < pauseEndTime)    
		 yield return null; 
		 dialog = (PopupBox)gameObject.AddComponent(typeof(PopupBox));
		 dialog.init("OK","","IMAGE HAS BEEN SAVED TO ALBUM",true,TextStyle2,bgImage,sender,-1);
	}
	public void onSave(){
		print("Save QR code");
		Time.timeScale = 0.0f;
		AndroidScreenShot();
		Time.timeScale = 0.0f;
	}
	public void AndroidScreenShot () {
	    DateTime now=DateTime.Now;
	    // Parts are joined without separators or padding: month 1, day 3, 9:05:07.042 gives
	    // SeaStateQRcode_1395742.png.
	    fileName = "SeaStateQRcode_" + now.Month + string.Empty + now.Day + string.Empty + now.Hour
			     + string.Empty + now.Minute + string.Empty + now.Second + string.Empty + now.Millisecond+".png";
	    // The file may not exist yet when this returns, so Update polls for it under
	    // persistentDataPath.
	    Application.CaptureScreenshot(fileName);
	    creatingFile = true;

	}
	
	
		public void Update () {
			
			// Polled every frame until the capture appears; then it is moved, a popup is shown and
			// polling stops.
			if(creatingFile){   
				string path = Path.Combine(Application.persistentDataPath, fileName);
				print(path);
				string dstPath = "/sdcard/SeaOfFire/"+fileName;
				if(File.Exists(path))
				{
					print("Exists");
					// CreateDirectory does nothing if the folder exists; File.Move throws if
					// dstPath already exists.
					Directory.CreateDirectory("/sdcard/SeaOfFire/");
					File.Move(path, dstPath);
					print("Moved");
				 	dialog = (PopupBox)gameObject.AddComponent(typeof(PopupBox));
				 	dialog.init("OK","","IMAGE HAS BEEN SAVED TO FOLDER : /sdcard/SeaOfFire/ ",true,TextStyle2,bgImage,sender,-1);
				 	creatingFile = false;
				}
			}
	
		}
}
