using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: registers the three scenes and the prefabs, loads scene 0 and runs the game at a fixed
/// 1/60 s step, driven by commands read from standard input, one a line:
///   wait S        run S game seconds
///   tap           touch down for one frame, then up (one more frame)
///   hold S        touch held for S seconds, then up (one more frame)
///   key NAME      press a key (KeyCode name: Escape, Space, ...) for one frame, then release it (one more frame)
///   click NAME    press the button on the first active object of that name or path tail ("Bubble/BuyButton")
///   pause, resume the OS sends the app to the background and back
///   screen        print the scene, the BGM and the active objects
///   quit
/// What the player sees or hears outside the screen (Engine.Reported) is printed as it happens, and so
/// is each alert box as it appears ("alert: message"). It stops when the game quits.
/// Empty lines and lines starting with # are skipped.
/// Environment: SAVE_DIR (Application.persistentDataPath), GAME_SEED (Random.InitState, default 1).
/// </summary>
static class Program
{
	static readonly HashSet<AlertBox> shownAlerts = new HashSet<AlertBox>(ReferenceEqualityComparer.Instance);

	static int Main()
	{
		LoadingScene.Register();
		StageScene.Register();
		PlayScene.Register();
		Prefabs.Register();

		string saveDir = Environment.GetEnvironmentVariable("SAVE_DIR");
		if (!string.IsNullOrEmpty(saveDir))
		{
			// Unity's persistent data folder always exists.
			Directory.CreateDirectory(saveDir);
			Application.persistentDataPath = Path.GetFullPath(saveDir);
		}

		int seed = 1;
		string seedText = Environment.GetEnvironmentVariable("GAME_SEED");
		if (!string.IsNullOrEmpty(seedText) && !int.TryParse(seedText, NumberStyles.Integer, CultureInfo.InvariantCulture, out seed))
		{
			Console.Error.WriteLine("GAME_SEED is not a whole number: " + seedText);
			return 2;
		}
		UnityEngine.Random.InitState(seed);

		Engine.Reported += line => Console.WriteLine(line);

		Engine.LoadFirstScene();
		WatchAlerts();

		string command;
		while (!Engine.quitRequested && (command = Console.ReadLine()) != null)
		{
			command = command.Trim();
			if (command.Length == 0 || command.StartsWith("#"))
			{
				continue;
			}
			if (!Execute(command))
			{
				break;
			}
			WatchAlerts();
		}
		return 0;
	}

	/// <summary>
	/// Runs one command; false for quit.
	/// </summary>
	static bool Execute(string command)
	{
		string[] words = command.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		string verb = words[0];
		string argument = words.Length > 1 ? words[1].Trim() : "";

		switch (verb)
		{
		case "wait":
			{
				float seconds;
				if (!ParseSeconds(argument, out seconds))
				{
					Console.WriteLine("wait needs seconds: " + command);
					break;
				}
				Frames(FramesOf(seconds));
				break;
			}
		case "tap":
			Engine.SetMouseButton(0, true);
			Frames(1);
			Engine.SetMouseButton(0, false);
			Frames(1);
			break;
		case "hold":
			{
				float seconds;
				if (!ParseSeconds(argument, out seconds))
				{
					Console.WriteLine("hold needs seconds: " + command);
					break;
				}
				Engine.SetMouseButton(0, true);
				Frames(Math.Max(1, FramesOf(seconds)));
				Engine.SetMouseButton(0, false);
				Frames(1);
				break;
			}
		case "key":
			{
				KeyCode key;
				if (!Enum.TryParse(argument, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
				{
					Console.WriteLine("no key: " + argument);
					break;
				}
				Engine.SetKey(key, true);
				Frames(1);
				Engine.SetKey(key, false);
				Frames(1);
				break;
			}
		case "click":
			{
				GameObject target = FindActive(argument);
				if (target == null)
				{
					Console.WriteLine("no button: " + argument);
					break;
				}
				// What NGUI's UICamera and tk2d's button do on a touch: UIButton runs its onClick,
				// tk2dButton sends its message to its target.
				target.SendMessage("OnClick");
				break;
			}
		case "pause":
			Engine.SendApplicationPause(true);
			break;
		case "resume":
			Engine.SendApplicationPause(false);
			break;
		case "screen":
			PrintScreen();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + command);
			break;
		}
		return true;
	}

	static bool ParseSeconds(string text, out float seconds)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;
	}

	/// <summary>
	/// Frames in that many seconds, counted as Engine.Run counts them.
	/// </summary>
	static int FramesOf(float seconds)
	{
		return (int)Math.Round(seconds / Engine.FixedStep);
	}

