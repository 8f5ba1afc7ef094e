/*
 * Builds the game scene. One controller object carries the level, clock, spawn, hit, sea,
 * end-of-game and social components, and the rest of the method wires up what they reference: the
 * player gun, an enemy prefab for spawning, the HUD, buttons, music, and hidden pages for pause,
 * congratulations, game over, the QR code and the contact form. Buttons reach controller methods
 * through signals, each naming a receiver and a method name. Many pages, texts and sounds are
 * assigned to several controllers at once, so those controllers share them. The effects list is
 * gathered last, so that it includes every button created before it.
 */
using System.Linq;
using UnityEngine;

// The game: the gun, enemies circling and firing back, the clock and levels, pause, game over, sharing and links.
public static partial class Scenes
{
	static void NavyBase ()
	{
		GameObject controller = Obj("GameController");
		GameLevelController level = Add<GameLevelController>(controller);
		GameTImeController clock = Add<GameTImeController>(controller);
		EnemySpawn spawn = Add<EnemySpawn>(controller);
		HitAnimataionController hits = Add<HitAnimataionController>(controller);
		SeaStateController sea = Add<SeaStateController>(controller);
		GameEndController end = Add<GameEndController>(controller);
		SocialToolManager social = Add<SocialToolManager>(controller);

		Joystick leftJoystick;
		FireMissile fire;
		// Player makes the tagged main camera, both joysticks, the fire button, the bullet and the
		// sea. Its joystick output is given to the clock below.
		PlayerRelativeControl player = Player(out leftJoystick, out fire);
		// The base uses the same 60-pixel offsets that Player gives the left joystick, so the two
		// line up.
		GUITexture joyBase = Scaled(Tex("leftJoyBase", 0, 0, 128, 128), 128, 128, 60, 60);

		// Enemies: cloned around the spawn centre into "Enemylist".
		Obj("Enemylist");
		spawn.spawnCenter = Obj("SpawnCenter", null, new Vector3(0, 0, 30)).transform;
		// The enemy is set up once here, and spawn.prefab points at it, so each spawned clone
		// carries these components and children.
		GameObject enemy = EngineHost.CreatePrefab("Enemy");
		enemy.tag = "Enemy";
		Add<Collider>(enemy).size = new Vector3(6, 3, 6);
		Add<EnemyMovement>(enemy).enemySpeed = 6;
		EnemyAttack attack = Add<EnemyAttack>(enemy);
		attack.fireSound1 = Sound(enemy, "enemyFire1", 1.5f);
		attack.fireSound2 = Sound(enemy, "enemyFire2", 1.5f);
		GameObject explosion = EngineHost.CreatePrefab("Explosion");
		// The sound plays on awake, so each explosion made from this prefab sounds when it
		// appears.
		Sound(explosion, "explosion", 2).playOnAwake = true;
		Add<EnemyHitColider>(enemy).explosionPrefab = explosion.transform;
		FireProgress progress = Add<FireProgress>(Obj("FireProgress", enemy.transform, new Vector3(0, 3, 0)));
		progress.enemyAttack = attack;
		progress.outerCircel = Ring("OuterRing", progress);
		progress.middleCircel = Ring("MiddleRing", progress);
		progress.innerCircel = Ring("InnerRing", progress);
		spawn.prefab = enemy.transform;

		// The HUD.
		clock.maxTime = 60;
		// The starting text "00:60" matches maxTime of 60.
		clock.timeText = Text("TimeText", 0.5f, 0.95f, "00:60");
		clock.timeGlow = Tex("TimeGlow", 0.5f, 0.95f, 160, 60);
		Add<GUIGlowEffect>(clock.timeGlow.gameObject);
		clock.timeGlow.active = false;
		level.levelLabel = Text("LevelLabel", 0.1f, 0.95f, "LEVEL1");
		// The level and the clock share one instruction text, which starts hidden.
		level.instructionText = clock.instructionText = Text("InstructionText", 0.5f, 0.6f);
		level.instructionText.active = false;
		hits.liveBar = Tex("LiveBar", 0.85f, 0.95f, 160, 32);
		hits.liveBar.texture = Art("liveBar_0");
		// Each of the four hit overlays covers the whole 960 by 640 design, centred.
		hits.hitTexture_1 = Tex("Hit1", 0.5f, 0.5f, 960, 640);
		hits.hitTexture_2 = Tex("Hit2", 0.5f, 0.5f, 960, 640);
		hits.hitTexture_3 = Tex("Hit3", 0.5f, 0.5f, 960, 640);
		hits.hitTexture_4 = Tex("Hit4", 0.5f, 0.5f, 960, 640);
		hits.playerLives = 3;
		hits.lowHealthSound = Sound(Obj("LowHealthSound"), "lowHealth", 2);
		clock.timesUpSound = Sound(Obj("TimesUpSound"), "timesUp", 3);
		clock.leftJoyStick = leftJoystick.gameObject;
		clock.leftJoyBase = joyBase.gameObject;
		sea.player = player.transform;

		// The PAUSE button is kept in no field and is reached only through its signal to the
		// clock.
		Button("PAUSE", 0.95f, 0.85f, clock, "onPause", null, 80, 48);
		clock.muteBG = Button("MUTE", 0.95f, 0.75f, clock, "onMute", null, 80, 48).guiTexture;
		// The button starts with the SoundOff art, while muteTexture holds the SoundOn art.
		clock.muteBG.texture = Art("SoundOff");
		clock.muteTexture = Art("SoundOn");
		clock.gyroBG = Button("GYRO", 0.95f, 0.65f, clock, "onGyro", null, 80, 48).guiTexture;
		clock.gyroBG.texture = Art("GyroOn");
		clock.gyroTexture = Art("GyroOff");

		// The music: a playlist and the pause tune; the congratulations and game-over tunes play on their pages.
		GameObject music = Obj("Music");
		BGMController playlist = Add<BGMController>(music);
		playlist.bgmList = new AudioClip[] { new AudioClip("battle1", 20), new AudioClip("battle2", 15) };
		// The level and the clock share one music source, which starts with the first playlist
		// clip.
		level.music = clock.music = Add<AudioSource>(music);
		clock.music.clip = playlist.bgmList[0];
		clock.pauseBGM = Sound(Obj("PauseMusic"), "pause", 30);

		// Pause: continue, quit, and the two volume rods.
		GUITexture pause = NavyPage("PauseScreen", 0);
		clock.pauseScreen = pause.transform;
		NavyOn(pause, "CONTINUE", 0.4f, 0.3f, clock, "onContinuePause");
		// QUIT on the pause page goes to the end-of-game controller, not to the clock.
		NavyOn(pause, "QUIT", 0.6f, 0.3f, end, "onBack2MainPagePause");
		// The rods sit at 0.6 and 0.45 of the screen height, which NavyRod turns into 384 and 288
		// pixels from the bottom.
		NavyRod(pause, "MusicVolume", "Music Volume", 0.6f, clock, "onMusicVolumeChanged");
		NavyRod(pause, "SoundVolume", "Sound Volume", 0.45f, clock, "onSoundVolumeChanged");

		// Level 4's congratulations, with its links.
		GUITexture congrats = NavyPage("Congratulations", 0);
		level.congrats = congrats;
		clock.congratPage = congrats.transform;
		// The page starts inactive, and the tune is set to play on awake.
		clock.congratsBGM = Sound(congrats.gameObject, "congrats", 30);
		clock.congratsBGM.playOnAwake = true;
		NavyOn(congrats, "CONTINUE", 0.3f, 0.3f, level, "onContinue");
		NavyOn(congrats, "REDEEM", 0.5f, 0.3f, level, "onRedeemQRCode");
		NavyOn(congrats, "SHARE", 0.7f, 0.3f, end, "share");
		NavyOn(congrats, "CONTACT", 0.2f, 0.1f, level, "contactUs");
		NavyOn(congrats, "LOCATION", 0.4f, 0.1f, level, "showLocation");
		NavyOn(congrats, "LEARNMORE", 0.6f, 0.1f, level, "onLearnMore");
		NavyOn(congrats, "TERMS", 0.8f, 0.1f, level, "termAndConditionLink");

		// The game-over page, anchored at the top left as GUIOnTop draws it.
		GUITexture over = NavyPage("GameOver", 1);
		// Behind the share box, which SharePopupBox draws at depth 2.
		Add<GUIOnTop>(over.gameObject).depth = 3;
		clock.gameOverBGM = Sound(over.gameObject, "gameOver", 30);
		clock.gameOverBGM.playOnAwake = true;
		// The clock, the end-of-game controller and the social manager share this one game-over
		// page.
		clock.gameOver = end.gameOver = over;
		clock.gameOverPage = social.gameOver = over.transform;
		GUIText reached = Text("DisplayLevel", 0.5f, 0.6f);
		// Parenting the level text to the page makes it active in the hierarchy only while the
		// page is active.
		reached.transform.parent = over.transform;
		Add<DisplayLevel>(reached.gameObject);
		NavyOn(over, "REPLAY", 0.3f, 0.3f, end, "replay");
		NavyOn(over, "SHARE", 0.5f, 0.3f, end, "share");
		NavyOn(over, "QUIT", 0.7f, 0.3f, end, "back2MainPage");
		NavyOn(over, "LOCATION", 0.5f, 0.1f, level, "locationLink");

		// Dialog art, the masks and borders.
		end.bgImage = level.bgImage = Art("PopupBoxBG");
		level.alertBG = Art("AlertBG");
		end.background = Art("LoadingBG");
		end.grayMask = Tex("GrayMask", 0.5f, 0.5f, 960, 640).gameObject;
		end.grayMask1 = Tex("GrayMask1", 0.5f, 0.5f, 960, 640).gameObject;
		end.grayMask.active = end.grayMask1.active = false;
		end.topborder = Tex("TopBorder", 0.5f, 0.97f, 960, 40).gameObject;
		end.bottomBorder = Tex("BottomBorder", 0.5f, 0.03f, 960, 40).gameObject;
		// These two signals are sent by the end-of-game controller's back dialog, one to confirm
		// and one to cancel.
		end.sender = Signal(end, "onBack2MainPage");
		end.sender2 = Signal(end, "cancelBack");
		end.shareSender1 = Signal(social, "onShareWithFacebook");
		end.shareSender2 = Signal(social, "onShareWithTwitter");
		level.openGyroSender = Signal(clock, "onFirstTimeGyro");
		level.cancelGyroSender = Signal(clock, "onCancelGyro");

		// The QR page, the contact form and the congratulation page object, none shown at start.
		GUITexture qrPage = NavyPage("QRCodePage", 0);
		ShowQRCode qr = Add<ShowQRCode>(qrPage.gameObject);
		// Anchored at the top left, as GUIQRFix draws it.
		qr.tempGUI = level.tempGUI = Tex("QRCode", 0, 1, 256, 256, qrPage.transform);
		// Anchored at the top left, x 352 centres the 256-pixel code on the 960-pixel width (352 +
		// 128 = 480). It spans from 160 to 416 pixels below the top.
		qr.tempGUI.pixelInset = new Rect(352, -416, 256, 256);
		Add<GUIQRFix>(qr.tempGUI.gameObject);
		qr.alertBG = level.alertBG;
		qr.bgImage = level.bgImage;
		NavyOn(qrPage, "SAVE", 0.4f, 0.15f, qr, "onSave");
		NavyOn(qrPage, "CLOSE", 0.6f, 0.15f, qr, "onClose");
		level.QRcodePage = qrPage.transform;
		GUITexture form = NavyPage("ContactForm", 0);
		ContactForm contact = Add<ContactForm>(form.gameObject);
		// The default signal is replaced with two receivers, so SUBMIT calls onSubmit on the form
		// first and then on the level controller.
		NavyOn(form, "SUBMIT", 0.5f, 0.1f, contact, "onSubmit").clickSignal = Signal(contact, "onSubmit", level, "onSubmit");
		level.formObject = form.transform;
		GameObject congratPage = Obj("CongratulationPage");
		congratPage.active = false;
		level.congratPage = congratPage.transform;

		// The effects: the two alarms and every button's click.
		clock.sfx = new AudioSource[] { clock.timesUpSound, hits.lowHealthSound }.Concat(EngineHost.Objects().Select(o => o.GetComponent<GUIClickEvent>()).Where(c => c).Select(c => c.audio)).ToArray();
	}

