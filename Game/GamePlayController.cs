/*
 * Drives the menu screens. Its coroutines load the game, tutorial or main-screen scenes and set a
 * flag so OnGUI draws a full-screen background while the load runs. Its handlers apply the music,
 * sound and mute settings stored in PlayerPrefs to the assigned AudioSources. Start seeds those
 * settings on first run and restores them on later runs, and the volume and mute handlers reread
 * the same keys after an options control has written them. The Mute key holds 1 while audio is
 * audible and 0 while muted, and the mute button texture is swapped each time that state flips.
 */
using UnityEngine;
using System.Collections;

public class GamePlayController : MonoBehaviour {
	public string loadScene;
	public string tutorialMenuScene;
	
	public Texture2D background;
	
	public TutorialMenuController menuContoller;
	
	public AudioSource[] sfx;
	public AudioSource music;
	
	public GUITexture muteBG;
	public Texture2D muteTexture;
	
	/// <summary>
	/// When false, Start skips analytics setup and leaves the mute button texture as assigned.
	/// </summary>
	public bool isMainScreen = true;
	
	
	
	/// <summary>
	/// Set by every scene-loading coroutine and never cleared here, so once set the background
	/// stays on for the life of this component.
	/// </summary>
	bool displayBackground;
	
	private int isNotFirstRun = 1;
	
    
     public virtual IEnumerator onGameStart()
    {
	
        print ("Game started");
		
		Time.timeScale = 1;
		
		GameFlagController.currentturtoialLevel = 1;
		
		GoogleAnalyticsHelper.logEvent("MainMenu", "START_GAME", 1);
		
		GoogleAnalyticsHelper2.logEvent("MainMenu", "START_GAME", 1);

		print ("GA onGameStart");

		// An unset key reads 0, so the first start goes to the tutorial scene and stores 1; every
		// later start loads loadScene instead.
		isNotFirstRun = PlayerPrefs.GetInt("savedFirstRun");
		
		if(isNotFirstRun == 0){
			
			
			
			
			
			Application.LoadLevel("TutorialBase");
			displayBackground = true;
			
			PlayerPrefs.SetInt("savedFirstRun",1);
			
			while(Application.isLoadingLevel){
				yield return null;
			}
		}
		
		else{
			print ("Press Game start");
			
			yield return null;
			
			Application.LoadLevel(loadScene);
			
			displayBackground = true;
			
			while(Application.isLoadingLevel){
				print (" Game loading");
				yield return null;
			}
			
			print ("Game started");
			
		}
		
		
		
    }
	
	 public virtual IEnumerator onTutorialStart()
    {
	
        print ("Tutorial started");
		
		GameFlagController.currentturtoialLevel = 1;
		
		Application.LoadLevel(tutorialMenuScene);
		displayBackground = true;
		
		while(Application.isLoadingLevel){
			yield return null;
		}
	
    }
	
	 public virtual  void onLearnMoreMainScreen()
    {
	
       
		GoogleAnalyticsHelper.logEvent("MainMenu", "LEARN_MORE", 1);
		
		GoogleAnalyticsHelper2.logEvent("MainMenu", "LEARN_MORE", 1);
		
		Application.OpenURL("http://www.careers.example/join");
	
    }
	
	 public virtual  void onTermAndCondition()
    {
	
       GoogleAnalyticsHelper.logEvent("MainMenu", "READ_MORE", 1);
		
		GoogleAnalyticsHelper2.logEvent("MainMenu", "READ_MORE", 1);
		
	   Application.OpenURL("http://www.terms.example/terms.html");
	
    }
	
	
    public virtual  IEnumerator onMainScreen()
    {
		
	
        print ("MainScreen started");
		
		
		Application.LoadLevel("MainScreen");
		GameFlagController.currentturtoialLevel = 1;
		displayBackground = true;
		
		
	
		while(Application.isLoadingLevel){
			yield return null;
		}
    }
	public virtual  IEnumerator onTryTutorial()
    {
	
        print ("TutorialBase started");
		//set time = 1 just in case u are in the middle of the tutorial while pausing
		Time.timeScale = 1;
		
		Application.LoadLevel("TutorialBase");
		
		// A holder object carries the chosen tutorial level into the next scene, and
		// DontDestroyOnLoad below keeps it through the load. The level is the menu id plus one, so
		// menu id 0 starts level 1.
		GameObject menuObject = new GameObject("PassValues");
		menuObject.AddComponent("PropertyBetweenScene");
		
		PropertyBetweenScene properties = menuObject.GetComponent("PropertyBetweenScene") as PropertyBetweenScene;
		
		properties.tutorialLevel = menuContoller.currentMenuId + 1;
		
		DontDestroyOnLoad(menuObject);
		
		
		displayBackground = true;
		
		while(Application.isLoadingLevel){
			yield return null;
		}
    }
	
