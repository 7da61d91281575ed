// Drives the game as the start does: the example's scenes, its typed commands and the engine's frames.
// The ad server stand-in runs on 127.0.0.1 as the HTTP proxy, as the start command sets it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	static Game()
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + AdServer.Start(0));
	}

	// Starts at scene 0 with the static game state reset; the start surface is shown.
	public static void Boot()
	{
		Engine.Reset();
		GameData.isOnSound = GameData.isOnBgm = GameData.isPC = true;
		GameData.isDebugVersion = false;
		GameData.currentLevel = 1;
		GameData.Reset();
		changeScene.changeSceneName = "sad";
		Scenes.Register();
		Engine.Boot();
		Engine.Frame();
	}

	// Loads the level; by 3.5 s the stretcher is in and the driving buttons are back.
	public static void Level(int level, double wait = 3.5)
	{
		Boot();
		GameData.currentLevel = level;
		Do("load Level" + level, "wait " + wait);
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Execute(line);
	}

	public static string Output(params string[] lines)
	{
		TextWriter standard = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Do(lines); }
		finally { Console.SetOut(standard); }
		return output.ToString();
	}

	public static GameObject Obj(string name) { return Engine.Find(name, true); }
	public static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	public static GameObject Child(string parent, string name) { return Engine.Children(Obj(parent).transform).First(t => t.name == name).gameObject; }
	public static Vector3 Scale(string name) { return Obj(name).transform.localScale; }
	public static string Sprite(tk2dBaseSprite s) { return s.Collection.spriteNames[s.spriteId]; }
}