	// A whole-screen page texture, hidden; at y 1 it is anchored at the top left.
	static GUITexture NavyPage (string name, float y)
	{
		GUITexture page = Tex(name, 0, y, 960, 640);
		// With y 0, the inset (0, 0) fills the screen from the bottom left. With y 1, the inset
		// (0, -640) hangs the page down 640 pixels from the top left.
		page.pixelInset = new Rect(0, -640 * y, 960, 640);
		page.active = false;
		return page;
	}

	// A button on a page at (x, y) on the screen.
	static GUIClickEvent NavyOn (GUITexture page, string name, float x, float y, Component receiver, string action)
	{
		GUIClickEvent click = Button(name, x, y, receiver, action, page.transform);
		// Button sets a local position under the page. Setting the world position here puts the
		// button at the screen fraction whatever the page's own position is, which matters for
		// pages anchored at y 1.
		click.transform.position = new Vector3(x, y, 0);
		return click;
	}

	// A volume rod: a bar placed in pixels with its "Rod" child, storing the option where it is tapped.
	static void NavyRod (GUITexture page, string name, string option, float y, Component receiver, string action)
	{
		GUITexture bar = Tex(name, 0, 0, 256, 32, page.transform);
		// x 352 centres the 256-pixel bar on the 960-pixel width, and y becomes pixels from the
		// bottom, for example 0.6 gives 384.
		bar.pixelInset = new Rect(352, 640 * y, 256, 32);
		OptionRodController rod = Add<OptionRodController>(bar.gameObject);
		rod.optionName = option;
		rod.textureWidth = 256;
		rod.textureHeight = 32;
		rod.clickSignal = Signal(receiver, action);
		// The 16-pixel knob starts at the bar's left end, with the same inset origin as the bar.
		Tex("Rod", 0, 0, 16, 32, bar.transform).pixelInset = new Rect(352, 640 * y, 16, 32);
	}
}
