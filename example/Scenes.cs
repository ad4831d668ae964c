// The six scenes in build order (0 MainMenu, 1 Store, 2 to 5 Level0 to Level3), built out of the
// game's own classes as the Unity scenes hold them, with named placeholders for art and sound.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene from the game's own component classes. Level index i maps to names ending
/// "Level" + (i + 1), so Level0 asks for GroupDecor1Level1 and land1.
/// </summary>
public static class Scenes
{
	// Names that DecorationGenerator asks the pool for, by level, from its constants and ranges.
	private static readonly string[] Roads = { "roadLevel1", "level2_road", "roadLevel3", "leve4_road" };
	/// <summary>
	/// How many GroupDecor prefabs each level has, numbered from 1. Level 0 gets GroupDecor1Level1
	/// to GroupDecor13Level1.
	/// </summary>
	private static readonly int[] Decors = { 13, 5, 5, 6 };
	/// <summary>
	/// How many GroupObstacles prefabs each level has, numbered from 1 in the same way as Decors.
	/// </summary>
	private static readonly int[] Obstacles = { 14, 6, 4, 5 };
	/// <summary>
	/// Levels 2 and 3 have no top-view prefabs, so their empty arrays add nothing to the pool.
	/// </summary>
	private static readonly string[][] TopViews =
	{
		new[] { "pipe", "bridgeLevel1", "railroad", "overpass" },
		new[] { "bridge", "bridge2" },
		new string[0],
		new string[0]
	};
	private static readonly string[][] FixedDecors =
	{
		new[] { "liana" },
		new[] { "glass_crap", "level_2_Banner" },
		new[] { "level_3_pie", "level_3_railroad" },
		new[] { "level_4_arch", "level_4_bridge", "level_4_railroad", "level_4_pie", "wire" }
	};
	private static readonly string[] Bonuses =
	{
		"blueEnergyBonus", "freezeBonus", "greenEnergyBonus", "healthBonus", "magnetBonus", "redEnergyBonus", "speedBonus", "x2Bonus"
	};
	/// <summary>
	/// Order matters: Energy picks the colour as (v + k) % 3, so a variant of three pickups holds
	/// one of each.
	/// </summary>
	private static readonly string[] Colours = { "Red", "Green", "Blue" };

	static Scenes()
	{
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Store", Store);
		for (int i = 0; i < 4; i++)
		{
			// The copy is needed because a for loop shares one variable across iterations. Without
			// it, every lambda would see 4 and Roads[4] would throw.
			int level = i;
			Engine.AddScene("Level" + level, () => Level(level));
		}
	}

	/// <summary>
	/// Loads a scene and runs its first frame, so it is as a player first sees it.
	/// </summary>
	public static void Load(string scene)
	{
		Engine.Load(scene);
		// One frame runs so the scene's first frame has run before the caller looks at it.
		Engine.Frames(1);
	}

	private static void MainMenu()
	{
		Common();
		Button("musicButton", "musicOn", -1.5f, 0, null).AddComponent<MenuMusicButton>().sprites = Sprites("musicOn", "musicOff");
		Button("soundButton", "soundOn", 1.5f, 0, null).AddComponent<MenuSoundButton>().sprites = Sprites("soundOn", "soundOff");
	}

