using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the start (example/) as a player would: its own process, a fresh save folder, commands on standard
/// input. Output holds what the start printed; Errors what the game logged.
/// </summary>
sealed class GameRun
{
	public readonly string saveDir = Path.Combine(Path.GetTempPath(), "flying-cat-tests", Guid.NewGuid().ToString("N"));
	/// <summary>
	/// GAME_SEED for the start; null leaves its default (1).
	/// </summary>
	public string seed;
	public string Output { get; private set; }
	public string Errors { get; private set; }

	public GameRun()
	{
		Directory.CreateDirectory(saveDir);
	}

	public void Save(string file, string json)
	{
		File.WriteAllText(Path.Combine(saveDir, file), json);
	}

	public string Saved(string file)
	{
		string path = Path.Combine(saveDir, file);
		return File.Exists(path) ? File.ReadAllText(path) : "";
	}

	/// <summary>
	/// Starts the game, feeds the commands, and returns the output; a game exception fails the test.
	/// </summary>
	public string Play(params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.Environment["SAVE_DIR"] = saveDir;
		if (seed != null) start.Environment["GAME_SEED"] = seed;
		using (Process process = Process.Start(start))
		{
			var error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			process.StandardInput.Close();
			Output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Errors = error.Result;
		}
		Xunit.Assert.DoesNotContain("exception:", Errors);
		return Output;
	}

	/// <summary>
	/// The last `screen` printed: each active object by its path, with what shows on it.
	/// </summary>
	public Screen LastScreen
	{
		get { return new Screen(Output.Substring(Output.LastIndexOf("screen: ", StringComparison.Ordinal))); }
	}

	/// <summary>
	/// Every `screen` printed, in order.
	/// </summary>
	public Screen[] Screens
	{
		get { return Output.Split("screen: ").Skip(1).Select(text => new Screen(text)).ToArray(); }
	}
}

sealed class Screen
{
	static readonly Regex line = new Regex("^( *)(.*?)( \"(.*)\")?( \\[(.*)\\])?( \\(disabled\\))? @\\((-?\\d+),(-?\\d+)\\)$");
	readonly List<KeyValuePair<string, Match>> objects = new List<KeyValuePair<string, Match>>();

	public Screen(string text)
	{
		List<string> path = new List<string>();
		foreach (string row in text.Split('\n'))
		{
			Match m = line.Match(row);
			if (!m.Success) continue;
			int depth = m.Groups[1].Length / 2 - 1;
			path.RemoveRange(depth, path.Count - depth);
			path.Add(m.Groups[2].Value);
			objects.Add(new KeyValuePair<string, Match>(string.Join("/", path), m));
		}
	}

	Match Find(string tail)
	{
		foreach (KeyValuePair<string, Match> o in objects)
		{
			if (o.Key == tail || o.Key.EndsWith("/" + tail)) return o.Value;
		}
		return null;
	}

	public bool Has(string tail) { return Find(tail) != null; }
	public string Text(string tail) { return Find(tail)?.Groups[4].Value; }
	public string Sprite(string tail) { return Find(tail)?.Groups[6].Value; }
	public bool Disabled(string tail) { return Find(tail).Groups[7].Success; }
	public (int x, int y) Position(string tail)
	{
		Match m = Find(tail);
		return (int.Parse(m.Groups[8].Value), int.Parse(m.Groups[9].Value));
	}
}
