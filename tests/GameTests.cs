/*
 * Plays the NavyBase scene through HostRun's typed commands and checks what the game prints, plays
 * and sets. Each test starts a fresh HostRun, so the game flags and data folder start anew; most
 * then run Start and drive play with taps, clicks, holds, tilts and frame counts. Survive lets
 * time pass without losing lives by removing enemies, and RunToLives steps frame by frame until
 * the lives fall to a target. Results are read from printed text and from components found by
 * name, once through reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The game, NavyBase, run through the host's typed commands.
public class GameTests
{
	// The game past the first-game gyro question.
	const string Start = "load NavyBase\nrun 3\nclick NO\nrun 3\n";

	/// <summary>
	/// Looked up by name on every use; its children are counted as the live enemies.
	/// </summary>
	static Transform Enemies { get { return GameObject.Find("Enemylist").transform; } }
	/// <summary>
	/// The transform whose y angle aiming turns and whose x angle the sea rocks.
	/// </summary>
	static Transform Gun { get { return GameObject.Find("Player Relative Controls").transform; } }

	// Runs the frames, sinking every enemy each 10 s so that none lives long enough to fire.
	static string Survive (HostRun run, int frames)
	{
		string output = "";
		// Chunks of at most 300 frames, enemies cleared before each: 1510 gives five chunks of 300
		// and one of 10. A count of zero or less runs nothing and returns empty text.
		for (; frames > 0; frames -= 300) {
			foreach (Transform enemy in Enemies)
				Object.Destroy(enemy.gameObject);
			output += run.Run("run " + Mathf.Min(frames, 300));
		}
		return output;
	}

	// Runs frames until the player has that many lives left.
	static string RunToLives (HostRun run, int lives)
	{
		HitAnimataionController hits = HostRun.Find<HitAnimataionController>("GameController");
		string output = "";
		// One frame at a time, up to 3000, so it stops on the frame the lives reach the target;
		// the assert fails if they never fall that far or drop past it.
		for (int i = 0; i < 3000 && hits.playerLives > lives; i++)
			output += run.Run("run 1");
		Assert.Equal(lives, hits.playerLives);
		return output;
	}

	[Fact]
	public void FirstGameAsksForGyro ()
	{
		using (HostRun run = new HostRun()) {
			string output = run.Run("load NavyBase\nrun 3\nprint\nclick YES\nrun 2\nprint");
			Assert.Contains("\"Would you like to enable gyroscopic controls?\"", output);
			Assert.Contains("\"Tilt your phone to control your gun.\"", output);
			Assert.True(GameFlagController.enableGeoScope);
			// With gyro on, neither the joystick nor its base is shown.
			Assert.False(EngineHost.FindAny("LeftJoystick").activeSelf || EngineHost.FindAny("leftJoyBase").activeSelf);
			// Only the first game asks; gyro stays on.
			output = run.Run("load NavyBase\nrun 3\nprint");
			Assert.DoesNotContain("Would you like", output);
			Assert.DoesNotContain("texture LeftJoystick", output);
		}
		// A new HostRun brings a fresh data folder and cleared flags, so this is a first game
		// again, answered NO by Start.
		using (HostRun run = new HostRun()) {
			Assert.Contains("\"You may enable gyroscopic controls in the options menu.\"", run.Run(Start + "print"));
			Assert.False(GameFlagController.enableGeoScope);
			Assert.True(EngineHost.FindAny("LeftJoystick").activeSelf);
		}
	}

	[Fact]
	public void AimAndShoot ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start + "run 40");
			// Turn the gun with the joystick until the first enemy is in the middle of the screen.
			Transform enemy = EngineHost.FindAny("Enemy(Clone)").transform, gun = Gun;
			float x;
			// 480 is the middle of the default 960 px width: the joystick is held at -64 while the
			// enemy's screen x is left of it and at 64 otherwise, until it is within 15 px or 100
			// holds have run.
			for (int i = 0; i < 100 && Mathf.Abs((x = Camera.main.WorldToScreenPoint(enemy.position).x) - 480) > 15; i++)
				run.Run("hold LeftJoystick " + (x < 480 ? -64 : 64) + " 0 1");
			Assert.NotEqual(0, gun.eulerAngles.y, 1);
			Assert.Contains("playing Explosion(Clone) explosion", run.Run("tap RightJoystick\nrun 10\naudio"));
			// A destroyed object tests false, so this checks that the shot sank the enemy.
			Assert.False(enemy);
			Assert.False(GameFlagController.isLastHitMissed);
			// A miss splashes into the sea.
			run.Run("tap RightJoystick\nrun 40");
			Assert.True(GameFlagController.isLastHitMissed);
			Assert.NotNull(EngineHost.FindAny("WaterSpray(Clone)"));
			// With gyro on, tilting aims: 0.5 for a second turns 20 degrees.
			float before = gun.eulerAngles.y;
			// Tilt is set back to 0 after the 30 frames so later frames add no more turn.
			run.Run("tap GYRO\ntilt 0.5 0 0\nrun 30\ntilt 0 0 0");
			Assert.Equal(before + 20, gun.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void EnemiesCircleChargeAndFire ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start + "run 40");
			Transform enemy = EngineHost.FindAny("Enemy(Clone)").transform, gun = Gun;
			Vector3 start = enemy.position;
			Renderer ring = enemy.Find("FireProgress/OuterRing").renderer;
			Assert.Equal(Color.clear, ring.material.color);
			run.Run("run 300");
			Assert.Equal(2, Enemies.childCount);
			Assert.NotEqual(start, enemy.position);
			// Moved, yet at the same distance from the gun to two decimals, so the enemy went
			// round it on a circle.
			Assert.Equal((start - gun.position).magnitude, (enemy.position - gun.position).magnitude, 2);
			// The rings go from white to red, then the enemy fires and a hit shows.
			string output = run.Run("run 200");
			Assert.True(ring.material.color.r == 1 && ring.material.color.g < 1);
			output += RunToLives(run, 2) + run.Run("run 2\nprint");
			Assert.Contains("On Attack", output);
			Assert.Contains("height:32.00) liveBar_1", output);
			// alpha 0\.[1-9] asks for a Hit texture with alpha from 0.1 up to below 1: shown, but
			// fading.
			Assert.Matches("texture Hit\\d .* alpha 0\\.[1-9]", output);
			RunToLives(run, 1);
			Assert.Contains("playing LowHealthSound lowHealth", run.Run("audio"));
			// No rocking at level 1.
			Assert.Equal(0, gun.eulerAngles.x, 3);
		}
	}

	[Fact]
	public void LevelsAndTimer ()
	{
		using (HostRun run = new HostRun()) {
			Assert.Contains("text TimeText \"00:60\"", run.Run("load NavyBase\nrun 1\nprint"));
			GameLevelController level = HostRun.Find<GameLevelController>("GameController");
			run.Run("click NO");
			// The first enemy's hit takes a life, which the next level gives back.
			RunToLives(run, 2);
			// Realtime seconds times 30 gives the frames already run, so survival ends near frame
			// 1510, about 50.3 s, leaving 10 s of the 60.
			string output = Survive(run, 1510 - (int)Mathf.Round(Time.realtimeSinceStartup * 30)) + run.Run("print\naudio");
			Assert.Contains("text TimeText \"00:10\"", output);
			Assert.Contains("texture TimeGlow", output);
			Assert.Contains("playing TimesUpSound timesUp", output);
			// 310 more frames, about 10.3 s, pass the end of the first minute.
			output = Survive(run, 310) + run.Run("print");
			Assert.Contains("text InstructionText \"Level 2\"", output);
			Assert.Contains("text LevelLabel \"LEVEL2\"", output);
			Assert.Equal(3, HostRun.Find<HitAnimataionController>("GameController").playerLives);
			Assert.Equal(8, level.enemySpawnRate);
			Assert.Equal(4, level.seaStateRate);
			// From level 2 the sea rocks the ship.
			Assert.NotEqual(0, Gun.eulerAngles.x, 1);
			// 3600 frames more, 120 s, bring the total near 5420 frames; the page shown then stops
			// time with three enemies left in Enemylist.
			output = Survive(run, 3600) + run.Run("print\naudio");
			Assert.Contains("GADone", output);
			Assert.Contains("texture Congratulations", output);
			Assert.Contains("playing Congratulations congrats", output);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(3, Enemies.childCount);
			Assert.Contains("Game continued", run.Run("tap CONTINUE\nrun 1"));
			Assert.Equal(1, Time.timeScale);
			Assert.False(EngineHost.FindAny("Congratulations").activeSelf);
		}
	}

	[Fact]
	public void GameOverAndReplay ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start);
			RunToLives(run, 0);
			// 80 frames are run after the last life goes before the page is read.
			string output = run.Run("run 80\nprint\naudio");
			Assert.Contains("Game failed", output);
			Assert.Contains("text DisplayLevel \"YOU HAVE REACHED LEVEL   :   1\"", output);
			Assert.DoesNotContain("playing Music", output);
			Assert.Contains("playing GameOver gameOver", output);
			Assert.Equal(0, Time.timeScale);
			// QUIT asks: NO closes the dialog, YES goes to the main menu.
			output = run.Run("tap QUIT\nrun 1\nprint\nclick NO\nrun 1");
			Assert.Contains("\"ARE YOU SURE YOU WANT TO QUIT THE GAME ?\"", output);
			Assert.False(EngineHost.FindAny("GrayMask1").activeSelf);
			output = run.Run("tap REPLAY\nrun 3\nprint");
			Assert.Contains("replay started", output);
			Assert.Contains("text LevelLabel \"LEVEL1\"", output);
			Assert.Equal(1, Time.timeScale);
			// A second game over, this time quitting with YES, leads to MainScreen.
			RunToLives(run, 0);
			run.Run("run 80\ntap QUIT\nrun 1\nclick YES\nrun 2");
			Assert.Equal("MainScreen", Application.loadedLevelName);
		}
	}

	[Fact]
	public void LastLifeLostAsTheClockRunsOutEndsTheGame ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start);
			GameTImeController clock = HostRun.Find<GameTImeController>("GameController");
			// The private clock is set just above zero so one frame's time uses it up, in the same
			// frame where lives are already 0.
			typeof(GameTImeController).GetField("currentTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(clock, 0.01f);
			HostRun.Find<HitAnimataionController>("GameController").playerLives = 0;
			Assert.Contains("Game failed", run.Run("run 1"));
		}
	}

	[Fact]
	public void Pause ()
	{
		using (HostRun run = new HostRun()) {
			string output = run.Run(Start + "run 30\ntap PAUSE\nrun 3\naudio");
			Assert.Equal(0, Time.timeScale);
			Assert.Contains("playing PauseMusic pause", output);
			// The rods: 256 px bars from x 352, the music one at y 384, the sound one at y 288.
			run.Run("swipe 544 400 544 400 1\nswipe 416 300 416 300 1\ntap MUTE\ntap GYRO");
			GameTImeController clock = HostRun.Find<GameTImeController>("GameController");
			Assert.Equal(0.75f, clock.music.volume);
			Assert.Equal(0.25f, clock.timesUpSound.volume);
			Assert.Equal(0.25f, EngineHost.FindAny("PAUSE").audio.volume);
			Assert.False(clock.music.mute);
			Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
			Assert.True(GameFlagController.enableGeoScope);
			output = run.Run("tap CONTINUE\nrun 1\naudio");
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("playing Music battle1 volume 0.75", output);
			Assert.DoesNotContain("PauseMusic", output);
			// Quitting from the pause menu loads MainScreen with time running again.
			run.Run("tap PAUSE\nrun 3\ntap QUIT\nrun 1");
			Assert.Equal("MainScreen", Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void Share ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start);
			// 5400 frames are 180 s, three levels of 60 s.
			Survive(run, 5400);
			// Level 4's congratulations: without network the share box says so, with Retry and Skip.
			string output = run.Run("network off\ntap SHARE\nrun 1\nclick FacebookIcon\nrun 1\nprint");
			Assert.Contains("Box (336,264 285.71x153.85) \"Share ?\"", output);
			Assert.DoesNotContain("by SocialToolManager", output);
			output = run.Run("click Retry\nclick Skip\nclick FacebookIcon\nrun 1\nprint\nclick SHARE\nrun 1\nprint");
			Assert.Contains("Label (128,320 720x213.33) \"" + SocialToolManager.PRICE_UNLOCK_FACEBOOK, output);
			Assert.Matches("Facebook post: .*: Prize Unlocked", output);
			Assert.Contains("Analytics: GamePlay/SHARE_To_FACEBOOK 1", output);
			Assert.Contains("TextField (0,0 270x30) \"Shared to Facebook\"", output);
			// The notice is gone after 90 frames, about 3 s.
			Assert.DoesNotContain("Shared to Facebook", run.Run("run 90\nprint"));
			// The game-over page shares the game-over text, Twitter's with the level; EXIT and close end it.
			run.Run("click closeShareButton\nrun 1\ntap CONTINUE");
			RunToLives(run, 0);
			// Back online after a game over: Twitter is opened, left with EXIT, opened again,
			// shared with SHARE, then the box is closed.
			output = run.Run("network on\nrun 80\ntap SHARE\nrun 1\nclick TwitterIcon\nrun 1\nprint\nclick EXIT\nrun 7\nclick TwitterIcon\nrun 1\nclick SHARE\nrun 7\nclick closeShareButton\nrun 1");
			Assert.Contains("\"I reached Level 4 in ", output);
			// The share box draws above the game-over page.
			Assert.InRange(output.IndexOf("by SharePopupBox"), 0, output.IndexOf("by GUIOnTop"));
			Assert.Contains("Twitter post: I reached Level 4 in ", output);
			Assert.Contains("Analytics: GamePlay/SHARE_To_TWITTER 1", output);
			// Closing clears the open flag and removes the SharePopupBox component from
			// GameController.
			Assert.False(GameFlagController.isSharePageOpened || EngineHost.FindAny("GameController").GetComponent<SharePopupBox>());
		}
	}

	[Fact]
	public void GameLinks ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start);
			RunToLives(run, 0);
			Assert.Matches("OpenURL: http://fleet-site.example/.*/map", run.Run("run 80\ntap LOCATION"));
		}
		using (HostRun run = new HostRun()) {
			run.Run(Start);
			Survive(run, 5400);
			string output = run.Run("tap CONTACT\ntap LOCATION\ntap LEARNMORE\ntap TERMS");
			Assert.Contains("Analytics2: GamePlay/CONTACT_US 1\nGA contactUs\nOpenURL: http://www.fleet-site.example/", output);
			Assert.Matches("Analytics2: GamePlay/FIND_REDEMPTION_POINTS 1\nGA showLocation\nOpenURL: http://fleet-site.example/.*/map", output);
			Assert.Contains("Analytics2: GamePlay/LEARN_MORE_ABOUT_THE_NAVY 1\nGA onLearnMore\nOpenURL: http://www.fleet-careers.example", output);
			Assert.Matches("Analytics2: MainMenu/READ_MORE 1\nOpenURL: http://fleet-site.example/.*/terms.html", output);
			// Skipped while the congratulation page object shows (nothing in the game shows it).
			output = run.Run("show CongratulationPage\ntap CONTACT\ntap LOCATION\ntap LEARNMORE");
			// Splitting on skip gives one more piece than there are skips: three taps, three
			// skips, and no link opened.
			Assert.Equal(3, output.Split("skip").Length - 1);
			Assert.DoesNotContain("OpenURL", output);
		}
	}

	[Fact]
	public void MusicPlaylist ()
	{
		using (HostRun run = new HostRun()) {
			Assert.Contains("playing Music battle1", run.Run(Start + "audio"));
			// At 600 frames, 20 s, battle2 plays; 450 more, 35 s in all, bring battle1 back.
			Assert.Contains("playing Music battle2", Survive(run, 600) + run.Run("audio"));
			Assert.Contains("playing Music battle1", Survive(run, 450) + run.Run("audio"));
		}
	}

	[Fact]
	public void TimeGlowPulses ()
	{
		using (HostRun run = new HostRun()) {
			run.Run(Start);
			Survive(run, 1510);
			// Shown from 50 s, it rises to its 0.59 top, then falls back.
			GUITexture glow = HostRun.Find<GUITexture>("TimeGlow");
			Assert.InRange(glow.color.a, 0.05f, 0.2f);
			float top = 0, low = 1;
			for (int i = 0; i < 250; i++) {
				run.Run("run 1");
				top = Mathf.Max(top, glow.color.a);
				// The lowest alpha is tracked only once the peak passes 0.5, so it measures the
				// fall, not the rise from the 0.05 to 0.2 start.
				if (top > 0.5f)
					low = Mathf.Min(low, glow.color.a);
			}
			Assert.InRange(top, 0.55f, 0.59f);
			Assert.True(low < 0.02f);
		}
	}
}
