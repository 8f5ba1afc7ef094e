using UnityEngine;

// The tutorial: the gun, the four lessons' controller, the training target and ship, and the quit dialog.
public static partial class Scenes
{
	static void TutorialBase ()
	{
		Joystick leftJoystick;
		FireMissile fire;
		PlayerRelativeControl control = Player(out leftJoystick, out fire);

		GameObject game = Obj("GameController");
		TutorialController tutorial = Add<TutorialController>(game);
		tutorial.player = control.transform;
		tutorial.cameraOffset = control.cameraOffset;
		tutorial.playerCamera = Camera.main;
		tutorial.moveButton = leftJoystick.guiTexture;
		tutorial.fireButton = fire.guiTexture;

		// The hit overlays and the live bar for lesson 4.
		HitAnimataionController hits = Add<HitAnimataionController>(game);
		GUITexture[] overlays = new GUITexture[4];
		for (int i = 0; i < 4; i++)
			overlays[i] = Tex("HitTexture" + (i + 1), 0.5f, 0.5f, 960, 640);
		hits.hitTexture_1 = overlays[0];
		hits.hitTexture_2 = overlays[1];
		hits.hitTexture_3 = overlays[2];
		hits.hitTexture_4 = overlays[3];
		hits.liveBar = Tex("LiveBar", 0.2f, 0.93f, 200, 30);
		hits.liveBar.texture = Art("liveBar_0");
		hits.lowHealthSound = Sound(Obj("LowHealthSound", game.transform), "lowHealth", 2);

		// Titles and texts.
		GameObject title3D = Obj("TitleText3D", null, new Vector3(0, 20, 500));
		Add<TextMesh>(title3D);
		tutorial.titleText3D = title3D.transform;
		GameObject wellDone = Obj("WellDone3D", null, new Vector3(0, 13.1f, -500));
		Add<TextMesh>(wellDone).text = "WELL DONE";
		tutorial.wellDone3D = wellDone.transform;
		tutorial.aimScope = Tex("AimScope", 0.5f, 0.5f, 64, 64);
		tutorial.levelLabel = Text("LevelLabel", 0.05f, 0.95f);
		tutorial.titleText = Text("TitleText", 0.5f, 0.6f);
		tutorial.titleText.active = false;
		tutorial.instructionText = Text("InstructionText", 0.5f, 0.25f);
		tutorial.instructionText.active = false;

		// The QUIT button and its dialog.
		Button("QUIT", 0.92f, 0.93f, tutorial, "back2MainPage");
		tutorial.textStyle.fontSize = 24;
		tutorial.bgImage = Art("PopupBoxBG", 640, 426);
		tutorial.background = Art("loading", 960, 640);
		tutorial.sender = Signal(tutorial, "onback2MainPage");
		tutorial.sender2 = Signal(tutorial, "cancelBack");
		tutorial.grayMask = Tex("GrayMask", 0.5f, 0.5f, 960, 640).gameObject;
		tutorial.grayMask.active = false;

		// The target for lessons 1-3: 100 away at a bearing of 20, on the line 10 degrees up from the gun.
		GameObject tomato = Obj("tomato", null, new Vector3(34.2f, 22.6f, 94f));
		tomato.tag = "Enemy";
		Add<Collider>(tomato).size = new Vector3(10, 10, 10);
		Add<EnemyHitColider>(tomato).explosionPrefab = EngineHost.CreatePrefab("Explosion").transform;
		tutorial.target = tutorial.trainningTomato = tomato.transform;

		// The ship for lesson 4: 120 away at a bearing of 340, on the sea, charging its rings and firing back.
		GameObject ship = Obj("TrainingShip", null, new Vector3(-41f, 4, 112.8f));
		ship.tag = "Enemy";
		Add<Collider>(ship).size = new Vector3(16, 10, 16);
		EnemyAttack attack = Add<EnemyAttack>(ship);
		attack.hitController = hits;
		attack.fireSound1 = Sound(ship, "fire1", 2);
		attack.fireSound2 = Sound(ship, "fire2", 2);
		Add<EnemyHitColider>(ship).explosionPrefab = EngineHost.CreatePrefab("Explosion").transform;
		FireProgress progress = Add<FireProgress>(Obj("FireProgress", ship.transform, new Vector3(0, 12, 0)));
		progress.enemyAttack = attack;
		progress.outerCircel = Ring("OuterCircle", progress);
		progress.middleCircel = Ring("MiddleCircle", progress);
		progress.innerCircel = Ring("InnerCircle", progress);
		ship.active = false;
		tutorial.trainningShip = ship.transform;

		// A far coast all round, so that a view turned away from the target meets something.
		for (int i = 0; i < 4; i++) {
			Vector3 side = Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 800);
			GameObject coast = Obj("Coast", null, side + new Vector3(0, 200, 0));
			coast.tag = "Ground";
			Add<Collider>(coast).size = i % 2 == 0 ? new Vector3(1600, 400, 10) : new Vector3(10, 400, 1600);
		}

		TutorialSoundController sounds = Add<TutorialSoundController>(game);
		sounds.music = Sound(Obj("Music", game.transform), "tutorialMusic", 60);
		sounds.music.loop = sounds.music.playOnAwake = true;
		sounds.sfx = new AudioSource[] { hits.lowHealthSound, attack.fireSound1, attack.fireSound2 };
	}
}
