/*
 * Runs a four-stage aiming tutorial. Start takes the stage from a PropertyBetweenScene on the
 * "PassValues" object, or uses 1 if that object is absent, and disables firing and the joystick;
 * onChangeLevel then sets up that stage's titles, instructions and scripts. Each frame, Update
 * plays a timed title sequence and checks the stage goal. In stages 1 and 2 the goal is keeping
 * the screen-centre ray on an "Enemy"-tagged object for two seconds; in stages 3 and 4 it is
 * destroying the target or the training ship. onSuccess shows a banner, then loads TutorialScreen.
 * back2MainPage pauses behind a dialog; cancelBack resumes and onback2MainPage leaves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class TutorialController : MonoBehaviour
{
	public GUIText levelLabel;
	public int currentLevel;
	public GUITexture fireButton;
	public GUITexture moveButton;
	public GUITexture aimScope;
	public Camera playerCamera;
	public Transform target;
	public Transform cameraOffset;
	/// <summary>
	/// Update runs these three timers in order to drive the title sequence; onChangeLevel resets
	/// them to 1.5, 3 and 1 seconds, which overrides any inspector values.
	/// </summary>
	public float levelStartTimer = 1.5f;
	public float titleStayTimer = 3f;
	public float titleFadeOutTimer = 1f;
	/// <summary>
	/// Seconds for which the success banner keeps moving after onSuccess.
	/// </summary>
	public float successStartTimer = 0.75f;
	public float successStayTimer = 4f;
	public Transform titleText3D;
	public Transform wellDone3D;
	public Transform trainningShip;
	public Transform trainningTomato;
	public GUIText instructionText;
	public GUIText titleText;
	bool displayBackground;
	float glowSpeed = 5f;
	float timer;
	bool isFadeIn = true;
	float _alpha;
	public Transform player;
	EnemySpawn enemySpawnController;
	HitAnimataionController hitController;
	SeaStateController seaStateController;
	FireMissile fireScript;
	Joystick moveScript;
	PlayerRelativeControl cameraScript;
	Vector3 centerPostion;
	/// <summary>
	/// Seconds the centre ray must rest on an enemy. The count is not reset when the ray leaves, so
	/// time on target adds up across separate hits.
	/// </summary>
	float aimCount = 2f;
	/// <summary>
	/// onSuccess sets this before its first yield, so Update stops the stage checks from that
	/// moment and onSuccess is not started again.
	/// </summary>
	bool isSuccess;
	bool isUpFinished;
	bool isDownFinished;
	/// <summary>
	/// True once the instruction text has faded in; the off-target warnings replace the text only
	/// after that.
	/// </summary>
	bool faded;
	public Texture2D background;
	public GUIStyle textStyle;
	public Texture2D bgImage;
	PopupBox dialog;
	public SignalSender sender;
	public SignalSender sender2;
	public GameObject passedGameObject;
	public GameObject grayMask;
	// Use this for initialization
	public virtual void  Start()
	{
		currentLevel = 1;
		GameFlagController.enableGeoScope = false;
		
		levelLabel.text = "TUTORIAL" + currentLevel.ToString();
		
		hitController = (HitAnimataionController)this.GetComponent("HitAnimataionController");
		
		fireScript = (FireMissile)fireButton.GetComponent("FireMissile");
		
		// Firing and movement start disabled. onChangeLevel enables firing for stages 3 and 4, and
		// fadeTutorialName enables the joystick once the title starts flying out.
		fireScript.enabled = false;
		
		moveScript = (Joystick)moveButton.GetComponent("Joystick");
		
		moveScript.enabled = false;
		
		cameraScript = (PlayerRelativeControl)player.GetComponent("PlayerRelativeControl");
		
		centerPostion = new Vector3(Screen.width / 2, Screen.height / 2, - 100);
		
		passedGameObject = GameObject.Find("PassValues");
		
		// Without a PassValues object the tutorial runs stage 1 and leaves
		// GameFlagController.currentturtoialLevel unchanged.
		if (passedGameObject)
		{
			var mScript = (PropertyBetweenScene)passedGameObject.GetComponent("PropertyBetweenScene");
			currentLevel = mScript.tutorialLevel;
			GameFlagController.currentturtoialLevel = currentLevel;
		}
		else
		{
			currentLevel = 1;
		}
		
		// This must come after the level lookup above, because it configures the scene for
		// currentLevel.
		onChangeLevel();
		
		print("TutorialController loaded");
	}
	
	/// <summary>
	/// Sets up the scene for currentLevel; a value outside 1 to 4 only resets the timers.
	/// </summary>
	public virtual void  onChangeLevel()
	{
		TextMesh mesh3d = (TextMesh)titleText3D.GetComponent(typeof(TextMesh));
		
		levelStartTimer = 1.5f;
		titleStayTimer = 3f;
		titleFadeOutTimer = 1f;
		var tempCode1 = currentLevel;
		if (tempCode1 == 1)
		{
			mesh3d.text = "BEARING";
			levelLabel.text = "BEARING";
			instructionText.text = "Align with the target. \nPush the left (aim) button to the left/right.";
			GameFlagController.moveHorizonOnly = true;
			Vector3 angles = cameraOffset.eulerAngles;
			// Stage 1 fixes the pitch at 350 so that only the bearing needs adjusting; Update
			// re-applies this every frame.
			angles.x = 350;
			cameraOffset.eulerAngles = angles;
			titleText.active = true;
			titleText.text = "BEARING";
			StartCoroutine(Fade.use.Alpha(titleText.material, 0f, 1f, 4f, EaseType.easeInOut));
		}
		else if (tempCode1 == 2)
		{
			mesh3d.text = "ELEVATION";
			levelLabel.text = "ELEVATION";
			instructionText.text = "Aim your gun on the target at the correct elevation. \nPush the left (aim) button up/down.";
			GameFlagController.moveHorizonOnly = false;
			titleText.active = true;
			titleText.text = "ELEVATION";
			StartCoroutine(Fade.use.Alpha(titleText.material, 0f, 1f, 4f, EaseType.easeInOut));
		}
		else if (tempCode1 == 3)
		{
			mesh3d.text = "FIRE BUTTON";
			levelLabel.text = "FIRE BUTTON";
			instructionText.text = "Take aim on the target. \nOnce aimed, press the right (fire) button.";
			fireScript.enabled = true;
			GameFlagController.moveHorizonOnly = false;
			titleText.active = true;
			titleText.text = "FIRE BUTTON";
			StartCoroutine(Fade.use.Alpha(titleText.material, 0f, 1f, 4f, EaseType.easeInOut));
		}
		else if (tempCode1 == 4)
		{
			mesh3d.text = "RETALIATION";
			levelLabel.text = "RETALIATION";
			instructionText.text = "Neutralise the threat before the target retaliates.";
			// Stage 4 enables hit reactions and swaps the practice target for the training ship,
			// whose destruction Update treats as success.
			hitController.active = true;
			fireScript.enabled = true;
			trainningShip.active = true;
			trainningTomato.active = false;
			GameFlagController.moveHorizonOnly = false;
			titleText.active = true;
			titleText.text = "RETALIATION";
			StartCoroutine(Fade.use.Alpha(titleText.material, 0f, 1f, 4f, EaseType.easeInOut));
		}
	}
	
	/// <summary>
	/// Moves the 3D title along -z at 315 units per second, which is about 472 units over the
	/// 1.5-second start timer.
	/// </summary>
	public virtual void  showTutorialName(float deltaTime)
	{
		float z = titleText3D.position.z - 315 * deltaTime;
		Vector3 temp = titleText3D.position;
		temp.z = z;
		titleText3D.position = temp;
	}
	/// <summary>
	/// Moves the title at 700 units per second and enables the joystick, so the player can act only
	/// once the title is leaving.
	/// </summary>
	public virtual void  fadeTutorialName(float deltaTime)
	{
		float z = titleText3D.position.z - 700 * deltaTime;
		Vector3 temp = titleText3D.position;
		temp.z = z;
		titleText3D.position = temp;
		moveScript.enabled = true;
	}
	/// <summary>
	/// Hides the instructions and moves the banner against the camera's forward direction: 600
	/// units per second horizontally and in depth, but 1 unit per second vertically. Over 0.75
	/// seconds that is about 450 units.
	/// </summary>
	public virtual void  showSuccessText(float deltaTime)
	{
		instructionText.active = false;
		var x = wellDone3D.position.x - 600 * deltaTime * playerCamera.transform.forward.normalized.x;
		Vector3 temp = wellDone3D.position;
		temp.x = x;
		wellDone3D.position = temp;
		float y = wellDone3D.position.y - 1 * deltaTime * playerCamera.transform.forward.normalized.y;
		temp = wellDone3D.position;
		temp.y = y;
		wellDone3D.position = temp;
		float z = wellDone3D.position.z - 600 * deltaTime * playerCamera.transform.forward.normalized.z;
		temp = wellDone3D.position;
		temp.z = z;
		wellDone3D.position = temp;
	}
	/// <summary>
	/// Ping-pongs the aim-scope alpha: it eases up at half speed until it passes 0.58, then down at
	/// full speed until it falls below 0.01, then repeats.
	/// </summary>
	public virtual void  blink()
	{
		if (isFadeIn)
		{
			_alpha = Mathf.Lerp(_alpha, 1.0f, Time.deltaTime * glowSpeed / 2);
			aimScope.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
			
			if (_alpha > 0.58f)
			{
				isFadeIn = false;
			}
		}
		else
		{
			_alpha = Mathf.Lerp(_alpha, 0.0f, Time.deltaTime * glowSpeed);
			aimScope.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
			
			if (_alpha < 0.01f)
			{
				isFadeIn = true;
			}
		}
	}
	
	public virtual IEnumerator onSuccess()
	{
		print("back 2 tutorial");
		// Puts the banner 500 units in front of the screen centre, facing along the camera, then
		// fixes its height at 13.1.
		wellDone3D.transform.forward = playerCamera.transform.forward * 1;
		wellDone3D.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 500));
		var y = 13.1f;
		var temp = wellDone3D.transform.position;
		temp.y = y;
		wellDone3D.transform.position = temp;
		StartCoroutine(Fade.use.Alpha(instructionText.material, 1.0f, 0 , 1.0f));
		isSuccess = true;
		cameraScript.enabled = false;
		titleText.text = "MISSION ACCOMPLISHED";
		StartCoroutine(Fade.use.Alpha(titleText.material, 0f, 1f, 2.0f));
		yield return new WaitForSeconds(5f);
		
		Destroy(passedGameObject);
		Application.LoadLevel("TutorialScreen");
		    while (Application.isLoadingLevel)
		        yield return null;
	}
	public virtual void  Update()
	{
		// After success, only the banner animation runs, for successStartTimer seconds, and the
		// stage checks stop.
		if (isSuccess)
		{
			if (successStartTimer > 0)
			{
				successStartTimer -= Time.deltaTime;
				showSuccessText(Time.deltaTime);
			}
			return;
		}
		// Title sequence: the title flies in while levelStartTimer is positive, holds for
		// titleStayTimer, flies out for titleFadeOutTimer, and then the instructions fade in once,
		// guarded by faded.
		levelStartTimer -= Time.deltaTime;
		if (levelStartTimer > 0)
		{
			showTutorialName(Time.deltaTime);
		}
		else if (titleStayTimer > 0)
		{
			titleStayTimer -= Time.deltaTime;
		}
		else if (titleFadeOutTimer > 0)
		{
			titleFadeOutTimer -= Time.deltaTime;
			fadeTutorialName(Time.deltaTime);
		}
		else if (titleFadeOutTimer <= 0)
		{
			instructionText.active = true;
			if (!faded)
			{
				faded = true;
				StartCoroutine(Fade.use.Alpha(instructionText.material, 0f, 1f, 1f));
			}
		}
		// The stage checks run every frame, alongside the title sequence rather than after it.
		if (currentLevel == 1)
		{
			var hit = new RaycastHit();
			Vector3 angles = cameraOffset.eulerAngles;
			angles.x = 350;
			cameraOffset.eulerAngles = angles;
			var ray = playerCamera.ScreenPointToRay(centerPostion);
			if (Physics.Raycast(ray, out hit))
			{
				var transForm = hit.transform;
				if (transForm.tag == "Enemy")
				{
					aimCount -= Time.deltaTime;
					
					blink();
					if (aimCount <= 0)
					{
						print("Success");
						StartCoroutine(onSuccess());
						moveScript.ResetJoystick();
						moveScript.enabled = false;
					}
				}
				else
				{
					aimScope.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					var angle = player.eulerAngles.y;
					// A yaw strictly between 50 and 330 degrees counts as off bearing; for
					// example, 40 or 340 keeps the normal instruction.
					if (angle < 330 && angle > 50)
					{
						// The warning replaces the text only after the instructions have faded in
						// and only if it is not already showing; it then fades in itself.
						if (faded && !instructionText.text.StartsWith("Your gun is not aimed"))
						{
							faded = false;
							if (!faded)
							{
								faded = true;
								instructionText.text = "Your gun is not aimed at the target. Adjust your bearing.";
								StartCoroutine(Fade.use.Alpha(instructionText.material, 0f, 1f, 1f));
							}
						}
					}
					else
					{
						instructionText.text = "Align with the target. \nPush the left (aim) button to the left/right.";
					}
				}
			}
		}
		else if (currentLevel == 2)
		{
			var ray = playerCamera.ScreenPointToRay(centerPostion);
			var hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit))
			{
				var transForm = hit.transform;
				if (transForm.tag == "Enemy")
				{
					aimCount -= Time.deltaTime;
					blink();
					if (aimCount <= 0)
					{
						print("Success");
						StartCoroutine(onSuccess());
						moveScript.ResetJoystick();
						moveScript.enabled = false;
					}
				}
				else
				{
					aimScope.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					var angle = cameraOffset.eulerAngles.x;
					// A pitch from 345 to 353 inclusive, or exactly 0, keeps the normal
					// instruction; for example, 350 passes, while 340 or 355 shows the warning.
					if (((angle < 345) && (angle > 0)) || ((angle > 353) && (angle < 360)))
					{
						if (faded && !instructionText.text.StartsWith("Your gun is not aimed"))
						{
							faded = false;
							if (!faded)
							{
								faded = true;
								instructionText.text = "Your gun is not aimed at the target. Adjust your elevation.";
								StartCoroutine(Fade.use.Alpha(instructionText.material, 0f, 1f, 1f));
							}
						}
					}
					else
					{
						instructionText.text = "Aim your gun on the target at the correct elevation. \nPush the left (aim) button up/down.";
					}
				}
			}
			else
			{
				// The same elevation check also runs when the ray hits nothing at all.
				aimScope.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				var angle = cameraOffset.eulerAngles.x;
				if (((angle < 345) && (angle > 0)) || ((angle > 353) && (angle < 360)))
				{
					if (faded && !instructionText.text.StartsWith("Your gun is not aimed"))
					{
						faded = false;
						if (!faded)
						{
							faded = true;
							instructionText.text = "Your gun is not aimed at the target. Adjust your elevation.";
							StartCoroutine(Fade.use.Alpha(instructionText.material, 0f, 1f, 1f));
						}
					}
				}
				else
				{
					instructionText.text = "Aim your gun on the target at the correct elevation. \nPush the left (aim) button up/down.";
				}
			}
		}
		else if (currentLevel == 3)
		{
			// A destroyed object tests as false in Unity, so losing the target completes stage 3.
			if (!target)
			{
				StartCoroutine(onSuccess());
			}
			else if (GameFlagController.isLastHitMissed)
			{
				// The flag is cleared after use, so the message changes once for each reported
				// miss.
				GameFlagController.isLastHitMissed = false;
				instructionText.text = "Target missed. Adjust your bearing and elevation with your left (aim) button.";
			}
		}
		else if (currentLevel == 4)
		{
			if (!trainningShip)
			{
				StartCoroutine(onSuccess());
			}
			else if (GameFlagController.amIHit)
			{
				GameFlagController.amIHit = false;
				instructionText.text = "You've been hit. Neutralise the target before it retaliates again.";
			}
		}
	}
	public virtual void  back2MainPage()
	{
		// Pausing time stops the deltaTime-driven timers and aim counting in Update while the
		// dialog is open.
		Time.timeScale = 0;
		grayMask.active = true;
		// Each call adds a new PopupBox, and the popup's buttons signal through sender and
		// sender2.
		dialog = (PopupBox)gameObject.AddComponent(typeof(PopupBox));
		dialog.init("YES", "NO", "ARE YOU SURE YOU WANT TO QUIT THE TRAINING ?", false, textStyle, bgImage, sender, sender2);
	}
	public virtual void  cancelBack()
	{
		Time.timeScale = 1.0f;
		grayMask.active = false;
	}
	public virtual IEnumerator onback2MainPage()
	{
		print("back 2 Tutorial Main");
		Application.LoadLevel("TutorialScreen");
		if(passedGameObject) Destroy(passedGameObject);
		// From the next GUI pass, OnGUI covers the screen with the background while the scene
		// loads.
		displayBackground = true;
		Time.timeScale = 1.0f;
			
		while (Application.isLoadingLevel)
			yield return null;
	}
	public virtual void  OnGUI()
	{
		if (displayBackground)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background, ScaleMode.StretchToFill, false);
			print(" Game loading");
		}
	}
}
