/*
 * Runs the game's scripts from a console. Start names the scenes, hands Build to the engine and
 * loads the menu. Main then passes each input line to Run until input ends or a script quits. Run
 * turns a command into engine input plus one frame, or into a run of frames for wait. Build
 * assembles each scene's objects and sets the scripts' fields to lights, pictures and prefabs.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Console host: builds the four scenes in code with blank placeholder art, reads one command a
/// line and runs frames on the engine stand-in.
/// </summary>
public static class Host {
	public static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
		if (Engine.quit) Console.WriteLine("quit");
	}

	/// <summary>Loads scene 0.</summary>
	public static void Start() {
		// The order is the build order, so loading by index 1 gives game, 2 gives win and 3 gives
		// tutorial.
		Engine.scenes = new[] { "mainMenu", "game", "win", "tutorial" };
		Engine.build = Build;
		Engine.Load(0);
	}

	public static void Run(string line) {
		// A limit of 2 keeps the rest of the line whole, so 'button Play Again' gives the label
		// 'Play Again'.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "click":
				// Only an active object is found, and the click goes down at its x and y, so it
				// hits whatever sized object covers that point.
				GameObject target = GameObject.Find(arg);
				if (target == null) Console.WriteLine("no active object named '" + arg + "'");
				else Frame(() => Engine.Click(target.transform.position));
				break;
			case "key":
				KeyCode key;
				// Enum.TryParse is case-sensitive here and also takes a number, so 'key 3' holds
				// D.
				if (Enum.TryParse(arg, out key)) Frame(() => Engine.Hold(key));
				else Console.WriteLine("no key '" + arg + "'");
				break;
			case "button":
				// The label is not checked: if no button with that text is drawn in this frame,
				// the press is dropped.
				Frame(() => Engine.Press(arg));
				break;
			case "wait":
				float seconds;
				// On a bad number the message is printed and seconds is left at 0, so no frame
				// runs.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Console.WriteLine("wait takes seconds, not '" + arg + "'");
				// Each frame is 1/32 s at time scale 1, so 'wait 2.1' runs while i < 67.2, which
				// is 68 frames or 2.125 s.
				for (int i = 0; i < seconds * 32 && !Engine.quit; i++) Engine.Frame();
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				Console.WriteLine("no command '" + words[0] + "': click NAME, key KEYCODE, button LABEL, wait SECONDS, show");
				break;
		}
	}

	static void Frame(Action input) {
		// Input is set first and cleared at the end of the frame, so the scripts see it for
		// exactly that one frame.
		input();
		Engine.Frame();
	}

	static void Show() {
		Console.WriteLine("scene " + Engine.scenes[Application.loadedLevel]);
		foreach (GameObject g in Engine.objects.FindAll(o => o.active)) {
			GUIText text = g.GetComponent<GUIText>();
			Console.WriteLine("  " + g.name + " [" + g.tag + "] " + g.transform.position + (text == null ? "" : " \"" + text.text + "\""));
		}
		foreach (string d in Engine.drawn) Console.WriteLine("  gui: " + d);
	}

	static void Build(string scene) {
		Console.WriteLine("loaded " + scene);
		switch (scene) {
			case "mainMenu":
				mainMenuScript menu = MainCamera().AddComponent<mainMenuScript>();
				menu.pink = Light("pink");
				menu.yellow = Light("yellow");
				menu.blue = Light("blue");
				// Menu items are 10 wide and at least 20 apart, so a click on one never falls in
				// another's square.
				Make("yellow_bakteria", "Untagged", -20, 20, 10);
				Make("pink_bakteria", "Untagged", 0, 20, 10);
				Make("green_bakteria", "Untagged", 20, 20, 10);
				Make("play", "play", 0, 0, 10);
				Make("tutorial", "tutorial", 0, -20, 10);
				Make("exit", "exit", 0, -40, 10);
				break;
			case "game":
				GameObject origin = Make("OrginGameObject", "Untagged", 0, 0, 0);
				origin.AddComponent<GridMatrix>();
				// The order must match the indexes Fighter reads: yellow, blue, pink, then boing.
				Transform[] explosions = { Explosion("yellow_explo"), Explosion("blue_explo"), Explosion("pink_explo"), Explosion("boing_expo") };
				GameManagerScript manager = Make("GameManager", "GameController", 0, 0, 0).AddComponent<GameManagerScript>();
				// Enemies and fighters are prefabs, outside the scene until a script copies them
				// in.
				manager.pink_bacteria = Enemy("pink_bacteria");
				manager.yellow_bakteria = Enemy("yellow_bakteria");
				manager.green_bakteria = Enemy("green_bakteria");
				manager.pink_p1 = Fighter("Pink_Player1", "Player1", explosions);
				manager.pink_p2 = Fighter("Pink_Player2", "Player2", explosions);
				manager.yellow_p1 = Fighter("Yellow_Player1", "Player1", explosions);
				manager.yellow_p2 = Fighter("Yellow_Player2", "Player2", explosions);
				manager.green_p1 = Fighter("Green_Player1", "Player1", explosions);
				manager.green_p2 = Fighter("Green_Player2", "Player2", explosions);
				Score("Score1");
				Score("Score2");
				TransitionMenu transition = Make("TransitionMenu", "Untagged", 0, 0, 0).AddComponent<TransitionMenu>();
				transition.playerOneWin = Picture("playerOneWin");
				transition.playerTwoWin = Picture("playerTwoWin");
				Follow(origin.transform);
				break;
			case "win":
				winManager win = Make("winManager", "Untagged", 0, 0, 0).AddComponent<winManager>();
				win.playerOneWin = Make("playerOneWin", "Untagged", 0, 20, 0).transform;
				win.playerTwoWin = Make("playerTwoWin", "Untagged", 0, 20, 0).transform;
				// Both winner objects start inactive, so GameObject.Find misses them until a
				// script sets one active.
				win.playerOneWin.active = win.playerTwoWin.active = false;
				MainCamera().AddComponent<winCam>();
				Make("play", "play", 0, 0, 10);
				Make("exit", "exit", 0, -20, 10);
				break;
			case "tutorial":
				Follow(Make("tutorial_picture", "Untagged", 0, 0, 100).transform);
				break;
		}
	}

	/// <summary>An object of the scene, with a blank size-by-size renderer where size is not 0.</summary>
	static GameObject Make(string name, string tag, float x, float y, float size) {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		// Only sized objects get a renderer, and only those can be hit by a click.
		if (size > 0) g.AddComponent<Renderer>().size = new Vector3(size, size, 0);
		return g;
	}

	/// <summary>Kept out of the scene: only Instantiate puts copies in.</summary>
	static GameObject Prefab(string name, string tag, float size) {
		GameObject g = Make(name, tag, 0, 0, size);
		// It leaves the object list without being destroyed, so it still works as a source for
		// copies while no Start, Update or find reaches it.
		Engine.objects.Remove(g);
		return g;
	}

	static GameObject MainCamera() {
		GameObject g = Make("Main Camera", "MainCamera", 0, 0, 0);
		// At z -10 the scene at z 0 lies ahead of it, which a ray needs in order to hit anything.
		g.transform.position = new Vector3(0, 0, -10);
		g.AddComponent<Camera>();
		return g;
	}

	static Light Light(string name) {
		GameObject g = Make(name, "Untagged", 0, 0, 0);
		// The light is returned while its object is inactive, so its name cannot be found until a
		// script activates it.
		g.active = false;
		return g.AddComponent<Light>();
	}

	static Transform Explosion(string name) { return Prefab(name, "Untagged", 10).AddComponent<DestroyMe>().transform; }

	static Transform Enemy(string name) {
		EnemyScript enemy = Prefab(name, "Enemy", 10).AddComponent<EnemyScript>();
		enemy.moveSpeed = 20;
		return enemy.transform;
	}

	static Transform Fighter(string name, string tag, Transform[] explosions) {
		GridMove player = Prefab(name, tag, 10).AddComponent<GridMove>();
		player.yellow_explo = explosions[0];
		player.blue_explo = explosions[1];
		player.pink_explo = explosions[2];
		player.boing_expo = explosions[3];
		return player.transform;
	}

	/// <summary>A parent named name, and under it the text that its Score1 script writes.</summary>
	static void Score(string name) {
		GameObject text = Make(name + "Text", "Untagged", 0, 0, 0);
		text.transform.parent = Make(name, "Untagged", 0, 0, 0).transform;
		text.AddComponent<GUIText>();
		text.AddComponent<Score1>();
	}

	static Texture2D Picture(string name) { return new Texture2D(64, 64) { name = name }; }

	static void Follow(Transform target) {
		smoothCamera follow = MainCamera().AddComponent<smoothCamera>();
		follow.target = target;
		follow.smoothTime = 0.3f;
	}
}
