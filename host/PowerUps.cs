// The level's power-ups, coins and crates, as the scenes hold them: the power-ups' info prefabs, the coin and crate spawners, the crate image, the projectiles, the anvil air strike and the swipe.
using UnityEngine;

public static partial class Scenes
{
	static void PowerUps(GameControl game, Transform ui)
	{
		// the power-ups, each with what it launches or does
		GameObject chicken = Info<PowerupBase>("chicken", 1, 0f, Chicken("Chicken", false));
		GameObject squad = Info<PowerupBase>("chicken_squad", 1, 0f, Chicken("ChickenSquad", true));
		GameObject komodo = Info<PowerupBase>("komodo", 1, 0f, Komodo());
		GameObject porcupine = Info<PowerupBase>("porcupine", 1, 0f, Porcupine());
		GameObject punch = Info<PowerupBase>("punch", 1, 0f, BoxingGlove());
		GameObject piranha = Info<PowerupBase>("piranha", 1, 0f, Piranha());
		GameObject anvil = Info<PowerupAnvilShower>("anvil", 1, 0f, null);
		anvil.GetComponent<PowerupAnvilShower>().spawnerPrefab = AnvilSpawner();
		GameObject extraLife = Info<PowerupExtraLife>("extra_life", 1, 0f, null);
		extraLife.GetComponent<PowerupExtraLife>().pickupSound = new AudioClip { name = "extra_life" };
		GameObject lifeNow = Info<PowerupExtraLife>("extra_life", 0, 0f, null);
		lifeNow.GetComponent<PowerupExtraLife>().pickupSound = new AudioClip { name = "extra_life" };
		GameObject smallBalls = Info<PowerupSmallBalls>("small_balls", 0, 12f, null);
		GameObject smallEnemies = Info<PowerupSmallEnemies>("small_enemies", 0, 12f, null);
		smallEnemies.GetComponent<PowerupSmallEnemies>().smokePrefab = Effect("Effects/Smoke");
		GameObject wackyControls = Info<PowerupWackyControls>("wacky_controls", 0, 12f, null);
		// a coin gives the first, or one of the next three (the timed ones) every CoinsBeforePW coins; the rest are found by their id (the store, the saved queue)
		game.powerupList = new[] { chicken, smallBalls, smallEnemies, wackyControls, porcupine, punch, piranha, anvil, komodo, squad, extraLife };
		// a crate's draw, in the order of GetRandomCratePowerup's weights; its extra life comes at once
		game.cratePowerupList = new[] { chicken, lifeNow, komodo, squad, smallBalls, smallEnemies, wackyControls, anvil };
		game.extraLifeSound = new AudioClip { name = "extra_life" };
		game.punchSound = new AudioClip { name = "punch" };
		game.piranhaSound = new AudioClip { name = "piranha" };
		game.slotsFullSound = new AudioClip { name = "slots_full" };

		// the spawners, under one parent (the coin spawner asks its parent whether it rides a boat)
		Transform pickups = Go("Pickups").transform;
		PowerupSpawnerScript coins = Add<PowerupSpawnerScript>("PowerupSpawner", pickups);
		coins.transform.position = new Vector3(0, -2f, BridgeZ - 4f);
		coins.spawnAreaWidth = 2.5f; coins.spawnInterval = 48f; coins.CoinsBeforePW = 5;
		coins.powerupObject = Coin();
		CrateSpawnerScript crates = Add<CrateSpawnerScript>("CrateSpawner", pickups);
		crates.transform.position = new Vector3(0, 14f, BridgeZ - 4f);
		crates.spawnAreaWidth = 3f; crates.spawnInterval = 12f;
		crates.crateObject = Crate();
		Go("AirstrikeCenter", pickups).transform.position = new Vector3(0, 20f, BridgeZ);
		Add<LevelHacks>("LevelHacks", pickups).anvilObject = Anvil();
		Add<SwipeDetector>("SwipeDetector", pickups);

		// the crate's pop-up: the power-up's image and name
		CrateImage image = Add<CrateImage>("CrateImage", ui);
		Sprite("Sprite", image.transform, "");
		Label("Description", image.transform);
		game.crateImage = image.transform;
	}

	/// <summary>A power-up's info: queued while it has uses, timed when it has a duration, else applied at once.</summary>
	static GameObject Info<T>(string id, int uses, float duration, GameObject projectile) where T : PowerupBase
	{
		T info = new GameObject(id).AddComponent<T>();
		info.id = id; info.usesLeft = uses; info.duration = duration; info.projectilePrefab = projectile;
		Engine.RegisterPrefab("PowerUps/" + id + (uses > 0 || duration > 0 ? "" : "Now"), info.gameObject);
		return info.gameObject;
	}

