// The Medieval level as its scene holds it: the core of every level with the Medieval enemies and the castle's own parts.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The mage's trigger, the whelp with its fireball, and the portals: each layer touches only what it must.</summary>
	const int MageLayer = 12, WhelpLayer = 14, PortalLayer = 15;
	static bool medievalPrefabs;

	static void Medieval()
	{
		if (!medievalPrefabs) { medievalPrefabs = true; Engine.Build(RegisterMedievalPrefabs); }
		// the pixie joins the waves as one more special enemy, at the index WikiControl's list gives it (10); the mage and
		// its whelp come through the EvilMageController instead
		GameControl game = Level(new[] { "NormalMedieval", "FatMedieval", "TallMedieval" }.Concat(SpecialEnemies("medieval")).Concat(new[] { "PixieMedieval" }).ToArray());
		SpecialWaves(game.waveController);

		// the pixies' paths from the castle gate (all leave it the same way) across the bridge; each one ends at the target
		Paths(Add<PixiePathContainer>("PixiePaths"),
			new[] { new Vector3(27f, 4f, 20f), new Vector3(20f, 6f, 16f), new Vector3(10f, 4f, 22f), new Vector3(0f, 7f, 18f), new Vector3(-12f, 5f, 22f), new Vector3(-24f, 4f, 20f) },
			new[] { new Vector3(27f, 4f, 20f), new Vector3(20f, 6f, 16f), new Vector3(8f, 8f, 20f), new Vector3(-4f, 4f, 17f), new Vector3(-16f, 7f, 21f), new Vector3(-24f, 5f, 20f) });

		// the mage's paths: the first swoops in along the line of sight, the others are loops over the moat behind the bridge
		Paths(Add<PathContainer>("EvilMagePaths"),
			new[] { new Vector3(21.5f, 14.7f, 56f), new Vector3(10f, 8.5f, 26f) },
			Loop(new Vector3(0f, 9f, 32f), 12f, 0f), Loop(new Vector3(-6f, 10f, 34f), 10f, 120f), Loop(new Vector3(6f, 8f, 31f), 9f, 240f));

		// a pair of portals on the bridge, hidden until the mage opens them, and the spots it moves them to
		Transform portals = Go("Blackholes").transform;
		Blackhole first = Portal(portals, "Blackhole1", new Vector3(12f, 1.75f, BridgeZ));
		Blackhole second = Portal(portals, "Blackhole2", new Vector3(-8f, 1.75f, BridgeZ));
		first.TargetBlackhole = second;
		second.TargetBlackhole = first;
		Transform spots = Go("BlackHoleBoundaries").transform;
		foreach (float x in new[] { 16f, 6f, -4f, -14f }) Go("Spot", spots).transform.position = new Vector3(x, 1.75f, BridgeZ);

		Add<EvilMageController>("EvilMageController").MagePrefab = (GameObject)Resources.Load("EvilMageMedieval");
	}

	static void Paths(PathContainer container, params Vector3[][] paths)
	{
		container.Paths = paths.Select((points, p) => new PathContainer.EnemyPath
		{
			Points = points.Select((at, i) => { Transform t = Go("Path" + p + "_" + i, container.transform).transform; t.position = at; return t; }).ToArray(),
		}).ToArray();
	}

	/// <summary>Twelve points round an ellipse (a waypoint about every second of the mage's flight), rising and falling a little.</summary>
	static Vector3[] Loop(Vector3 center, float radius, float start)
	{
		return Enumerable.Range(0, 13).Select(i => (start + i * 30f) * Mathf.Deg2Rad)
			.Select(a => center + new Vector3(Mathf.Cos(a) * radius, Mathf.Sin(2f * a), Mathf.Sin(a) * radius * 0.4f)).ToArray();
	}

	/// <summary>One end of a portal pair: its trigger, the camera that films the far side, the quad it is shown on, its particles.</summary>
	static Blackhole Portal(Transform parent, string name, Vector3 at)
	{
		GameObject portal = Go(name, parent, false);
		portal.layer = PortalLayer;
		portal.transform.position = at;
		BoxCollider trigger = portal.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(3f, 3.5f, 1f);
		Blackhole blackhole = portal.AddComponent<Blackhole>();
		blackhole.Camera = Go("Camera", portal.transform).AddComponent<Camera>();
		blackhole.CameraRenderTarget = Go("RenderTarget", portal.transform);
		blackhole.CameraRenderTarget.AddComponent<MeshRenderer>().material.SetTexture("_MainTex", new RenderTexture { name = "PortalView" });
		blackhole.PortalParticles = Go("Particles", portal.transform).AddComponent<ParticleSystem>();
		return blackhole;
	}

	static void RegisterMedievalPrefabs()
	{
		for (int layer = 0; layer < 32; layer++)
		{
			if (layer != 10) { Physics.IgnoreLayerCollision(MageLayer, layer); Physics.IgnoreLayerCollision(WhelpLayer, layer); }
			if (layer != 8 && layer != 10) Physics.IgnoreLayerCollision(PortalLayer, layer);
		}
		Pixie();
		Mage(Whelp());
	}

	/// <summary>A small flier of the waves: a body without gravity that dashes along the pixie paths, its wings and sparkles.</summary>
	static void Pixie()
	{
		GameObject pixie = new GameObject("PixieMedieval");
		pixie.tag = "alive_enemy";
		pixie.layer = 8;
		Rigidbody body = pixie.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation;
		CapsuleCollider capsule = pixie.AddComponent<CapsuleCollider>();
		capsule.radius = 0.3f; capsule.height = 1f; capsule.center = new Vector3(0, 0.5f, 0);
		Animation anim = pixie.AddComponent<Animation>();
		foreach (string clip in new[] { "idle_ver2", "victory_ver2" }) anim.AddClip(new AnimationClip { name = clip }, clip);
		anim["idle_ver2"].wrapMode = WrapMode.Loop;
		GameObject hips = Limb("Hips", pixie.transform, new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.6f, 0.4f), BodyPartEnum.BODY);
		Limb("PixieMedieval_head01", hips.transform, new Vector3(0, 0.45f, 0), new Vector3(0.35f, 0.35f, 0.35f), BodyPartEnum.HEAD);
		hips.AddComponent<Splasher>().splashingSound = new AudioClip { name = "splash" };

		PixieEnemy script = pixie.AddComponent<PixieEnemy>();
		script.WingsAnim = Go("Wings", pixie.transform).AddComponent<Animation>();
		script.WingsAnim.AddClip(new AnimationClip { name = "Take 001" }, "Take 001");
		script.Particles = Go("Sparkles", pixie.transform).AddComponent<ParticleSystem>();
		script.life = 1; script.resilience = 5f; script.scoreValue = 10;
		script.disappearAfterVictoryTime = 2f; script.maxFlyingTime = -1f;
		Enemy(script, hips);
		Engine.RegisterPrefab(pixie.name, pixie);
	}

	/// <summary>The whelp the mage brings: a small dragon that a ball stuns, throwing fireballs from its mouth through its BombThrower.</summary>
	static GameObject Whelp()
	{
		GameObject fireball = new GameObject("Fireball");
		fireball.layer = WhelpLayer;
		fireball.AddComponent<SphereCollider>().radius = 0.35f;
		fireball.AddComponent<Rigidbody>().isKinematic = true;
		fireball.AddComponent<AudioSource>();
		fireball.AddComponent<EnemyBomb>().ExplosionSound = new AudioClip { name = "explosion" };
		DestroyAfterTimeout timeout = fireball.AddComponent<DestroyAfterTimeout>();
		timeout.timeout = 6f;
		timeout.smokeParticle = (GameObject)Resources.Load("Effects/Smoke");
		Engine.RegisterPrefab("Fireball", fireball);

		GameObject whelp = new GameObject("WhelpMedieval");
		whelp.layer = WhelpLayer;
		whelp.AddComponent<SphereCollider>().radius = 0.8f;
		Animation anim = whelp.AddComponent<Animation>();
		foreach (string clip in new[] { "idle", "stun", "attack" }) anim.AddClip(new AnimationClip { name = clip, length = 2f }, clip);
		anim["idle"].wrapMode = WrapMode.Loop;
		WhelpEnemy script = whelp.AddComponent<WhelpEnemy>();
		script.StunDuration = 3f;
		script.StunParticles = Go("Stun", whelp.transform).AddComponent<ParticleSystem>();
		script.SmokeParticle = (GameObject)Resources.Load("Effects/Smoke");
		script.SoundEmitter = whelp.AddComponent<AudioSource>();
		script.SpawnSounds = Clips("whelp_spawn"); script.HitSounds = Clips("whelp_hit");
		script.AttackSounds = Clips("whelp_attack"); script.DeathSounds = Clips("whelp_death");
		BombThrower thrower = whelp.AddComponent<BombThrower>();
		thrower.bombPrefab = fireball;
		thrower.attachPoint = Go("Mouth", whelp.transform).transform;
		thrower.attachPoint.localPosition = new Vector3(0, -0.2f, 1f);
		thrower.SoundEmitter = script.SoundEmitter;
		thrower.ThrowSound = new AudioClip { name = "fireball" };
		Engine.RegisterPrefab(whelp.name, whelp);
		return whelp;
	}

	/// <summary>The evil mage on its carpet: a body without gravity that flies its paths, a trigger around it that counts
	/// the balls that reach it, and limbs that stun it. No ball is fast enough to wound it (it has no health bar and no death).</summary>
	static void Mage(GameObject whelp)
	{
		GameObject mage = new GameObject("EvilMageMedieval");
		mage.layer = MageLayer;
		Rigidbody body = mage.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.drag = 2f;
		body.constraints = RigidbodyConstraints.FreezeRotation;
		CapsuleCollider capsule = mage.AddComponent<CapsuleCollider>();
		capsule.isTrigger = true;
		capsule.radius = 0.8f; capsule.height = 2.4f; capsule.center = new Vector3(0, 1.2f, 0);
		Animation anim = mage.AddComponent<Animation>();
		foreach (string clip in new[] { "idle_ver2", "attack_ver2", "hit_ver2" }) anim.AddClip(new AnimationClip { name = clip }, clip);
		EvilMage script = mage.AddComponent<EvilMage>();
		GameObject hips = MageLimb(script, "Hips", mage.transform, new Vector3(0, 1f, 0), new Vector3(0.7f, 1f, 0.5f), BodyPartEnum.BODY);
		MageLimb(script, "EvilMageMedieval_head01", hips.transform, new Vector3(0, 0.8f, 0), new Vector3(0.45f, 0.5f, 0.45f), BodyPartEnum.HEAD);
		script.MageRoot = hips;
		script.Carpet = MageLimb(script, "Carpet", mage.transform, new Vector3(0, 0.2f, 0), new Vector3(1.2f, 0.2f, 2f), BodyPartEnum.LEGS);
		script.life = 3; script.resilience = 1000f;
		script.AttackSounds = Clips("mage_attack");
		script.WhelpPrefab = whelp;
		Enemy(script, hips);
		Engine.RegisterPrefab(mage.name, mage);
	}
	static GameObject MageLimb(EvilMage mage, string name, Transform parent, Vector3 at, Vector3 size, BodyPartEnum part)
	{
		GameObject limb = Go(name, parent);
		limb.layer = 9;
		limb.transform.localPosition = at;
		limb.AddComponent<BoxCollider>().size = size;
		limb.AddComponent<Rigidbody>().isKinematic = true;
		EvilMageLimbHitRegister hit = limb.AddComponent<EvilMageLimbHitRegister>();
		hit.bodyPart = part;
		hit.Mage = mage;
		return limb;
	}
}
