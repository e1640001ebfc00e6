/*
 * Builds every scene of the game in code and plays it in a terminal on top of the engine's player
 * loop. The static constructor registers five builders with SceneManager, so a load by index or
 * name calls Menu, Level or GameOber at the end of that frame. Each builder clears the key table,
 * creates and wires its objects, and adds its own keys. Main boots scene 0, then each frame clears
 * held keys, turns pending console keys into Space or SendMessage clicks, steps the loop, prints a
 * status line every 30th frame and sleeps so play keeps pace with the wall clock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start, in Unity's place: builds the scenes, wired as the Inspector would, and plays them in a terminal.
public static class Game
{
	// By key: the object and its OnClick list.
	static Dictionary<ConsoleKey, (GameObject target, string[] methods)> buttons = new();

	/// <summary>
	/// Index order is the build order: 0 is the menu that Boot loads, 1 to 3 are the levels, which
	/// share one builder, and 4 is GameOber.
	/// </summary>
	static Game() => SceneManager.buildList.AddRange(new (string, Action)[] { ("Menu", Menu), ("Level 1", Level), ("Level 2", Level), ("Level 3", Level), ("GameOber", GameOber) });

	public static void Main()
	{
		Boot();
		var clock = Stopwatch.StartNew();
		double played = 0;
		for (int frame = 0; !Application.quitRequested; frame++)
		{
			// Held keys last one frame, so Space counts as held only on frames that read a Space
			// key from the console.
			Input.held.Clear();
			while (Console.KeyAvailable)
			{
				Press(Console.ReadKey(true).Key);
			}
			PlayerLoop.Step();
			played += Time.unscaledDeltaTime;
			if (frame % 30 == 0)
			{
				Console.WriteLine(Screen());
			}
			// played sums the frame times the loop has simulated, and the sleep covers how far
			// that runs ahead of real time. With 1/60 s frames, played is 0.1 s after six frames;
			// if 0.07 s has passed, the loop sleeps 0.03 s. When the loop is behind, Math.Max
			// skips the sleep rather than catching up.
			Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, played - clock.Elapsed.TotalSeconds)));
		}
	}

	public static void Boot() => SceneManager.LoadScene(0);

	// Space is held this frame; other keys click buttons.
	public static void Press(ConsoleKey key)
	{
		// A key with no entry, or whose target is inactive, does nothing. An active target gets
		// each method name sent in listed order, as an OnClick list would run.
		if (key == ConsoleKey.Spacebar)
		{
			Input.held.Add(KeyCode.Space);
		}
		else if (buttons.TryGetValue(key, out var button) && button.target.activeSelf)
		{
			foreach (var method in button.methods)
			{
				button.target.SendMessage(method);
			}
		}
	}

	/// <summary>
	/// Returns one status line: the scene name, then the dog's position, air state, health, score
	/// and difficulty when an active Dog has DogCollision, then each listed object that is active,
	/// with its Text when present.
	/// </summary>
	static string Screen()
	{
		var line = SceneManager.GetActiveScene().name;
		var dog = GameObject.Find("Dog")?.GetComponent<DogCollision>();
		if (dog != null)
		{
			line += $" | dog at {dog.transform.position.x:0.0}, {dog.transform.position.y:0.0}{(dog.GetComponent<Animator>().GetBool("inAir") ? " in the air" : "")} | health {dog.slider.value} | score {dog.gpm.GetScore()} | difficulty {dog.gpm.GetDiff()}";
		}
		foreach (var name in new[] { "AlertFace", "GetReady", "BlackWinPanel", "BlackLosePanel", "WhiteWinPanel", "Score" })
		{
			// A named object without Text, or with empty text, adds just " | name", since TrimEnd
			// drops the trailing space.
			line += GameObject.Find(name) == null ? "" : $" | {name} {GameObject.Find(name).GetComponent<Text>()?.text}".TrimEnd();
		}
		return line;
	}

	static void Menu()
	{
		// Clearing first stops keys of the scene just left from being sent to its objects.
		buttons.Clear();
		var theme = Make("GameTheme").AddComponent<AudioSource>();
		theme.gameObject.AddComponent<DontDestroy>();
		var menu = Make("Menu");
		menu.AddComponent<StartGame>();
		menu.AddComponent<QuitGame>();
		menu.AddComponent<Difficulty>();
		menu.AddComponent<FPSDisplay>();
		var ams = menu.AddComponent<AudioManagerScript>();
		ams.sounds = new[] { Sound("Jump", theme), Sound("Theme", theme) };
		Clip(menu, (0f, "PlayTrack", "Theme"));
		Clip(Make("MenuDog"), (1f, "jumpNoise", null)).AddComponent<AnimJump>().ams = ams;
		// Enter sends Reset before NextLevel to every behaviour on the menu object.
		buttons[ConsoleKey.Enter] = (menu, new[] { "Reset", "NextLevel" });
		buttons[ConsoleKey.Q] = (menu, new[] { "exitGame" });
	}

	static void Level()
	{
		buttons.Clear();
		var door = Make("Door", 120);
		door.AddComponent<DoorDist>();
		// The floor is 1100 wide and centred at x 500, so it spans -50 to 1050; it is 2 high at y
		// -2, so its top is at y -1, where the dog's 1-high box, centred at y -0.5, rests.
		var floor = Make("Floor", 500, -2);
		floor.tag = "Floor";
		floor.layer = LayerMask.NameToLayer("FloorLayerMask");
		Box<BoxCollider2D>(floor, 1100, 2);
		Thing("BunnyHop", 40, -0.75f, true);
		Thing("BunnyHop", 80, -0.75f, true);

		var manager = Make("GameManager");
		var wc = manager.AddComponent<WinCondition>();
		var gpm = Score(manager).GetComponent<Difficulty>();
		var ams = manager.AddComponent<AudioManagerScript>();
		var source = manager.AddComponent<AudioSource>();
		ams.sounds = new[] { Sound("Jump", source), Sound("Good", source), Sound("Bad", source) };
		var lifeBar = Make("LifeBar", 0, 1000);
		var slider = lifeBar.AddComponent<Slider>();
		slider.maxValue = 100;
		// The alert and the three panels start inactive. An Animator only counts time while its
		// object is active, so their event times run from when they are shown.
		var alert = Make("AlertFace", 0, 0, false);
		Clip(Make("GetReady"), (3f, "setInactive", null)).AddComponent<DisableSelf>();

		wc.blackWinPannel = Clip(Make("BlackWinPanel", 0, 0, false), (1f, "callWinCut", null));
		wc.blackWinPannel.AddComponent<callWin>().wc = wc;
		wc.blackLosePannel = Clip(Make("BlackLosePanel", 0, 0, false), (2f, "callLoseCut", null));
		wc.blackLosePannel.AddComponent<callLose>().wc = wc;
		var whiteWin = wc.whiteWinPannel = Clip(Make("WhiteWinPanel", 0, 0, false), (0.5f, "Enough", null), (2.5f, "EnableObject", null), (3f, "DestroyMusic", null));
		var finalScore = Score(Make("Score", 0, 0, false));
		whiteWin.AddComponent<DimMusic>();
		whiteWin.AddComponent<enableOther>().go = finalScore;
		whiteWin.AddComponent<seekAndDestroy>();
		whiteWin.AddComponent<goMenu>();
		buttons[ConsoleKey.M] = (whiteWin, new[] { "LoadMenu" });
		wc.alertFace = alert;
		wc.lifeBar = lifeBar.transform;
		wc.gpm = gpm;
		wc.hp = slider;

		var dog = Make("Dog", 0, -0.5f);
		var movement = dog.AddComponent<DogMovement>();
		movement.rb = dog.AddComponent<Rigidbody2D>();
		movement.rb.gravityScale = 3;
		// Both shapes are 1 by 1, and the box starts disabled, so only the capsule collides at
		// first.
		movement.bc = Box<BoxCollider2D>(dog, 1, 1);
		movement.bc.enabled = false;
		movement.cc = Box<CapsuleCollider2D>(dog, 1, 1);
		movement.wc = wc;
		movement.door = door;
		movement.jumpForce = 1000;
		movement.scrollForce = 2;
		movement.diff = gpm;
		movement.ams = ams;
		movement.anim = dog.AddComponent<Animator>();
		var collision = dog.AddComponent<DogCollision>();
		collision.slider = slider;
		collision.alert = alert;
		collision.wc = wc;
		collision.ams = ams;
		collision.gpm = gpm;

		// The trash collector rides on the camera, behind the view.
		var camera = Make("Camera", -10, 4);
		var follow = camera.AddComponent<FollowDogCamera>();
		follow.enabled = false;
		follow.dog = dog.transform;
		follow.wc = wc;
		var pan = camera.AddComponent<CameraStart>();
		pan.dog = dog.transform;
		pan.script = follow;
		pan.smoothSpeed = 0.03f;
		// The body lets the camera's trigger box meet things, because the physics step needs a
		// Rigidbody2D on one side of a trigger pair. Gravity 0 keeps the camera from falling.
		camera.AddComponent<Rigidbody2D>().gravityScale = 0;
		// The box is 1 wide and 18 tall, centred 12 left of and 5 above the camera.
		Box<BoxCollider2D>(camera, 1, 18, true).offset = new(-12, 5);
		camera.AddComponent<TrashCollector>();

		var spawner = Make("Spawner").AddComponent<ThingSpawnerScript>();
		// The prefabs are inactive, so Find, tag searches and physics skip them; the copies the
		// spawner makes are active.
		spawner.goodThings = new[] { Thing("Good", 0, 0, false) };
		spawner.badThings = new[] { Thing("Bad", 0, 0, false) };
		spawner.door = door;
		spawner.diff = gpm;
		spawner.spawnStart = 20;
		spawner.spawnCooldown = 4;
	}

	static void GameOber()
	{
		buttons.Clear();
		var score = Score(Make("Score"));
		score.AddComponent<goMenu>();
		buttons[ConsoleKey.M] = (score, new[] { "LoadMenu" });
	}

	static GameObject Make(string name, float x = 0, float y = 0, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.position = new(x, y, 0);
		made.SetActive(active);
		return made;
	}

	static T Box<T>(GameObject owner, float width, float height, bool trigger = false) where T : Collider2D, new()
	{
		var box = owner.AddComponent<T>();
		box.size = new(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Thing(string tag, float x, float y, bool active)
	{
		var thing = Make(tag, x, y, active);
		thing.tag = tag;
		Box<BoxCollider2D>(thing, 1.5f, 1.5f, true);
		return thing;
	}

	static GameObject Score(GameObject owner)
	{
		owner.AddComponent<Text>();
		owner.AddComponent<Difficulty>();
		return owner;
	}

	static Sound Sound(string name, AudioSource source) => new() { name = name, clip = new() { name = name }, audioSource = source };

	static GameObject Clip(GameObject owner, params (float, string, object)[] events)
	{
		owner.AddComponent<Animator>().events.AddRange(events);
		return owner;
	}
}
