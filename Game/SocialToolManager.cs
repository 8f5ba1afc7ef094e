/*
 * Draws a Facebook or Twitter share dialog over the game and posts a fixed message through the
 * Facebook and Twitter singletons. onShareWithFacebook or onShareWithTwitter sets a show flag and
 * GameFlagController.isShareBoxOpened. OnGUI then draws the box every frame until SHARE or EXIT
 * clears the flag, and MyDelayMethod resets isShareBoxOpened 0.2 seconds later. The active state
 * of gameOver picks prize-unlock wording or game-over wording with
 * GameFlagController.currentLevel. Share results arrive in onUpdateReturn and onUpdateReturn2: an
 * error starts authorization, whose callback repeats the same share, and success shows a status
 * line for three real-time seconds.
 */
using UnityEngine;
using System.Collections;

public class SocialToolManager : MonoBehaviour {

		public const string PRICE_UNLOCK_FACEBOOK = "I've successfully defended our vital sea lanes in Sea of Fire with my sharp reflexes, and unlocked a limited edition drink. Play now to see if you have what it takes to defend our waters.";
		public const string PRICE_UNLOCK_TWITTER = "Join me in defending our vital sea lanes with your sharp reflexes in Sea of Fire, and unlock your prize. http://www.seaoffire.example";

		public const string GAME_OVER_FACEBOOK = "Thanks to my sharp reflexes, I've managed to defend our vital sea lanes in Sea of Fire. Can you beat my score? Download the game now to see if you have what it takes to defend our waters.";
		public const string GAME_OVER_TWITTER = "I reached Level {0} in Sea of Fire. See if you are sharp enough to beat me by defending our waters in Sea of Fire. http://www.seaoffire.example";

		/// <summary>
		/// Only one box is drawn per frame; because OnGUI tests Facebook first with else-if,
		/// Facebook wins if both flags are true.
		/// </summary>
		bool showFacebookMessageBox = false;
		bool showTwitterMessageBox = false;
		Texture2D bgImage;
		/// <summary>
		/// Set by a successful share result and cleared by hideFacebookUpdated or
		/// hideTwitterUpdated three seconds later; OnGUI shows a status line while each one is
		/// true.
		/// </summary>
		bool updatedFacebook = false;
		bool updatedTwitter = false;
		bool updatedFailedFacebook = false;
		bool updatedFailedTwitter = false;
		/// <summary>
		/// Active means a game-over share and inactive means a prize-unlock share, checked in OnGUI
		/// and in both OAuth callbacks.
		/// </summary>
		public Transform gameOver;

		Texture2D facebookIcon;
		Texture2D twitterIcon;
		GUIStyle bigFontStyle;
		string val = "text";

		string template = "Post by UniShare(sharekit for unity) at {0}. https://www.assetstore.unity3d.com/#/search/unishare";
		/// <summary>
		/// Passed as the first argument of every Facebook.instance.Share call.
		/// </summary>
		string text = string.Empty;

		private float updatedFacebookTimer = 3.0f;
		private float updatedTwitterTimer = 3.0f;
		/// <summary>
		/// Wires result and OAuth handlers into both singletons and loads the textures OnGUI draws;
		/// the status font scales against a 960-pixel-wide base, e.g. 25 * 768 / 960 gives 20 at
		/// width 768.
		/// </summary>
		void Start ()
		{
				Facebook.instance.appKey = "YOUR_FACEBOOK_APP_KEY";
				Facebook.instance.appSecret = "YOUR_FACEBOOK_APP_SECRET";
				Facebook.instance.callbackUrl = "http://www.studio.example";
				Facebook.instance.OnCallBack += onUpdateReturn; // for facebook
				Facebook.instance.OnOauthCallBack += oauthCallback; // for oauth
				bgImage = (Texture2D)Resources.Load ("ShareBoxBG");

				Twitter.instance.appKey = "YOUR_TWITTER_APP_KEY";
				Twitter.instance.appSecret = "YOUR_TWITTER_APP_SECRET";
				Twitter.instance.callbackUrl = "http://www.studio.example";
				Twitter.instance.OnCallBack += onUpdateReturn2; // for Twitter
				Twitter.instance.OnOauthCallBack += oauthCallback2; // for oauth
		
				facebookIcon = (Texture2D)Resources.Load ("FacebookIcon");
				twitterIcon = (Texture2D)Resources.Load ("TwitterIcon");
					
				bigFontStyle = new GUIStyle ();
				bigFontStyle.fontSize = (int)(25.0f * Screen.width / 960.0f); 
				bigFontStyle.normal.textColor = Color.white;
		}

