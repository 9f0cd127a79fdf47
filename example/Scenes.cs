// The start's part of Unity: builds what scenes 0 to 3 and their prefabs would hold, from the
// game's own components, with blank placeholder art (textures, sounds, materials and meshes named
// after their fields). It only creates and wires objects; the game's scripts do the rest.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Engine.Load(n) runs scenes[n] while it is building, so Register has to be called before the
/// first Load, as Program.Main does; an index with no entry here makes that Load fail on the
/// dictionary lookup.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.scenes[0] = () => Add<LevelLoader>(Obj("LevelLoader"));
		Engine.scenes[1] = () => { Managers(); MenuArena(); };
		Engine.scenes[2] = () => { Managers(); SubLevel(); };
		Engine.scenes[3] = () => Add<InputTest>(Obj("InputTest"));
	}

	/// <summary>
	/// The position is local to the parent when one is given, and the height comes last, after the
	/// tag: Obj("TitleDisplay", null, 0, 0, "Untagged", 5) stands at (0, 5, 0), while Obj("Wall",
	/// null, -4, 4) lies at (-4, 0, 4).
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged", float y = 0)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// An object that shows something: it gets a blank renderer.
	static GameObject Art (string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged", float y = 0)
	{
		GameObject g = Obj(name, parent, x, z, tag, y);
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>
	/// Gives the object one collider of the given radius and returns the same object, so calls can
	/// nest. In Engine.Touch a pair counts as a trigger contact if either side has isTrigger set,
	/// and as a collision otherwise.
	/// </summary>
	static GameObject Solid (GameObject g, float radius, bool trigger = false)
	{
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Besides adding the component, fills every public instance field whose declared type is
	/// exactly Texture, AudioClip, Material or Mesh and that is still null, using a new blank named
	/// after the field. A Texture field called logo therefore shows in the GUI's text as logo.
	/// Fields already set, array fields and fields of other types are left as they are.
	/// </summary>
	static T Add<T> (GameObject g) where T : Component
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && (f.FieldType == typeof(Texture) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Material) || f.FieldType == typeof(Mesh))) {
				var blank = (UnityEngine.Object) Activator.CreateInstance(f.FieldType);
				blank.name = f.Name;
				f.SetValue(c, blank);
			}
		return c;
	}

	/// <summary>
	/// Engine.Prefab takes the object and the children it has at that moment out of the scene, so
	/// each builder below adds all its children first. A child added afterwards would stay live in
	/// the scene.
	/// </summary>
	static GameObject Prefab (GameObject g) { return Engine.Prefab(g); }

	// What scenes 1 and 2 both hold: the controllers that create the lasting objects once.
	static void Managers ()
	{
		// Each object is built in full, made a prefab and handed to its controller, so of all
		// these only the five controllers are live in the scene.
		GameObject game = Obj("Game");
		game.AddComponent<AudioSource>();
		Add<Game>(game);
		Add<GameController>(Obj("GameController")).gamePrefab = Prefab(game);
		GameObject gui = Obj("Gui");
		Add<Gui>(gui);
		Add<GuiController>(Obj("GuiController")).guiPrefab = Prefab(gui);
		GameObject buttons = Obj("ButtonState");
		Add<ButtonState>(buttons);
		Add<ButtonStateController>(Obj("ButtonStateController")).buttonStatePrefab = Prefab(buttons);
		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		Add<SoundSource>(music);
		Add<SoundSourceController>(Obj("SoundSourceController")).soundPrefab = Prefab(music);
		GameObject loading = Obj("LoadingCamera");
		loading.AddComponent<Camera>();
		Add<LoadingCamera>(loading);
		Add<LoadingCameraController>(Obj("LoadingCameraController")).cameraPrefab = Prefab(loading);
	}

	static void MenuArena ()
	{
		GameObject title = Obj("TitleDisplay", null, 0, 0, "Untagged", 5);
		Add<TitleDisplay>(title).titleGraphic = Art("TitleGraphic", title).transform;
		var creator = Add<LevelCreatorMainMenu>(Obj("LevelCreatorMainMenu"));
		creator.colorAdapterPrefab = ColorAdapter();
		creator.wallManager = WallManager();
		creator.objects = Objects();
		Obj("ObjectPoint", null, -8, 8, "CreationPointObject");
		Obj("ObjectPoint", null, 8, -8, "CreationPointObject");
		Obj("ObjectPoint", null, -8, -8, "CreationPointObject");
		Art("Floor", null, 0, 0, "Floor", -1);
		Solid(Art("Wall", null, -4, 4, "WallStatic"), 1);
		Solid(Art("Wall", null, 4, -4, "WallStatic"), 1);
		// Here the player is a live object of the scene, not a prefab as in scene 2.
		Player(Obj("Player", null, 0, 0, "Player"));
		Add<LevelEnder>(Solid(Art("LevelEnder", null, 4, 4, "LevelEnder"), 1, true));
	}

	static void SubLevel ()
	{
		var creator = Add<LevelCreator>(Obj("LevelCreator"));
		creator.creationPointsLevel = new Transform[16];
		// Column i % 4 runs along x and row i / 4 along -z, 10 apart to match the 10 x 10
		// segments: point 6 sits at (20, 0, -10) and point 15 at (30, 0, -30).
		for (int i = 0; i < 16; i++)
			creator.creationPointsLevel[i] = Obj("CreationPoint" + i, null, i % 4 * 10, -(i / 4) * 10).transform;
		creator.segmentsStart = new[] { Segment("start") };
		creator.segments00 = new[] { Segment("00") };
		creator.segments01 = new[] { Segment("01") };
		creator.segments02 = new[] { Segment("02") };
		creator.segments02b = new[] { Segment("02b") };
		creator.segments03 = new[] { Segment("03") };
		creator.segmentsExit = new[] { Segment("exit") };
		creator.enemies = new[] { Turret(), Thingie() };
		creator.objects = Objects();
		creator.supplyCrate = Pickup("SupplyCrate", pickupTypes.Supply);
		creator.playerPrefab = Prefab(Player(Obj("Player", null, 0, 0, "Player")));
		creator.colorAdapterPrefab = ColorAdapter();
		creator.wallManager = WallManager();
		creator.tempAudioListener = Prefab(Obj("TempAudioListener"));
	}

	// A 10 x 10 cell with a floor, a static wall, points for an object and an enemy, and the start
	// point or the level end.
	static GameObject Segment (string id)
	{
		GameObject s = Obj("Segment" + id);
		Add<Segment>(s).id = id;
		Art("Floor", s, 0, 0, "Floor", -1);
		Solid(Art("Wall", s, 4, 4, "WallStatic"), 1);
		Obj("ObjectPoint", s, -3, 3, "CreationPointObject");
		Obj("EnemyPoint", s, 3, -3, "CreationPointEnemy");
		if (id == "start") Obj("StartPoint", s, 0, 0, "StartPoint");
		// Only the start segment gets a StartPoint, and only the exit segment gets a level ender,
		// as a trigger at its centre.
		if (id == "exit") Add<LevelEnder>(Solid(Art("LevelEnder", s, 0, 0, "LevelEnder"), 1, true));
		return Prefab(s);
	}

	static GameObject[] Objects ()
	{
		// The spikes' solid body has radius 0.6 and its child kill zone is a trigger of 0.7 at the
		// same place. The zone's overlap therefore begins before the body's when something
		// approaches.
		GameObject spikes = Solid(Art("Spikes", null, 0, 0, "SpikesFree"), 0.6f);
		Add<KillZone>(Solid(Obj("SpikeZone", spikes), 0.7f, true));
		GameObject trap = Obj("LaserTrap");
		var laser = Add<Laser>(trap);
		laser.connector01 = Solid(Art("Connector", trap, -2, 0, "WallDestructible"), 0.5f);
		laser.connector02 = Solid(Art("Connector", trap, 2, 0, "WallDestructible"), 0.5f);
		laser.laser = Solid(Art("LaserBeam", trap), 1.8f, true);
		Add<KillZone>(laser.laser);
		laser.laserPreWarm = Art("LaserPreWarm", trap);
		// Beam and pre-warm start switched off. Engine.Clone copies the active flag, so every trap
		// made from this prefab starts with them off as well.
		laser.laser.SetActive(false);
		laser.laserPreWarm.SetActive(false);
		return new[] { Prefab(Solid(Art("WallDestructible", null, 0, 0, "WallDestructible"), 0.8f)), Prefab(spikes), Prefab(trap) };
	}

	static GameObject ColorAdapter ()
	{
		GameObject g = Obj("ColorAdapter");
		Add<ColorAdapter>(g);
		return Prefab(g);
	}

	static GameObject WallManager ()
	{
		GameObject g = Obj("WallManager");
		Add<WallManager>(g).wallGems = new[] { Pickup("Gem", pickupTypes.Gem), Pickup("MissilePickup", pickupTypes.Missile) };
		return Prefab(g);
	}

	/// <summary>
	/// The root and one child both get renderers. Each call builds a separate prefab, so the
	/// turret's and the thingie's explosions are two different objects.
	/// </summary>
	static GameObject Effect<T> (string name) where T : MonoBehaviour
	{
		GameObject g = Art(name);
		Art(name + "Part", g);
		Add<T>(g);
		return Prefab(g);
	}

	static GameObject Pickup (string name, pickupTypes type)
	{
		GameObject g = Solid(Art(name), 0.5f, true);
		var pickup = Add<Pickup>(g);
		pickup.type = type;
		pickup.remains = pickup.remainsMissile = pickup.remainsSupply = Effect<PickupEffect>("Sparkle");
		return Prefab(g);
	}

	static GameObject Shot (string name, string tag)
	{
		// Only enemy shots are triggers. Shot("Projectile", "Projectile") gives a solid shot of
		// radius 0.2 with enemyProjectile false, so it collides rather than triggers unless the
		// other side is a trigger.
		bool enemy = tag == "ProjectileEnemy";
		GameObject g = Solid(Art(name, null, 0, 0, tag), 0.2f, enemy);
		var shot = Add<Projectile>(g);
		shot.enemyProjectile = enemy;
		shot.remains = Effect<SingularFade>("Debris");
		shot.firingEffect = Effect<SelfDestruct>("MuzzleFlash");
		return Prefab(g);
	}

	static GameObject Turret ()
	{
		// The turret's root has a trigger collider but no renderer. What shows is the display,
		// with the eye 0.5 above it, and the exclamation mark 2 up.
		GameObject g = Solid(Obj("Turret", null, 0, 0, "Enemy"), 0.7f, true);
		g.AddComponent<AudioSource>();
		var enemy = Add<Enemy>(g);
		enemy.display = Art("Display", g);
		enemy.eye = Art("Eye", enemy.display, 0, 0, "Untagged", 0.5f);
		enemy.exclamationMark = Art("ExclamationMark", g, 0, 0, "Untagged", 2);
		enemy.targettingRing = Obj("TargettingRing", g);
		enemy.targettingArrow = Art("TargettingArrow", enemy.targettingRing, 0, 1.2f);
		enemy.projectile = Shot("EnemyProjectile", "ProjectileEnemy");
		enemy.remains = Effect<Explosion>("Explosion");
		enemy.pickup = Pickup("Gem", pickupTypes.Gem);
		return Prefab(g);
	}

	static GameObject Thingie ()
	{
		GameObject g = Solid(Art("Thingie", null, 0, 0, "Enemy"), 0.6f, true);
		g.AddComponent<AudioSource>();
		var thingie = Add<Thingie>(g);
		thingie.remains = Effect<Explosion>("Explosion");
		thingie.pickup = Pickup("Gem", pickupTypes.Gem);
		return Prefab(g);
	}

	// The player's ship, as placed in scene 1 and as scene 2's prefab.
	static GameObject Player (GameObject g)
	{
		g.AddComponent<CharacterController>();
		Add<CharacterMotor>(g);
		g.AddComponent<AudioSource>();
		var player = Add<Player>(g);
		player.ships = new[] { Art("Copperhead", g), Art("Barracuda", g) };
		player.ship = player.ships[0];
		player.models = new[] { new Mesh { name = "Copperhead" }, new Mesh { name = "Barracuda" } };
		player.colors = new[] { new Color(0.8f, 0.3f, 0.2f), new Color(0.2f, 0.5f, 0.9f), new Color(0.9f, 0.8f, 0.2f) };
		player.trails = new[] { Art("Trail", g, 0, -1) };
		player.targettingRing = Art("TargettingRing", g);
		player.targettingArrow = Art("TargettingArrow", player.targettingRing, 0, 1.5f);
		// The camera sits 12 back and 12 up, tilted 45 degrees about x, so it looks down along (0,
		// -12, 12) at the player's origin.
		GameObject gameCamera = Obj("GameCamera", g, 0, -12, "MainCamera", 12);
		gameCamera.transform.localEulerAngles = new Vector3(45, 0, 0);
		player.gameCamera = gameCamera.AddComponent<Camera>();
		player.menuCamera = Obj("MenuCamera", g, 0, -5, "Untagged", 2).AddComponent<Camera>();
		player.projectile = Shot("Projectile", "Projectile");
		GameObject missile = Solid(Art("Missile", null, 0, 0, "Missile"), 0.3f);
		var rocket = Add<Missile>(missile);
		// Both remains fields share one explosion prefab. The missile becomes a prefab only after
		// its fields are set.
		rocket.remainsMissile = rocket.remainsWall = Effect<Explosion>("Explosion");
		rocket.firingEffect = Effect<SelfDestruct>("MuzzleFlash");
		player.missile = Prefab(missile);
		player.remains = Effect<Explosion>("Explosion");
		GameObject intro = Obj("IntroDisplay");
		var playerIntro = Add<PlayerIntro>(intro);
		playerIntro.ships = new[] { Art("IntroCopperhead", intro, 0, 0, "Untagged", 5), Art("IntroBarracuda", intro, 0, 0, "Untagged", 5) };
		GameObject number = Obj("LevelNumber", intro, 0, 0, "Untagged", 3);
		number.AddComponent<TextMesh>();
		Add<LevelNumber>(number);
		player.introDisplay = Prefab(intro);
		return g;
	}
}
