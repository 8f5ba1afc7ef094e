/*
 * Runs the in-level countdown and the level's audio, mute and gyro option state. Update subtracts
 * frame time from currentTime and shows whole seconds. In the last ten seconds it lights a glow
 * and plays a warning sound once. When the clock reaches zero with lives left, it starts a new
 * level through GameLevelController, and once HitAnimataionController reports no lives it starts
 * the game-over sequence. Start restores volumes, the Mute flag (1 audible, 0 muted) and the Gyro
 * flag (1 on) from PlayerPrefs. The toggle handlers flip those flags, swap button textures and
 * write the new value back. Pause and continue switch between level music and pause music and set
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class GameTImeController : MonoBehaviour
{
 
    /// <summary>
    /// Seconds per level; currentTime is reset to this in Start and at each level change.
    /// </summary>
    public float maxTime = 60;

    public GUIText timeText;

	public GUITexture gameOver;
	
	public Transform pauseScreen;
	
	public AudioSource[] sfx;
	public AudioSource music;
	
	public AudioSource pauseBGM;
	
	public AudioSource congratsBGM;
	public AudioSource gameOverBGM;

	public GUITexture timeGlow;

	public GUITexture muteBG;
	public Texture2D muteTexture;
    public GUITexture gyroBG;
	public Texture2D gyroTexture;

	public AudioSource timesUpSound;
	
	public Transform congratPage;
	
	public Transform gameOverPage;
	
	public GUIText instructionText;
	
	public GameObject leftJoyStick;
	public GameObject leftJoyBase;
	
	
	
	
    private bool isGameOver = false;

    /// The current time
    private float currentTime;

    /// <summary>
    /// Found on the same GameObject in Start; Update reads its playerLives every frame.
    /// </summary>
    private HitAnimataionController hitController;


	private GameLevelController gameLevelController;


	/// <summary>
	/// Limits the warning sound to one play each time the clock enters the last ten seconds.
	/// </summary>
	private bool playTimesUp = false;

    // Use this for initialization
    public virtual void Start()
    {
        print ("XXX GamrTimeController start");
		
        currentTime = maxTime;
        isGameOver = false;

        hitController = GetComponent("HitAnimataionController") as HitAnimataionController;

		gameLevelController = GetComponent("GameLevelController") as GameLevelController;
		
		float volume = PlayerPrefs.GetFloat("Music Volume");
		
		music.volume = volume;
		
		pauseBGM.volume = volume;
		
		congratsBGM.volume=volume;
		
		gameOverBGM.volume=volume;

		volume = PlayerPrefs.GetFloat("Sound Volume");

		foreach(AudioSource source in sfx){

			source.volume = volume;

		}
		
		int flagMute = PlayerPrefs.GetInt("Mute");
		
		// Mute 0 means muted, so every music and effects source is muted; otherwise audio is
		// audible and the mute button texture is swapped to show it.
		if(flagMute == 0 ){
				
		
			music.mute = true;
			
			pauseBGM.mute = true;
			
			congratsBGM.mute = true;
			
			gameOverBGM.mute = true;
			
			
			foreach(AudioSource source in sfx){
	
				source.mute = true;
	
			}
			
			
		}
		
		else{
			
			changeMuteButton();
		}
		
		
		 int flagGyro = PlayerPrefs.GetInt("Gyro");
		
		// Gyro 1 turns tilt control on; any other value swaps the gyro button texture and turns it
		// off. While tilt is on, the left joystick and its base are hidden.
		if(flagGyro == 1 ){
		
			GameFlagController.enableGeoScope = true;
		
		}
		
		else{
		
			changeGyroButton();
			GameFlagController.enableGeoScope = false;
		}
		
		if(GameFlagController.enableGeoScope == true){
			
			leftJoyStick.active = false;
			leftJoyBase.active = false;
			
		}
		
		else{
			
			leftJoyStick.active = true;
			leftJoyBase.active = true;
		}
		
		
		Debug.Log("XXX GamrTimeController loaded");
		
		
    }
	
	public virtual IEnumerator showGameOver(){
        
        // Waits 2.5 seconds before showing the game-over image, then stops music and freezes the
        // game with timeScale 0.
        yield return new WaitForSeconds(2.5f);
        
        gameOver.gameObject.active = true;
        music.Stop();
        
        Time.timeScale = 0;  
		
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Once game over is set, the clock and every check below stop.
        if (isGameOver)
        {
            return;
        }


        currentTime -= Time.deltaTime;
        // Rounds up to whole seconds for display: currentTime 9.3 gives 10, shown as 00:10, and
        // 4.2 gives 05 because the format pads to two digits.
        int temp = (int)(currentTime+1);
        timeText.text = "00:"+ temp.ToString("00");

        if (hitController.playerLives <= 0)
        {
            print ("Game failed");
			isGameOver = true;
            StartCoroutine(showGameOver());
        }
        else
        {
            // Time ran out with lives left, so the clock restarts and the level advances.
            if (currentTime <= 0 && hitController.playerLives > 0)
            {
                currentTime = maxTime;
				
				gameLevelController.onChangeLevel();
            }
			
			// From a displayed 10 downward the glow shows. Once the display is above 10 again, as
			// after the reset, the glow hides and the warning sound is rearmed.
			if(temp <= 10){
				
				timeGlow.gameObject.active = true;
				
				if(!playTimesUp){
					
					playTimesUpSound();
					
					playTimesUp = true;
					
				}
				
			}
			
			else{
				timeGlow.gameObject.active = false;
				
				playTimesUp = false;
				
			}
        }
		

    }
	
	public virtual void playTimesUpSound(){
		
		timesUpSound.Play();
		
	}
	
	public virtual void onPause(){
		
		// Pausing is ignored while the congratulations or game-over page is showing.
		if(congratPage.gameObject.active == true || gameOverPage.gameObject.active == true){
			return;
		}
		Time.timeScale = 0;  
		pauseScreen.gameObject.active = true;
		
        music.Stop();
		pauseBGM.Play();
		
	}
	
	public virtual void onContinuePause(){
		
		Time.timeScale = 1;  
		pauseScreen.gameObject.active = false;
		
		music.Play();
		pauseBGM.Stop();
		congratsBGM.Stop();
		
		
		GameFlagController.isOptionUpdated = false;


	}

	public virtual void onMusicVolumeChanged(){

		float volume = PlayerPrefs.GetFloat("Music Volume");

		print ("Set music volume : "+volume);

		music.volume = volume;

		pauseBGM.volume = volume;
		
		congratsBGM.volume=volume;
		
		gameOverBGM.volume=volume;

	}

	public virtual void onSoundVolumeChanged(){

		float volume = PlayerPrefs.GetFloat("Sound Volume");

		print ("Set sound volume : "+volume);

		foreach(AudioSource source in sfx){

			source.volume = volume;

		}
		
		
		GameFlagController.isOptionUpdated = true;
		
	}

	 public virtual void changeMuteButton(){
	
		Texture2D temp = muteBG.texture as Texture2D;
		
		muteBG.texture = muteTexture;
		
		muteTexture = temp;
	
	}

	 public virtual void onMute(){
		
		changeMuteButton();
		
		int flag = PlayerPrefs.GetInt("Mute");

		print ("Set music volume : "+flag);

		// flag is the state before the toggle: 1 mutes all sources and 0 unmutes them, then 1-flag
		// stores the new state.
		music.mute = (flag == 1) ? true : false;

		pauseBGM.mute = (flag == 1) ? true : false;
		
		congratsBGM.mute = (flag == 1) ? true : false;
		
		gameOverBGM.mute = (flag == 1) ? true : false;
		
	

		foreach(AudioSource source in sfx){
			
			
			source.mute = (flag == 1) ? true : false;
			
		}
		
		PlayerPrefs.SetInt("Mute",1-flag);
		
	}
	
	public virtual void changeGyroButton(){
	
		Texture2D temp = gyroBG.texture as Texture2D;
		
		gyroBG.texture = gyroTexture;
		
		gyroTexture = temp;
	
	}
	
	 public virtual void onGyro(){
		
		
		int flag = PlayerPrefs.GetInt("Gyro");
		
		changeGyroButton();
		
		print ("Set Gyro  : "+flag);

		// Gyro is read before the toggle, so a stored 1 turns tilt off and 0 turns it on, and
		// 1-flag is saved. The joysticks show only while tilt is off.
		GameFlagController.enableGeoScope = (flag == 1) ? false : true;
		
		if(GameFlagController.enableGeoScope == true){
			
			leftJoyStick.active = false;
			leftJoyBase.active = false;
			
		}
		
		else{
			
			leftJoyStick.active = true;
			leftJoyBase.active = true;
		}
		
		PlayerPrefs.SetInt("Gyro",1-flag);
		

	}
	
	 /// <summary>
	 /// Shows the tilt instruction with a fade and toggles the gyro state like onGyro, but it only
	 /// hides the joysticks when tilt turns on and leaves them as they are otherwise.
	 /// </summary>
	 public virtual void onFirstTimeGyro(){
		
		
		int flag = PlayerPrefs.GetInt("Gyro");
		
		instructionText.text = "Tilt your phone to control your gun.";
        instructionText.gameObject.active = true;
        StartCoroutine(Fade.use.Alpha(instructionText.material, 0, 1,5,EaseType.punch));
		
		changeGyroButton();
		
		print ("Set Gyro  : "+flag);

		GameFlagController.enableGeoScope = (flag == 1) ? false : true;
		
		if(GameFlagController.enableGeoScope == true){
			
			leftJoyStick.active = false;
			leftJoyBase.active = false;
			
		}
		
		PlayerPrefs.SetInt("Gyro",1-flag);
		

	}
	
	/// <summary>
	/// Only shows the fading hint text; no setting changes.
	/// </summary>
	public virtual void onCancelGyro(){
		
		instructionText.text = "You may enable gyroscopic controls in the options menu.";
        instructionText.gameObject.active = true;
        StartCoroutine(Fade.use.Alpha(instructionText.material, 0, 1,5,EaseType.punch));
		
	}
	
	void Main () {
		
		
	}
}