	/// <summary>A body the cannon launches, with its script.</summary>
	static GameObject Projectile<T>(string name, float mass, float radius) where T : Component
	{
		GameObject body = new GameObject(name);
		body.layer = 10;
		body.AddComponent<SphereCollider>().radius = radius;
		body.AddComponent<Rigidbody>().mass = mass;
		body.AddComponent<AudioSource>();
		body.AddComponent<T>();
		Engine.RegisterPrefab("PowerUps/" + name, body);
		return body;
	}

	static GameObject Chicken(string name, bool squad)
	{
		GameObject body = Projectile<ChickenScript>(name, 4f, 0.4f);
		body.tag = "cannonball";
		body.AddComponent<MeshRenderer>();
		ChickenScript chicken = body.GetComponent<ChickenScript>();
		chicken.crosshairPrefab = new GameObject("ChickenCrosshair");
		Engine.RegisterPrefab("PowerUps/ChickenCrosshair", chicken.crosshairPrefab);
		chicken.cloudEffect = Effect("Effects/ChickenCloud"); chicken.boomEffect = Effect("Effects/ChickenBoom");
		chicken.acceleration = 40f; chicken.turningRate = 360f; chicken.minimumTurning = 0.2f; chicken.dampening = 0.1f;
		chicken.engageDelay = 1f; chicken.explodeDist = 2.5f; chicken.explosionForce = 20f; chicken.upwardsForceMultiplier = 0.5f;
		chicken.spawnSound = new AudioClip { name = "chicken" }; chicken.squadSpawnSound = new AudioClip { name = "chicken_squad" };
		chicken.hitSound = new AudioClip { name = "chicken_hit" }; chicken.lockOnSound = new AudioClip { name = "lock_on" };
		chicken.regularMaterial = new Material { name = "chicken" }; chicken.squadMaterial = new Material { name = "chicken_squad" };
		chicken.Squad = squad;
		return body;
	}

	/// <summary>Dropped from above the bridge by the cannon; bursts near the ground, knocking down the walkers around it.</summary>
	static GameObject Komodo()
	{
		KomodoScript komodo = Projectile<KomodoScript>("Komodo", 3f, 1f).GetComponent<KomodoScript>();
		komodo.explosionEffect = Effect("Effects/KomodoExplosion"); komodo.smokeEffect = Effect("Effects/KomodoSmoke");
		komodo.hitRadius = 9f; komodo.explosionForce = 20f; komodo.upwardsForceMultiplier = 0.5f;
		komodo.hitSound = new AudioClip { name = "komodo" };
		return komodo.gameObject;
	}
	/// <summary>Bursts just before the bridge, knocking down the walkers around it.</summary>
	static GameObject Porcupine()
	{
		PorcupineScript porcupine = Projectile<PorcupineScript>("Porcupine", 2f, 0.5f).GetComponent<PorcupineScript>();
		porcupine.spikesEffect = Effect("Effects/Spikes");
		porcupine.hitRadius = 6f; porcupine.explosionForce = 20f; porcupine.upwardsForceMultiplier = 0.5f;
		porcupine.explodeAtZ = BridgeZ - 2f;
		porcupine.hitSound = new AudioClip { name = "porcupine" };
		return porcupine.gameObject;
	}
	/// <summary>Spins once it falls and jolts the bridge plank above it.</summary>
	static GameObject Piranha()
	{
		PiranhaScript piranha = Projectile<PiranhaScript>("Piranha", 3f, 0.6f).GetComponent<PiranhaScript>();
		piranha.tag = "cannonball";
		piranha.spinForce = new Vector3(0, 0, 5f); piranha.bridgeImpulseForce = new Vector3(0, 30f, 0);
		piranha.gameObject.AddComponent<DestroyAfterTimeout>().timeout = 6f;
		return piranha.gameObject;
	}

	/// <summary>The punch: a frame the cannon throws, with the glove on a spring in front; the frame's fist hits as a ball does.</summary>
	static GameObject BoxingGlove()
	{
		GameObject frame = new GameObject("BoxingGlove");
		frame.tag = "cannonball";
		frame.layer = 10;
		frame.AddComponent<SphereCollider>().radius = 0.7f;
		Rigidbody body = frame.AddComponent<Rigidbody>();
		body.mass = 3f;
		frame.AddComponent<AudioSource>();
		frame.AddComponent<CannonballScript>();
		BoxingGlove script = frame.AddComponent<BoxingGlove>();
		script.glove = Go("Glove", frame.transform);
		script.glove.AddComponent<Rigidbody>();
		script.glove.AddComponent<SpringJoint>().connectedBody = body;
		script.smoke = Effect("Effects/Smoke");
		Engine.RegisterPrefab("PowerUps/BoxingGlove", frame);
		return frame;
	}