		//============================
		// BLOCK FOR OAUTH
		private void oauthCallback ()
		{
				// Runs when Facebook authorization completes and repeats the same branch as the
				// SHARE button in OnGUI, so the retried post matches what the dialog showed.
				if (!gameOver.gameObject.active) {
						Facebook.instance.Share (text, "Sea of Fire: Prize Unlocked", PRICE_UNLOCK_FACEBOOK);
				} else {
						string title = string.Format ("I've Reached Level {0} in Sea of Fire", GameFlagController.currentLevel);
	
						Facebook.instance.Share (text, title, GAME_OVER_FACEBOOK);
				}
		}

		private void oauthCallback2 ()
		{
				// Twitter counterpart of oauthCallback, building the same text that OnGUI shows in
				// the Twitter box.
				if (!gameOver.gameObject.active) {
						Twitter.instance.Share (PRICE_UNLOCK_TWITTER);
				} else {
						string showMessage = string.Format (GAME_OVER_TWITTER, GameFlagController.currentLevel);
						Twitter.instance.Share (showMessage);
				}
		}


		//=======================

		// for facebook callback
		private void onUpdateReturn (UniShare.ResponseResult res)
		{
				// 1. show returned JSON object from UniShare API.
				// if the targeted platform does not support sharekit, website sharing process starts. 
				// if platform supports sharing process, it triggers sharing prodcess and the result is shown as JSON.
				this.val = res.description;

				//2. check if share was successful
				if (res.returnType == UniShare.ReturnType.ReturnTypeError) {
						// if an error occurs during the process, it starts oauth authorization process 
						Facebook.instance.Authorize ();
				} else {
						// The flag shows "Shared to Facebook" in OnGUI until the coroutine clears
						// it.
						updatedFacebook = true;
						GoogleAnalyticsHelper.logEvent ("GamePlay", "SHARE_To_FACEBOOK", 1);
						StartCoroutine (hideFacebookUpdated (3));
				}

		}

		// for twitter callback
		private void onUpdateReturn2 (UniShare.ResponseResult res)
		{
				// 1. show returned JSON object from UniShare API.
				// if the targeted platform does not support sharekit, website sharing process starts. 
				// if platform supports sharing process, it triggers sharing prodcess and the result is shown as JSON.
				this.val = res.description;

				//2. check if share was successful
				if (res.returnType == UniShare.ReturnType.ReturnTypeError) {
						// if an error occurs during the process, it starts oauth authorization process 
						Twitter.instance.Authorize ();
				} else {
						updatedTwitter = true;
						GoogleAnalyticsHelper.logEvent ("GamePlay", "SHARE_To_TWITTER", 1);
						StartCoroutine (hideTwitterUpdated (3));

				}
		}

		/// <summary>
		/// Counts Time.realtimeSinceStartup, which Time.timeScale does not affect, yielding once
		/// per frame; started at 10.5 s with sec 3, it clears the flag on the first frame at or
		/// after 13.5 s.
		/// </summary>
		IEnumerator hideTwitterUpdated (int sec)
		{
				float pauseEndTime = Time.realtimeSinceStartup + sec;
				while (Time.realtimeSinceStartup < pauseEndTime) {
						yield return 0;
				}
				updatedTwitter = false;
		}

