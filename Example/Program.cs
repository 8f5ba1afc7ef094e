using System;
using System.IO;
using UnityEngine;

// Starts the example host on MainScreen and runs the commands typed on standard input or held in a file.
public static class Program
{
	public static void Main (string[] args)
	{
		Host host = new Host();
		EngineHost.LoadScene("MainScreen");
		using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
			host.RunAll(input);
	}
}
