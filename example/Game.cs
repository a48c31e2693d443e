// The host's part: builds scenes 0 Title, 1 Race and 2 Garage from the game's own classes (what Unity's scene
// files held), runs frames and reads the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Scene contents are built in code by Title, Race and Garage, which are reached only through Build
/// once Start registers it with the host; Do and Show form the command side.
/// </summary>
public static class Game {
	/// <summary>
	/// These are nine x positions 1.1 apart, from -4.4 to 4.4. Race copies them into the enemy
	/// generator and places coin set i at lanes[i] and candy set i at lanes[i % 9].
	/// </summary>
	static readonly float[] lanes = { -4.4f, -3.3f, -2.2f, -1.1f, 0f, 1.1f, 2.2f, 3.3f, 4.4f };
	// the scene's button wiring beyond NGUI's OnClick message
	static readonly Dictionary<string, Action> wiring = new Dictionary<string, Action>();

	/// <summary>
	/// The builder is registered before scene 0 is requested, so the title scene comes from
	/// Title().
	/// </summary>
	public static void Start() {
		Host.Reset();
		Host.Scenes = Build;
		Host.Load(0);
	}

	/// <summary>
	/// Clearing wiring first keeps the previous scene's button names from firing their handlers.
	/// Any number other than 0 or 1, not only 2, builds the garage.
	/// </summary>
	static void Build(int scene) {
		wiring.Clear();
		if (scene == 0) Title();
		else if (scene == 1) Race();
		else Garage();
	}

	// the active object of that name, or else an inactive one
	public static GameObject Find(string name) {
		// OrderBy sorts false before true, so active objects (key false) come first. Being stable,
		// it keeps Host.objects order among equals. No match gives null.
		return Host.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
	}

	public static void Wait(float seconds) {
		// Runs round(seconds / frameTime) frames, using Math.Round's default rounding to even. At
		// a frame time of 0.02, wait 1 runs 50 frames and wait 0.01 runs none.
		for (int i = 0; i < Math.Round(seconds / Host.frameTime); i++) Host.Frame();
	}

	// one typed command, then one frame (wait: frames for that many seconds)
	public static void Do(string line) {
		// Splits into at most two parts at the first space, so names with spaces such as "Store -
		// HP" reach arg whole.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Looked up for every command, though only click, press and release use it.
		GameObject target = Find(arg);
		switch (words[0]) {
			case "click":
				// Hidden objects are refused here, such as the exit window's buttons before the
				// window opens.
				if (target == null || !target.activeInHierarchy) { Console.WriteLine("no active " + arg); return; }
				// The object's own OnClick handlers run before the scene's wired action for that
				// name.
				target.SendMessage("OnClick");
				Action wired;
				if (wiring.TryGetValue(arg, out wired)) wired();
				break;
			case "press":
			case "release":
				// Unlike click, an inactive object is accepted here.
				if (target == null) { Console.WriteLine("no " + arg); return; }
				// The mouse is placed on the object's world position. Camera.ScreenToWorldPoint
				// returns its input unchanged, so a script converting the mouse point gets this
				// object's position back.
				Host.mousePosition = target.transform.position;
				if (words[0] == "press") Host.mouseDown = true; else Host.mouseUp = true;
				break;
			case "key":
				KeyCode key;
				// Parsing is case-sensitive, so "escape" is refused.
				if (!Enum.TryParse(arg, out key)) { Console.WriteLine("no key " + arg); return; }
				Host.keyDown = key;
				break;
			case "wait":
				float seconds;
				// Invariant culture makes "0.5" parse the same on every system locale.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait SECONDS"); return; }
				Wait(seconds);
				// Returns rather than breaks: the waited frames replace the one extra frame the
				// other commands get.
				return;
			// show also advances one frame after printing.
			case "show": Console.Write(Show()); break;
			// No frame is run; the read loop stops once Host.quit is set.
			case "quit": Host.quit = true; return;
			// Unknown or empty input prints the usage and runs no frame.
			default: Console.WriteLine("commands: click NAME, press NAME, release NAME, key Escape, wait SECONDS, show, quit"); return;
		}
		// Reached by click, press, release, key and show, each advancing exactly one frame.
		Host.Frame();
	}

