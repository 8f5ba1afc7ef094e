// Stand-in for the debug console plug-in: methods marked as commands, run by name on the live behaviours.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class CommandAttribute : Attribute
{
	public string name, help;
	public int minArgs, maxArgs;

	public CommandAttribute (string name, string help, int minArgs, int maxArgs)
	{
		this.name = name; this.help = help; this.minArgs = minArgs; this.maxArgs = maxArgs;
	}
}

public static class CommandConsole
{
	public static object Run (string commandLine)
	{
		var words = commandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		var args = words[1..];
		var answers = new List<object>();
		foreach (var b in EngineHost.Behaviours())
			foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				var c = m.GetCustomAttribute<CommandAttribute>();
				if (c == null || !string.Equals(c.name, words[0], StringComparison.OrdinalIgnoreCase)) continue;
				if (args.Length < c.minArgs || args.Length > c.maxArgs)
					answers.Add(c.name + " takes " + c.minArgs + " to " + c.maxArgs + " arguments. " + c.help);
				else
					answers.Add(m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { args }));
			}
		if (answers.Count == 0) return "Unknown command: " + words[0];
		return answers.Count == 1 ? answers[0] : string.Join("\n", answers);
	}
}
