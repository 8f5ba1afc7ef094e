/*
 * Runs the game against a local WebService and checks both what the game shows and what the
 * service writes to the console. xUnit makes a new instance per test, so each test starts its own
 * service on a free port. The constructor captures the console in log, and Dispose stops the
 * service and restores the console. Host points HostRun's web base at that port. The QR tests
 * compare the shown texture's PNG bytes with a code built here from the device id.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using QRCoder;
using UnityEngine;
using WebServices;
using Xunit;

// The QR page, the contact forms and the access tokens, each against the web service started on a free port.
public class WebTests : IDisposable
{
	const string Game = "load NavyBase\nrun 3\nclick NO\nrun 1\n";
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// Started in a field initializer, so the service is up before the constructor body runs.
	/// </summary>
	WebService service = WebService.Start(FreePort());

	/// <summary>
	/// TextWriter.Synchronized serializes concurrent writes into log.
	/// </summary>
	public WebTests () { Console.SetOut(TextWriter.Synchronized(log)); }

	public void Dispose ()
	{
		service.Stop();
		Console.SetOut(console);
	}

	static int FreePort ()
	{
		// Port 0 lets the system choose a free loopback port, which is read back and released for
		// the service.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	HostRun Host () { return new HostRun(www: "http://127.0.0.1:" + service.Port); }

	// The congratulations shown, then REDEEM.
	static string OpenQRPage (HostRun run)
	{
		run.Run(Game);
		HostRun.Find<GameLevelController>("GameController").showCongrats();
		return run.Run("run 3\ntap REDEEM\nrun 6");
	}

	// The QR code of this device's id, as the service makes it.
	static byte[] DevicePng ()
	{
		// Only the first 16 characters of the device id are encoded, at error correction level Q,
		// 4 pixels per module.
		QRCodeData data = new QRCodeGenerator().CreateQrCode(SystemInfo.deviceUniqueIdentifier.Substring(0, 16), QRCodeGenerator.ECCLevel.Q);
		return new PngByteQRCode(data).GetGraphic(4);
	}

	static byte[] Shown () { return ((Texture2D)HostRun.Find<GUITexture>("QRCode").texture).EncodeToPNG(); }

	/// <summary>
	/// Escaping makes the part match literally, so dots and slashes count as plain text.
	/// </summary>
	static int Count (string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void RedeemShowsThisDevicesQRCodeSavesItAndCloses ()
	{
		using (HostRun run = Host()) {
			OpenQRPage(run);
			Assert.Equal(DevicePng(), Shown());
			Assert.Contains(EngineHost.Draws, d => d.Owner == "GUIQRFix" && d.Kind == "Texture");
			string output = run.Run("tap SAVE\nrun 2");
			// The folder the save dialog names.
			string folder = Regex.Match(run.Run("print"), "\"IMAGE HAS BEEN SAVED TO FOLDER : (/sdcard/[^ ]+/) \"").Groups[1].Value;
			// The saved file's name comes from the output and its folder from the dialog's text.
			string saved = folder + Regex.Match(output, @"SeaStateQRcode_\d+\.png").Value;
			try {
				Assert.True(File.Exists(saved), output);
			} finally {
				// A failed name match leaves just the folder path, which does not end in .png and
				// is not deleted.
				if (saved.EndsWith(".png"))
					File.Delete(saved);
			}
			run.Run("click OK\ntap CLOSE\nrun 1");
			Assert.False(EngineHost.FindAny("QRCodePage").activeSelf);
		}
	}

	[Fact]
	public void AFailingServiceIsRetriedThreeTimesThenRetryGetsTheImage ()
	{
		service.Stop();
		using (HostRun run = Host()) {
			string output = OpenQRPage(run) + run.Run("print");
			// Four errors: the first request and three retries.
			Assert.Equal(4, Count(output, "w.error"));
			Assert.Contains("\"Connection failed. \\nPlease try again later.\" depth", output);
			Assert.Contains("\"Skip\"", output);
			// Restarting on the same port lets Retry reach the service.
			service = WebService.Start(service.Port);
			run.Run("click Retry\nrun 2");
			Assert.Equal(DevicePng(), Shown());
			Assert.DoesNotContain(EngineHost.Draws, d => d.Kind == "Box");
		}
	}

	[Fact]
	public void ContactFormPausesTakesInputAndSubmitPostsBothForms ()
	{
		using (HostRun run = Host()) {
			// clickat picks fields by draw index: 0 name, 1 email, 5 contact number, 6 query;
			// Select opens the qualification list and O/N Level picks from it.
			run.Run(Game + "show ContactForm\nrun 3\nclickat 0 0.5 0.5\ntype Sam Lee\nclickat 1 0.5 0.5\ntype sam@mail.example\nclickat 5 0.5 0.5\ntype 91234567\nclickat 6 0.5 0.5\ntype Gunner\nclick Select\nclick O/N Level\nrun 1");
			Assert.Equal(0, Time.timeScale);
			Assert.Contains(EngineHost.Draws, d => d.Kind == "TextField" && d.Text == "Sam Lee");
			Assert.Contains(EngineHost.Draws, d => d.Kind == "Button" && d.Text == "O/N Level");
			Assert.DoesNotContain(EngineHost.Draws, d => d.Text == "Select" || d.Text == "Diploma");
			// One SUBMIT posts both forms, so "Submit success" appears twice.
			Assert.Equal(2, Count(run.Run("tap SUBMIT\nrun 2"), "Submit success"));
			Assert.False(EngineHost.FindAny("ContactForm").activeSelf);
			Assert.Equal(1, Time.timeScale);
			foreach (string posted in new[] { "reqName=Sam Lee", "reqEmail=sam@mail.example", "reqContactNo=91234567", "reqHighestQualification=O/N Level" })
				Assert.Contains("register.ashx: " + posted, log.ToString());
			// query2 is posted as Other Vocations though nothing typed it.
			foreach (string posted in new[] { "name=Sam Lee", "email=sam@mail.example", "contact=91234567", "query=Gunner", "query2=Other Vocations" })
				Assert.Contains("sendmail.asp: " + posted, log.ToString());
		}
	}

	// Nothing in the game calls getQRCode: it is sent to the menu's and the game's controller.
	static string GetTokens (HostRun run)
	{
		return run.Run("load MainScreen\nrun 3\nsend GameMenuCOntroller getQRCode\nrun 1\nload NavyBase\nrun 3\nsend GameController getQRCode\nrun 1");
	}

	[Fact]
	public void TokenRequestsReachTheServiceAndLogItsErrors ()
	{
		using (HostRun run = Host()) {
			Assert.DoesNotContain("w.error", GetTokens(run));
			// The service's log lines may come after the run returns, so this waits up to 5
			// seconds for both.
			SpinWait.SpinUntil(() => Count(log.ToString(), "/e2/ws/accessToken 200") == 2, 5000);
			Assert.Equal(2, Count(log.ToString(), "/e2/ws/accessToken 200"));
			service.Stop();
			// With the service stopped, each of the two requests logs connection refused.
			Assert.Equal(2, Count(GetTokens(run), "w.errorConnection refused"));
		}
	}
}