	/// <summary>
	/// Prints one line per active widget, then the player position, clone counts and playing
	/// sources.
	/// </summary>
	public static string Show() {
		var text = new StringBuilder("scene " + Host.scene + "\n");
		List<GameObject> active = Host.Active().ToList();
		foreach (GameObject g in active) {
			// An object holding several of these widget types gets one line for each.
			if (g.GetComponent<UILabel>() != null) text.AppendLine("  " + g.name + ": \"" + g.GetComponent<UILabel>().text + "\"");
			// UISlider derives from UIProgressBar, so sliders such as HealthBar also print here,
			// as 0.000 to 1.000.
			if (g.GetComponent<UIProgressBar>() != null) text.AppendLine("  " + g.name + ": " + g.GetComponent<UIProgressBar>().value.ToString("0.000", CultureInfo.InvariantCulture));
			// Empty brackets mean the sprite widget has no sprite.
			if (g.GetComponent<UI2DSprite>() != null) text.AppendLine("  " + g.name + ": [" + (g.GetComponent<UI2DSprite>().sprite2D == null ? "" : g.GetComponent<UI2DSprite>().sprite2D.name) + "]");
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) text.AppendLine("  player at " + player.transform.position);
		// Clones are counted by name: three active "Enemy Car(Clone)" objects give "Enemy
		// Car(Clone) x3".
		var clones = active.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(c => c.Key + " x" + c.Count());
		text.AppendLine("  clones: " + string.Join(", ", clones));
		// The number is the source's 1-based place on its object. Countdown holds two sources, so
		// if only the second is playing, this prints "Countdown#2".
		var audio = active.SelectMany(g => g.GetComponents<AudioSource>().Select((a, i) => a.isPlaying ? g.name + "#" + (i + 1) : null)).Where(a => a != null);
		text.AppendLine("  playing: " + string.Join(", ", audio));
		return text.ToString();
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it, because
	/// Transform.position adds the parent's position.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", int layer = 0) {
		var g = new GameObject(name) { tag = tag, layer = layer };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	static UILabel Label(string name, GameObject parent = null) { return Add<UILabel>(Obj(name, parent: parent)); }

	/// <summary>
	/// Adds a trigger box of the given size, centred on the object.
	/// </summary>
	static Collider2D Box(GameObject g, float width, float height) {
		Collider2D box = Add<Collider2D>(g);
		box.size = new Vector2(width, height);
		box.isTrigger = true;
		return box;
	}

	/// <summary>
	/// Returns the same root so a registered prefab can be assigned in one expression.
	/// </summary>
	static GameObject Prefab(GameObject root) {
		Host.Prefab(root);
		return root;
	}

	/// <summary>
	/// Start leads to scene 2, the garage, not straight to the race.
	/// </summary>
	static void Title() {
		Add<SceneChanger>(Obj("Start")).nextSceneId = 2;
		Add<NGUILeaderboard>(Obj("Leaderboard"));
		Add<gotoWebURL>(Obj("MoreGames")).destinationURL = "https://play.google.com/store/apps";
	}

	/// <summary>
	/// The window starts hidden, and both buttons hold the same window reference.
	/// </summary>
	static UI2DSprite ExitWindow() {
		UI2DSprite window = Add<UI2DSprite>(Obj("ExitWindow"));
		window.gameObject.SetActive(false);
		Add<gameexit>(Obj("Exit_Yes", parent: window.gameObject)).exitWindow = window;
		Add<gameexit>(Obj("Exit_No", parent: window.gameObject)).exitWindow = window;
		return window;
	}

	/// <summary>
	/// Creates a hidden window whose OK button holds a reference back to it.
	/// </summary>
	static UI2DSprite Notice(string name) {
		UI2DSprite window = Add<UI2DSprite>(Obj(name));
		window.gameObject.SetActive(false);
		Add<NGUINotifyButton>(Obj("OK", parent: window.gameObject)).notificationWindows = window;
		return window;
	}

	static void Garage() {
		GameObject selector = Obj("CarSelector");
		Add<AudioSource>(selector);
		NGUISelectCar select = Add<NGUISelectCar>(selector);
		select.selectedCar_Stamina = Add<UIProgressBar>(Obj("Stamina"));
		select.selectedCar_Sprite = Add<UI2DSprite>(Obj("SelectedCar"));
		select.selectedCar_Price = Label("Price");
		select.playerCoin = Label("Coins");
		select.playerScore = Label("Score");
		UI2DSprite notEnough = Notice("NotEnoughCoinsWindow");
		GameObject buyCar = Obj("BuyCar");
		select.selectedCar_BuyButton = Add<UIButton>(buyCar);
		Add<UISprite>(buyCar);
		// BuyCar and the three store items share the price label, sprite, coin label and a single
		// not-enough-coins window.
		foreach (GameObject store in new[] { buyCar, Obj("Store - HP"), Obj("Store - Super Speed"), Obj("Store - Magnetic") }) {
			Add<AudioSource>(store);
			NGUIBuyCar buy = Add<NGUIBuyCar>(store);
			buy.selectedCarPrice = select.selectedCar_Price;
			buy.selectedCar_Sprite = select.selectedCar_Sprite;
			buy.notificationWindows = notEnough;
			buy.playerCoinIndicator = select.playerCoin;
		}
		GameObject badges = Obj("Badges");
		NGUIUpdateItemBadge badge = Add<NGUIUpdateItemBadge>(badges);
		badge.hpBadge = Label("HP-Badge", badges);
		badge.superspeedBadge = Label("SuperSpeed-Badge", badges);
		badge.magneticBadge = Label("Magnetic-Badge", badges);
		// The arrows carry no components, so clicking them runs only the wired selector methods
		// below.
		Obj("Car-Left");
		Obj("Car-Right");
		wiring["Car-Left"] = select.selectorLeft;
		wiring["Car-Right"] = select.selectorRight;
		NGUIPlayGame play = Add<NGUIPlayGame>(Obj("Play"));
		play.selectedCarSprite = select.selectedCar_Sprite;
		play.notificationHavetoBuyWindows = Notice("HaveToBuyWindow");
		select.exitWindow = ExitWindow();
	}

	static GameObject Particle(string tag, bool sound) {
		GameObject g = Obj(tag, tag: tag);
		Add<ParticleSystem>(g);
		Add<Renderer>(g);
		if (sound) Add<AudioSource>(g);
		return g;
	}

	/// <summary>
	/// Creates a rotating item with a square trigger box whose side is size.
	/// </summary>
	static GameObject Item(string name, int layer, float size, GameObject parent = null, float x = 0, float y = 0) {
		GameObject g = Obj(name, x, y, parent, layer: layer);
		Add<SpriteRenderer>(g);
		Add<Rigidbody2D>(g);
		Box(g, size, size);
		Add<ItemRotator>(g);
		return g;
	}

	static GameObject ItemSet(string name, string item, float x, float y, int count) {
		int gameitem = LayerMask.NameToLayer("gameitem");
		GameObject set = Obj(name, x, y, layer: gameitem);
		Add<destroyIfNoChild>(set);
		// Items stack upward 1.2 apart inside the set; a count of five gives y values 0, 1.2, 2.4,
		// 3.6 and 4.8.
		for (int i = 0; i < count; i++) Item(item, gameitem, 0.8f, set, 0, i * 1.2f);
		return Prefab(set);
	}

	static GameObject Road(string name, string tag) {
		GameObject road = Obj(name, tag: tag);
		Add<SpriteRenderer>(road);
		Add<moveRoad>(road).scrollSpeed = 10.4f;
		return Prefab(road);
	}

	static void Race() {
		int enemylayer = LayerMask.NameToLayer("enemylayer");
		// The MainCamera tag is what Camera.main looks for.
		Camera camera = Add<Camera>(Obj("Main Camera", tag: "MainCamera"));
		// ParticleCrashing appears in both lists, so two objects carry that tag, one with a sound
		// and one without; FindGameObjectWithTag returns whichever Host.Active lists first.
		foreach (string tag in new[] { "PowerUpMagnetic", "PowerUpCollected", "PowerUpSuperSpeed", "CoinTrailYellow", "CoinTrailRed", "ParticleCrashing" }) Particle(tag, true);
		foreach (string tag in new[] { "SmokePlayer", "CoinTrailBlue", "ParticleCrashing" }) Particle(tag, false);
		Add<Particle2D>(Particle("Particle2D", false));

		GameObject car = Obj("Player Car", 0, -4, tag: "Player");
		Add<SpriteRenderer>(car);
		Add<Rigidbody2D>(car);
		Box(car, 1, 2);
		PlayerController player = Add<PlayerController>(car);
		Add<PlayerNitrousController>(car);
		// The field is a child of the car, and Collider2D measures from world position, so the 8
		// by 8 box follows the car.
		GameObject field = Obj("MagneticField", parent: car);
		Add<MagneticController>(field);
		Box(field, 8, 8);

		player.mainCamera = camera;
		player.scoreCoinGui = Label("CoinScore");
		player.scoreCandyGui = Label("CandyScore");
		player.countdownGui = Label("Countdown");
		// Countdown gets two sources, which are told apart only by their order in GetComponents.
		Add<AudioSource>(player.countdownGui.gameObject);
		Add<AudioSource>(player.countdownGui.gameObject);
		player.healthBar = Add<UISlider>(Obj("HealthBar"));
		player.healthBarForeground = Add<UISprite>(Obj("HealthBarForeground", parent: player.healthBar.gameObject));
		player.thumbOfLevelIndicator = Add<UI2DSprite>(Obj("ThumbOfLevelIndicator"));
		GameObject over = Obj("GameOverWindow");
		player.gameOverWindow = Add<UISprite>(over);
		Add<AudioSource>(over);
		player.newHighSprite = Add<UISprite>(Obj("NewHigh", parent: over));
		player.newHighSprite.gameObject.SetActive(false);
		player.resultCandyScore = Label("ResultCandy", over);
		player.resultCoinScore = Label("ResultCoin", over);
		player.percentScore = Label("Percent", over);
		player.continueButton = Add<UISprite>(Obj("Continue", parent: over));
		Add<ContinueGameOver>(player.continueButton.gameObject).gameOverWindow = player.gameOverWindow;
		player.exitWindow = ExitWindow();
		// In the race, clicking Exit_No also runs setCurrentTimeScale, after its OnClick handlers.
		wiring["Exit_No"] = player.setCurrentTimeScale;

		GameObject badges = Obj("Badges");
		NGUIUpdateItemBadgeInGame badge = Add<NGUIUpdateItemBadgeInGame>(badges);
		badge.hpBadge = Label("HP-Badge", badges);
		badge.superspeedBadge = Label("SuperSpeed-Badge", badges);
		badge.magneticBadge = Label("Magnetic-Badge", badges);
		// Each name serves as both the button's object name and its supplyName.
		foreach (var supply in new[] { ("supply_hp", badge.hpBadge), ("supply_superspeed", badge.superspeedBadge), ("supply_magnetic", badge.magneticBadge) }) {
			GameObject button = Obj(supply.Item1);
			UsingSupplies use = Add<UsingSupplies>(button);
			use.supplyButton = Add<UISprite>(button);
			use.supplyBadge = supply.Item2;
			use.supplyName = supply.Item1;
		}

		// The instruction window and the play icon start hidden, leaving the pause icon shown.
		UISprite instructions = Add<UISprite>(Obj("InstructionWindow"));
		instructions.gameObject.SetActive(false);
		GameObject pause = Obj("Pause-Icon"), play = Obj("Play-Icon");
		play.SetActive(false);
		// Both icons get a manager holding the same four references.
		foreach (GameObject icon in new[] { pause, play }) {
			PauseAndPlayManager manager = Add<PauseAndPlayManager>(icon);
			manager.pauseButton = pause;
			manager.playButton = play;
			manager.windowInstruction = instructions;
			manager.MainCamara = camera;
		}
		// the instructions' continue, and the exit window's No, resume the race
		foreach (GameObject resume in new[] { Obj("Instruction-Continue", parent: instructions.gameObject), Find("Exit_No") }) {
			// Find("Exit_No") relies on ExitWindow() having run above. The button is inactive at
			// this point, which Find still returns when no active object of that name exists.
			continueOnClick go = Add<continueOnClick>(resume);
			go.pauseButton = pause;
			go.playButton = play;
			go.windowInstruction = instructions;
			go.MainCamara = camera;
		}

		int ui = LayerMask.NameToLayer("UI");
		// The arrows and nitrous icon sit on the UI layer at y -9 with the default 1 by 1 boxes.
		// inputManager's mask keeps only that layer: if UI is layer 5, the mask is 1 << 5 = 32.
		Add<LeftMovement>(Obj("Left-Arrow", -4, -9, layer: ui)).gameObject.AddComponent<Collider2D>();
		Add<RightMovement>(Obj("Right-Arrow", 4, -9, layer: ui)).gameObject.AddComponent<Collider2D>();
		Add<Collider2D>(Obj("Nitrous-Icon", 0, -9, layer: ui));
		Add<inputManager>(Obj("InputManager")).mask = 1 << ui;

		GameObject music = Obj("MusicController");
		for (int i = 0; i < 8; i++) Add<AudioSource>(music);
		Add<MusicController>(music);
		Add<LevelByTiming>(Obj("LevelByTiming")).levelMonitor = Add<UISlider>(Obj("LevelMonitor"));

		GameObject bonus = Obj("BonusDimond", layer: LayerMask.NameToLayer("bonuslayer"));
		Add<SpriteRenderer>(bonus);
		Box(bonus, 0.6f, 0.6f);
		Add<candyBonusController>(bonus);
		GameObject enemy = Obj("Enemy Car", layer: enemylayer);
		Add<SpriteRenderer>(enemy);
		Add<Rigidbody2D>(enemy);
		Box(enemy, 1, 2);
		Add<EnemyController>(enemy).candyBonusPrefab = Prefab(bonus);
		Add<SpriteRenderer>(Obj("NotificationEnemy", 0, -2, enemy));
		Particle("SmokeTrailEnemy", false).transform.parent = enemy.transform;
		EnemyGenerator enemies = Add<EnemyGenerator>(Obj("EnemyGenerator"));
		// ToArray makes a copy, so the generator never holds the static lanes array itself.
		enemies.xPositions = lanes.ToArray();
		enemies.enemyPrefab = Prefab(enemy);

		int poweruplayer = LayerMask.NameToLayer("poweruplayer");
		// Creates four power-up prefabs in this order, each a 1 by 1 item on poweruplayer.
		Add<PowerUpGenerator>(Obj("PowerUpGenerator")).PowerUpPrefab = new[] { "MagnetPrefab", "MedikitPrefab", "SuperSpeedPrefab", "BombPrefab" }.Select(n => Prefab(Item(n, poweruplayer, 1))).ToArray();

		CoinController coins = Add<CoinController>(Obj("CoinController"));
		// Creates eleven candy sets at y 12. Set i uses lanes[i % 9] and 3 + i % 3 candies, so
		// CandySet10 sits at -3.3 with 4 candies.
		coins.candySets = Enumerable.Range(0, 11).Select(i => ItemSet("CandySet" + i, "candyPrefab", lanes[i % 9], 12, 3 + i % 3)).ToArray();
		// Creates nine coin sets, one per lane, with five coins each.
		coins.coinsSets = Enumerable.Range(0, 9).Select(i => ItemSet("CoinSet" + i, "coinPrefab", lanes[i], 12, 5)).ToArray();

		GameObject boss = Obj("Boss", 0, -11);
		// Obj leaves z at 0; this line moves the boss to z -5.
		boss.transform.localPosition = new Vector3(0, -11, -5);
		Add<SpriteRenderer>(boss);
		Add<Rigidbody2D>(boss);
		BossController bossController = Add<BossController>(boss);
		bossController.bossHealthBar = Add<UISlider>(Obj("BossHealthBar"));
		// Unlike the boss, which has no collider, its thrown item has a 0.8 box on the enemy
		// layer.
		GameObject stuff = Obj("Boss Stuff 1", layer: enemylayer);
		Add<SpriteRenderer>(stuff);
		Add<Rigidbody2D>(stuff);
		Box(stuff, 0.8f, 0.8f);
		Add<BossAttack>(stuff);
		bossController.bossStuff = Prefab(stuff);

		GameObject background = Obj("RoadBackground");
		// Resources.Load gives null when the PNG is missing, leaving the background without a
		// sprite.
		Add<SpriteRenderer>(background).sprite = Resources.Load<Sprite>("Roads/road_grass_high");
		RoadBackground scroll = Add<RoadBackground>(background);
		scroll.scrollSpeed = 2;
		scroll.tileSizeY = 20;
		CustomLayer layer = Add<CustomLayer>(background);
		layer.LayerName = "Background";
		// A single spawn point at y 38.7 serves both road controllers.
		GameObject spawn = Obj("RoadSpawn", 0, 38.7f);
		RoadController roads = Add<RoadController>(Obj("RoadController"));
		roads.roadPrefab = Road("Road", "Untagged");
		roads.roadSpawn = spawn;
		RoadSetController sets = Add<RoadSetController>(Obj("RoadSetController"));
		// Only RoadSet copies carry the RoadSet tag; the plain road is untagged.
		sets.roadPrefabs = new[] { Road("RoadSet", "RoadSet") };
		sets.roadSpawn = spawn;
	}
}
