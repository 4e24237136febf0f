using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's scenes and drives it with its typed commands.</summary>
public static class Game
{
	public static StringWriter Out;
	private static readonly string prefs = Path.Combine(Path.GetTempPath(), "penguin-prefs-" + Environment.ProcessId + ".txt");

	/// <summary>A fresh start on the scene, with these saved preferences (null keeps the last ones), one frame run.</summary>
	public static void Open(string scene, string savedPrefs = "IsTutorial=1")
	{
		if(savedPrefs != null) File.WriteAllText(prefs, savedPrefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		GloVar.currentScene = "Main";
		GloVar.isPlaying = GloVar.isSoundLoad = GloVar.isLoadAds = GloVar.isTutorialOn = false;
		GloVar.isSoundOn = true;
		GloVar.currentScore = GloVar.currentTime = GloVar.highScore = 0;
		GloVar.currentLife = 3;
		PlayerController.MoveDirection = 0;
		Engine.Reset();
		UnityEngine.Random.source = new System.Random(7);
		Console.SetOut(Out = new StringWriter());
		Program.Register();
		Engine.Load(scene);
		Do("wait 0.02");
	}

	public static void Play(string savedPrefs = "IsTutorial=1")
	{
		Open("Main", savedPrefs);
		Do("click /Main/BtnPlay");
	}

	public static void Do(params string[] lines)
	{
		foreach(string line in lines) Program.Command(line);
	}

	public static bool Shown(string path) { return GameObject.Find(path) != null; }

	public static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	public static string Text(string path) { return Get<exSpriteFont>(path).text; }

	public static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

	public static float Angle(string path) { return GameObject.Find(path).transform.localEulerAngles.z; }

	public static SphereCollider PenguinCollider { get { return Get<SphereCollider>("/Game/GamePlay/Player/Penguin"); } }

	/// <summary>A pooled object, an idle one first, switched on at the angle and radius, facing the centre, as GameManager spawns one.</summary>
	public static T Spawn<T>(float angle, float radius) where T : ExGameObject
	{
		T obj = GameObject.Find("/Game/GamePlay").transform.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(o => o != null).OrderBy(o => o._active).First();
		obj._position = Utils.Angle2Vector(angle, radius);
		obj.SetRotation(angle + 90);
		obj._active = true;
		return obj;
	}

	/// <summary>Fish that reach the planet away from the penguin, each costing a life.</summary>
	public static void LoseLives(int count)
	{
		for(int i = 0; i < count; i++) Spawn<Fish>(270, 125);
		Do("wait 0.02");
	}

	public static int Count(string text) { return Out.ToString().Split(text).Length - 1; }
}
