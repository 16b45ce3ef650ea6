// The special enemies of each theme: prefabs registered under their wiki names, and the scene objects their scripts look up.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static readonly HashSet<string> specialThemes = new HashSet<string>();

	/// <summary>The names of the theme's special enemy prefabs, in the order the waves index them after the walkers
	/// (GameControl.EnemyTypes: Tough, Treasure, Scuba, Spy, ToughParachute, ToughBalloons, Sleepy; then the BootCamp jetpack).</summary>
	static string[] SpecialEnemies(string theme)
	{
		int world = Array.IndexOf(new[] { "default", "pirates", "medieval" }, theme);
		if (world < 0) return new string[0];
		string[] names = WikiControl.getList(world).Skip(3).Take(world == 0 ? 8 : 7).ToArray();
		if (specialThemes.Add(theme)) Engine.Build(() =>
		{
			if (specialThemes.Count == 1) RegisterDeathEffects();
			Tough(names[0]); Treasure(names[1]); Scuba(names[2], world == 2); Spy(names[3]);
			Parachute(names[4]); Balloons(names[5]); Sleepy(names[6]);
			if (world == 0) Jetpack(names[7]);
		});
		SpecialSceneObjects(world == 0);
		return names;
	}

	/// <summary>What the special enemies find in the level's scene: the water and parachute spawn areas, the jetpack paths,
	/// the sleepy tint and the shared splash.</summary>
	static void SpecialSceneObjects(bool jetpackPaths)
	{
		EnemySpawnArea water = Add<EnemySpawnArea>("WaterEnemySpawn");
		water.spawnAreaWidth = 24f;
		water.transform.position = new Vector3(0, -3f, 12f);
		EnemySpawnArea sky = Add<EnemySpawnArea>("ParachuteEnemySpawn");
		sky.spawnAreaWidth = 12f;
		sky.transform.position = new Vector3(10f, 14f, BridgeZ);
		GameObject overlay = Go("SleepyOverlay");
		overlay.AddComponent<MeshRenderer>();
		overlay.AddComponent<SleepyOverlay>();
		SmallSplashSystem splash = Add<SmallSplashSystem>("SmallSplashSystem");
		splash.gameObject.AddComponent<ParticleEmitter>();
		if (!jetpackPaths) return;
		PathContainer paths = Add<PathContainer>("JetpackPaths");
		paths.Paths = new[] { 22f, 16f }.Select((z, p) => new PathContainer.EnemyPath
		{
			Points = new[] { new Vector3(30f, 10f, z + 6f), new Vector3(16f, 8f, z - 4f), new Vector3(4f, 9f, z - 8f), new Vector3(-10f, 7f, z - 4f), new Vector3(-22f, 5f, BridgeZ), new Vector3(-30f, 4f, BridgeZ) }
				.Select((at, i) => { Transform t = Go("Path" + p + "_" + i, paths.transform).transform; t.position = at; return t; }).ToArray(),
		}).ToArray();
	}

	/// <summary>The particle prefabs the upgraded balls' death effects reach into (the other effect prefabs are blank).</summary>
	static void RegisterDeathEffects()
	{
		foreach (string path in new[] { "tesla_set/ShockParticles", "steampunk_set/SteampunkEffectParticles", "paintball_set/PaintTrail" })
		{
			GameObject effect = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			effect.AddComponent<ParticleSystem>().loop = true;
			Engine.RegisterPrefab(path, effect);
		}
	}

	static void Tough(string name)
	{
		GameObject enemy = Walker(name, 3, 0.8f);
		enemy.GetComponentInChildren<Animation>().AddClip(new AnimationClip { name = "dizzy" }, "dizzy");
		ToughEnemy tough = enemy.AddComponent<ToughEnemy>();
		tough.dizzyParticles = Go("Dizzy", enemy.transform).AddComponent<ParticleSystem>();
		tough.DizzySound = new AudioClip { name = "dizzy" };
		tough.dizzyDuration = 3f;
	}

	/// <summary>A runner that takes no damage: each hit throws coins that go after a while, and it costs no life when it crosses.</summary>
	static void Treasure(string name)
	{
		GameObject enemy = Walker(name, 1, 1f);
		enemy.GetComponent<EnemyScript>().deductsLife = false;
		GameObject coin = new GameObject("TreasureCoin");
		coin.AddComponent<Rigidbody>();
		coin.AddComponent<DestroyAfterTimeout>().timeout = 2f;
		Engine.RegisterPrefab("Effects/TreasureCoin", coin);
		TreasureEnemy treasure = enemy.AddComponent<TreasureEnemy>();
		treasure.coinObject = coin;
		treasure.coinForceMin = 4f; treasure.coinForceMax = 6f; treasure.coinOutwardsForce = 2f;
		treasure.coinSpinMin = 1f; treasure.coinSpinMax = 3f;
	}

	/// <summary>A diver on a small boat that swims the water spawn area; Medieval's boat floats and sinks on its own.</summary>
	static void Scuba(string name, bool medieval)
	{
		ScubaEnemy scuba = Body<ScubaEnemy>(name, 1, true, "idle", "throw_action");
		scuba.rigidbody.useGravity = false;
		scuba.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		GameObject boat = Go("Boat", scuba.transform);
		boat.layer = 9;
		boat.transform.localPosition = new Vector3(0, 0.25f, 0);
		boat.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.5f, 0.8f);
		boat.AddComponent<SinkableShip>();
		if (!medieval) return;
		boat.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		boat.AddComponent<Buoyancy>().waterLevel = -3f;
		scuba.gameObject.AddComponent<ScubaMedieval>().boat = boat;
	}

	static void Spy(string name)
	{
		GameObject enemy = Walker(name, 1, 1.2f);
		Animation anim = enemy.GetComponentInChildren<Animation>();
		anim.wrapMode = WrapMode.Default;
		anim["walk"].wrapMode = anim["victory"].wrapMode = WrapMode.Loop;
		anim.AddClip(new AnimationClip { name = "throw_action", length = 1.2f }, "throw_action");
		enemy.AddComponent<SpyEnemy>();
	}

	/// <summary>A walker that comes down under a parachute, held by a fixed joint to it and slowed by a lift force.</summary>
	static void Parachute(string name)
	{
		EnemyScript enemy = Body<EnemyScript>(name, 2, true, "walk", "victory", "parachute_air", "parachute_land");
		enemy.GetComponent<Animation>()["parachute_air"].wrapMode = WrapMode.Loop;
		GameObject chute = Go("Parachute", enemy.transform);
		chute.layer = 18;
		chute.transform.localPosition = new Vector3(0, 4f, 0);
		chute.AddComponent<BoxCollider>().size = new Vector3(3f, 0.5f, 3f);
		enemy.gameObject.AddComponent<FixedJoint>().connectedBody = chute.AddComponent<Rigidbody>();
		enemy.gameObject.AddComponent<ConstantForce>().force = new Vector3(0, 9f, 0);
		ParachuteEnemy parachute = enemy.gameObject.AddComponent<ParachuteEnemy>();
		parachute.parachute = chute;
		parachute.parachuteRopes = Go("Ropes", chute.transform);
	}

	/// <summary>An enemy hanging from balloons that float it after the front runner; the balloons rise once let go.</summary>
	static void Balloons(string name)
	{
		BalloonsEnemy enemy = Body<BalloonsEnemy>(name, 2, false, "idle");
		enemy.rigidbody.useGravity = false;
		enemy.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		GameObject balloons = Go("Balloons", enemy.transform);
		balloons.layer = 9;
		balloons.transform.localPosition = new Vector3(0, 3.5f, 0);
		balloons.AddComponent<SphereCollider>().radius = 0.9f;
		balloons.AddComponent<Rigidbody>().isKinematic = true;
		balloons.AddComponent<ConstantForce>().force = new Vector3(0, 12f, 0);
		balloons.AddComponent<Balloons>();
		enemy.balloons = balloons;
	}

	static void Sleepy(string name)
	{
		GameObject enemy = Walker(name, 1, 0.8f);
		enemy.GetComponentInChildren<Animation>().AddClip(new AnimationClip { name = "sleep" }, "sleep");
		GameObject zzz = new GameObject("Zzz");
		zzz.AddComponent<ParticleSystem>();
		Engine.RegisterPrefab("Effects/Zzz", zzz);
		SleepyEnemy sleepy = enemy.AddComponent<SleepyEnemy>();
		sleepy.zzzPrefab = zzz;
		sleepy.SleepingSound = new AudioClip { name = "snore" };
		sleepy.sleepDuration = 5f;
	}

	/// <summary>A flier that follows a path of the scene's JetpackPaths; its jetpack, with flame and blast, comes loose when it dies.</summary>
	static void Jetpack(string name)
	{
		JetpackEnemy enemy = Body<JetpackEnemy>(name, 1, false, "idle", "action");
		enemy.speed = 4f;
		GameObject pack = Go("Jetpack", enemy.transform);
		pack.transform.localPosition = new Vector3(0, 1.2f, -0.4f);
		pack.AddComponent<BoxCollider>().enabled = false;
		pack.AddComponent<Rigidbody>().isKinematic = true;
		pack.AddComponent<AudioSource>();
		pack.AddComponent<MeshRenderer>();
		enemy.JetpackParticles = Go("Flame", pack.transform).AddComponent<ParticleSystem>();
		enemy.ExplosionParticles = Go("Explosion", pack.transform).AddComponent<ParticleSystem>();
		enemy.JetpackProp = pack;
		enemy.JetpackOutOfControlSound = new AudioClip { name = "jetpack" };
	}

	/// <summary>The special enemies in the level's waves: none before the fourth wave (the first three lead to the store),
	/// then each at half a walker's frequency and at most two in the spawn history; then the WAVE_ENEMY knob.</summary>
	static void SpecialWaves(WaveController waves)
	{
		for (int i = 0; i < waves.waves.Length; i++)
		{
			waves.waves[i].enemies = waves.waves[i].enemies.Where(e => e.gameObject < 3 || i >= 3).ToArray();
			foreach (WaveController.EnemySpawnInfo special in waves.waves[i].enemies.Where(e => e.gameObject >= 3))
			{
				special.frequency = 0.5f;
				special.maxInHistory = 2;
			}
		}
		OneKindWaves(waves);
	}

	/// <summary>Host knob for trying one kind: with WAVE_ENEMY naming one of the level's enemy prefabs, every wave holds only it.</summary>
	static void OneKindWaves(WaveController waves)
	{
		int kind = Array.FindIndex(waves.enemyPrefabs, p => p.name == Environment.GetEnvironmentVariable("WAVE_ENEMY"));
		if (kind < 0) return;
		foreach (WaveController.WaveInfo wave in waves.waves)
			wave.enemies = new[] { new WaveController.EnemySpawnInfo { gameObject = kind, frequency = 1f, maxInHistory = waves.historySize + 1 } };
	}
}
