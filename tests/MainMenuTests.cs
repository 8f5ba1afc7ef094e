/*
 * Drives the menu scenes through HostRun's text script (load, run, tap, clickat). It then checks
 * the loaded level, the stored PlayerPrefs, the audio sources and the lines written to the run's
 * output. Each test does its work inside a using block on its own HostRun. The two helpers work
 * below the script: Slider finds a scrollbar's position among the last GUI pass's draws so clickat
 * can target it, and Touch feeds one raw touch phase to EngineHost for a single frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu and the tutorial menu and the touch buttons and layout they use.
public class MainMenuTests
{
	/// <summary>
	/// Every test begins here, letting three frames run on the main screen before its first tap.
	/// </summary>
	const string Menu = "load MainScreen\nrun 3\n";

	// The draw index of the owner's nth scrollbar in the last GUI pass, for clickat.
	static int Slider (string owner, int nth = 0)
	{
		// Each draw is paired with its index before filtering, so the result is the position in
		// the whole Draws list, not among scrollbars; ElementAt throws if the owner drew fewer
		// than nth+1 scrollbars.
		return EngineHost.Draws.Select((d, i) => (d, i)).Where(p => p.d.Kind == "Scrollbar" && p.d.Owner == owner).ElementAt(nth).i;
	}

	// One frame of a touch at the texture's centre, in the given phase.
	static void Touch (string name, TouchPhase phase)
	{
		Touch touch = new Touch();
		// The centre of the texture's screen rect keeps the touch inside the button at any
		// resolution.
		touch.position = HostRun.Find<GUITexture>(name).GetScreenRect().center;
		touch.phase = phase;
		EngineHost.SetTouches(touch);
		EngineHost.Step();
		// Clearing the touches after the one step means only that single frame sees this phase.
		EngineHost.SetTouches();
	}

	[Fact]
	public void StartLoadsTheTutorialOnTheFirstRunThenTheGame ()
	{
		using (HostRun run = new HostRun()) {
			// On fresh data START logs its analytics event, loads TutorialBase and stores
			// savedFirstRun as 1.
			Assert.Contains("Analytics: MainMenu/START_GAME 1", run.Run(Menu + "tap START\nrun 2"));
			Assert.Equal("TutorialBase", Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("savedFirstRun"));
			// The game quits, saving its prefs; a second launch on the same data folder.
			run.host.RunAll(new StringReader(""));
			new Host();
			run.Run(Menu + "tap START\nrun 3");
			// With savedFirstRun kept from the first launch, START now loads NavyBase instead of
			// the tutorial.
			Assert.Equal("NavyBase", Application.loadedLevelName);
		}
	}

	[Fact]
	public void FirstStartStoresVolumesSlidersSetThemAndMuteToggles ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Menu);
			// The first start writes both volumes at 0.5 and Mute as 1, which is the sound-on
			// state.
			Assert.Equal("FirstTimeMusic=1\nMusic Volume=0.5\nMute=1\nSound Volume=0.5", EngineHost.Prefs());
			GamePlayController game = HostRun.Find<GamePlayController>("GamePlayController");
			Assert.Equal("sound on", game.muteBG.texture.name);
			// The menu's first scrollbar sets music and its second sets sound; clicking at 0.75
			// and 0.25 across each bar gives those volumes.
			string output = run.Run("clickat " + Slider("GameMenuCOntroller") + " 0.75 0.5\nclickat " + Slider("GameMenuCOntroller", 1) + " 0.25 0.5\nrun 1");
			Assert.Contains("Set music volume : 0.75", output);
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("Sound Volume"));
			Assert.Equal(0.75f, game.music.volume);
			// The sound volume reaches every sfx source, not only the stored pref.
			Assert.All(game.sfx, s => Assert.Equal(0.25f, s.volume));
			run.Run("tap MUTE\nrun 1");
			Assert.Equal("sound off", game.muteBG.texture.name);
			// Mute is stored inverted: 0 while muted, 1 while the sound is on.
			Assert.True(game.music.mute && game.sfx.All(s => s.mute) && PlayerPrefs.GetInt("Mute") == 0);
			run.Run("tap MUTE\nrun 1");
			Assert.True(!game.music.mute && !game.sfx.Any(s => s.mute) && PlayerPrefs.GetInt("Mute") == 1);
		}
	}

	[Fact]
	public void LinksOpenTheirPagesAndLogEvents ()
	{
		using (HostRun run = new HostRun()) {
			string output = run.Run(Menu + "tap LEARN_MORE_touch\ntap TERMS_touch");
			// TERMS_touch is logged as READ_MORE, not under its own name.
			Assert.Contains("Analytics: MainMenu/LEARN_MORE 1", output);
			Assert.Contains("OpenURL: http://www.careers.example/join", output);
			Assert.Contains("Analytics: MainMenu/READ_MORE 1", output);
			Assert.Contains("OpenURL: http://www.terms.example/terms.html", output);
		}
	}

	[Fact]
	public void TutorialMenuSlidesWrapsShowsSlidersAndGoesBack ()
	{
		using (HostRun run = new HostRun()) {
			// BACK on the first page wraps to the last one, index 3; the 30 frames let the slide
			// finish.
			run.Run(Menu + "tap TUTORIAL\nrun 3\ntap BACK\nrun 30");
			Assert.Equal("TutorialScreen", Application.loadedLevelName);
			TutorialMenuController menu = HostRun.Find<TutorialMenuController>("TutorialMenuController");
			Assert.Equal(3, menu.currentMenuId);
			// The tutorial menu keeps the sound on, as Mute says.
			GamePlayController game = HostRun.Find<GamePlayController>("GamePlayController");
			Assert.False(game.music.mute || game.sfx.Any(s => s.mute));
			// The shown lesson sits at x 0 and, after the wrap, Lesson 1 waits one unit to its
			// right, compared to three decimals.
			Assert.Equal(0, EngineHost.FindAny("Lesson 4").transform.position.x, 3);
			Assert.Equal(1, EngineHost.FindAny("Lesson 1").transform.position.x, 3);
			Assert.DoesNotContain(EngineHost.Draws, d => d.Kind == "Scrollbar");
			// Three NEXTs from page 3 wrap to 0, then go on to 1 and 2.
			run.Run("tap NEXT\nrun 30\ntap NEXT\nrun 30\ntap NEXT\nrun 30");
			Assert.Equal(2, menu.currentMenuId);
			Assert.Equal(0, EngineHost.FindAny("Lesson 3").transform.position.x, 3);
			// Page 2 draws a volume scrollbar that page 3 did not; clicking a quarter of the way
			// along sets music to 0.25.
			Assert.Contains("Set music volume : 0.25", run.Run("clickat " + Slider("TutorialMenuController") + " 0.25 0.5\nrun 1"));
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("Music Volume"));
			run.Run("tap MAIN\nrun 3");
			Assert.Equal("MainScreen", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TryLoadsTheTutorialAtTheShownLesson ()
	{
		using (HostRun run = new HostRun()) {
			// One NEXT from page 0 shows page 1, and TRY stores tutorialLevel 2 on PassValues, one
			// more than the page index.
			run.Run(Menu + "tap TUTORIAL\nrun 3\ntap NEXT\nrun 30\ntap TRY\nrun 3");
			Assert.Equal("TutorialBase", Application.loadedLevelName);
			Assert.Equal(2, HostRun.Find<PropertyBetweenScene>("PassValues").tutorialLevel);
			TutorialController lesson = EngineHost.Behaviours().OfType<TutorialController>().FirstOrDefault();
			// The lesson's value is only checked when TutorialBase has a TutorialController among
			// its behaviours.
			if (lesson)
				Assert.Equal(2, lesson.currentLevel);
		}
	}

	[Fact]
	public void LayoutScalesFromTheDesign ()
	{
		using (HostRun run = new HostRun("1920x1280")) {
			run.Run(Menu);
			// At 1920x1280 START keeps a 256x96 inset centred on its anchor.
			Assert.Equal("(x:-128.00, y:-48.00, width:256.00, height:96.00)", HostRun.Find<GUITexture>("START").pixelInset.ToString());
			Assert.Contains("text LEARN MORE \"LEARN MORE\" size 48 offset (0.0, 0.0) alpha", run.Run("print"));
			// The game's joystick base lies under its stick.
			Assert.Contains("texture leftJoyBase (x:120.00, y:120.00, width:256.00, height:256.00)", run.Run("load NavyBase\nrun 3\nprint"));
		}
		using (HostRun run = new HostRun("1024x768")) {
			run.Run(Menu);
			// At 1024x768 width scales by 1024/1920 and height by 768/1280: 256 becomes 136.53 and
			// 96 becomes 57.60.
			Assert.Equal("(x:-68.27, y:-28.80, width:136.53, height:57.60)", HostRun.Find<GUITexture>("START").pixelInset.ToString());
			// MUTE stays square at 76.80 on both sides, while its x offset of -34.13 differs from
			// half its width.
			Assert.Equal("(x:-34.13, y:-38.40, width:76.80, height:76.80)", HostRun.Find<GUITexture>("MUTE").pixelInset.ToString());
		}
	}

	[Fact]
	public void ButtonsGrowWhilePressedAndFireOnRelease ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Menu);
			GUITexture mute = HostRun.Find<GUITexture>("MUTE");
			Rect rest = mute.pixelInset;
			Touch("MUTE", TouchPhase.Began);
			// Began alone resizes the inset, centred on the anchor; nothing fires yet.
			Assert.Equal("(x:-38.40, y:-38.40, width:76.80, height:76.80)", mute.pixelInset.ToString());
			Touch("MUTE", TouchPhase.Ended);
			// Ended restores the rest rect, plays the button's sound and toggles Mute from 1 to 0.
			Assert.True(rest.Equals(mute.pixelInset) && mute.audio.isPlaying && PlayerPrefs.GetInt("Mute") == 0);
			// With nextFireTime set to 1, only one of the two quick taps toggles Mute back to 1;
			// after 30 frames a tap toggles it again.
			HostRun.Find<GUIClickEvent>("MUTE").nextFireTime = 1;
			run.Run("tap MUTE\ntap MUTE");
			Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
			run.Run("run 30\ntap MUTE");
			Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
			// While isSharePageOpened is set, the tap is ignored and Mute stays 0.
			GameFlagController.isSharePageOpened = true;
			run.Run("run 30\ntap MUTE");
			Assert.Equal(0, PlayerPrefs.GetInt("Mute"));

			// fireOnce lets the link open its page only once, though it is released by Ended and
			// then tapped.
			HostRun.Find<GUITextClickEvent>("LEARN_MORE_touch").fireOnce = true;
			Touch("LEARN_MORE_touch", TouchPhase.Began);
			Assert.Equal(28, HostRun.Find<GUIText>("LEARN MORE").fontSize);
			Touch("LEARN_MORE_touch", TouchPhase.Ended);
			run.Run("tap LEARN_MORE_touch");
			Assert.Single(run.output.ToString().Split('\n'), l => l.StartsWith("OpenURL"));
		}
	}
}