	private static void Store()
	{
		var camera = Common();
		var store = camera.gameObject.AddComponent<StoreCameraController>();
		store.buttonBack = Button("back", "back", -2, -4, camera);
		store.buttonSelect = Button("select", "select", 2, -4, camera);
		store.moneyLabel = Label("money", 0, 4, camera);
		store.priceText = new List<TextMesh>();
		store.hpText = new List<TextMesh>();
		store.coins = new List<GameObject>();
		store.ticks = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			// Bikes stand 8 apart, so the store camera rests at x 0, 8 or 16.
			Show(Make("bike" + i, 8 * i, 0, null), "bike" + i);
			store.priceText.Add(Label("price" + i, 8 * i, -2, null));
			store.hpText.Add(Label("hp" + i, 8 * i, -2.5f, null));
			store.coins.Add(Show(Make("coin" + i, 8 * i + 1.5f, -2, null), "coin"));
			store.ticks.Add(Show(Make("tick" + i, 8 * i, 2, null), "tick"));
		}
		store.sprites = Sprites("back", "backPressed", "buy", "buyPressed", "select", "selectPressed");
	}

	private static void Level(int level)
	{
		var camera = Common();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("ObjectPool").AddComponent<ObjectPool>().objectPrefabs = Prefabs(level);

		var player = Show(Make("Player", 0, 0, null), "bike0");
		player.tag = "player";
		Box(player, false, 1, 1);
		// The 6 by 6 trigger reaches 3 units to each side of the bike, so a pickup 2.5 to the side
		// is inside it.
		Box(Make("magneet", 0, 0, player.transform), true, 6, 6).gameObject.tag = "player_magneet";
		// The parent setter keeps the world position, so the camera keeps z -10 while following
		// the bike.
		camera.parent = player.transform;
		var controller = player.AddComponent<PlayerController>();
		controller.sprites = Sprites("bike0", "bike1", "bike2");
		controller.decorationGenerator = camera.gameObject.AddComponent<DecorationGenerator>();
		controller.decorationGenerator.playerController = controller;
		controller.cameraShake = camera.gameObject.AddComponent<CameraShake>();
		controller.cameraShake.camTransform = camera;
		// Stays off until a hit turns it on.
		controller.cameraShake.enabled = false;

		var dialog = Label("dialog", 0, 0, camera);
		dialog.text = "GAME OVER";
		// Hidden until health runs out.
		dialog.gameObject.SetActive(false);
		controller.healthBar = Show(Make("healthBar", -2, 4.5f, camera), "healthBar").AddComponent<HealthBarController>();
		controller.healthBar.dialog = dialog.gameObject;
		Label("energyLabel", 2, 4.5f, camera).gameObject.AddComponent<EnergyLabelGameObject>();

		var praise = Make("xAnimation", 0, 3, camera).AddComponent<XAnimationController>();
		praise.xLabels = new List<TextMesh>();
		praise.mAnimators = new List<Animator>();
		for (int i = 0; i < 3; i++)
		{
			// Labels sit at x -2, 0 and 2. Red praise shows on label 0 and blue on label 2.
			var label = Label("xLabel" + i, 2 * i - 2, 0, praise.transform);
			praise.xLabels.Add(label);
			praise.mAnimators.Add(label.gameObject.AddComponent<Animator>());
		}
	}

	/// <summary>
	/// An inactive prefab for every name the level's DecorationGenerator asks for.
	/// </summary>
	private static List<GameObject> Prefabs(int level)
	{
		var prefabs = new List<GameObject>();
		Show(Prefab(prefabs, "land" + (level + 1)), "land" + (level + 1));
		var road = Show(Prefab(prefabs, Roads[level]), Roads[level]);
		road.AddComponent<RoadGameObject>();
		Box(road, true, 6, 12.7963f);
		for (int n = 1; n <= Decors[level]; n++)
		{
			var decor = Prefab(prefabs, string.Format("GroupDecor{0}Level{1}", n, level + 1));
			Show(Make("wood", 0, 0, decor.transform), "wood").AddComponent<WoodGameObject>();
		}
		for (int n = 1; n <= Obstacles[level]; n++)
		{
			var obstacles = Prefab(prefabs, string.Format("GroupObstacles{0}Level{1}", n, level + 1));
			// Lanes cycle with n: n = 1 gives x 0, n = 2 gives 1.5, n = 3 gives -1.5.
			Obstacle(Make("obstacle", (n % 3 - 1) * 1.5f, 0, obstacles.transform));
		}
		// Names follow Energy{variants}_{count}: Energy2_4, Energy2_3 and Energy1_1.
		Energy(prefabs, 2, 4);
		Energy(prefabs, 2, 3);
		Energy(prefabs, 1, 1);
		foreach (var name in TopViews[level])
		{
			Show(Prefab(prefabs, name), name);
		}
		foreach (var name in FixedDecors[level])
		{
			Show(Prefab(prefabs, name), name);
		}
		// Every level gets car1, whatever its own obstacles are.
		Obstacle(Prefab(prefabs, "car1"));
		foreach (var name in Bonuses)
		{
			var bonus = Show(Prefab(prefabs, name), name);
			bonus.tag = "bonus";
			Box(bonus, true, 1, 1);
			bonus.AddComponent<BonusGameObject>();
		}
		return prefabs;
	}

	/// <summary>
	/// Energy{variants}_{count}: an EnergyController group of variants with count pickups each.
	/// </summary>
	private static void Energy(List<GameObject> prefabs, int variants, int count)
	{
		var group = Prefab(prefabs, "Energy" + variants + "_" + count).AddComponent<EnergyController>();
		group.prefabs = new List<GameObject>();
		for (int v = 0; v < variants; v++)
		{
			var variant = Make("variant" + v, 0, 0, group.transform);
			group.prefabs.Add(variant);
			for (int k = 0; k < count; k++)
			{
				var colour = Colours[(v + k) % 3];
				// This centres the column on the variant. Count 4 gives y -3.75, -1.25, 1.25,
				// 3.75, and count 1 gives 0.
				var pickup = Show(Make(colour + "Energy", 0, 2.5f * k - 1.25f * (count - 1), variant.transform), colour + "Energy");
				Box(pickup, true, 1, 1);
				Sound(pickup, "energy");
				pickup.AddComponent<Animator>().AddEvent(colour + "EnergyAnimation", "AnimationEnd", 0.5f);
				if (colour == "Red")
				{
					pickup.AddComponent<RedEnergyGameObject>();
				}
				else if (colour == "Green")
				{
					pickup.AddComponent<GreenEnergyGameObject>();
				}
				else
				{
					pickup.AddComponent<BlueEnergyGameObject>();
				}
			}
		}
	}

	/// <summary>
	/// Every scene's AudioHandler and Main Camera; returns the camera.
	/// </summary>
	private static Transform Common()
	{
		var handler = new GameObject("AudioHandler");
		handler.AddComponent<AudioSource>();
		var music = handler.AddComponent<AudioHandler>();
		music.mainBgMusic = new AudioClip("mainBgMusic");
		music.gameBgMusic = new AudioClip("gameBgMusic");
		var camera = Make("Main Camera", 0, 0, null);
		// z -10 keeps the camera in front of everything built at z 0.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera.transform;
	}

	private static GameObject Make(string name, float x, float y, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	private static GameObject Prefab(List<GameObject> prefabs, string name)
	{
		var prefab = new GameObject(name);
		// An inactive template is skipped by GameObject.Find and runs no behaviour until the pool
		// copies it.
		prefab.SetActive(false);
		prefabs.Add(prefab);
		return prefab;
	}

	private static GameObject Show(GameObject go, string sprite)
	{
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		return go;
	}

	private static Collider2D Box(GameObject go, bool isTrigger, float width, float height)
	{
		var box = go.AddComponent<Collider2D>();
		box.isTrigger = isTrigger;
		box.size = new Vector2(width, height);
		return box;
	}

	private static void Sound(GameObject go, string clip)
	{
		go.AddComponent<AudioSource>().clip = new AudioClip(clip);
	}

	private static TextMesh Label(string name, float x, float y, Transform parent)
	{
		return Make(name, x, y, parent).AddComponent<TextMesh>();
	}

	private static GameObject Button(string name, string sprite, float x, float y, Transform parent)
	{
		var button = Show(Make(name, x, y, parent), sprite);
		Box(button, false, 2, 1);
		Sound(button, "click");
		return button;
	}

	private static void Obstacle(GameObject go)
	{
		// The obstacle's sprite takes the object's own name, so a new obstacle needs a sprite of
		// that name.
		Show(go, go.name);
		go.tag = "obstacle";
		Box(go, true, 1, 1);
	}

	private static List<Sprite> Sprites(params string[] names)
	{
		var sprites = new List<Sprite>();
		foreach (var name in names)
		{
			sprites.Add(new Sprite(name));
		}
		return sprites;
	}
}
