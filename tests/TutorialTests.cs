/*
 * Plays each tutorial lesson in TutorialBase with scripted joystick holds and taps, checking the
 * title, instruction text, spawned objects and where control returns. PassLesson takes the place
 * of the menu's TRY, leaving a PassValues object that carries the lesson number before the scene
 * loads. Tests that skip it get the BEARING lesson. BackOnMenu checks the shared ending: the
 * tutorial menu at the lesson's page, one less than its number, with PassValues gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial's lessons and its quit dialog (scene TutorialBase).
public class TutorialTests
{
	// TRY on the tutorial menu leaves this object for TutorialBase.
	static void PassLesson (int lesson)
	{
		GameObject values = new GameObject("PassValues");
		((PropertyBetweenScene)values.AddComponent(typeof(PropertyBetweenScene))).tutorialLevel = lesson;
		// DontDestroyOnLoad keeps the object alive across the load of TutorialBase.
		Object.DontDestroyOnLoad(values);
	}

	static string Instruction () { return HostRun.Find<GUIText>("InstructionText").text; }
	/// <summary>
	/// The material's alpha follows the instruction's fade in.
	/// </summary>
	static float Alpha () { return HostRun.Find<GUIText>("InstructionText").material.color.a; }
	/// <summary>
	/// Takes the highest alpha of HitTexture1 to HitTexture4, so any one overlay showing counts.
	/// </summary>
	static float Overlay () { return Enumerable.Range(1, 4).Max(i => HostRun.Find<GUITexture>("HitTexture" + i).color.a); }

	// Back on the tutorial menu at that lesson's page, the lesson's object gone.
	static void BackOnMenu (int page)
	{
		Assert.Equal("TutorialScreen", Application.loadedLevelName);
		Assert.Equal(page, HostRun.Find<TutorialMenuController>("TutorialMenuController").currentMenuId);
		Assert.Null(GameObject.Find("PassValues"));
	}

	[Fact]
	public void BearingTurnsOnlyWarnsFarOffAndSucceedsOnTarget ()
	{
		using (HostRun run = new HostRun()) {
			// Without PassValues the BEARING lesson runs, and tapping RightJoystick here spawns no
			// bullet.
			run.Run("load TutorialBase\nrun 170\ntap RightJoystick");
			Assert.Equal("BEARING", HostRun.Find<GUIText>("TitleText").text);
			Assert.StartsWith("Align with the target.", Instruction());
			Assert.Null(EngineHost.FindAny("Bullet(Clone)"));
			run.Run("hold LeftJoystick 64 64 60");
			Assert.Equal(80, EngineHost.FindAny("Player Relative Controls").transform.eulerAngles.y, 1);
			// The diagonal hold turns the bearing to 80 degrees but leaves the camera pitch at
			// 350, so only the horizontal part acts.
			Assert.Equal(350, EngineHost.FindAny("CameraOffset").transform.eulerAngles.x, 1);
			Assert.Equal("Your gun is not aimed at the target. Adjust your bearing.", Instruction());
			// The warning fades in once.
			run.Run("run 10");
			Assert.Equal(1, Alpha());
			// Holding left for 45 frames brings the bearing back onto the target.
			string output = run.Run("hold LeftJoystick -64 0 45\nrun 70");
			Assert.Contains("Success", output);
			Assert.Equal("MISSION ACCOMPLISHED", HostRun.Find<GUIText>("TitleText").text);
			run.Run("run 150");
			BackOnMenu(0);
		}
	}

	[Fact]
	public void ElevationNeedsRaisingTheGun ()
	{
		using (HostRun run = new HostRun()) {
			PassLesson(2);
			// Turning right alone keeps the target out of elevation, so no Success is logged.
			string output = run.Run("load TutorialBase\nrun 170\nhold LeftJoystick 64 0 15\nrun 70");
			Assert.Equal("ELEVATION", HostRun.Find<GUIText>("LevelLabel").text);
			Assert.DoesNotContain("Success", output);
			// Level, the gun is only told to aim; lowered, it is warned, and the warning fades in once.
			Assert.StartsWith("Aim your gun on the target at the correct elevation.", Instruction());
			run.Run("hold LeftJoystick 0 -32 15\nrun 40");
			Assert.EndsWith("Adjust your elevation.", Instruction());
			Assert.Equal(1, Alpha());
			output = run.Run("hold LeftJoystick 0 32 45\nrun 70");
			// Raising for longer than it was lowered returns the pitch to 350, the elevation that
			// succeeds.
			Assert.Equal(350, EngineHost.FindAny("CameraOffset").transform.eulerAngles.x, 1);
			Assert.Contains("Success", output);
			run.Run("run 150");
			// currentturtoialLevel holds the finished lesson's number, 2.
			Assert.Equal(2, GameFlagController.currentturtoialLevel);
			BackOnMenu(1);
		}
	}

	[Fact]
	public void FireButtonMissSplashesAndHitDestroysTarget ()
	{
		using (HostRun run = new HostRun()) {
			PassLesson(3);
			// Firing before aiming misses: a water spray spawns and the tomato target stays.
			run.Run("load TutorialBase\nrun 200\ntap RightJoystick\nrun 40");
			Assert.NotNull(EngineHost.FindAny("WaterSpray(Clone)"));
			Assert.StartsWith("Target missed.", Instruction());
			Assert.NotNull(EngineHost.FindAny("tomato"));
			// Turning right, raising, then firing hits, removing the tomato and spawning an
			// explosion.
			string output = run.Run("hold LeftJoystick 64 0 15\nhold LeftJoystick 0 32 30\ntap RightJoystick\nrun 30");
			Assert.Null(EngineHost.FindAny("tomato"));
			Assert.NotNull(EngineHost.FindAny("Explosion(Clone)"));
			Assert.Contains("back 2 tutorial", output);
			run.Run("run 150");
			BackOnMenu(2);
		}
	}

	[Fact]
	public void ShipChargesFiresBackAndSinkingItSucceeds ()
	{
		using (HostRun run = new HostRun()) {
			PassLesson(4);
			run.Run("load TutorialBase\nrun 2");
			// In lesson 4 the tomato is inactive and the ring starts fully transparent.
			Assert.False(EngineHost.FindAny("tomato").activeSelf);
			Renderer ring = HostRun.Find<Renderer>("OuterCircle");
			Assert.Equal(0, ring.material.color.a);
			// Steps one frame at a time, up to 700 frames, until the ship logs "On Attack"; the
			// ring is then red.
			for (int i = 0; i < 700 && !run.output.ToString().Contains("On Attack"); i++)
				run.Run("run 1");
			Assert.True(ring.material.color.g < 0.1f && ring.material.color.r == 1);
			// Then up to 120 more frames for any hit overlay to pass alpha 0.5.
			for (int i = 0; i < 120 && Overlay() < 0.5f; i++)
				run.Run("run 1");
			HitAnimataionController hits = HostRun.Find<HitAnimataionController>("GameController");
			// One hit takes a life, leaving 2, and swaps the bar texture to liveBar_1.
			Assert.Equal(2, hits.playerLives);
			Assert.Equal("liveBar_1", HostRun.Find<GUITexture>("LiveBar").texture.name);
			Assert.StartsWith("You've been hit.", Instruction());
			run.Run("run 150");
			Assert.True(Overlay() < 0.1f);
			// Turning left and firing sinks TrainingShip.
			string output = run.Run("hold LeftJoystick -64 0 15\ntap RightJoystick\nrun 30");
			Assert.Null(EngineHost.FindAny("TrainingShip"));
			Assert.Contains("back 2 tutorial", output);
			run.Run("run 150");
			BackOnMenu(3);
		}
	}

	[Fact]
	public void QuitAsksNoResumesYesLeaves ()
	{
		using (HostRun run = new HostRun()) {
			PassLesson(3);
			run.Run("load TutorialBase\nrun 10\ntap QUIT\nrun 1");
			// QUIT pauses the game with timeScale 0 and shows the gray mask and the question.
			Assert.Equal(0, Time.timeScale);
			Assert.True(EngineHost.FindAny("GrayMask").activeSelf);
			Assert.Contains(EngineHost.Draws, d => d.Text == "ARE YOU SURE YOU WANT TO QUIT THE TRAINING ?");
			float time = Time.time;
			run.Run("click NO\nrun 5");
			// Time.time only moves if NO resumed the game.
			Assert.True(Time.time > time);
			Assert.False(EngineHost.FindAny("GrayMask").activeSelf);
			Assert.DoesNotContain(EngineHost.Draws, d => d.Text == "YES");
			// YES restores timeScale 1 and loads the menu scene, with PassValues removed.
			string output = run.Run("tap QUIT\nrun 1\nclick YES\nrun 2");
			Assert.Contains("back 2 Tutorial Main", output);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("TutorialScreen", Application.loadedLevelName);
			Assert.Null(GameObject.Find("PassValues"));
		}
	}
}