	public virtual void onMusicVolumeChanged(){

		float volume = PlayerPrefs.GetFloat("Music Volume");

		print ("Set music volume : "+volume);

		music.volume = volume;

	}

	public virtual void onSoundVolumeChanged(){

		float volume = PlayerPrefs.GetFloat("Sound Volume");

		print ("Set sound volume : "+volume);

		foreach(AudioSource source in sfx){

			source.volume = volume;

		}
		
		
		
	}
	
	 public virtual void changeMuteButton(){
	
		// Swaps the shown texture with the stored one, so each call toggles between the two and a
		// second call restores the first.
		Texture2D temp = muteBG.texture as Texture2D;
		
		muteBG.texture = muteTexture;
		
		muteTexture = temp;
	
	}

	 public virtual void onMute(){
		
		changeMuteButton();
		
		// flag is the state before this toggle: 1 (audible) mutes every source and 0 unmutes them,
		// then 1-flag stores the new state, so 1 becomes 0.
		int flag = PlayerPrefs.GetInt("Mute");

		print ("Set music volume : "+flag);

		if(flag == 1){
			
			music.mute = true;
			
		}else{
			
			music.mute = false;
		}
		
		

		foreach(AudioSource source in sfx){
			
			

			if(flag == 1){
			
				source.mute = true;
			
			}else{
			
				source.mute = false;
			}

		}
		
		PlayerPrefs.SetInt("Mute",1-flag);
		
	}
	
	
	// Use this for initialization
	public virtual void Start () {
		
		print ("OnMyStart");
		
		// Analytics are configured only on the main screen and only when the device reports a
		// local-area connection.
		if( isMainScreen && (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork )){

			
	        GoogleAnalyticsHelper.Settings("YOUR_GA_TRACKING_ID_1","http://www.studio.example", "Studio", "SeaOfFire");
			
	        GoogleAnalyticsHelper2.Settings("YOUR_GA_TRACKING_ID_2","https://www.agency.example", "Agency", "SeaOfFire");
			
			print ("GA Setting done");
		}
		
		
		int flagMusic = PlayerPrefs.GetInt("FirstTimeMusic");
		
		float tempValue = 0;
		
		// FirstTimeMusic reads 0 until this block has run once. On that first run both volumes
		// default to 0.5 and are saved; otherwise the saved volumes are restored. tempValue
		// carries the sound volume to the effects loop below.
		if (flagMusic == 0 ){
			
			music.volume = 0.5f;
	
			tempValue = 0.5f;
			
			PlayerPrefs.SetFloat("Music Volume",0.5f);
			
			PlayerPrefs.SetFloat("Sound Volume",0.5f);
			
			PlayerPrefs.SetInt("FirstTimeMusic",1);
			
		
		}
		
		else{
			
			float musicTempValue = PlayerPrefs.GetFloat("Music Volume");
			
			music.volume = musicTempValue;
			
			tempValue = PlayerPrefs.GetFloat("Sound Volume");
			
			
		}
		
		
		foreach(AudioSource source in sfx){

			source.volume = tempValue;

		}
		
		
		
		int flagMute ;
			
		// On first run Mute is seeded to 1 (audible). While audible on the main screen the button
		// texture is swapped to match; when 0, every source is muted.
		if(flagMusic == 0 ){
			
			flagMute = 1;
			PlayerPrefs.SetInt("Mute",1);
			
		}
		
		else{
			
			flagMute = PlayerPrefs.GetInt("Mute");
			
		}
	
				
		if(flagMute != 0 && isMainScreen){
			
			changeMuteButton();
		}
		
		else if(flagMute == 0){
			
			music.mute = true;
			
			foreach(AudioSource source in sfx){

				source.mute = true;

			}
			
		}
		
		print ("OnMyEnd");

	}
	
	void OnGUI(){
		if(displayBackground){
			// Stretches the background over the whole screen on every GUI pass while
			// displayBackground is set.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background,ScaleMode.StretchToFill,false);
			print (" Game loading");
			
		}
	}
	

	
	void Main () {
		
		
	}
}
