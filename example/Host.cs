// The host's part, which Unity and the scene files do in the real game: it builds the Menu and Game
// scenes and the zombie prefabs that the scripts load, then reads the player's input from standard
// input, one command a line, and prints a status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static Text wave, waveInfo, ammo;
	static Slider hp;
	static Behaviour[] texts;
	static GameObject[] buttons;

	static void Main()
	{
		Start ();
		Console.WriteLine (Status ());
		for (string line; (line = Console.ReadLine ()) != null;)
			Console.WriteLine (Command (line));
	}

	/// <summary>Registers the scenes and prefabs and loads the Menu scene.</summary>
	public static void Start()
	{
		Time.timeScale = 1;
		Engine.Scenes ["Menu"] = () => {
			new GameObject ("Menu").AddComponent<MenuController> ();
			new GameObject ("SubMenu").AddComponent<SubMenuController> ();
		};
		Engine.Scenes ["Game"] = BuildGame;
		foreach (string type in new[] { "strong", "fat", "regular" }) {
			GameObject zombie = Engine.Prefab ("Prefab/Zombie_live/Zombie_" + type, new GameObject ("Zombie_" + type) { tag = "Enemy" });
			zombie.AddComponent<Zombie> ().voice = new[] { new AudioClip { name = type + " groan" }, new AudioClip { name = type + " growl" } };
			zombie.AddComponent<ZombieMovement> ().DistanceForAttack = 2;
			zombie.AddComponent<MyEnemy> ();
			zombie.AddComponent<AudioSource> ();
			zombie.AddComponent<BoxCollider> ();
			NavMeshAgent agent = zombie.AddComponent<NavMeshAgent> ();
			agent.speed = 3;
			agent.stoppingDistance = 1.5f;
			Child ("Model", zombie).AddComponent<Animation> ();
			// Blank placeholder: there is no art for the dead model.
			Engine.Prefab ("Prefab/Zombie_dead/Zombie_" + type, new GameObject ("Zombie_" + type));
		}
		Engine.Load ("Menu");
	}

	static void BuildGame()
	{
		GameObject player = new GameObject ("Player") { tag = "Player" };
		player.AddComponent<TPSA_AI_Eyes> ();
		player.AddComponent<AutoAim> ();
		PlayerHealth life = player.AddComponent<PlayerHealth> ();
		WeaponController weapons = Child ("Weapon Camera", player).AddComponent<WeaponController> ();
		weapons.Weapons = new[] {
			new Weapon { Damage = 25, ClipSize = 12, TimeBetweenShots = 0.25f },
			new Weapon { Damage = 40, ClipSize = 30, TimeBetweenShots = 0.1f }
		};
		Child ("Main Camera", player).AddComponent<Camera> ().gameObject.tag = "MainCamera";
		GameObject selector = new GameObject ("SwitchWeapon");
		GameObject[] icons = selector.AddComponent<SwitchWeapon> ().Icons = new[] { Child ("PistolIcon", selector), Child ("RifleIcon", selector) };
		icons [1].SetActive (false);

		GameController game = weapons.Controller = life.Controller = new GameObject ("GameController").AddComponent<GameController> ();
		game.gameObject.AddComponent<ShowAd> ();
		texts = new Behaviour[] {
			game.youWinText = Label ("YouWin"), game.pauseText = Label ("Paused"), game.pauseTextShadow = Label ("PausedShadow"),
			game.youLoseText = Label ("YouLose"), game.youLoseShadowText = Label ("YouLoseShadow")
		};
		buttons = new[] {
			game.PanelPause = Button ("PanelPause", false), game.ReplayButton = Button ("Replay", false), game.MenuButton = Button ("Menu", false),
			game.BackButton = Button ("Back", false), game.PauseButton = Button ("PauseButton", true), icons [0], icons [1]
		};

		SpawnController spawn = new GameObject ("SpawnController").AddComponent<SpawnController> ();
		spawn.WaveLabel = wave = Label ("Wave");
		spawn.WaveLabelShadow = Label ("WaveShadow");
		spawn.WaveInfoLable = waveInfo = Label ("WaveInfo", true);
		new GameObject ("ZombieSpawner").AddComponent<ZombieSpawner> ();

		HealthWidget health = new GameObject ("HealthBar").AddComponent<HealthWidget> ();
		life.HealthBar = health.gameObject;
		health.hp_bar = hp = new GameObject ("HP").AddComponent<Slider> ();
		health.shadow = new GameObject ("HPShadow").AddComponent<Image> ();
		health.Live_icon = new GameObject ("LiveIcon");
		health.Live_icon.AddComponent<Animator> ();
		health.Live_icon.AddComponent<RectTransform> ();
		ammo = Label ("AmmoLabel", true);
		weapons.AmmoLabel = ammo.gameObject;
		ammo.gameObject.AddComponent<MyAmmo> ();

		foreach (Vector3 at in new[] { new Vector3 (0, 0, 10), new Vector3 (-12, 0, -4), new Vector3 (9, 0, -8) }) {
			GameObject building = new GameObject ("Building") { tag = "Building" };
			building.transform.position = at;
			building.AddComponent<BoxCollider> ().size = new Vector3 (6, 10, 2);
		}
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static Text Label(string name, bool shown = false)
	{
		Text label = new GameObject (name).AddComponent<Text> ();
		label.enabled = shown;
		return label;
	}

	static GameObject Button(string name, bool shown)
	{
		GameObject button = new GameObject (name);
		button.SetActive (shown);
		return button;
	}

	/// <summary>Runs one line of input and returns the status line, or says that it can't read it.</summary>
	public static string Command(string line)
	{
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, n = 0;
		bool number = word.Length > 1 && float.TryParse (word [^1], NumberStyles.Float, CultureInfo.InvariantCulture, out n);
		if (word.Length == 2 && number && word [0] == "wait")
			Engine.Run (n);
		else if (word.Length == 2 && number && word [0] == "turn")
			Turn (GameObject.FindGameObjectWithTag ("Player").transform, Quaternion.AngleAxis (n, Vector3.up));
		else if (word.Length == 3 && number && (word [0] == "click" || word [0] == "touch") && float.TryParse (word [1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			bool touch = word [0] == "touch";
			Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
			Input.mousePosition = new Vector3 (x, n, 0);
			Input.mouseButtonDown = !touch;
			Input.touches = touch ? new[] { new Touch { position = Input.mousePosition, phase = TouchPhase.Began } } : new Touch[0];
			Engine.Frame ();
			Input.mouseButtonDown = false;
			Input.touches = new Touch[0];
		} else if ((word.Length == 2 || word.Length == 3 && number) && GameObject.Find (word [0]) is GameObject target) {
			// A UI button calls the method on its object at the start of a frame.
			target.SendMessage (word [1], word.Length == 3 ? n : null);
			Engine.Frame ();
		} else
			return "can't read: " + line;
		return Status ();
	}

	static void Turn(Transform t, Quaternion turn)
	{
		t.rotation = turn * t.rotation;
		t.children.ForEach (child => Turn (child, turn));
	}

	static string Status()
	{
		string status = Engine.Scene + " x" + Time.timeScale;
		if (Engine.Scene != "Game")
			return status;
		string shown = string.Join (" ", texts.Where (t => t.enabled).Select (t => t.gameObject).Concat (buttons.Where (b => b.activeSelf)).Select (g => g.name));
		return status + " | " + (wave.enabled ? wave.text : "-") + " | " + waveInfo.text + " | HP " + hp.value.ToString ("0.00") + " | " + ammo.text
			+ " | shown: " + shown + " | zombies " + Engine.Objects ().Count (g => g.tag == "Enemy");
	}
}