		IEnumerator hideFacebookUpdated (int sec)
		{
				float pauseEndTime = Time.realtimeSinceStartup + sec;
				while (Time.realtimeSinceStartup < pauseEndTime) {
						yield return 0;
				}
				updatedFacebook = false;
		}

		/// <summary>
		/// Buttons pass 0.2, so isShareBoxOpened stays true for about 0.2 real-time seconds after
		/// the box has stopped drawing.
		/// </summary>
		IEnumerator MyDelayMethod (float delay)
		{
				/* Just call wait for delay time */
				float pauseEndTime = Time.realtimeSinceStartup + delay;
				while (Time.realtimeSinceStartup < pauseEndTime) {
						yield return 0;
				}
				GameFlagController.isShareBoxOpened = false;
		}
	
	
		void OnUpdate ()
		{
		}

		void OnGUI ()
		{
				// On unity v4.3 NGUI covers everything so we should make this 0
				GUI.depth = 0;
				string strShare = "Sharing";

				// Both status lines can appear together, one below the other through GUILayout,
				// when both flags are set.
				if (updatedTwitter) {
						strShare = "Shared to Twitter";
						GUILayout.TextField (strShare, bigFontStyle);
				}

				if (updatedFacebook) {
						strShare = "Shared to Facebook";
						GUILayout.TextField (strShare, bigFontStyle);
				}

				if (showFacebookMessageBox) {
						GUIStyle gsLabel = new GUIStyle (GUI.skin.label);
						// Sizes scale with width against a 960-pixel base: at 1920 wide the label
						// is 40, the text area 30 and the button 56.
						gsLabel.fontSize = (int)((Screen.width / 960.0f) * 20.0f);

						GUIStyle gsMsgBox = new GUIStyle (GUI.skin.textArea);
						gsMsgBox.fontSize = (int)((Screen.width / 960.0f) * 15.0f);
				
						GUIStyle gsBtn = new GUIStyle ();
						gsBtn.font = (Font)Resources.Load ("tradegotbol");
						gsBtn.fontSize = (int)((Screen.width / 960.0f) * 28.0f);
						gsBtn.normal.textColor = Color.white;
						gsBtn.alignment = TextAnchor.MiddleCenter;
				
						float bgWidth = Screen.width / 1.2f;
						float bgHeight = Screen.height / 1.2f;

						// Screen.width / 12 and Screen.height / 16 are integer divisions, so at
						// 1920x1080 the background starts at (160, 67) with size 1600x900, fitted
						// to a 2.4 aspect ratio.
						GUI.DrawTexture (new Rect ((Screen.width / 12), (Screen.height / 16), bgWidth, bgHeight), bgImage, ScaleMode.ScaleToFit, true, 2.4f);
						// At 1920x1080 the icon sits at (800, 300) in a box about 355.6x200.
						GUI.DrawTexture (new Rect (Screen.width / 2.4f, Screen.height / 3.6f, bgWidth / 4.5f, bgHeight / 4.5f), facebookIcon, ScaleMode.ScaleToFit, true);
						string strShareMessage = PRICE_UNLOCK_FACEBOOK;
						if (gameOver.gameObject.active) {
								strShareMessage = GAME_OVER_FACEBOOK;
						}
						GUI.Label (new Rect (Screen.width * 1.2f / 9, Screen.height * 1.6f / 3.2f, bgWidth * 0.9f, bgHeight * 0.4f), strShareMessage, gsLabel);

						// GUI.Button returns true only in the pass that handles the click; the
						// 100x40 button size does not scale with the screen.
						if (GUI.Button (new Rect (Screen.width * 1.0f / 3, Screen.height * 0.65f, 100, 40), "SHARE", gsBtn)) {
								if (!gameOver.gameObject.active) {
										Facebook.instance.Share (text, "Sea of Fire: Prize Unlocked", PRICE_UNLOCK_FACEBOOK);
								} else {
										string title = string.Format ("I've Reached Level {0} in Sea of Fire", GameFlagController.currentLevel);
				
										Facebook.instance.Share (text, title, GAME_OVER_FACEBOOK);
								}
								// Clearing the flag stops the box from drawing on the next OnGUI
								// pass, while isShareBoxOpened stays true until MyDelayMethod
								// finishes.
								showFacebookMessageBox = false;
								StartCoroutine (MyDelayMethod (0.2f));
						}
						// EXIT closes the box the same way as SHARE but posts nothing.
						if (GUI.Button (new Rect (Screen.width * 1.7f / 3, Screen.height * 0.65f, 100, 40), "EXIT", gsBtn)) {
								showFacebookMessageBox = false;
								StartCoroutine (MyDelayMethod (0.2f));
						}
				} else if (showTwitterMessageBox) {
						GUIStyle gsLabel = new GUIStyle (GUI.skin.label);
						gsLabel.fontSize = (int)((Screen.width / 960.0f) * 20.0f);

						GUIStyle gsMsgBox = new GUIStyle (GUI.skin.textArea);
						gsMsgBox.fontSize = (int)((Screen.width / 960.0f) * 15.0f);
				
						GUIStyle gsBtn = new GUIStyle ();
						gsBtn.font = (Font)Resources.Load ("tradegotbol");
						gsBtn.fontSize = (int)((Screen.width / 960.0f) * 28.0f);
						gsBtn.normal.textColor = Color.white;
						gsBtn.alignment = TextAnchor.MiddleCenter;
						string strShareMessage = PRICE_UNLOCK_TWITTER;
						if (gameOver.gameObject.active) {
								// The message is formatted before drawing so the label and the
								// posted tweet are the same string.
								strShareMessage = string.Format (GAME_OVER_TWITTER, GameFlagController.currentLevel);
						}
						float bgWidth = Screen.width / 1.2f;
						float bgHeight = Screen.height / 1.2f;


						GUI.DrawTexture (new Rect ((Screen.width / 12), (Screen.height / 16), bgWidth, bgHeight), bgImage, ScaleMode.ScaleToFit, true, 2.4f);
						GUI.DrawTexture (new Rect (Screen.width / 2.4f, Screen.height / 3.6f, bgWidth / 4.5f, bgHeight / 4.5f), twitterIcon, ScaleMode.ScaleToFit, true);
						GUI.Label (new Rect (Screen.width * 1.2f / 9, Screen.height * 1.6f / 3.2f, bgWidth * 0.9f, bgHeight * 0.4f), strShareMessage, gsLabel);
				

					
						if (GUI.Button (new Rect (Screen.width * 1.0f / 3, Screen.height * 0.65f, 100, 40), "SHARE", gsBtn)) {
								Twitter.instance.Share (strShareMessage);
								// Marks the click event as used so controls handled later in this
								// OnGUI pass, such as EXIT, do not also act on it.
								Event.current.Use ();
								showTwitterMessageBox = false;
								StartCoroutine (MyDelayMethod (0.2f));
						}
						if (GUI.Button (new Rect (Screen.width * 1.7f / 3, Screen.height * 0.65f, 100, 40), "EXIT", gsBtn)) {
								showTwitterMessageBox = false;
								StartCoroutine (MyDelayMethod (0.2f));
						}
				}
		}

		/// <summary>
		/// Opens the Facebook box from the next OnGUI pass on and raises the shared flag until the
		/// box is closed.
		/// </summary>
		void onShareWithFacebook ()
		{
				showFacebookMessageBox = true;
				GameFlagController.isShareBoxOpened = true;
		}

		/// <summary>
		/// Twitter counterpart of onShareWithFacebook; if the Facebook flag is also set, the
		/// Facebook box is the one drawn.
		/// </summary>
		void onShareWithTwitter ()
		{
			showTwitterMessageBox = true;
			GameFlagController.isShareBoxOpened = true;
		}

}
