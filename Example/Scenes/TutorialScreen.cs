using UnityEngine;

// The tutorial menu: four lesson pages slid by NEXT and BACK, TRY and MAIN, and the volume sliders on the third page.
public static partial class Scenes
{
	static void TutorialScreen ()
	{
		GamePlayController game = MenuGame("GamePlayController", false);
		TutorialMenuController menu = Add<TutorialMenuController>(Obj("TutorialMenuController"));
		menu.hasSilder = true;
		menu.menuObjects = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GUITexture page = Scaled(Tex("Lesson " + (i + 1), i == 0 ? 0 : 1, 0, 640, 360), 640, 360, 160, 200);
			menu.menuObjects[i] = page.gameObject;
		}
		menu.clickSignal1 = Signal(game, "onMusicVolumeChanged");
		menu.clickSignal2 = Signal(game, "onSoundVolumeChanged");
		game.menuContoller = menu;
		game.sfx = new AudioSource[] {
			MenuButton("BACK", 0.15f, 0.15f, menu, "OnBack", 128, 48).audio,
			MenuButton("NEXT", 0.85f, 0.15f, menu, "OnNext", 128, 48).audio,
			MenuButton("TRY", 0.5f, 0.15f, game, "onTryTutorial", 128, 48).audio,
			MenuButton("MAIN", 0.1f, 0.92f, game, "onMainScreen", 128, 48).audio
		};
	}
}
