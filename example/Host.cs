// The host: plays the engine's part around the game's scripts. It registers the scenes, runs the
// frames, turns typed commands into input and prints what the game does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	public readonly List<string> Output = new List<string>();

	// A fresh game: no saved values, the game's static state as at start, level 0 loaded.
	public Host(int seed = 1)
	{
		Engine.Output = line => { Output.Add(line); Console.WriteLine(line); };
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ResetStatics();
		Scenes.Register();
		Engine.Boot(0);
	}

	// The game's static fields as the process started, put back for every new game.
	static readonly List<Tuple<FieldInfo, object>> firstStatics = typeof(GameMain).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => Tuple.Create(f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object v) { return v is Array ? ((Array)v).Clone() : v; }

	static void ResetStatics()
	{
		foreach (var s in firstStatics) s.Item1.SetValue(null, Copy(s.Item2));
	}

	// A tap holds the press until a fixed step has seen it, even at the slowest time scale the
	// game sets (Bomb3's 0.8, which runs no fixed step in one frame of five).
	const int TapFrames = 2;

	public void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	public void Run(IEnumerable<string> commands) { foreach (string c in commands) Exec(c); }

	public void Exec(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		Engine.Print("> " + line);
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a[0])
			{
				case "tap": Input.Press(F(a[1]), Screen.height - F(a[2])); Frames(TapFrames); Input.Release(); Frames(1); break;
				case "down": Input.Press(F(a[1]), Screen.height - F(a[2])); Frames(1); break;
				case "move": Input.Move(F(a[1]), Screen.height - F(a[2])); Frames(1); break;
				case "up": Input.Release(); Frames(1); break;
				case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Frames(1); break;
				case "scroll": Input.Scroll(F(a[1])); Frames(1); break;
				case "wait": Frames((int)Math.Round(F(a[1]) / Engine.FrameTime)); break;
				case "network": Application.internetReachability = a[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
				case "screen": foreach (string d in GUI.Drawn) Engine.Print(d); break;
				case "world": foreach (string w in World()) Engine.Print(w); break;
				case "prefs": foreach (var p in PlayerPrefs.All()) Engine.Print(p.Key + " " + p.Value); break;
				default: Engine.Print("error unknown command " + a[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Engine.Print("error bad command: " + line);
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static IEnumerable<string> World()
	{
		foreach (GameObject g in Engine.Live())
		{
			if (g.renderer == null && g.collider == null && g.camera == null && g.GetComponent<MonoBehaviour>() == null) continue;
			Vector3 p = g.transform.position;
			Texture t = g.renderer == null ? null : g.renderer.material.mainTexture;
			string line = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.##} {3:0.##} {4:0.##} {5}", g.name, g.tag, p.x, p.y, p.z, t == null ? "-" : t.name);
			if (g.renderer != null && !g.renderer.enabled) line += " hidden";
			else if (g.renderer != null && g.renderer.material.color.a < 1) line += string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", g.renderer.material.color.a);
			yield return g.camera == null ? line : line + string.Format(CultureInfo.InvariantCulture, " size {0:0.##}", g.camera.orthographicSize);
		}
	}
}
