using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the example host's typed commands in a fresh engine and data folder, and keeps what they print.
public class HostRun : IDisposable
{
	public readonly StringBuilder output = new StringBuilder();
	public readonly Host host;
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public HostRun (string screen = "960x640", string www = null)
	{
		Environment.SetEnvironmentVariable("GAME_DATA", dataPath);
		Environment.SetEnvironmentVariable("GAME_SCREEN", screen);
		Environment.SetEnvironmentVariable("GAME_WWW", www);
		foreach (FieldInfo flag in typeof(GameFlagController).GetFields(BindingFlags.Public | BindingFlags.Static))
			flag.SetValue(null, flag.FieldType.IsValueType ? Activator.CreateInstance(flag.FieldType) : null);
		host = new Host();
		EngineHost.Output = line => output.AppendLine(line);
		UnityEngine.Random.seed = 1;
	}

	// Runs the commands, one a line, and returns what they printed.
	public string Run (string commands)
	{
		int start = output.Length;
		foreach (string line in commands.Split('\n'))
			host.Run(line);
		return output.ToString(start, output.Length - start);
	}

	public static T Find<T> (string objectName) where T : Component
	{
		return EngineHost.FindAny(objectName).GetComponent<T>();
	}

	public void Dispose ()
	{
		EngineHost.Output = Console.WriteLine;
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}
}
