// The Pirates level as its scene holds it: the core of every level with the Pirates enemies and the bay's own parts.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static bool piratesBuilt;

	static void Pirates()
	{
		string[] specials = SpecialEnemies("pirates");
		if (!piratesBuilt) { piratesBuilt = true; Engine.Build(PiratePrefabs); }
		GameControl game = Level(new[] { "NormalPirate", "FatPirate", "TallPirate" }.Concat(specials).Concat(new[] { "ChestJumperEnemy", "GirlPirate" }).ToArray());
		if (specials.Length != 7) Debug.LogError("pirates: " + specials.Length + " special enemies, the chest jumper is not type 10");
		PirateWaves(game.waveController);
		OneKindWaves(game.waveController);

		// the ship at anchor with the chest jumper's plank, the chests and the ladder up the quay
		Go("PirateShip").AddComponent<BoatSway>().transform.position = new Vector3(32f, -3f, 15f);
		JumpingChests chests = Add<JumpingChests>("JumpingChests");
		chests.transform.position = new Vector3(0, -3f, 15f);
		chests.chests = new[] { 14f, 6f, -2f, -10f }.Select((x, i) =>
		{
			Transform holder = Go("Chest" + (i + 1), chests.transform).transform;
			holder.localPosition = new Vector3(x, 0, 0);
			Chest chest = Add<Chest>("Chest", holder);
			chest.AttachPoint = Point("AttachPoint", chest.transform, new Vector3(x, -2.4f, 15f)).gameObject;
			chest.WaveParticles = Go("Waves", chest.transform).AddComponent<ParticleSystem>();
			return chest;
		}).ToArray();
		chests.startingPoint = Point("Plank", null, new Vector3(24f, 1f, 15f));
		chests.ladderStartPoint = Point("LadderBottom", null, new Vector3(-17f, -2f, 15f));
		chests.ladderEndPoint = Point("LadderTop", null, new Vector3(-17f, 2f, 15f));
		chests.finalPoint = Point("Quay", null, new Vector3(-21f, 2f, 16f));

		// the octopus behind the bridge, its two tentacles sweeping between the boundaries
		TentacleBoundaries bounds = Add<TentacleBoundaries>("TentacleBoundaries");
		bounds.LeftTransform = Point("Left", bounds.transform, new Vector3(-6f, 0, 30f));
		bounds.RightTransform = Point("Right", bounds.transform, new Vector3(6f, 0, 30f));
		bounds.BottomTransform = Point("Bottom", bounds.transform, new Vector3(0, -10f, 30f));
		Octopus octopus = Add<Octopus>("Octopus");
		octopus.gameObject.AddComponent<AudioSource>();
		octopus.OctopusBody = Go("OctopusBody", octopus.transform);
		octopus.OctopusBody.transform.position = new Vector3(0, -1f, 40f);
		octopus.ObjectToAnimate = octopus.OctopusBody;
		Animation anim = octopus.OctopusBody.AddComponent<Animation>();
		foreach (string clip in new[] { "idle", "dive" }) anim.AddClip(new AnimationClip { name = clip }, clip);
		octopus.OctopusSplash = Go("Splash", octopus.transform).AddComponent<ParticleSystem>();
		octopus.DiveSound = new AudioClip { name = "dive" };
		octopus.SpawnSound = new AudioClip { name = "spawn" };
		octopus.FrontTentacle = Arm("FrontTentacle", bounds.transform, new Vector3(-3f, 0, 28f));
		octopus.BackTentacle = Arm("BackTentacle", bounds.transform, new Vector3(3f, 0, 32f));

		// the girl pirate's zipline from the mast to the quay
		Zipline zipline = Add<Zipline>("Zipline");
		zipline.gameObject.AddComponent<LineRenderer>();
		zipline.RightAnchor = Point("RightAnchor", zipline.transform, new Vector3(20f, 15f, 26f));
		zipline.LeftAnchor = Point("LeftAnchor", zipline.transform, new Vector3(-14f, 9f, 24f));
		zipline.DropPoint = Point("DropPoint", zipline.transform, new Vector3(-20f, 1f, BridgeZ));

		// what moves by script around the bay: a shark, a boat, a bird, the clouds and the water
		Paths("SharkPaths", 2f, -2.3f, 6f, 12f, 6);
		SharkMovement shark = Mover<SharkMovement>("Shark");
		shark.gameObject.AddComponent<Animator>();
		BoxCollider fin = shark.gameObject.AddComponent<BoxCollider>();
		fin.size = new Vector3(1f, 1.2f, 3f);
		fin.isTrigger = true;
		Paths("BoatPaths", 0, -3f, 80f, 40f, 6);
		Mover<BoatMovement>("Boat");
		BirdMovement bird = Mover<BirdMovement>("Bird");
		bird.PathCtn = Paths("BirdPaths", 0, 18f, 40f, 25f, 10);
		bird.animator = bird.gameObject.AddComponent<Animator>();
		CloudControl clouds = Add<CloudControl>("CloudControl");
		clouds.CloudPrefabs = new[] { (GameObject)Resources.Load("Pirates/Cloud") };
		clouds.NumberOfClouds = 6;
		GameObject sea = Go("Sea");
		sea.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Waves" };
		sea.AddComponent<WavesUpdateShaderTimes>();
		sea.AddComponent<WaveEmitter>().Water = Go("Waves", sea.transform).transform;
	}

	/// <summary>The Pirates-only enemies the waves spawn after the special ones, and the clouds' prefab.</summary>
	static void PiratePrefabs()
	{
		ChestJumperEnemy jumper = Body<ChestJumperEnemy>("ChestJumperEnemy", 1, true, "idle", "plankJump", "jump", "jumpToRopes", "climb", "victory");
		jumper.rigidbody.isKinematic = true;
		jumper.JumpSound = new AudioClip { name = "jump" };
		jumper.PlankSound = new AudioClip { name = "plank" };
		Body<GirlPirateEnemy>("GirlPirate", 1, true, "walk", "victory").rigidbody.isKinematic = true;
		GameObject cloud = new GameObject("Cloud");
		cloud.AddComponent<MeshRenderer>();
		cloud.AddComponent<Cloud>();
		Engine.RegisterPrefab("Pirates/Cloud", cloud);
	}

	/// <summary>The Pirates waves: the girl pirate from the second wave on, the chest jumper, often, every third wave (the
	/// chests rise only for those), so the octopus has the bay on the waves between.</summary>
	static void PirateWaves(WaveController waves)
	{
		int jumper = (int)GameControl.EnemyTypes.ChestJumper, girl = (int)GameControl.EnemyTypes.GirlPirate;
		for (int i = 0; i < waves.waves.Length; i++)
		{
			waves.waves[i].enemies = waves.waves[i].enemies.Where(e => e.gameObject == jumper ? i % 3 == 2 : e.gameObject != girl || i > 0).ToArray();
			foreach (WaveController.EnemySpawnInfo e in waves.waves[i].enemies) if (e.gameObject == jumper) e.frequency = 3f;
		}
	}

	static Transform Point(string name, Transform parent, Vector3 at)
	{
		Transform point = Go(name, parent).transform;
		point.position = at;
		return point;
	}

	/// <summary>A tentacle: its body takes the balls and makes it dive for a moment.</summary>
	static Tentacle Arm(string name, Transform parent, Vector3 at)
	{
		Tentacle tentacle = Add<Tentacle>(name, parent);
		tentacle.transform.position = at;
		tentacle.gameObject.AddComponent<AudioSource>();
		tentacle.Splash = Go("Splash", tentacle.transform).AddComponent<ParticleSystem>();
		tentacle.SplashSound = new AudioClip { name = "splash" };
		tentacle.HitSounds = Clips("tentacle_hit");
		tentacle.MaxSpeedMag = 3f;
		GameObject body = Go("TentacleBody", tentacle.transform);
		body.transform.localPosition = new Vector3(0, 1f, 0);
		body.AddComponent<BoxCollider>().size = new Vector3(1.2f, 8f, 1.2f);
		body.AddComponent<TentacleCollider>().TentacleB = tentacle;
		tentacle.TentacleBody = body;
		return tentacle;
	}

	/// <summary>A loop of points on a flat ellipse around (x, y, z): the one path a PathContainer holds.</summary>
	static PathContainer Paths(string name, float x, float y, float z, float radius, int points)
	{
		PathContainer paths = Add<PathContainer>(name);
		paths.Paths = new[] { new PathContainer.EnemyPath { Points = Enumerable.Range(0, points).Select(i => Point("Point" + i, paths.transform,
			new Vector3(x + radius * Mathf.Cos(i * 2f * Mathf.PI / points), y, z + radius * 0.3f * Mathf.Sin(i * 2f * Mathf.PI / points)))).ToArray() } };
		return paths;
	}

	/// <summary>A body that swims or flies its path by velocity, without gravity.</summary>
	static T Mover<T>(string name) where T : Component
	{
		T mover = Add<T>(name);
		mover.gameObject.AddComponent<Rigidbody>().useGravity = false;
		return mover;
	}
}
