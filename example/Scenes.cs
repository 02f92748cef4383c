// The host's scenes, built from the game's real scripts with blank placeholder art named after the
// fields that hold it. Level indices as the code reads them: 0 MainMenu, 1 Select, 2..49 the base
// stages 1..48, 50..97 the add-on stages 1..48, 98 Logo.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		// Host.Exec turns each command's y into Screen.height minus y, so command coordinates
		// count down from the top of this 1280 by 720 screen.
		Screen.width = 1280;
		Screen.height = 720;
		Engine.RegisterScene(0, "MainMenu", MainMenu);
		Engine.RegisterScene(1, "Select", Select);
		for (int n = 1; n <= 48; n++)
		{
			// Declared inside the loop so that each lambda keeps its own index: n 1 gives scenes 2
			// and 50, and n 48 gives scenes 49 and 97.
			int level = n + 1;
			Engine.RegisterScene(level, "Stage" + n, () => Stage(level));
			int addOn = n + 49;
			Engine.RegisterScene(addOn, "AddOnStage" + n, () => Stage(addOn));
		}
		// The highest index is 98, so Engine.SceneCount, the highest key plus one, is 99.
		Engine.RegisterScene(98, "Logo", Logo);
	}

	// ---- building blocks ----
	public static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	// A script as the scene would hold it: its art, sounds and styles filled in.
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// Each public field still null after AddComponent gets a placeholder: textures are named
		// after the field, audio clips last one second at 44100 samples, except mainmenuSound and
		// gameBgm at sixty seconds, and each GUIStyle is a new empty one.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A field that already holds a value keeps it, so values set by field initializers
			// survive.
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture)) f.SetValue(c, Tex(f.Name));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, AudioClip.Create(f.Name, 44100 * (f.Name == "mainmenuSound" || f.Name == "gameBgm" ? 60 : 1), 1, 44100, false));
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
		}
		return c;
	}

	public static GameObject Obj(string name, string tag, Vector3 position)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		return g;
	}

	public static GameObject Camera(string tag, Vector3 position, float size)
	{
		// Only a MainCamera tag gives the name "Main Camera"; every other camera is named "Camera"
		// until the caller renames it.
		GameObject g = Obj(tag == "MainCamera" ? "Main Camera" : "Camera", tag, position);
		g.AddComponent<Camera>().orthographicSize = size;
		return g;
	}

	// ---- scenes ----
	static void MainMenu()
	{
		GameObject gm = Obj("GameManager", "GameManager", Vector3.zero);
		VelneDex dex = Add<VelneDex>(gm);
		dex.platform = Platform.Android;
		dex.banner = true;
		dex.heartsys = true;
		dex.notKor = false;
		GameOption option = Add<GameOption>(gm);
		option.OptionButtonPosX = 0.93f;
		option.OptionButtonPosY = 0.02f;
		option.gs_comic.normal.background = Tex("gs_comic");
		Add<GameBGM>(gm);
		Add<buyItemCheck>(gm);
		Add<heart>(gm);
		// Over its one second the clip sets VelneDex's s from 1 down to 0.
		gm.AddComponent<Animation>().AddClip(new AnimationClip("velneDexAni", 1f, (g, t) => g.GetComponent<VelneDex>().s = 1 - t), "velneDexAni");

		Add<MainMenu>(Camera("MainCamera", new Vector3(0, 0, -10), 5));

		AdGUI ad = Add<AdGUI>(Obj("AdGUI", "Untagged", Vector3.zero));
		// Points the banner at a banner.png beside the program, written as a file URI.
		ad.txtUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "banner.png")).AbsoluteUri;
	}

	static void Logo()
	{
		Add<RentanixLogo>(Obj("Logo", "Untagged", Vector3.zero));
	}

	static void Select()
	{
		Add<SelectMenu>(Camera("MainCamera", new Vector3(0, 0, -10), 5));
		// At 100 by 100 units the collider covers the whole view of the size-5 camera, so a ray
		// through any screen point hits it.
		Obj("background", "Untagged", Vector3.zero).AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
	}
}
