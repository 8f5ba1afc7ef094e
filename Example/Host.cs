/*
 * Turns text commands, read one per line, into engine actions: scene loads, frame steps, simulated
 * touches, clicks on recorded GUI draws, device settings and printouts of what is on screen. The
 * constructor resets the engine host and registers the scene builders, so a scene can be loaded by
 * name straight after, as Program does with MainScreen. RunAll feeds lines to Run until input ends
 * or a quit command, then saves the prefs. Touch gestures become a sequence of one-touch frames,
 * each set and stepped through Touches. An exception thrown inside a command is printed as an
 * error line and the run goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The example host: plays the engine's part, builds the scenes and runs typed commands, one a line.
public class Host
{
	public Host ()
	{
		EngineHost.Reset();
		Scenes.Register();
	}

	public void RunAll (TextReader input)
	{
		string line;
		// The loop ends at end of input, when ReadLine gives null, or when Run returns false for
		// quit. The null check comes first, so Run never gets a null line.
		while ((line = input.ReadLine()) != null && Run(line)) {
		}
		// As the device does when the game quits.
		PlayerPrefs.Save();
	}

	// Runs one command; false on quit.
	public bool Run (string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped without an echo, so a script can hold
		// notes.
		if (line.Length == 0 || line.StartsWith("#"))
			return true;
		// Each command is echoed with "> " before its own output, so the log pairs every command
		// with its results.
		EngineHost.Output("> " + line);
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// rest is everything after the command word with its inner spaces kept, for labels and
		// names that contain spaces. For example, "click LEARN MORE" gives rest "LEARN MORE". The
		// line is already trimmed, so a[0] starts at index 0.
		string rest = line.Substring(a[0].Length).Trim();
		try {
			switch (a[0]) {
			// A missing argument throws an index exception, which the catch below prints as an
			// error.
			case "load": EngineHost.LoadScene(a[1]); break;
			case "run": EngineHost.Step(Int(a, 1, 1)); break;
			// A tap is a hold of 0 frames, so with no offset it sends only Began and Ended.
			case "tap": Hold(a[1], Num(a, 2), Num(a, 3), 0); break;
			case "hold": Hold(a[1], Num(a, 2), Num(a, 3), Int(a, 4, 30)); break;
			case "swipe": Swipe(new Vector2(Num(a, 1), Num(a, 2)), new Vector2(Num(a, 3), Num(a, 4)), Int(a, 5, 10)); break;
			case "click": Click(FindDraw(rest), 0.5f, 0.5f); break;
			// The fractions pick a point in the draw's rect, and an omitted fraction becomes 0,
			// which is the rect's x or y edge.
			case "clickat": Click(EngineHost.Draws[Int(a, 1, 0)], Num(a, 2), Num(a, 3)); break;
			// The extra Step lets the typed text be handled in a frame.
			case "type": EngineHost.Type(rest); EngineHost.Step(); break;
			case "tilt": EngineHost.SetTilt(new Vector3(Num(a, 1), Num(a, 2), Num(a, 3))); break;
			// Any word other than "on" turns the network off.
			case "network": EngineHost.SetNetwork(a[1] == "on"); break;
			case "screen": EngineHost.SetScreen(Int(a, 1, 960), Int(a, 2, 640)); break;
			case "print": PrintScreen(); break;
			case "audio": foreach (AudioSource s in EngineHost.Playing()) EngineHost.Output("playing " + s.name + " " + (s.clip ? s.clip.name : "") + " volume " + s.volume + (s.mute ? " muted" : "")); break;
			case "prefs": EngineHost.Output(EngineHost.Prefs()); break;
			// Convert.ToString turns a null result into an empty string rather than throwing.
			case "console": EngineHost.Output(Convert.ToString(CommandConsole.Run(rest))); break;
			case "show": EngineHost.FindAny(rest).active = true; break;
			case "send": EngineHost.FindAny(a[1]).SendMessage(a[2]); break;
			case "where": Transform at = EngineHost.FindAny(rest).transform; EngineHost.Output(rest + " at " + at.position + " turned " + at.eulerAngles); break;
			case "quit": return false;
			default: EngineHost.Output("unknown command: " + a[0]); break;
			}
		} catch (Exception e) {
			EngineHost.Output("error: " + e.Message);
		}
		return true;
	}

	/// <summary>
	/// Floats parse with the invariant culture, so "0.5" reads the same in every locale. A missing
	/// argument gives 0 for Num and the given default for Int.
	/// </summary>
	static float Num (string[] a, int i) { return a.Length > i ? float.Parse(a[i], CultureInfo.InvariantCulture) : 0; }
	static int Int (string[] a, int i, int value) { return a.Length > i ? int.Parse(a[i]) : value; }

	static GUITexture FindTexture (string name)
	{
		// Takes the first object with that name that is active in the hierarchy and has a
		// GUITexture, skipping others of the same name.
		GameObject found = EngineHost.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.guiTexture);
		if (!found)
			throw new ArgumentException("no GUITexture shown named " + name);
		return found.guiTexture;
	}

	// A touch that begins on the texture's centre, moves by (dx, dy) pixels, stays for the frames, then ends.
	static void Hold (string name, float dx, float dy, int frames)
	{
		Vector2 start = FindTexture(name).GetScreenRect().center;
		Vector2 end = start + new Vector2(dx, dy);
		Touches(start, TouchPhase.Began);
		// Moved is sent whenever the touch is held or displaced. For example, hold with 30 frames
		// steps Began, Moved, 29 Stationary and Ended, which is 32 frames, while a plain tap steps
		// only Began and Ended.
		if (frames > 0 || dx != 0 || dy != 0)
			Touches(end, TouchPhase.Moved);
		for (int i = 1; i < frames; i++)
			Touches(end, TouchPhase.Stationary);
		Touches(end, TouchPhase.Ended);
		// With no touches given, this clears the touch list, so frames after the gesture see no
		// touch.
		EngineHost.SetTouches();
	}

	// A touch moved in screen pixels (origin bottom left) from one point to another over the frames.
	static void Swipe (Vector2 from, Vector2 to, int frames)
	{
		Touches(from, TouchPhase.Began);
		// From (0,0) to (100,0) over 10 frames, the Moved positions are 10, 20 … 100, and the last
		// equals the end point. With 0 frames the loop never runs, so nothing is divided by zero.
		for (int i = 1; i <= frames; i++)
			Touches(from + (to - from) * ((float)i / frames), TouchPhase.Moved);
		Touches(to, TouchPhase.Ended);
		EngineHost.SetTouches();
	}

	static void Touches (Vector2 position, TouchPhase phase)
	{
		// Each call sets exactly one touch and advances exactly one frame.
		Touch touch = new Touch();
		touch.position = position;
		touch.phase = phase;
		EngineHost.SetTouches(touch);
		EngineHost.Step();
	}

	static GuiDraw FindDraw (string label)
	{
		// Labels, boxes and plain textures are not counted as clickable. A draw matches on its
		// text or its texture name, and the first enabled match wins.
		GuiDraw found = EngineHost.Draws.FirstOrDefault(d => d.Enabled && (d.Text == label || d.Texture == label) && d.Kind != "Label" && d.Kind != "Box" && d.Kind != "Texture");
		if (found == null)
			throw new ArgumentException("no button shown labelled " + label);
		return found;
	}

	static void Click (GuiDraw draw, float fx, float fy)
	{
		// Fractions of 0.5 and 0.5 click the centre of the draw's rect.
		EngineHost.Click(draw.Rect.x + draw.Rect.width * fx, draw.Rect.y + draw.Rect.height * fy);
		EngineHost.Step();
	}

	static void PrintScreen ()
	{
		IReadOnlyList<GuiDraw> draws = EngineHost.Draws;
		for (int i = 0; i < draws.Count; i++)
			EngineHost.Output("gui #" + i + " " + draws[i]);
		foreach (GameObject o in EngineHost.Objects().Where(o => o.activeInHierarchy)) {
			GUITexture texture = o.guiTexture;
			if (texture && texture.enabled)
				EngineHost.Output("texture " + o.name + " " + texture.GetScreenRect() + " " + (texture.texture ? texture.texture.name : "-") + " alpha " + texture.color.a.ToString("0.00", CultureInfo.InvariantCulture));
			GUIText text = o.guiText;
			if (text && text.enabled)
				EngineHost.Output("text " + o.name + " \"" + text.text.Replace("\n", "\\n") + "\" size " + text.fontSize + " offset " + text.pixelOffset + " alpha " + text.material.color.a.ToString("0.00", CultureInfo.InvariantCulture));
		}
		Camera camera = Camera.main;
		// Without a main camera, the in-view listing is skipped.
		if (!camera)
			return;
		foreach (GameObject o in EngineHost.Objects().Where(o => o.activeInHierarchy && o.GetComponent<Collider>())) {
			Vector3 point = camera.WorldToScreenPoint(o.transform.position);
			// z > 0 keeps only points in front of the camera, and x and y must lie within the
			// screen. The printed coordinates are truncated to whole pixels.
			if (point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height)
				EngineHost.Output("in view " + o.name + " (" + o.tag + ") at " + (int)point.x + " " + (int)point.y);
		}
	}
}
