using UnityEngine;

// The main menu: START, TUTORIAL, MUTE, the two option sliders and the LEARN MORE and TERMS links.
public static partial class Scenes
{
	static void MainScreen ()
	{
		GamePlayController game = MenuGame("GamePlayController", true);
		game.muteBG = MenuButton("MUTE", 0.92f, 0.9f, game, "onMute", 64, 64).guiTexture;
		game.muteBG.texture = Art("sound off");
		game.muteTexture = Art("sound on");
		GUIManager square = game.muteBG.GetComponent<GUIManager>();
		square.stretch = false;
		square.stretchAccording2Height = true;
		GUIClickEvent start = MenuButton("START", 0.5f, 0.62f, game, "onGameStart", 128, 48);
		GUIClickEvent tutorial = MenuButton("TUTORIAL", 0.5f, 0.5f, game, "onTutorialStart", 128, 48);
		GUITextClickEvent learn = Link("LEARN MORE", 0.2f, 0.06f, game, "onLearnMoreMainScreen");
		GUITextClickEvent terms = Link("TERMS", 0.8f, 0.06f, game, "onTermAndCondition");
		game.sfx = new AudioSource[] { start.audio, tutorial.audio, game.muteBG.audio, learn.audio, terms.audio };

		GameMenuCOntroller options = Add<GameMenuCOntroller>(Obj("GameMenuCOntroller"));
		options.clickSignal1 = Signal(game, "onMusicVolumeChanged");
		options.clickSignal2 = Signal(game, "onSoundVolumeChanged");
	}

	// The controller of the menus with its looping music; the effects are set by the scene.
	static GamePlayController MenuGame (string name, bool isMainScreen)
	{
		GamePlayController game = Add<GamePlayController>(Obj(name));
		game.loadScene = "NavyBase";
		game.tutorialMenuScene = "TutorialScreen";
		game.background = Art("loading");
		game.isMainScreen = isMainScreen;
		game.music = Sound(Obj("Music"), "menu music", 60);
		game.music.loop = game.music.playOnAwake = true;
		return game;
	}

	// A texture sized (w by h) and placed (offset from its position) by GUIManager from the 960x640 design.
	static GUITexture Scaled (GUITexture gui, float w, float h, float offsetX, float offsetY)
	{
		gui.pixelInset = new Rect(0, 0, 0, 0);
		GUIManager manager = Add<GUIManager>(gui.gameObject);
		manager.gui = gui;
		manager.textureWidth = (int)w;
		manager.textureHeight = (int)h;
		manager.offsetX = offsetX;
		manager.offsetY = offsetY;
		return gui;
	}

	static GUIClickEvent MenuButton (string name, float x, float y, Component receiver, string action, float w, float h)
	{
		GUIClickEvent click = Button(name, x, y, receiver, action, null, w, h);
		Scaled(click.guiTexture, w, h, -w / 2, -h / 2);
		return click;
	}

	// A text button whose touch texture scales with the screen.
	static GUITextClickEvent Link (string label, float x, float y, Component receiver, string action)
	{
		GUITextClickEvent click = TextButton(label, x, y, receiver, action);
		Scaled(click.guiTexture, 160, 40, -80, -20);
		return click;
	}
}
