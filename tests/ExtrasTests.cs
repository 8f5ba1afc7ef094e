/*
 * Runs the example scenes in a HostRun and checks both the printed output and the state of objects
 * looked up by name. Each test owns its HostRun, and its commands act in order on that one run.
 * The last test starts a coroutine on a scene component to check a real-time wait while game time
 * is stopped.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The extras: the swipe examples, SendEmail, the LogTest console command, and Wait's real-time wait.
public class ExtrasTests
{
	static Transform At (string name) { return EngineHost.FindAny(name).transform; }

	[Fact]
	public void SwipeTurnsObjectsAndSlidesCarousel ()
	{
		using (HostRun run = new HostRun()) {
			// Only the control under the swipe turns: 480 px over 288 px a step rounds to 2 quarter turns.
			string output = run.Run("load Example3D\nrun 20\nswipe 800 430 320 430 10\nrun 60\nwhere Upper");
			Assert.Contains("Upper at (0.0, 2.0, 0.0) turned (0.0, 180.0, 0.0)", output);
			// Taken modulo 360 so that any number of whole turns counts as unturned, to one
			// decimal place.
			Assert.Equal(0, At("Lower").eulerAngles.y % 360, 1);
			run.Run("load Example3D2\nrun 2\nswipe 700 300 300 300 10\nrun 60");
			Assert.Equal(180, At("Box").eulerAngles.y, 1);
			// The carousel starts on the middle object; one step left centres and lifts the next one.
			// Placed at height 2, they keep it.
			run.Run("load Example3DObjects");
			// Set before any frame runs, so Object 3 is expected one unit up at y 3 and Object 2
			// moved out to x -28.75 at height 2.
			for (int i = 0; i < 5; i++)
				At("Object " + i).position = new Vector3(0, 2, 0);
			run.Run("run 2\nswipe 700 300 460 300 10\nrun 60");
			Assert.Equal(new Vector3(0, 3, 0), At("Object 3").position);
			Assert.Equal(new Vector3(-28.75f, 2, 0), At("Object 2").position);
		}
	}

	[Fact]
	public void PrevNextStepAndDisableAtEnds ()
	{
		using (HostRun run = new HostRun()) {
			// Previous, clicked before any step, and Next, clicked after three steps, are not
			// shown then, so each prints an error; the value stays at 3.
			string output = run.Run("load ExamplePrevNext\nrun 1\nclick Previous\nclick Next\nclick Next\nclick Next\nrun 1\nclick Next");
			Assert.Contains("error: no button shown labelled Previous", output);
			Assert.Contains("error: no button shown labelled Next", output);
			SwipeControl swipe = HostRun.Find<SwipeControl>("PrevNext");
			Assert.Equal(3, swipe.currentValue);
			run.Run("click Previous");
			Assert.Equal(2, swipe.currentValue);
		}
	}

	[Fact]
	public void ImagesTurnAndBackgroundDrawsCentred ()
	{
		// The 720x720 background at x 280, which is (1280 - 720) / 2, is centred across and fills
		// the height.
		using (HostRun run = new HostRun("1280x720")) {
			run.Run("load ExampleRotateMatrixes\nrun 30");
			Assert.All(new[] { "Image 0", "Image 1", "Image 2" }, name => Assert.Equal(10, HostRun.Find<ImageDisplay>(name).matrixAngle, 2));
			Assert.Contains("Texture (280,0 720x720) [background]", run.Run("load ExampleDisplayBackgroundImg\nrun 1\nprint"));
		}
	}

	[Fact]
	public void SendEmailOpensMailtoOnStart ()
	{
		using (HostRun run = new HostRun())
			Assert.Contains("OpenURL: mailto:player@mail.example?subject=My%20Gmail%20Test&body=From%20unity", run.Run("load SendEmail\nrun 1"));
	}

	[Fact]
	public void LogTestCountsFrames ()
	{
		using (HostRun run = new HostRun()) {
			Assert.Contains("PowerupCount 33", run.Run("load LogTest\nrun 10\nconsole LogTest"));
			// Five more frames add five, 33 to 38.
			Assert.Contains("PowerupCount 38", run.Run("run 5\nconsole LogTest"));
		}
	}

	static IEnumerator WaitThen (float seconds, Action then)
	{
		yield return Wait.WaitForSecRealtime(seconds);
		then();
	}

	[Fact]
	public void WaitForSecRealtimeEndsWithTimeStopped ()
	{
		using (HostRun run = new HostRun()) {
			run.Run("load LogTest\nrun 1");
			// With time scale 0, only a real-time wait can end: 25 frames fall short of the second
			// and 10 more pass it.
			Time.timeScale = 0;
			bool done = false;
			HostRun.Find<LogTest>("LogTest").StartCoroutine(WaitThen(1, () => done = true));
			run.Run("run 25");
			Assert.False(done);
			run.Run("run 10");
			Assert.True(done);
		}
	}
}
