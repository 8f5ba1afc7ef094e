/*
 * Holds per-level difficulty settings and pushes them to the enemy spawner, hit controller and sea
 * state controller attached to the same object. Start resets the shared level counter to 1, caches
 * those components and, on the first run recorded in PlayerPrefs, asks once whether to enable
 * gyroscope controls. onChangeLevel advances the counter in GameFlagController, picks new rates
 * and shows the level text. The remaining methods serve menu buttons: pausing and resuming around
 * the congratulations screen, opening web pages with analytics events, showing the QR code page,
 * and posting the contact form.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GameLevelController : MonoBehaviour
{
	//config these data by level
	public GUIText levelLabel ;	
	/// <summary>
	/// Per-level tuning values; onChangeLevel overwrites them, and its default branch derives the
	/// new values from the current ones.
	/// </summary>
	public int health = 1;
	public int beginEnemyNo= 1;
	public int maxEnemyNo= 9999;
	public float enemySpawnRate= 10;
	public float enemyRetaliationRate= 10;
	public float seaStateRate;
	public GUITexture congrats ;			
	
	public GUIText saveDone;				
	
	public GUIText saveFailed;
	public GUITexture tempGUI;
	
	public Transform formObject ;
	public Transform QRcodePage ;
	public AudioSource music ;	
	public Transform congratPage;
	public GUIText instructionText;
	
	public SignalSender openGyroSender ; //create variables referencing external SignalSender components		
	public SignalSender cancelGyroSender ;
	private PopupBox dialog;

	private EnemySpawn enemySpawnController;
	private HitAnimataionController hitController ;
	private SeaStateController seaStateController ;
	
	private bool creatingFile;
	private string fileName; 
	
	public GUIStyle TextStyle = new GUIStyle();
	public GUIStyle TextStyle2;
	
	public Texture2D alertBG;
	public Texture2D bgImage;
	
	private String alphabet1  = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ~!@#$%^&*()_+-=`" ;
 	private String alphabet2  = "12345678901234567890123456789012345678901234567890123456789012345678";
    private string uid = string.Empty;
		
	public virtual void Start () 
	{     	 
			GameFlagController.currentLevel = 1 ;
			print("XXX GamrLevelController start");
			GameFlagController.moveHorizonOnly = false;
			levelLabel.text = ("LEVEL"+GameFlagController.currentLevel.ToString());
			// Looked up by type name on this same GameObject; onChangeLevel calls into all three,
			// so they must be attached.
			enemySpawnController = (EnemySpawn)GetComponent("EnemySpawn") ;  // get code object
			hitController = (HitAnimataionController)GetComponent("HitAnimataionController") ;  // get script object			
			seaStateController = (SeaStateController)GetComponent("SeaStateController") ;  // get script object
			print("XXX GamrLevelController loaded");
					
        // GetInt returns 0 for a key that was never stored, which is how a first run is detected.
        int isFirstTime = PlayerPrefs.GetInt("First Time");    
        if(isFirstTime == 0)//isFirstTime==  0 is true, first time the program is run
        {
			dialog = (PopupBox)gameObject.AddComponent(typeof(PopupBox)) ;
			dialog.init(
						"YES",
						"NO",
						"Would you like to enable gyroscopic controls?",
						false,
						TextStyle2, 
						bgImage,
						openGyroSender,
						cancelGyroSender
						);
            // Stored and saved immediately so that the gyro prompt does not reappear on the next
            // launch.
            PlayerPrefs.SetInt("First Time",1);//set it as not first time anymore
            PlayerPrefs.Save();
        }	
	}
	
	public virtual IEnumerator getQRCode (  ) 
	{
		Debug.Log("getQRCode");
  		print("getQRCode");
		
		WWWForm form = new WWWForm();										
	
		form.AddField("secret", "YOUR_SECRET");
		
		Hashtable headers = new Hashtable();		
		headers["appId"] = "YOUR_APP_ID";
		headers["secret"] = "YOUR_SECRET";
		
		// Sends the credentials as request headers with a null body; afterwards only an error is
		// logged and the response text is not read.
		WWW w = new WWW("https://www.token-service.example/e2/ws/accessToken", (byte[])null, headers);
		yield return w;
		 
		if (!String.IsNullOrEmpty(w.error))
		{
			print(w.error);
			Debug.Log("w.error"+w.error);
		}	
	}
	
	/// <summary>
	/// Static so that SharePopupBox can call it; sets the shared connectivity flag from Unity's
	/// reachability, counting any carrier or local network as connected.
	/// </summary>
	public static void isNetworkAvailable() 
	{
		GameFlagController.isConnectedToInternet = false;
		if( Application.internetReachability != NetworkReachability.NotReachable ) {
			GameFlagController.isConnectedToInternet = true;
		} 
		if(! GameFlagController.isConnectedToInternet ) {
			Debug.Log("Network connection required. Please turn on your network connection.");
		}		
	}		
	
	public virtual void showCongrats () 
	{  	
		congrats.active = true ;
		if( music) {
			music.Stop();					
		}
		// A time scale of 0 freezes gameplay until onContinue sets it back to 1.
		Time.timeScale = 0f;
	} 	

	public virtual void onChangeLevel () 
	{
		// The level is raised before the switch, so each case sets up the level being entered.
		GameFlagController.currentLevel ++ ;
		instructionText.text= "Level "+GameFlagController.currentLevel;
		instructionText.active = true ;
		StartCoroutine(Fade.use.Alpha(instructionText.material, 0, 1f, 4, EaseType.easeInOut));
		
		// Reaching level 4 pauses on the congratulations screen, but the switch below still
		// applies the level 4 settings.
		if(GameFlagController.currentLevel == 4 ) {
			print("GADone");
			showCongrats();	
		}
		levelLabel.text = ("LEVEL"+GameFlagController.currentLevel.ToString());
		
		switch(GameFlagController.currentLevel){
			case 1:
				health ++ ;	
				beginEnemyNo= 1;
				maxEnemyNo= 9999;
				enemySpawnRate = 10;
				enemyRetaliationRate= 10;
				seaStateRate= 0;
				break;
			case 2:
				health ++ ;	
				beginEnemyNo= 2;
				maxEnemyNo= 9999;
				enemySpawnRate = 8;
				enemyRetaliationRate= 8;
				seaStateRate= 4;				
				break;				
			case 3:
				health ++ ;	
				beginEnemyNo= 3;
				maxEnemyNo= 9999;
				enemySpawnRate = 7;
				enemyRetaliationRate= 6;
				seaStateRate= 3;				
				break;								
			case 4:
				health ++ ;	
				beginEnemyNo= 3;
				maxEnemyNo= 5;
				enemySpawnRate = 6.75f;								
				enemyRetaliationRate= 5.75f;				
				seaStateRate= 2.75f;				
				break;				
			// Beyond level 4 each step builds on the previous values. From level 4's 6.75, 5.75,
			// 2.75 and cap of 5, level 5 gets a spawn rate of 6.5, retaliation 5.5, sea state 2.5
			// and a cap of 6. Retaliation and sea state stop at floors of 3.5 and 1.5.
			default:
				health ++ ;	
				beginEnemyNo=  3;				
				maxEnemyNo= maxEnemyNo + 1;				
				enemySpawnRate = enemySpawnRate - 0.25f ;
	
				enemyRetaliationRate= enemyRetaliationRate - 0.25f;
				if( enemyRetaliationRate < 3.5f) {
					enemyRetaliationRate= 3.5f;
				}
				
				seaStateRate= seaStateRate - 0.25f;
				if( seaStateRate < 1.5f) {
					seaStateRate= 1.5f;
				}
			break;
		}		
						
		// Pushes the chosen values to the cached controllers and adds one life for each level
		// change.
		enemySpawnController.onLevelChange(enemySpawnRate,beginEnemyNo,maxEnemyNo);
		hitController.addLive();
		seaStateController.setSeaStateRate(seaStateRate);
	}	
	
	public virtual  void onContinue() 
	{  					
		// Resuming is blocked while the share box or the congratulation page is open.
		bool t = true;
		if(GameFlagController.isShareBoxOpened) {
			return;
		}
		if(congratPage.active ==t)  {
			return;
		}
		
		print("Game continued");
		congrats.active = false ; 
		music.Play();
		Time.timeScale = 1f;
		
	}
	
	/// <summary>
	/// Opens the contact page and logs the event to both analytics helpers, unless the share box is
	/// open or the congratulation page is showing.
	/// </summary>
	public virtual void contactUs () 
	{
	bool t = true;
		
		if(GameFlagController.isShareBoxOpened) {
			return;
		}		
		if(congratPage.active ==t)  {
			print("skip");
		} else {
			GoogleAnalyticsHelper.logEvent("GamePlay", "CONTACT_US", 1);
			GoogleAnalyticsHelper2.logEvent("GamePlay", "CONTACT_US", 1);
			print("GA contactUs");
			Application.OpenURL ("http://www.fleet-site.example/seaoffire/contact.htm");
		}
	}
	
	/// <summary>
	/// Same event and destination as showLocation, but without the congratulation-page check.
	/// </summary>
	public virtual void locationLink () 
	{
		GoogleAnalyticsHelper.logEvent("GamePlay", "FIND_REDEMPTION_POINTS", 1);
		GoogleAnalyticsHelper2.logEvent("GamePlay", "FIND_REDEMPTION_POINTS", 1);
		print("GA showLocation");
		Application.OpenURL ("http://fleet-site.example/seaoffire/map");
	}
	
	public virtual void termAndConditionLink () 
	{
GoogleAnalyticsHelper.logEvent("MainMenu", "READ_MORE", 1);
GoogleAnalyticsHelper2.logEvent("MainMenu", "READ_MORE", 1);
		Application.OpenURL ("http://fleet-site.example/seaoffire/terms.html");
	}
	
	public virtual void showLocation () 
	{
bool t = true;
		
		if(congratPage.active ==t)  {
			print("skip");
		} else {
			GoogleAnalyticsHelper.logEvent("GamePlay", "FIND_REDEMPTION_POINTS", 1);
			GoogleAnalyticsHelper2.logEvent("GamePlay", "FIND_REDEMPTION_POINTS", 1);
			print("GA showLocation");
			Application.OpenURL ("http://fleet-site.example/seaoffire/map");
		}
	}
	
	
	public virtual void onLearnMore () 
	{
		bool t = true;
		
		if(congratPage.active ==t)  {
			print("skip");
		} else {
			GoogleAnalyticsHelper.logEvent("GamePlay", "LEARN_MORE_ABOUT_THE_NAVY", 1);
			GoogleAnalyticsHelper2.logEvent("GamePlay", "LEARN_MORE_ABOUT_THE_NAVY", 1);
			print("GA onLearnMore");
			Application.OpenURL ("http://www.fleet-careers.example");
		}
	}

	/// <summary>
	/// Shows the QR code page only when the congratulation page is hidden.
	/// </summary>
	public virtual void onRedeemQRCode () 
	{
		bool t = true;
		
		if(congratPage.active ==t)  {
			return;
		}
		
		QRcodePage.active = true ;
	} 
	
	public virtual IEnumerator onSubmit (  ) 
	{ 
		print("Submit form");
		
		// Copies the ContactForm fields into the POST body; query2 is always sent as the fixed
		// text "Other Vocations".
		ContactForm contact = formObject.GetComponent<ContactForm>();
		WWWForm form = new WWWForm();										
		form.AddField("name", contact.nameStr);
		form.AddField("contact", contact.contactNoStr);
		form.AddField("email", contact.email);
		form.AddField("query", contact.vocation);
		form.AddField("nric", contact.nric);
		form.AddField("query2", "Other Vocations");
		form.AddField("citizenship", contact.citizenship);
		form.AddField("message", contact.message);
		form.AddField("nsfstatus", contact.nsfStatus);
		
		
		// Browser-style headers that go out with the form POST.
		Hashtable headers = new Hashtable();
				
		    headers["Accept"]= "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
		    headers["Accept-Charset"]= "ISO-8859-1,utf-8;q=0.7,*;q=0.3";
		    headers["Host"]= "www.defence-portal.example";
		    headers["Origin"]= "http://www.defence-portal.example";
		    headers["Referer"]= "http://www.defence-portal.example/navy/careers/careers_vocations_contactrecruiter.html";
		    headers["User-Agent"]= "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_7_5) AppleWebKit/537.17 (KHTML, like Gecko) Chrome/24.0.1312.57 Safari/537.17";
		    headers["Accept-Language"]= "en-US,en;q=0.8";
		    headers["Connection"]= "keep-alive";
		
		WWW w = new WWW("https://www.defence-portal.example/navy/careers/sendmail.asp",form.data, headers);
		
		yield return w;
		 
		// Success is judged only by the presence of a SET-COOKIE response header.
		if (!String.IsNullOrEmpty(w.error))
		{
			print(w.error);
		}	
		else
		{
			print(w.text);
			if (w.responseHeaders.ContainsKey ("SET-COOKIE")) 
				print("Submit success");			
		}
		// Runs after the request finishes whether it failed or not, so the form closes and
		// gameplay resumes either way.
		formObject.active = false;
		Time.timeScale = 1f;
	} 	
	
	
}