	/// <summary>
	/// Runs count frames, watching for alerts after each, until the game quits.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quitRequested; i++)
		{
			Engine.Step();
			WatchAlerts();
		}
	}

	/// <summary>
	/// Visits the active objects in depth-first pre-order, roots in scene order, with their depth; an
	/// inactive object hides its children. A visit returning true stops the walk.
	/// </summary>
	static void VisitActive(Func<GameObject, int, bool> visit)
	{
		foreach (GameObject root in Engine.roots)
		{
			if (VisitActive(root, 0, visit))
			{
				return;
			}
		}
	}

	static bool VisitActive(GameObject go, int depth, Func<GameObject, int, bool> visit)
	{
		if (go == null || !go.activeSelf)
		{
			return false;
		}
		if (visit(go, depth))
		{
			return true;
		}
		Transform transform = go.transform;
		for (int i = 0; i < transform.childCount; i++)
		{
			if (VisitActive(transform.GetChild(i).gameObject, depth + 1, visit))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The first active object named name, or whose path ends with name ("Bubble/BuyButton").
	/// </summary>
	static GameObject FindActive(string name)
	{
		string[] parts = name.Split('/');
		GameObject found = null;
		VisitActive((go, depth) =>
		{
			if (EndsWithPath(go, parts))
			{
				found = go;
				return true;
			}
			return false;
		});
		return found;
	}

	/// <summary>
	/// True when the names of go and its ancestors, read upward, are parts read backward.
	/// </summary>
	static bool EndsWithPath(GameObject go, string[] parts)
	{
		Transform transform = go.transform;
		for (int i = parts.Length - 1; i >= 0; i--)
		{
			if (transform == null || transform.gameObject.name != parts[i])
			{
				return false;
			}
			transform = transform.parent;
		}
		return true;
	}

	/// <summary>
	/// Prints each alert box the first time it is seen active with its message.
	/// </summary>
	static void WatchAlerts()
	{
		shownAlerts.RemoveWhere(box => box == null);

		List<AlertBox> appeared = new List<AlertBox>();
		VisitActive((go, depth) =>
		{
			AlertBox box = go.GetComponent<AlertBox>();
			if (box != null && !shownAlerts.Contains(box))
			{
				appeared.Add(box);
			}
			return false;
		});

		foreach (AlertBox box in appeared)
		{
			UILabel message = box.FirstDescendantComponent<UILabel>("Message");
			string text = (message != null) ? message.text : null;
			// The message is set as the box shows; until then it is not shown.
			if (string.IsNullOrEmpty(text))
			{
				continue;
			}
			shownAlerts.Add(box);
			Console.WriteLine("alert: " + text);
		}
	}

	static void PrintScreen()
	{
		StringBuilder output = new StringBuilder();
		output.Append("screen: ").Append(Engine.sceneName).Append('\n');
		output.Append("BGM: ").Append(Service.sound.isBgmPlaying ? "playing" : "stopped").Append('\n');

		VisitActive((go, depth) =>
		{
			output.Append(' ', 2 * (depth + 1));
			output.Append(go.name);
			Describe(go, output);
			Vector3 position = go.transform.position;
			output.Append(" @(").Append(Mathf.RoundToInt(position.x).ToString(CultureInfo.InvariantCulture));
			output.Append(',').Append(Mathf.RoundToInt(position.y).ToString(CultureInfo.InvariantCulture)).Append(')');
			output.Append('\n');
			return false;
		});
		Console.Write(output.ToString());
	}

	/// <summary>
	/// What shows on the object: its text in quotes, its sprite in brackets, a disabled button.
	/// </summary>
	static void Describe(GameObject go, StringBuilder output)
	{
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
		{
			output.Append(" \"").Append(Escape(label.text)).Append('"');
		}
		tk2dTextMesh textMesh = go.GetComponent<tk2dTextMesh>();
		if (textMesh != null)
		{
			output.Append(" \"").Append(Escape(textMesh.text)).Append('"');
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
		{
			output.Append(" [").Append(sprite.spriteName).Append(']');
		}
		tk2dBaseSprite tk2dSprite = go.GetComponent<tk2dBaseSprite>();
		if (tk2dSprite != null && !string.IsNullOrEmpty(tk2dSprite.spriteName))
		{
			output.Append(" [").Append(tk2dSprite.spriteName).Append(']');
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			output.Append(" (disabled)");
		}
	}

	static string Escape(string text)
	{
		if (text == null)
		{
			return "";
		}
		return text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n");
	}
}
