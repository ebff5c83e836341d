// The host's part: builds the game's two scenes in code from its own components (no scene files; clips,
// materials and sprites are blank named objects) and drives the engine stand-in with input typed on stdin.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads one command per line from standard input; only wait advances time, so the other commands
/// just set input for the frames of a later wait.
/// </summary>
public static class Host {
	/// <summary>
	/// Copied onto the player's Camera before each frame; "look 90 10" stores (10, 90, 0), so the
	/// first number becomes y and the second x.
	/// </summary>
	public static Vector3 look;

	static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Empty entries are dropped so extra spaces don't shift arguments; a blank line gives
			// an empty array and, like an unknown command, matches no case.
			var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Reads argument i with the invariant culture, so a decimal point parses the same
			// under any locale.
			float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
			switch (a.Length > 0 ? a[0] : "") {
			case "look":
				look = new Vector3(F(2), F(1), 0f);
				break;
			case "walk":
				// Axis values stay set across frames until the next walk, because Engine.Step
				// clears only the pressed buttons and the tap count.
				Engine.axes["Horizontal"] = F(1);
				Engine.axes["Vertical"] = F(2);
				break;
			case "press":
				// A press is seen in the first frame of the next wait and cleared at the end of
				// that frame.
				Engine.pressed.Add(a[1]);
				break;
			case "tap":
				Engine.taps++;
				break;
			case "wait":
				// "wait 1" runs 50 frames of 0.02 seconds and "wait 0.5" runs 25.
				Run(F(1));
				var p = GameObject.FindWithTag("Player").transform.position;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.0}, {2:0.0}, {3:0.0}) caught {4} placed {5} COMPLETAS {6} FINAL {7}",
					SceneManager.GetActiveScene().name, p.x, p.y, p.z, string.Concat(SpawnBalls.ESFERAS), string.Concat(PonerEsferas.puestas), Move.COMPLETAS, Move.FINAL));
				break;
			}
		}
	}

	public static void Start() {
		// Builders must be registered before Load, which finds the scene by name and runs its
		// builder at once.
		Engine.scenes["Out"] = Out;
		Engine.scenes["Inside"] = Inside;
		Engine.Load("Out");
	}

	public static void Run(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.quit; i++) {
			// Found anew each frame because a scene load at the end of Step replaces the Player;
			// set before Step so the angles are in place while the frame runs.
			GameObject.FindWithTag("Player").transform.Find("Camera").eulerAngles = look;
			Engine.Step();
		}
	}

	static void Out() {
		// The eight numbers are x, z pairs for the four spawn points: (0, 0), (0, -5), (0, 16) and
		// (5, 0).
		var diag = Common(60f, 0f, 0f, 0f, -5f, 0f, 16f, 5f, 0f);
		Door("Inside", 1, 0f, 20f);
		var dialogs = Obj("Dialogs", 0f, 0f, 0f);
		Talk(Trigger("Goku talk", -8f, 8f, 3f, dialogs), diag, "Seven orbs are hidden on this island.");
		Talk(Trigger("Vegeta talk", -12f, 8f, 3f, dialogs), diag, "Place them on the altar in the house.");
		Talk(Trigger("Android 18 talk", -16f, 8f, 3f, dialogs), diag, "The old man inside has one more.");
		var spawn = Trigger("Summoning", 10f, 10f, 4f).AddComponent<DragonSpawn>();
		spawn.gameObject.AddComponent<AudioSource>();
		spawn.dialogs = dialogs;
		spawn.goku = Obj("Goku", -8f, 0f, 8f).transform;
		spawn.vegeta = Obj("Vegeta", -12f, 0f, 8f).transform;
		spawn.num18 = Obj("Android 18", -16f, 0f, 8f).transform;
		spawn.gokuSecond = Obj("Goku mark", 6f, 0f, 6f).transform;
		spawn.vegetaSecond = Obj("Vegeta mark", 10f, 0f, 5f).transform;
		spawn.num18Second = Obj("Android 18 mark", 14f, 0f, 6f).transform;
		// A 10 by 10 trigger centred on the 4 by 4 Summoning one, so a player walking in crosses
		// it first.
		spawn.barrera = Trigger("Barrier", 10f, 10f, 10f).transform;
		spawn.shenLong = Obj("Dragon", 10f, 5f, 16f, null, false);
		spawn.krillin = Obj("Krillin", 12f, 0f, 12f, null, false);
		spawn.blanco = Obj("Flash", 0f, 0f, 0f, null, false);
		spawn.skybox = new Material { name = "wish sky" };
		spawn.thunder = Clip("thunder");
		spawn.makeWish = Clip("makeWish");
		spawn.grantWish = Clip("grantWish");
		spawn.dbFlies = Clip("dbFlies");
		var balls = Obj("Orbs", 0f, 0f, 0f).AddComponent<SpawnBalls>();
		// Engine.Prefab takes orbs 0, 1, 2, 3 and 6 and their triggers out of the scene's objects,
		// so only copies take part; orb 4 is built in Inside.
		foreach (int n in new[] { 0, 1, 2, 3, 6 }) {
			balls.balls.Add(Engine.Prefab(Orb(n, "Orb " + n, 0f, 0f)).transform);
		}
		for (int i = 0; i < 6; i++) {
			// x alternates -20 and 20, and z = (i / 2 - 1) * 20: i 0 and 1 give -20, 2 and 3 give
			// 0, 4 and 5 give 20.
			balls.spawners.Add(Obj("spawner " + i, i % 2 == 0 ? -20f : 20f, 1f, (i / 2 - 1) * 20f).transform);
		}
		var gotenks = Obj("Gotenks", -20f, 0f, -10f).AddComponent<Gotenks>();
		Sound(gotenks.gameObject, "gotenks");
		gotenks.speed = new Vector3(0f, 0f, 1f);
		gotenks.spot1 = Obj("spot1", -25f, 0f, -25f).transform;
		gotenks.spot2 = Obj("spot2", -15f, 0f, -25f).transform;
		gotenks.spot3 = Obj("spot3", -25f, 0f, -15f).transform;
		gotenks.spot4 = Obj("spot4", -15f, 0f, -15f).transform;
		var trunks = Obj("Trunks", 5f, 0f, -10f).AddComponent<TrunksSounds>();
		trunks.gameObject.AddComponent<AudioSource>();
		trunks.sonido1 = Clip("trunks 1");
		trunks.sonido2 = Clip("trunks 2");
		trunks.sonido3 = Clip("trunks 3");
		Trigger("TV", 10f, -10f, 3f).AddComponent<TurnTV>().screen = Obj("Screen", 10f, 1f, -12f, null, false);
		var billboard = Obj("Billboard", -10f, 3f, -20f).AddComponent<BillboardManager>();
		billboard.AdId = 2104;
		billboard.adPlane = Obj("Billboard plane", -10f, 3f, -20f, billboard.gameObject);
		var banner = Obj("Banner", 0f, 0f, 0f).AddComponent<CustomAds>();
		banner.currentGameName = "Seven Orbs";
		// Matches the ad server's default address, port 8000 on 127.0.0.1.
		banner.url = "http://127.0.0.1:8000/";
		// The image below is a child of this hidden container, so it stays inactive in the
		// hierarchy until the container is shown.
		banner.AdContainer = Obj("Ad container", 0f, 0f, 0f, banner.gameObject, false);
		banner.image = Obj("Ad image", 0f, 0f, 0f, banner.AdContainer).AddComponent<Image>();
		banner.image.gameObject.AddComponent<RectTransform>();
	}

	static void Inside() {
		var diag = Common(30f, 0f, 0f, 0f, -10f, 5f, -5f, -5f, -5f);
		Door("Out", 2, 0f, -13f);
		Sound(Obj("Inside", 0f, 0f, 0f), "summoning");
		var roshi = Trigger("Roshi", -5f, 0f, 3f);
		Talk(roshi, diag, "Stay with me a while and you may earn something.");
		// EnterAds shares Roshi's object with its Dialogo, and trigger messages reach every
		// behaviour there, so both react.
		var ads = roshi.AddComponent<EnterAds>();
		ads.maxTime = 3f;
		// Given in world coordinates, so it sits at y 1.5, half a unit above the trigger centre it
		// is parented to.
		ads.db = Obj("ESF6", -5f, 1.5f, 0f, roshi);
		ads.fill = Bar("Roshi", out ads.progressBar);
		var control = Obj("AdController", 0f, 0f, 0f).AddComponent<AdNetworkControl>();
		control.roshi = roshi;
		Sound(control.gameObject, "reward");
		var altar = Trigger("Altar", 5f, 0f, 3f).AddComponent<PonerEsferas>();
		Sound(altar.gameObject, "complete");
		altar.fill = Bar("Altar", out altar.progressBar);
		altar.esferas = new Transform[7];
		for (int i = 0; i < 7; i++) {
			altar.esferas[i] = Obj("Placed " + i, 5f, 1.5f, 0f, altar.gameObject, false).transform;
		}
		Orb(4, "ESF5", 0f, 6f);
	}

	/// <summary>
	/// Builds what both scenes share and returns the hidden dialog panel for Talk; spawns must hold
	/// four x, z pairs.
	/// </summary>
	static GameObject Common(float size, params float[] spawns) {
		// A solid floor 1 tall centred at y -0.5, so its top is y 0, where
		// CharacterController.Move stops a fall.
		Box(Obj("Floor", 0f, -0.5f, 0f), size, 1f, size, false).tag = "Piso";
		var player = Obj("Player", 0f, 0f, 0f);
		player.tag = "Player";
		Obj("Camera", 0f, 1.6f, 0f, player);
		// Engine.Step tests only character controllers against triggers, and the player is the
		// only one built, so triggers react to it alone.
		player.AddComponent<CharacterController>();
		Sound(player, "waves");
		var move = player.AddComponent<Move>();
		var at = new Transform[4];
		for (int i = 0; i < 4; i++) {
			at[i] = Obj("spawn" + i, spawns[2 * i], 0f, spawns[2 * i + 1]).transform;
		}
		(move.spawn0, move.spawn1, move.spawn2, move.spawn3) = (at[0], at[1], at[2], at[3]);
		move.rotationGO = Obj("rotationGO", 0f, 0f, 0f).transform;
		var steps = Box(Obj("footsteps", 0f, 0.1f, 1.5f), 1f, 0.2f, 1f, false);
		steps.AddComponent<SpriteRenderer>();
		move.footsteps = steps.transform;
		move.black = new Color(0f, 0f, 0f);
		move.green = new Color(0f, 1f, 0f);
		move.skybox = new Material { name = "summoning sky" };
		move.groundHit = Clip("groundHit");
		move.jump = Clip("jump");
		move.poster = Obj("poster", 0f, 0f, 0f, null, false);
		Sound(Obj("Music", 0f, 0f, 0f), "music").gameObject.tag = "Music";
		var diag = Obj("Dialog", 0f, 0f, 0f, null, false);
		Obj("Image", 0f, 0f, 0f, diag).AddComponent<Image>();
		Obj("Text", 0f, 0f, 0f, diag).AddComponent<Text>();
		return diag;
	}

	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, bool active = true) {
		var g = new GameObject(name) { activeSelf = active };
		// Parent first, then position: the setter turns world coordinates into an offset from the
		// current parent, so the given numbers stay world coordinates.
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(GameObject g, float x, float y, float z, bool trigger) {
		var box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return g;
	}

	static GameObject Trigger(string name, float x, float z, float size, GameObject parent = null) {
		// Centred at y 1 and 4 tall, a trigger spans y -1 to 3, which holds a player standing at y
		// 0.
		return Box(Obj(name, x, 1f, z, parent), size, 4f, size, true);
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static AudioSource Sound(GameObject g, string clip) {
		var sound = g.AddComponent<AudioSource>();
		sound.clip = Clip(clip);
		return sound;
	}

	static void Talk(GameObject g, GameObject diag, string line) {
		var talk = g.AddComponent<Dialogo>();
		talk.diag = diag;
		talk.face = new Sprite { name = g.name };
		talk.text = line;
	}

	static Image Bar(string name, out GameObject bar) {
		bar = Obj(name + " bar", 0f, 0f, 0f, null, false);
		return Obj("Fill", 0f, 0f, 0f, bar).AddComponent<Image>();
	}

	static void Door(string level, int pos, float x, float z) {
		var door = Trigger("Door to " + level, x, z, 2f).AddComponent<Entrar>();
		door.level = level;
		door.pos = pos;
		door.fill = Bar("Door to " + level, out door.progressBar);
	}

	static GameObject Orb(int n, string name, float x, float z) {
		var orb = Obj(name, x, 1f, z);
		var trigger = Trigger("trigger", x, z, 2f, orb);
		Sound(trigger, "orb " + n);
		trigger.AddComponent<DragonBalls>().esfera = n;
		return orb;
	}
}
