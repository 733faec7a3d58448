// Starts the server or the client app and runs its frames in real time, carrying out one line of
// standard input between frames (see Host.Execute, plus "wait SECONDS" and "quit"). At the end of
// the input the app keeps running until quit or killed.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		try
		{
			Host.Start(args);
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.Error.WriteLine(Host.Usage);
			return 2;
		}

		BlockingCollection<string> input = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) input.Add(line);
		}) { IsBackground = true }.Start();

		float waitUntil = 0;
		while (true)
		{
			Player.Frame();
			string line;
			if (Time.time >= waitUntil && input.TryTake(out line) && line.Trim().Length > 0 && !line.StartsWith("#"))
			{
				Console.WriteLine("> " + line);
				string[] parts = line.Trim().Split(' ');
				if (parts[0] == "quit") return 0;
				try
				{
					if (parts[0] == "wait") waitUntil = Time.time + float.Parse(parts[1], CultureInfo.InvariantCulture);
					else
					{
						string shown = Host.Execute(line);
						if (shown != null) Console.WriteLine(shown);
					}
				}
				catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
				{
					Console.WriteLine("error: " + e.Message);
				}
			}
			Thread.Sleep(15);
		}
	}
}