	/// <summary>The air strike: drops the level's anvils from the AirstrikeCenter.</summary>
	static GameObject AnvilSpawner()
	{
		AnvilSpawner spawner = new GameObject("AnvilSpawner").AddComponent<AnvilSpawner>();
		spawner.smokePrefab = Effect("Effects/Smoke");
		spawner.spawnRadius = 20f; spawner.spawnInterval = 0.3f; spawner.despawnDelay = 4f; spawner.downwardsForce = 15f;
		spawner.fallingSound = new AudioClip { name = "anvil_falling" };
		Engine.RegisterPrefab("PowerUps/AnvilSpawner", spawner.gameObject);
		return spawner.gameObject;
	}
	static GameObject Anvil()
	{
		GameObject anvil = new GameObject("Anvil");
		anvil.tag = "cannonball";
		anvil.layer = 10;
		anvil.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1f, 1.2f);
		anvil.AddComponent<Rigidbody>().mass = 20f;
		anvil.AddComponent<Anvil>().hitSounds = Clips("anvil_hit");
		Engine.RegisterPrefab("PowerUps/Anvil", anvil);
		return anvil;
	}

	/// <summary>Sparkles that follow a coin or a crate.</summary>
	static GameObject Sparkles()
	{
		GameObject sparkles = new GameObject("Sparkles");
		sparkles.AddComponent<ParticleEmitter>();
		sparkles.AddComponent<FollowAndRotate>();
		Engine.RegisterPrefab("Effects/Sparkles", sparkles);
		return sparkles;
	}

	/// <summary>The coin: rises to hover over the water in front of the bridge, spins, and falls after a while; a ball collects its power-up.</summary>
	static GameObject Coin()
	{
		GameObject coin = new GameObject("PowerupCoin");
		coin.transform.localScale = Vector3.one * 2f;
		coin.AddComponent<MeshFilter>();
		coin.AddComponent<MeshRenderer>();
		coin.AddComponent<MeshCollider>();
		Rigidbody body = coin.AddComponent<Rigidbody>();
		body.drag = 3f;
		body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		PowerupScript script = coin.AddComponent<PowerupScript>();
		script.target_y = 5f; script.duration = 10f; script.spinSpeed = 3f; script.disappearDelay = 1f;
		script.pickup_effect = Effect("Effects/PowerupPickup"); script.smokePrefab = Effect("Effects/Smoke");
		script.pickupSound = new AudioClip { name = "pickup" }; script.slotsFullSound = new AudioClip { name = "slots_full" };
		script.DefaultMesh = new Mesh { name = "coin" };
		PowerupSparkleHelper sparkles = coin.AddComponent<PowerupSparkleHelper>();
		sparkles.sparklesPrefab = sparkles.alternativeSparklesPrefab = Sparkles();
		coin.AddComponent<RandomizePowerup>();
		coin.AddComponent<DestroyAfterTimeout>().timeout = 14f;
		Engine.RegisterPrefab("PowerupCoin", coin);
		return coin;
	}

	/// <summary>The crate: hangs from its parachute until a ball hits it, then drops.</summary>
	static GameObject Crate()
	{
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<BoxCollider>().size = Vector3.one * 2f;
		Rigidbody body = crate.AddComponent<Rigidbody>();
		body.mass = 5f; body.drag = 4f;
		crate.AddComponent<AudioSource>();
		Crate script = crate.AddComponent<Crate>();
		GameObject chute = Go("Parachute", crate.transform);
		chute.transform.localPosition = new Vector3(0, 3f, 0);
		Rigidbody chuteBody = chute.AddComponent<Rigidbody>();
		chuteBody.useGravity = false;
		Parachute parachute = chute.AddComponent<Parachute>();
		parachute.spinSpeed = 0.001f; parachute.swayAmount = 0.1f;
		crate.AddComponent<FixedJoint>().connectedBody = chuteBody;
		script.parachute = chute.transform;
		script.ropes = Go("Ropes", crate.transform);
		script.pickupEffect = Effect("Effects/PowerupPickup"); script.smokePrefab = Effect("Effects/Smoke");
		script.sparklesPrefab = Sparkles();
		script.pickupSound = new AudioClip { name = "pickup" }; script.slotsFullSound = new AudioClip { name = "slots_full" };
		crate.AddComponent<DestroyAfterTimeout>().timeout = 20f;
		chute.AddComponent<DestroyAfterTimeout>().timeout = 20f;
		Engine.RegisterPrefab("Crate", crate);
		return crate;
	}
}
