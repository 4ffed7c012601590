// The game's scenes and prefabs, built in code in build order: just the objects that the scripts
// find by name or tag or take in public fields, with blank placeholders for the art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	/// <summary>
	/// Scenes keep the order added: Host.Start with no name opens the first, "boot", and
	/// Application.LoadLevel(index) looks scenes up by position, so inserting one shifts every
	/// later index.
	/// </summary>
	public static void Register()
	{
		// The stub's layer list already holds eight names, so "DisabledUI" becomes layer 8 for
		// LayerMask.NameToLayer.
		Host.AddLayer("DisabledUI");
		Host.AddScene("boot", () => new GameObject("StartLoad").AddComponent<StartLoad>());
		Host.AddScene("start", Start);
		Host.AddScene("LevelLoad", Loading);
		Host.AddScene("AsyncLevelLoad", Loading);
		Host.AddScene("sovhoz", Sovhoz);
		Host.AddScene("range", Range);
		Host.AddScene("zombies", () =>
		{
			MakeCamera("Main Camera", Vector3.zero, false, 0, "MainCamera");
			new GameObject("GuiTextZombie").AddComponent<GuiTextZombie>();
		});
	}

	static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// The sprite takes the object's name, which Host.Show prints in brackets.
	/// </summary>
	static GameObject Picture(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
	{
		GameObject go = Make(name, position, tag, parent);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		return go;
	}

	/// <summary>
	/// The MeshRenderer matters: Host.Show lists only objects with an enabled Renderer, printing a
	/// TextMesh's text in quotes.
	/// </summary>
	static GameObject Label(string name, string text, Vector3 position, string tag = "Untagged")
	{
		GameObject go = Make(name, position, tag);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	/// <summary>
	/// The 1.6 by 0.8 box is what the stub's raycast hits, so clicks reach the button's scripts;
	/// buttons one unit apart leave 0.2 between boxes.
	/// </summary>
	static GameObject Button(string name, string text, Vector3 position, string tag = "Untagged")
	{
		GameObject go = Label(name, text, position, tag);
		go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.8f, 0.2f);
		return go;
	}

	/// <summary>
	/// Depth orders cameras for clicks, highest first, so a depth-1 UI camera is tried before a
	/// depth-0 main one.
	/// </summary>
	static Camera MakeCamera(string name, Vector3 position, bool orthographic, float depth, string tag)
	{
		Camera camera = Make(name, position, tag).AddComponent<Camera>();
		camera.orthographic = orthographic;
		camera.depth = depth;
		return camera;
	}

	static void Start()
	{
		Camera camera = MakeCamera("Main Camera", Vector3.zero, true, 0, "MainCamera");
		GameObject menu = new GameObject("levelSelect");
		levelSelect select = menu.AddComponent<levelSelect>();
		menu.AddComponent<MyIAPManager>();
		Picture("Hand", new Vector3(3, 4, 5)).AddComponent<AudioSource>();
		new GameObject("ClickSound").AddComponent<AudioSource>();
		select.levelcamera = camera;
		select.mainUi = new[] { Button("Start", "Start", new Vector3(-6, 3, 5)), Button("QualitySettingsHolder", "Quality", new Vector3(-6, 2, 5)), Button("Quality", "", new Vector3(-6, 1, 5)) };
		// The title comes first, so with the six names QualitySettings.names gives here the list
		// has seven entries, placed from y 4 for the title down to y -2 for the last.
		string[] qualities = new[] { "Quality Title" }.Concat(QualitySettings.names).ToArray();
		select.qualityUi = qualities.Select((q, k) => Button(q, q, new Vector3(0, 4 - k, 5))).ToArray();
		select.startUi = new[] { Button("Continue_Start", "Continue", new Vector3(6, 3, 5)), Button("Start Over", "Start Over", new Vector3(6, 2, 5)), Button("Area Select", "Area Select", new Vector3(6, 1, 5)) };
		select.areaChooseUi = new[] { Button("Area1", "Area 1", new Vector3(6, -1, 5)), Button("Area2", "Area 2", new Vector3(6, -2, 5)), Button("Area Back", "Back", new Vector3(6, -3, 5)) };
		select.premiumUi = new[] { Button("Premium Holder", "Premium", new Vector3(-6, -3, 5)) };
		select.resetUi = new[] { Button("Reset Yes", "Yes", new Vector3(-3, -4, 5)), Button("Reset No", "No", new Vector3(-1, -4, 5)) };
		// The dialog and its purchaseText child leave the scene together, since Host.Prefab
		// recurses into children, and Resources.Load finds them again under "PurchaseDialog".
		GameObject dialog = Make("PurchaseDialog", new Vector3(0, -2, 4));
		dialog.AddComponent<MeshRenderer>();
		Label("purchaseText", "", new Vector3(0, -2, 3.9f)).transform.parent = dialog.transform;
		Host.Prefab(dialog, true);
	}

	static void Loading()
	{
		MakeCamera("Main Camera", Vector3.zero, true, 0, "MainCamera");
		Label("Progress", "", new Vector3(0, 2, 5));
		new GameObject("LevelLoad").AddComponent<LoadLevel>();
		GameObject button = Button("StartButton", "Start", new Vector3(0, -3, 5));
		button.AddComponent<AsyncLoadStartButton>();
		button.AddComponent<AudioSource>();
	}

	// The resources and the gun that both shooting scenes use.
	static GameVariables Gun(ShootControl shoot, Camera ui)
	{
		// Each becomes a resource under its own name, so Resources.Load("reload") finds it;
		// Picture gives each a sprite of that name.
		foreach (string name in new[] { "BulletHole", "reload", "checkpoint", "checkpoint_disabled" })
			Host.Prefab(Picture(name, Vector3.zero), true);
		GameObject heart = Picture("heart", Vector3.zero, "MainUI");
		heart.AddComponent<Animation>();
		Host.Prefab(heart, true);
		GameObject spill = Picture("bloodspill", Vector3.zero);
		spill.AddComponent<Animation>();
		spill.AddComponent<BloodSpill>();
		Host.Prefab(spill, true);
		// Resources.Load must ask for "GunBarell" exactly; the BarellSprite child is taken out of
		// the scene with it.
		GameObject barrel = Make("GunBarell", Vector3.zero);
		barrel.AddComponent<Animation>();
		Picture("BarellSprite", Vector3.zero, "Untagged", barrel.transform);
		Host.Prefab(barrel, true);
		shoot.orthoCamera = ui;
		shoot.gun_bullets = Enumerable.Range(0, 7).Select(n => new Sprite("bullets" + n)).ToArray();
		for (int i = 0; i < 3; i++) shoot.gameObject.AddComponent<AudioSource>();
		return shoot.gameObject.AddComponent<GameVariables>();
	}

	static void Range()
	{
		MakeCamera("Main Camera", new Vector3(0, 1.6f, 0), false, 0, "MainCamera");
		// The UI camera sits 1000 units along x, far outside the main camera's view, so objects
		// placed near x 1000 show only through it.
		Camera ui = MakeCamera("UI Camera", new Vector3(1000, 0, 0), true, 1, "Untagged");
		Gun(new GameObject("gm").AddComponent<ShootingRangeShootControl>(), ui);
		// With orthographic size 5 and the stub's 16:9 screen, the UI view spans x ±8.9 and y ±5
		// around the camera, so the sign at offset (4, -3) fits.
		GameObject sign = Picture("shakeSign", new Vector3(1004, -3, 1));
		sign.AddComponent<Animation>();
		sign.AddComponent<ShakeShootingRange>();
		new GameObject("metalBam").AddComponent<AudioSource>();
		Label("score", "", new Vector3(1006, 4, 1)).AddComponent<ShootingRangeScore>();
		// Four targets with n from 1 to 4 stand at x = 3n - 7.5, i.e. -4.5, -1.5, 1.5 and 4.5, ten
		// units ahead; as non-resource prefabs they leave the scene and are held only in the
		// manager's targets array.
		new GameObject("ShootingRangeManager").AddComponent<ShootingRangeManager>().targets = Enumerable.Range(1, 4).Select(n =>
		{
			GameObject target = Make("target" + n, new Vector3(3 * n - 7.5f, 1.6f, 10), "Enemy");
			target.AddComponent<MeshRenderer>();
			target.AddComponent<BoxCollider>();
			target.AddComponent<Animation>();
			TargetHit hit = target.AddComponent<TargetHit>();
			hit.target_in = "target_in";
			hit.target_out = "target_out";
			return Host.Prefab(target);
		}).ToArray();
	}

	/// <summary>
	/// Waypoint k sits at z = 0.3k, and Spawn positions use the same spacing.
	/// </summary>
	const float spacing = 0.3f;

	/// <summary>
	/// The box is centred one unit up and two tall, spanning from the pivot to y 2; the prefab is
	/// not a resource, so it is reached only through the returned object.
	/// </summary>
	static GameObject Zombie(string name, ZombieType.Type type)
	{
		GameObject zombie = Make(name, Vector3.zero, "Enemy");
		zombie.AddComponent<MeshRenderer>();
		zombie.AddComponent<Animator>();
		zombie.AddComponent<Rigidbody>();
		BoxCollider box = zombie.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1, 2, 1);
		zombie.AddComponent<AudioSource>();
		zombie.AddComponent<AudioSource>();
		zombie.AddComponent<ZombieType>().zombieType = type;
		// Only the Shooter type gets a Shooter; its projectileResourceName must match the "knife"
		// resource made in Sovhoz.
		if (type == ZombieType.Type.Shooter)
		{
			Shooter shooter = zombie.AddComponent<Shooter>();
			shooter.projectileResourceName = "knife";
			shooter.waitAfterAttackAnimation = 0.5f;
		}
		zombie.AddComponent<ZombieBehavior>().hitLength = 0.5f;
		return Host.Prefab(zombie);
	}

	// One zombie to spawn at waypoint k: from `ahead` units in front to `stop` units in front.
	static void Spawn(MovingModel waypoint, int k, GameObject prefab, float x, float ahead, float stop, bool down = false)
	{
		// Positions are k * spacing plus the offsets, so they line up with waypoint k only when k
		// is the waypoint's own index; for waypoint 1 with ahead 9 and stop 3 the zombie starts at
		// z 9.3 and ends at z 3.3.
		waypoint.instantiatableArray.Add(new InstantiatableModel
		{
			prefab = prefab.transform,
			position = new Vector3(x, 0, k * spacing + ahead),
			endPosition = new Vector3(x, 0, k * spacing + stop),
			isDownAtStart = down
		});
	}

	static void Sovhoz()
	{
		Camera ui = MakeCamera("UI Camera", new Vector3(1000, 0, 0), true, 1, "Untagged");
		GameObject gm = new GameObject("gm");
		gm.AddComponent<HashIDs>();
		gm.AddComponent<UiChanger>();
		gm.AddComponent<GameHardSetup>();
		Gun(gm.AddComponent<ShootControl>(), ui);
		GameObject knife = Make("knife", Vector3.zero, "Projectile");
		knife.AddComponent<MeshRenderer>();
		knife.AddComponent<BoxCollider>();
		knife.AddComponent<AudioSource>();
		knife.AddComponent<Projectile>();
		Host.Prefab(knife, true);
		GameObject walker = Zombie("walker", ZombieType.Type.Walker);
		GameObject shooter = Zombie("shooter", ZombieType.Type.Shooter);
		GameObject eater = Zombie("Yaku", ZombieType.Type.Eater);

		GameObject route = new GameObject("PlayerRoute");
		WayPointKeeper keeper = route.AddComponent<WayPointKeeper>();
		keeper.levelName = "sovhoz";
		keeper.checkpoints = new List<int> { 0, 4 };
		keeper.array = new List<MovingModel>();
		// 230 waypoints, children of PlayerRoute, run from z 0 to z 68.7 (229 × 0.3) at eye height
		// 1.6.
		for (int k = 0; k < 230; k++)
			keeper.array.Add(Make("Waypoint " + k, new Vector3(0, 1.6f, k * spacing), "Player Waypoint", route.transform).AddComponent<MovingModel>());
		Spawn(keeper.array[1], 1, walker, -1, 9, 3);
		// With ahead and stop both 6, the shooter's start and end positions coincide at z 6.6.
		Spawn(keeper.array[2], 2, shooter, 1, 6, 6);
		Spawn(keeper.array[3], 3, walker, 0, 4, 3, true);
		// The eater at waypoint 5 goes from z 7.5 to z 3.5; EatersModel below uses the same index
		// 5.
		Spawn(keeper.array[5], 5, eater, 0, 6, 2);
		keeper.array[7].isCinematic = true;
		keeper.array[7].cinematicPhrase = "Sovhoz. Morning.";
		keeper.array[229].pause = 1e6f;

		Camera main = MakeCamera("Main Camera", new Vector3(0, 1.6f, 0), false, 0, "MainCamera");
		main.gameObject.AddComponent<MovingData>();
		main.gameObject.AddComponent<AudioSource>().Play();
		main.gameObject.AddComponent<NoiseAndScratches>().enabled = false;
		// Player is a child of the main camera at the same position, so it moves with the camera;
		// its box is a 0.5 cube.
		GameObject player = Make("Player", main.transform.position, "Player", main.transform);
		player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.orthoCamera = ui;
		health.mainCamera = main;

		// UI anchor one unit ahead of the UI camera, at the centre of its view; every pause,
		// game-over and won item is placed by offset from it.
		Vector3 corner = new Vector3(1000, 0, 1);
		GameObject pause = Picture("pause", corner, "MainUI");
		pause.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.2f);
		PauseScript menu = pause.AddComponent<PauseScript>();
		menu.orthoCamera = ui;
		pause.AddComponent<PauseToCorner>().orthoCamera = ui;
		// The title starts hidden: a disabled renderer keeps it out of Host.Show.
		Label("pauseMenu", "Paused", corner + new Vector3(0, 3.5f, 0.2f), "MainUI").GetComponent<Renderer>().enabled = false;
		// Menu rows run at y 2.5, 1.5, 0.5 and -0.5 below the title at 3.5; the confirmations sit
		// four units either side on the quit and restart rows.
		menu.mainMenu = new[] { Button("resume", "Resume", corner + new Vector3(0, 2.5f, 0), "MainUI"), Button("quit", "Quit", corner + new Vector3(0, 1.5f, 0), "MainUI"), Button("restart", "Restart", corner + new Vector3(0, 0.5f, 0), "MainUI") };
		menu.purchaseMenu = new[] { Button("premium", "Premium", corner + new Vector3(0, -0.5f, 0), "MainUI") };
		menu.quitMenu = new[] { Button("quit yes", "Yes", corner + new Vector3(-4, 1.5f, 0), "MainUI"), Button("quit cancel", "Cancel", corner + new Vector3(4, 1.5f, 0), "MainUI") };
		menu.restartMenu = new[] { Button("restart yes", "Yes", corner + new Vector3(-4, 0.5f, 0), "MainUI"), Button("restart cancel", "Cancel", corner + new Vector3(4, 0.5f, 0), "MainUI") };
		new GameObject("ClickSound").AddComponent<AudioSource>();
		Picture("Shake Icon", corner + new Vector3(-2, -3.5f, 0), "MainUI");
		Label("Shake Text", "Shake!", corner + new Vector3(0, -3.5f, 0), "MainUI");
		// The game-over buttons share row 2.5 with Resume at x -4, -2 and 2, and the won Exit at x
		// 4; at 1.6 wide none of their boxes overlap Resume's, which spans x -0.8 to 0.8.
		GameObject restartCheckpoint = Button("Restart Checkpoint", "Restart from checkpoint", corner + new Vector3(-4, 2.5f, 0), "MainUI");
		restartCheckpoint.AddComponent<RestartFromCheckpoint>();
		GameObject restartLevel = Button("Restart Level", "Restart level", corner + new Vector3(-2, 2.5f, 0), "MainUI");
		restartLevel.AddComponent<RestartLevelScript>();
		GameObject exit = Button("Exit", "Exit", corner + new Vector3(2, 2.5f, 0), "MainUI");
		exit.AddComponent<ExitToMenuScript>();
		health.gameOverMenu = new[] { Label("Game Over", "Game over", corner + new Vector3(-3, 3.5f, 0), "MainUI"), restartCheckpoint, restartLevel, exit };
		GameObject wonExit = Button("Won Exit", "Exit", corner + new Vector3(4, 2.5f, 0), "MainUI");
		wonExit.AddComponent<ExitToMenuScript>();
		health.gameWonMenu = new[] { Label("Game Won", "You made it", corner + new Vector3(3, 3.5f, 0), "MainUI"), wonExit };

		// Index 5 matches the waypoint where the eater spawns; neededPosition z is 5 × 0.3 + 1 =
		// 2.5, one unit past that waypoint's z 1.5, at height 1.
		EatersModel model = Make("EatersModel", Vector3.zero).AddComponent<EatersModel>();
		model.index = 5;
		model.neededPosition = new Vector3(0, 1, 5 * spacing + 1);
		model.eulerRotation = new Vector3(20, 0, 0);
		new GameObject("EatersModelsHolder").AddComponent<EatersHolder>().eaters = new[] { model };
		GameObject extra = new GameObject("ExtraAudio");
		extra.AddComponent<FirstLevelExtraAudioHolder>();
		for (int i = 0; i < 3; i++) extra.AddComponent<AudioSource>();
		Picture("Crows", new Vector3(0, 8, 40)).AddComponent<Animation>();
		Picture("Mia1", new Vector3(2, 1, 55));
		// The ground box, 100 × 1 × 200 centred at y -0.5, has its top at y 0 and spans z -70 to
		// 130, under the whole route.
		Make("ground", new Vector3(0, -0.5f, 30)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 200);
		GameObject barrel = Make("barrel", new Vector3(-2.5f, 0.5f, 7), "Stuff");
		barrel.AddComponent<MeshRenderer>();
		barrel.AddComponent<BoxCollider>();
		barrel.AddComponent<Rigidbody>();
		barrel.AddComponent<AudioSource>();
		barrel.AddComponent<Stuff>();
		GameObject survivor = Make("survivor", new Vector3(2.5f, 1, 7), "Survivor");
		survivor.AddComponent<MeshRenderer>();
		survivor.AddComponent<BoxCollider>();
		survivor.AddComponent<Animation>();
		survivor.AddComponent<Survivor>();
		GameObject car = Make("car", new Vector3(-12, 0.5f, 30));
		car.AddComponent<MeshRenderer>();
		CarArrive arrive = car.AddComponent<CarArrive>();
		arrive.start = car.transform.position;
		arrive.finish = new Vector3(-4, 0.5f, 30);
	}
}
