/*
 * Runs the game's scripts from text lines. Launch registers three scenes by index and name with
 * the Host and loads the menu, whose builder creates the objects and fills Level_Go's fields.
 * Loading scene 2 runs BuildLevel, which does the same for the level scripts. Main reads lines
 * until input ends, and Play looks up an action keyed by the loaded scene and the line's first
 * word, refuses it while its button is hidden, runs it and then advances the frames. Status
 * renders one line for whichever scene is loaded.
 */
using UnityEngine;

/// <summary>
/// The example plays the host's part: it builds the game's scenes in code, wires the fields as the inspector
/// would, reads the player's input as lines, plays frames after each and prints what the player would see.
/// </summary>
public static class Game
{
	public const string Menu = "1_levels";
	/// <summary>
	/// Set by each BuildMenu. Menu actions are only looked up while the menu scene is loaded, so
	/// they always reach the latest build's object.
	/// </summary>
	static Level_Go levelGo;
	/// <summary>
	/// Filled by BuildLevel as [level - 1][stop - 1], eight levels of three stops each; read by
	/// SwitchStop and by Status in the level scene.
	/// </summary>
	public static GameObject[][] stops;

	public static void Main()
	{
		Launch();
		Console.WriteLine(Status());
		string line;
		// ReadLine gives null at the end of input, which ends the loop.
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.WriteLine(Play(line));
		}
	}

	public static void Launch()
	{
		// Scene 0 builds nothing, so after loading it Status prints only its name and only escape
		// and wait are accepted.
		Host.Register(0, "0_title", () => { });
		Host.Register(1, Menu, BuildMenu);
		Host.Register(2, "2_levels", BuildLevel);
		// LoadLevel only records the index; the frame that follows builds the menu and runs Awake
		// and Start of its scripts.
		Application.LoadLevel(1);
		Host.Frame(0.02f);
	}

	public static GameObject Get(string name)
	{
		// Unlike GameObject.Find this also returns inactive objects; for repeated names such as
		// lock or enemy it gives the first one created.
		return Host.objects.FirstOrDefault(o => o.name == name);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject obj = new GameObject(name);
		if (parent != null) obj.transform.SetParent(parent.transform);
		obj.SetActive(active);
		return obj;
	}

	static void BuildMenu()
	{
		GameObject canvas = Obj("canvas");
		GameObject scroll = Obj("levels", canvas);
		scroll.AddComponent<ScrollSnapRect>();
		for (int i = 1; i <= 12; i++) Obj("lock", Obj("Level" + i, scroll));
		GameObject loading = Obj("loading", null, false);
		GameObject goats = Obj("goatSelection", null, false);
		levelGo = Obj("Level_Go").AddComponent<Level_Go>();
		levelGo.canvas = canvas;
		levelGo.scrollsnap = scroll;
		levelGo.loading = loading;
		levelGo.fill = Obj("fill", loading);
		levelGo.fill.AddComponent<tk2dClippedSprite>();
		levelGo.camObject = Obj("camera");
		levelGo.goatSelection = goats;
		levelGo.leftBtn = Obj("leftBtn", goats);
		levelGo.rightBtn = Obj("rightBtn", goats);
		levelGo.nextBtn = Obj("nextBtn", goats);
		levelGo.videobtn = Obj("videobtn", goats, false);
		levelGo.carlock = Obj("carlock", goats, false);
		levelGo.carlock2 = Obj("carlock2", goats, false);
		levelGo.popup = Obj("popup", goats, false);
		levelGo.goatColors = new[] { "white", "black", "brown", "gold" }.Select(c => new Material { name = c }).ToArray();
		levelGo.goat_Main = Obj("goat", goats);
		levelGo.goat_Main.AddComponent<Renderer>().material = levelGo.goatColors[0];
	}

	static void BuildLevel()
	{
		// Read before the waves are created, so only the wave whose number matches the saved
		// current level starts active, and none does for 0 or above 9.
		int current = prefs1.GetLevelNumberCURRENT();
		waveCheck waves = Obj("waves").AddComponent<waveCheck>();
		waves.levels = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			waves.levels[i] = Obj("level" + (i + 1), null, i + 1 == current);
			// Each wave holds 25 enemies, of which the first 5 start active.
			for (int e = 0; e < 25; e++) Obj("enemy", waves.levels[i], e < 5);
		}
		Arrow_Lookat arrow = Obj("arrow").AddComponent<Arrow_Lookat>();
		stops = new GameObject[8][];
		for (int l = 0; l < 8; l++)
		{
			stops[l] = new GameObject[3];
			for (int s = 0; s < 3; s++)
			{
				stops[l][s] = Obj("stop" + (s + 1), null, s == 0);
				// Stops 1 to 3 sit at x -5, 5 and 15 with z 10, and only stop 1 starts active.
				stops[l][s].transform.position = new Vector3(10 * s - 5, 0, 10);
			}
			// The fields are found by the names Stopslvl1 to Stopslvl8, and GetField(string) sees
			// public fields only.
			typeof(Arrow_Lookat).GetField("Stopslvl" + (l + 1)).SetValue(arrow, stops[l]);
		}
		BulletCheck goat = Obj("goat").AddComponent<BulletCheck>();
		goat.fill = Obj("bar");
		goat.fill.AddComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, GameManager.Instance.damage, 1);
		Obj("goatSound").AddComponent<AudioSource>();
		Obj("bullet").tag = "Bullet";
		LevelComplete complete = Obj("LevelComplete").AddComponent<LevelComplete>();
		complete.playscreen = Obj("playscreen");
		complete.Canvas = Obj("Canvas");
		complete.levelcomplete = Obj("levelcomplete", null, false);
		complete.levelcomplete15 = Obj("levelcomplete15", null, false);
		Obj("light").AddComponent<tk2dSprite>().gameObject.AddComponent<LightBlink>();
		Obj("smoke").AddComponent<Killed>();
	}

	/// <summary>
	/// Does what one line of input asks, plays 0.1 s of frames after it (or the seconds of "wait") and returns
	/// what the player sees. A button that is not shown can't be tapped.
	/// </summary>
	public static string Play(string line)
	{
		// Appending "0" gives every line a second word, so "level" alone gives n 0 and "wait"
		// alone plays no frames.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("0").ToArray();
		int n = int.TryParse(words[1], out n) ? n : 0;
		float seconds = words[0] == "wait" ? float.Parse(words[1]) : 0.1f;
		// Built on each call so the lambdas capture this line's n; the two keys prefixed with
		// Host.scene make escape and wait valid in every scene.
		var actions = new Dictionary<string, (string button, Action act)>
		{
			[Menu + " level"] = ("Level" + n, () => levelGo.onLevel(n)),
			[Menu + " goat"] = ("canvas", () => levelGo.ongoatselection()),
			[Menu + " back"] = ("canvas", () => levelGo.onBackbtn()),
			[Menu + " left"] = ("leftBtn", () => levelGo.onLeftBtn()),
			[Menu + " right"] = ("rightBtn", () => levelGo.onRightBtn()),
			[Menu + " video"] = ("videobtn", () => levelGo.ShowRewardedAd()),
			[Menu + " select"] = ("nextBtn", () => levelGo.select()),
			["2_levels bullet"] = ("goat", () => Get("goat").SendMessage("OnCollisionEnter", new Collision { transform = Get("bullet").transform })),
			["2_levels stop"] = ("arrow", () => SwitchStop(n)),
			["2_levels hits"] = ("goat", () => GameManager.Instance.hittednmbr = n),
			["2_levels complete"] = ("goat", () => LevelComplete.gameComplete = true),
			[Host.scene + " escape"] = (null, () => Input.held = KeyCode.Escape),
			[Host.scene + " wait"] = (null, () => { }),
		};
		if (!actions.TryGetValue(Host.scene + " " + words[0], out var action)) return "no such action here";
		// Visible needs activeInHierarchy, so a button under a hidden parent such as goatSelection
		// also counts as not shown.
		if (action.button != null && !Visible(action.button)) return action.button + " is not shown";
		action.act();
		// Frames are 0.02 s each: the default 0.1 s gives 5 frames and "wait 0.3" gives 15.
		for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++) Host.Frame(0.02f);
		Input.held = KeyCode.None;
		return Status();
	}

	static void SwitchStop(int number)
	{
		int current = prefs1.GetLevelNumberCURRENT();
		// Shows only the given stop of the current level; a number outside 1 to 3 hides all three,
		// and a current level outside 1 to 8 changes nothing.
		if (current >= 1 && current <= 8) for (int s = 0; s < 3; s++) stops[current - 1][s].SetActive(s == number - 1);
	}

	static bool Visible(string name)
	{
		return Get(name)?.activeInHierarchy == true;
	}

	static string Shown(params string[] names)
	{
		return string.Join(" ", names.Where(Visible));
	}

	public static string Status()
	{
		string progress = " | level " + prefs1.GetLevelNumberCURRENT() + ", furthest " + prefs1.GetLevelNumber() + " | skin " + GameManager.Instance.carnmbr;
		// Locks are counted by activeSelf, so locks under the hidden level list still count.
		if (Host.scene == Menu)
		{
			return Menu + ": " + Shown("canvas", "goatSelection", "loading", "leftBtn", "rightBtn", "nextBtn", "videobtn", "carlock", "carlock2", "popup") + progress
				+ " (" + levelGo.goat_Main.GetComponent<Renderer>().material.name + ") | locks " + Host.objects.Count(o => o.name == "lock" && o.activeSelf)
				+ " | page " + levelGo.scrollsnap.GetComponent<ScrollSnapRect>().startingPage + " | bar " + levelGo.fill.GetComponent<tk2dClippedSprite>().ClipRect.width;
		}
		if (Host.scene != "2_levels") return Host.scene;
		Transform arrow = Get("arrow").transform;
		// Picks the first stop whose normalized direction from the arrow equals arrow.forward with
		// exact float comparison, so only a facing made from the same difference matches;
		// otherwise it prints "none".
		GameObject faced = stops.SelectMany(s => s).FirstOrDefault(s => (s.transform.position - arrow.position).normalized.Equals(arrow.forward));
		return "2_levels: " + Shown("playscreen", "Canvas", "levelcomplete", "levelcomplete15", "smoke") + progress
			+ " | damage " + GameManager.Instance.damage + ", bar " + Get("bar").GetComponent<tk2dClippedSprite>().ClipRect.width + (Get("goatSound").GetComponent<AudioSource>().isPlaying ? ", bleat" : "")
			+ (GameOver.game_Over ? " | GAME OVER" : "") + " | enemies " + Host.objects.Count(o => o.name == "enemy" && o.activeInHierarchy)
			+ " | arrow to " + (faced == null ? "none" : faced.name) + " | light " + Get("light").GetComponent<tk2dSprite>().color.a + " | time x" + Time.timeScale;
	}
}
