// The start: does the engine's part. It registers the assets, builds the two scenes in code as the
// engine's scene loading would, runs the frames, reads typed commands and shows the screen as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// An unknown name after --platform makes Enum.Parse throw here, before the command loop and
	/// its catch, so the program ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Register();
		if(args.Length == 2 && args[0] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1]);
		Engine.Load("Splash");
		string line;
		// The loop ends when standard input closes or when a command sets Engine.quit, for example
		// "answer Yes", which reaches Application.Quit.
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch(Exception e)
			{
				// Engine.Call runs game methods through MethodInfo.Invoke, which wraps what they
				// throw in a TargetInvocationException, so the inner exception's message is shown.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>The assets that Resources.Load finds and the two scenes.</summary>
	public static void Register()
	{
		Engine.AddScene("Splash", BuildSplash);
		Engine.AddScene("Main", BuildMain);
		// While building is set, the prefabs made below are not live and never get Awake or Start
		// until Instantiate clones them; Register also takes each one out of the scene's roots.
		Engine.building = true;
		Resources.Register("SplashScreen/TorriNiaSplashScreen", new Texture2D(512, 256));
		Resources.Register("SplashScreen/GalretixSplashScreen", new Texture2D(512, 256));
		foreach(string clip in new[] { "bgm", "eat", "grow", "damage", "button" }) Resources.Register("Sounds/" + clip, new AudioClip(clip));
		Prefab("fish", "FishType", 15).AddComponent<Fish>();
		Prefab("Obstacle", "ObstacleType", 18).AddComponent<Obstacle>();
		Prefab("Mushroom", "Mushroom", 15).AddComponent<Mushroom>();
		// A radius of 0 means these effects get no SphereCollider, so they never take part in
		// triggers.
		foreach(string effect in new[] { "EatEffect1", "EatEffect2", "DamageEffect1", "DamageEffect2" }) Prefab(effect, effect, 0);
		Engine.building = false;
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		// The target comes from the last word of any command with more than one word, but only
		// click and mouse use it.
		GameObject target = words.Length > 1 ? GameObject.Find(words.Last()) : null;
		// The key joins the verb and the word count: "mouse Down /Main/BtnPlay" gives "mouse/3",
		// and "show" stays "show". "show now" gives "show/2" and falls to default.
		switch(words[0] + (words.Length == 1 ? "" : "/" + words.Length))
		{
			case "wait/2":
				// Seconds times the frame rate, with 60 when none is set: "wait 1.5" runs 90
				// frames. It stops early if a frame sets quit.
				for(int frames = (int)Math.Round(Number(words[1]) * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60)); frames > 0 && !Engine.quit; frames--) Engine.Frame();
				break;
			case "click/2":
			case "mouse/3":
				if(target == null)
				{
					Console.WriteLine("no active object at " + words.Last());
					break;
				}
				// "mouse Enter X" sends only OnMouseEnter. "click X" sends OnMouseDown, OnMouseUp
				// and OnMouseUpAsButton in that order, and the last of these is the one Button
				// acts on.
				foreach(string message in words.Length == 3 ? new[] { words[1] } : new[] { "Down", "Up", "UpAsButton" }) Engine.Send(target, "OnMouse" + message);
				break;
			case "axis/3":
				// An axis keeps its value until it is set again; a name never set reads as 0.
				Input.axes[words[1]] = Number(words[2]);
				break;
			case "key/2":
				// The key counts for the next frame only, because Frame clears keysDown when it
				// ends.
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "touch/2" when words[1] == "end":
				// Every touch is marked Ended; Frame drops them after the next frame.
				for(int i = 0; i < Input.touchList.Count; i++) Input.touchList[i] = new Touch { phase = TouchPhase.Ended, position = Input.touchList[i].position };
				break;
			case "touch/3":
				// A new touch starts as Began, and Frame turns it into Moved after one frame.
				Input.touchList.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(Number(words[1]), Number(words[2])) });
				break;
			case "answer/2":
				if(!AdManager.Answer(words[1])) Console.WriteLine("no dialog is open");
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line + " (wait S, click PATH, mouse Down|Up|Enter|Exit PATH, axis NAME V, key KEY, touch X Y, touch end, answer BUTTON, show)");
				break;
		}
	}

	/// <summary>Each active object with its path, position, angle and what it shows; hidden effects are counted.</summary>
	private static void Show()
	{
		int hidden = 0;
		Console.WriteLine("time " + Number(Time.time) + " s, time scale " + Number(Time.timeScale));
		foreach(GameObject go in Engine.All().Where(g => g.activeInHierarchy))
		{
			exSprite sprite = go.GetComponent<exSprite>();
			exSpriteFont font = go.GetComponent<exSpriteFont>();
			exSpriteAnimation animation = go.GetComponent<exSpriteAnimation>();
			ScreenFade fade = go.GetComponent<ScreenFade>();
			// A disabled sprite with no children is taken as an idle effect and is only counted.
			if(sprite != null && !sprite.enabled && !go.transform.Cast<Transform>().Any())
			{
				hidden++;
				continue;
			}
			Vector3 at = go.transform.position;
			// Gives lines such as "/Game/GamePlay/Player/Penguin (0, 150) 0 deg scale 1 clip
			// PenguinWalk frame 0".
			Console.WriteLine(Engine.PathOf(go) + " (" + Number(at.x) + ", " + Number(at.y) + ") " + Number(go.transform.localEulerAngles.z) + " deg"
				+ (font != null ? " text \"" + font.text + "\"" : "")
				+ (sprite != null ? (sprite.enabled ? " scale " + Number(sprite.scale.x) : " hidden") : "")
				+ (animation != null && animation.clip != null ? " clip " + animation.clip + " frame " + animation.frame : "")
				+ (fade != null ? " fade alpha " + Number(fade.alpha) : ""));
		}
		Console.WriteLine(hidden + " hidden effects not listed");
	}

	private static GameObject Prefab(string name, string clip, float radius)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<exSprite>();
		go.AddComponent<exSpriteAnimation>().defaultAnimation = clip;
		// A radius of 0 or less leaves the prefab without a collider.
		if(radius > 0) go.AddComponent<SphereCollider>().radius = radius;
		Resources.Register("Prefabs/" + name, go);
		return go;
	}

	private static void BuildSplash()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		// When its splash ends, the camera's script loads the "Main" scene.
		camera.AddComponent<SplashScreensScript>().levelToLoad = "Main";
	}

	private static void BuildMain()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<MainUI>();
		camera.AddComponent<GameManager>();
		Buttons(Node(null, "Main"), "BtnPlay", "BtnGameCenter", "BtnFreeGames", "BtnSoundOn", "BtnSoundOff");
		Transform game = Node(null, "Game");
		Transform ui = Node(game, "UI");
		Buttons(ui, "BtnPause", "BtnTutorial");
		Node(ui, "FontScore").gameObject.AddComponent<exSpriteFont>();
		Node(ui, "FontLife").gameObject.AddComponent<exSpriteFont>();
		Node(ui, "LeftControl").gameObject.AddComponent<GameControl>();
		Node(ui, "RightControl").gameObject.AddComponent<GameControl>();
		Transform play = Node(game, "GamePlay");
		Transform player = Node(play, "Player");
		player.gameObject.AddComponent<PlayerController>();
		Transform penguin = Node(player, "Penguin");
		// The penguin sits 150 units from Player; because a child's position turns with its
		// parent's angle, rotating Player swings the penguin around it.
		penguin.localPosition = new Vector3(0, 150, 0);
		penguin.gameObject.AddComponent<exSprite>();
		penguin.gameObject.AddComponent<exSpriteAnimation>().defaultAnimation = "PenguinWalk";
		penguin.gameObject.AddComponent<SphereCollider>().radius = 25;
		Node(play, "Effect");
		// The pause menu has its own BtnSoundOn and BtnSoundOff, so a plain name finds the first
		// active one; a full path picks a single button.
		Buttons(Node(game, "UIMenuPause"), "BtnResume", "BtnRestart", "BtnMenu", "BtnSoundOn", "BtnSoundOff");
		Transform result = Node(game, "UIMenuResult");
		Buttons(result, "BtnPlay", "BtnMenu", "BtnGameCenter");
		Node(result, "FontScore").gameObject.AddComponent<exSpriteFont>();
		Node(result, "FontHighscore").gameObject.AddComponent<exSpriteFont>();
		Buttons(Node(game, "UIMenuTutorial"), "BtnOK");
		Transform background = Node(null, "Background");
		background.gameObject.AddComponent<MoveBackground>();
		foreach(string layer in new[] { "Planet", "background2", "background3", "background4" }) Node(background, layer);
	}

	private static Transform Node(Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		// With no parent the object stays a root, since the GameObject constructor already added
		// it to the roots.
		if(parent != null) t.parent = parent;
		return t;
	}

	private static void Buttons(Transform parent, params string[] names)
	{
		foreach(string name in names) Node(parent, name).gameObject.AddComponent<Button>();
	}

	/// <summary>
	/// Invariant culture reads "0.5" the same way on every machine; text that is not a number
	/// throws FormatException, which Main reports.
	/// </summary>
	private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Rounds to two decimals, so 1.23456 prints as "1.23".
	/// </summary>
	private static string Number(float f) { return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture); }
}
