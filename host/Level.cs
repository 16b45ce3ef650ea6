// The game levels as their scenes hold them: the bridge, the waves and their enemies, the cannon under the headset, the HUD and its screens.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// BridgeZ is the depth of the bridge line and BridgeHalf half its length along x, so the
	/// bridge spans x = +28 to x = -28 at z = 20; the anchors, target, waypoint, water, spawner,
	/// tank and triggers are all placed from these two values.
	/// </summary>
	public const float BridgeZ = 20f, BridgeHalf = 28f;

	// ---- prefabs every level shares ----------------------------------------------------
	/// <summary>A blank effect that goes when its particles are done, as the art's particle prefabs do.</summary>
	static readonly Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Builds each effect once per path: the first call makes a GameObject named after the last
	/// path segment ("Effects/Smoke" gives "Smoke") and registers it under the full path; later
	/// calls return the cached object, so Enemy running for every enemy registers each path only
	/// once.
	/// </summary>
	public static GameObject Effect(string path)
	{
		GameObject effect;
		if (effects.TryGetValue(path, out effect)) return effect;
		// With no slash, LastIndexOf gives -1, so the Substring starts at 0 and the whole path
		// becomes the name.
		effect = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<AutoDestructParticleSystem2>();
		Engine.RegisterPrefab(path, effect);
		return effects[path] = effect;
	}
	/// <summary>
	/// A one-element clip array holding a fresh AudioClip that carries only the given name.
	/// </summary>
	public static AudioClip[] Clips(string name) { return new[] { new AudioClip { name = name } }; }

	/// <summary>
	/// Sets the shared layer matrix at once, then hands Engine.Build a callback that makes the
	/// ball, missions and walker prefabs.
	/// </summary>
	static void RegisterLevelPrefabs()
	{
		// the layer matrix: walkers (8) and their limbs (9) pass through each other, balls (10) hit the limbs, not the walking body, nor each other
		foreach (int[] pair in new[] { new[] { 8, 8 }, new[] { 8, 9 }, new[] { 9, 9 }, new[] { 8, 10 }, new[] { 10, 10 } }) Physics.IgnoreLayerCollision(pair[0], pair[1]);
		// Reads the same cannon_info_db asset the cannon in Level reads, so each line ending in
		// "/cannonball" (such as default_set/cannonball) becomes a ball prefab registered under
		// that exact line.
		Engine.Build(() =>
		{
			foreach (string line in Resources.Load<TextAsset>("cannon_info_db").text.Split('\n'))
				if (line.EndsWith("/cannonball")) Ball(line);
			// The missions-control prefab carries a Notification sprite child; it is registered
			// under its own name.
			GameObject missions = new GameObject("MissionsControlBootCampPrefab");
			missions.AddComponent<MissionsControlBootCamp>();
			Sprite("Notification", missions.transform, "notification", false).gameObject.AddComponent<Notification>();
			Engine.RegisterPrefab(missions.name, missions);
			// Nine walkers, three shapes for each of three themes (e.g. "FatPirate"); Fat gets two
			// lives and a 0.8 speed factor, Tall a 1.2 factor.
			foreach (string theme in new[] { "Enemy", "Pirate", "Medieval" })
			{
				Walker("Normal" + theme, 1, 1f);
				Walker("Fat" + theme, 2, 0.8f);
				Walker("Tall" + theme, 1, 1.2f);
			}
		});
	}

	/// <summary>A cannonball of a cannon set: a body the cannon launches, tagged as the hit rules look for it.</summary>
	static void Ball(string path)
	{
		// Tag "cannonball" and layer 10 make the ball hit the limbs (layer 9) but not the walking
		// bodies (8) or other balls, per the matrix above.
		GameObject ball = new GameObject("cannonball");
		ball.tag = "cannonball";
		ball.layer = 10;
		ball.AddComponent<SphereCollider>().radius = 0.2f;
		ball.AddComponent<Rigidbody>().mass = 1f;
		ball.AddComponent<AudioSource>();
		// The smoke effect path is the ball path plus "Smoke", e.g. "default_set/cannonballSmoke".
		ball.AddComponent<CannonballScript>().smokeParticle = Effect(path + "Smoke");
		// Sets are told apart by the path prefix, so only paths starting with "paintball" or
		// "tesla" get the extra scripts.
		if (path.StartsWith("paintball")) ball.AddComponent<PaintballCannonballScript>().Color = Color.red;
		if (path.StartsWith("tesla"))
		{
			ParticleEmitter trail = ball.AddComponent<ParticleEmitter>();
			trail.maxEmission = 40f; trail.maxEnergy = 0.5f;
			ball.AddComponent<ParticleAnimator>();
			ball.AddComponent<TeslaCannonballScript>();
		}
		Engine.RegisterPrefab(path, ball);
	}

	/// <summary>A walking enemy: a body that walks the bridge, its animation, and a ragdoll of limbs that take the hits.</summary>
	static GameObject Walker(string name, int life, float speed)
	{
		// Body sets the shared 3 * 0.8 speed; this line then replaces it with 3 * the shape
		// factor: Normal 3, Fat 2.4, Tall 3.6.
		EnemyScript script = Body<EnemyScript>(name, life, false, "walk", "victory");
		script.speed = 3f * speed;
		return script.gameObject;
	}
	/// <summary>An enemy: a body that walks the bridge, its animation (on the root when its script plays it there), a ragdoll
	/// of limbs that take the hits, the splasher on the root bone that EnemyBase looks for, and the enemy script T.</summary>
	static T Body<T>(string name, int life, bool animationOnRoot, params string[] clips) where T : EnemyBase
	{
		// The "alive_enemy" tag and layer 8 mark the walking body; the hit colliders live on the
		// layer-9 limbs below it.
		GameObject enemy = new GameObject(name);
		enemy.tag = "alive_enemy";
		enemy.layer = 8;
		// X and Z rotations are frozen so the body stays upright while still turning about Y.
		enemy.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		CapsuleCollider capsule = enemy.AddComponent<CapsuleCollider>();
		// A 1.8 tall capsule centred at 0.9 puts its bottom at the root's y = 0.
		capsule.radius = 0.4f; capsule.height = 1.8f; capsule.center = new Vector3(0, 0.9f, 0);
		// The Animation goes on the root only when animationOnRoot is set; otherwise it goes on a
		// "Model" child.
		Animation anim = (animationOnRoot ? enemy : Go("Model", enemy.transform)).AddComponent<Animation>();
		foreach (string clip in clips) anim.AddClip(new AnimationClip { name = clip }, clip);
		// The indexer gives null when no clip is named "walk", so only enemies given a walk clip
		// get the loop.
		if (anim["walk"] != null) anim["walk"].wrapMode = WrapMode.Loop;
		// Hips sit at y = 1; the head 0.8 above them (y = 1.8) and the legs 0.7 below (y = 0.3),
		// each a child of the hips.
		GameObject hips = Limb("Hips", enemy.transform, new Vector3(0, 1f, 0), new Vector3(0.6f, 0.9f, 0.4f), BodyPartEnum.BODY);
		Limb(name + "_head01", hips.transform, new Vector3(0, 0.8f, 0), new Vector3(0.5f, 0.5f, 0.5f), BodyPartEnum.HEAD);
		Limb(name + "_legs", hips.transform, new Vector3(0, -0.7f, 0), new Vector3(0.5f, 0.6f, 0.4f), BodyPartEnum.LEGS);
		// The Splasher goes on the hips, the same object Enemy stores as rootBone.
		hips.AddComponent<Splasher>().splashingSound = new AudioClip { name = "splash" };

		T script = enemy.AddComponent<T>();
		script.life = life; script.resilience = 5f; script.scoreValue = 10;
		Enemy(script, hips);
		// Only EnemyScript bodies get the runner defaults; other EnemyBase scripts keep their own.
		EnemyScript runner = script as EnemyScript;
		if (runner != null)
		{
			runner.speed = 3f * 0.8f; runner.acceleration = 1f; runner.anim_speed_factor = 0.5f;
			runner.disappearAfterVictoryTime = 2f; runner.maxFlyingTime = 3f;
		}
		Engine.RegisterPrefab(name, enemy);
		return script;
	}

	/// <summary>The sounds and effects every enemy script plays.</summary>
	static void Enemy(EnemyBase script, GameObject rootBone)
	{
		// The hips become rootBone, the ragdoll root the script works from.
		script.rootBone = rootBone;
		script.soundEmitter = script.gameObject.AddComponent<AudioSource>();
		script.hitSounds = Clips("hit"); script.victorySounds = Clips("victory"); script.screamSounds = Clips("scream");
		script.screamVelocity = 10f;
		script.PropThemes = new EnemyBase.PropTheme[0];
		// These three shared effects go through Effect's cache, so all enemies point at the same
		// registered objects.
		script.smokeParticle = Effect("Effects/Smoke");
		script.hitParticle = Effect("Effects/Hit");
		script.sfxParticle = Effect("Effects/Sfx");
	}

	/// <summary>
	/// A hit-taking limb on layer 9 with a kinematic body; it is jointed to its parent only when
	/// the parent has a Rigidbody, which holds for the hips (root body) and for the head and legs
	/// (the hips' body).
	/// </summary>
	static GameObject Limb(string name, Transform parent, Vector3 at, Vector3 size, BodyPartEnum part)
	{
		GameObject limb = Go(name, parent);
		limb.layer = 9;
		limb.transform.localPosition = at;
		limb.AddComponent<BoxCollider>().size = size;
		limb.AddComponent<Rigidbody>().isKinematic = true;
		if (parent.GetComponent<Rigidbody>() != null) limb.AddComponent<CharacterJoint>().connectedBody = parent.GetComponent<Rigidbody>();
		limb.AddComponent<RagdollLimbHitRegister>().bodyPart = part;
		return limb;
	}

	// ---- a level ------------------------------------------------------------------------
	/// <summary>Waves that grow by two enemies a wave and draw from every enemy type the level has.</summary>
	static WaveController.WaveInfo[] Waves(int types)
	{
		// Thirty-one waves: wave i spawns 3 + 2i enemies over 6 + i seconds with speed up to 1 +
		// 0.05i, so wave 0 has 3 enemies in 6 s and wave 30 has 63 in 36 s at up to 2.5.
		WaveController.WaveInfo[] waves = new WaveController.WaveInfo[31];
		for (int i = 0; i < waves.Length; i++)
		{
			waves[i] = new WaveController.WaveInfo
			{
				numSpawnedEnemies = 3 + 2 * i, waveDuration = 6f + i, curveExponent = 1f,
				speedMultiplierMin = 1f, speedMultiplierMax = 1f + i * 0.05f,
				enemies = Enumerable.Range(0, types).Select(t => new WaveController.EnemySpawnInfo { gameObject = t, frequency = t == 0 ? 2f : 1f, maxInHistory = 3 }).ToArray(),
			};
		}
		return waves;
	}

	static void BootCamp()
	{
		// The three base walkers plus the "default" special enemies; SpecialWaves then adjusts the
		// waves Level built.
		GameControl game = Level(new[] { "NormalEnemy", "FatEnemy", "TallEnemy" }.Concat(SpecialEnemies("default")).ToArray());
		SpecialWaves(game.waveController);

		// the tank behind the bridge, fired by hitting the trigger that is up, and the general beside the cannon
		Tank tank = Add<Tank>("Tank");
		// The tank stands 25 units behind the bridge line, at z = 45.
		tank.transform.position = new Vector3(0, 0, BridgeZ + 25f);
		Animation fire = tank.gameObject.AddComponent<Animation>();
		fire.AddClip(new AnimationClip { name = "fire", length = 1.5f }, "fire");
		tank.gameObject.AddComponent<AudioSource>();
		tank.ParticleSystem = Go("Flash", tank.transform).AddComponent<ParticleSystem>();
		tank.BallOrigin = Go("BallOrigin", tank.transform).transform;
		tank.BallSpawn = Go("BallSpawn", tank.transform).transform;
		tank.BallSpawn.localPosition = new Vector3(0, 3f, -3f);
		tank.BallOrigin.localPosition = new Vector3(0, 3.4f, 0);
		tank.CannonballPrefab = (GameObject)Resources.Load("default_set/cannonball");
		tank.SmokePrefab = (GameObject)Resources.Load("Effects/Smoke");
		TankTrigger[] triggers = new TankTrigger[2];
		for (int i = 0; i < 2; i++)
		{
			triggers[i] = Add<TankTrigger>("TankTrigger" + (i + 1));
			// The two triggers hang at x = +12 and x = -12, 6 up and 10 behind the bridge, at z =
			// 30.
			triggers[i].transform.position = new Vector3(i == 0 ? 12f : -12f, 6f, BridgeZ + 10f);
			triggers[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
			triggers[i].Tank = tank;
			triggers[i].HitSound = new AudioClip();
		}
		// Each trigger lists the other, tying the pair to the one tank.
		triggers[0].OtherTankTriggers = new[] { triggers[1] };
		triggers[1].OtherTankTriggers = new[] { triggers[0] };
		General general = Add<General>("General");
		general.transform.position = new Vector3(-4f, 0, 6f);
		general.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 1f);
		general.AnimatedObject = general.gameObject.AddComponent<Animation>();
		foreach (string clip in new[] { "idle", "orders", "hit" }) general.AnimatedObject.AddClip(new AnimationClip { name = clip }, clip);
		general.OrdersSounds = Clips("orders");
		general.HitSounds = Clips("hit");
	}

	/// <summary>What every level's scene holds; returns the GameControl to add the level's own parts to.</summary>
	static GameControl Level(string[] enemies)
	{
		// Every level builds the UI root and localizes it before any screen is added under it.
		Transform root = Go("UI Root").transform;
		Localize(root);
		Add<MissionsControl>("MissionsControl");
		Add<PowerUpControl>("PowerUpControl");

		// the headset, its eye and the cannon under it
		Camera camera = Headset(new Vector3(0, 4f, 0));
		Transform eye = camera.transform;
		GameObject cannonObject = Go("Cannon", eye);
		// As a child of the eye, the cannon follows the head, 0.6 under and 0.4 ahead of it; Gaze
		// uses the same 0.6 drop for its ray.
		cannonObject.transform.localPosition = new Vector3(0, -0.6f, 0.4f);
		Go("FlashBomb", cannonObject.transform).AddComponent<MeshRenderer>();
		cannonObject.AddComponent<AudioSource>();
		CannonScript cannon = cannonObject.AddComponent<CannonScript>();
		cannon.cannonInfoTextAsset = Resources.Load<TextAsset>("cannon_info_db");
		cannon.poolSize = 6; cannon.launch_offset = 1.5f;
		cannon.LoopingSoundSource = Go("Loop", cannonObject.transform).AddComponent<AudioSource>();

		// the bridge across the view, from the enemies' side (+x) to the target (-x)
		Rigidbody start = Go("Bridge").AddComponent<Rigidbody>();
		start.transform.position = new Vector3(BridgeHalf, 0, BridgeZ);
		start.isKinematic = true;
		Rigidbody end = Go("BridgeEnd").AddComponent<Rigidbody>();
		end.transform.position = new Vector3(-BridgeHalf, 0, BridgeZ);
		end.isKinematic = true;
		BridgeCreator bridge = start.gameObject.AddComponent<BridgeCreator>();
		bridge.end_point = end.transform; bridge.num_segments = 14; bridge.width = 4f; bridge.thickness = 0.5f; bridge.bridge_mass = 10f;
		bridge.planksMesh = new GameObject("Planks"); Engine.RegisterPrefab("Planks", bridge.planksMesh);
		bridge.rope_width = 0.1f; bridge.rope_distance = 2f;
		// The enemies' goal: a trigger tagged "enemy_target" three units in from the far end, at x
		// = -25.
		BoxCollider target = Go("EnemyTarget").AddComponent<BoxCollider>();
		target.tag = "enemy_target";
		target.isTrigger = true;
		target.size = new Vector3(2f, 8f, 8f);
		target.transform.position = new Vector3(-BridgeHalf + 3f, 2f, BridgeZ);
		Transform waypoint = Go("TargetWaypoint").transform;
		// The waypoint lies 4 beyond the bridge's end, at x = -32.
		waypoint.position = new Vector3(-BridgeHalf - 4f, 0, BridgeZ);
		// A wide trigger tagged "water", 4 under the bridge, for enemies that fall.
		BoxCollider water = Go("Water").AddComponent<BoxCollider>();
		water.tag = "water"; water.isTrigger = true; water.size = new Vector3(200f, 2f, 200f);
		water.transform.position = new Vector3(0, -4f, BridgeZ);
		water.gameObject.AddComponent<ZeraCombo>();

		// the waves
		WaveController waves = Add<WaveController>("WaveController");
		// The spawner stands one unit in from the enemies' end (x = 27); a -90 degree turn about Y
		// points its forward along -x, toward the target.
		waves.transform.position = new Vector3(BridgeHalf - 1f, 3f, BridgeZ);
		waves.transform.rotation = Quaternion.Euler(0, -90f, 0);
		// Prefabs load by name in the order of enemies, so the wave indices from
		// Waves(enemies.Length) line up with them.
		waves.enemyPrefabs = enemies.Select(e => (GameObject)Resources.Load(e)).ToArray();
		waves.waves = Waves(enemies.Length);
		waves.bridge = bridge; waves.targetWaypoint = waypoint;
		waves.numIntroEnemies = 2; waves.initialDelay = 1f; waves.historySize = 5;
		waves.WaveCompleteSound = new AudioClip();

		// the HUD and the screens over it
		Transform ui = Go("Camera", root).transform;
		Transform hud = Go("HUD", ui, false).transform;
		Transform powerUps = Go("PowerUps", hud).transform;
		// MAX_POWERUP_SLOTS slots, each with an empty "PowerUp" sprite; the flag passed is true
		// only for slots 1 to 3.
		for (int i = 1; i <= GameControl.MAX_POWERUP_SLOTS; i++) Sprite("PowerUp", Sprite("" + i, powerUps, "slot", i <= 3).transform, "");
		Transform life = Go("Life", hud).transform;
		for (int i = 1; i <= 3; i++) Sprite("" + i, life, "life");
		Label("Label", life);
		Label("Label", Go("Score", hud).transform, "000000");
		HudController hudController = hud.gameObject.AddComponent<HudController>();
		hudController.coin = hud.gameObject.AddComponent<UIPlaySound>();
		UILabel headshot = Label("Headshot", hud);
		headshot.gameObject.AddComponent<getLabel>().s = "INGAME_HEADSHOT";
		headshot.gameObject.AddComponent<DestroyHeadShotMsg>();
		// The headshot message starts hidden; the HudController gets its transform.
		headshot.gameObject.SetActive(false);
		hudController.headshotMsgTf = headshot.transform;

		Transform labels = Go("Labels", ui).transform;
		labels.position = new Vector3(0, 5f, 10f);	// the banners stand ahead of the head and turn to it
		UILabel go = Label("GO", labels);
		go.gameObject.AddComponent<getLabel>().s = "INGAME_GO";
		go.gameObject.AddComponent<UIPlaySound>();
		go.gameObject.AddComponent<LabelDisappearRoutine>();
		go.gameObject.AddComponent<LookToCamera>();
		go.gameObject.SetActive(false);
		UILabel gameOverLabel = Label("GameOverLabel", labels);
		gameOverLabel.gameObject.AddComponent<getLabel>().s = "INGAME_GAME_OVER";
		gameOverLabel.gameObject.SetActive(false);
		GameObject nextWave = Go("NextWave", labels, false);
		Label("Label", nextWave.transform).gameObject.AddComponent<getLabel>().s = "INGAME_STORE_GET_READY";
		nextWave.AddComponent<NextWave>();
		nextWave.AddComponent<LookToCamera>();
		GameObject endWave = Go("EndWave", labels, false);
		Label("Label", endWave.transform).gameObject.AddComponent<getLabel>().s = "INGAME_WAVE_COMPLETE";
		endWave.AddComponent<EndWave>();
		endWave.AddComponent<LookToCamera>();

		// Missions must exist before the pause screen, which takes its MissionsScreen.
		GameObject missions = Missions(ui);
		PauseScreen pause = Add<PauseScreen>("Pause", hud);
		pause.ms = missions.GetComponent<MissionsScreen>();
		Button("PauseButton", hud, pause, "pauseGame");
		Transform gameOver = GameOver(ui);
		GameObject store = Store(ui);
		GameObject reward = Reward(ui);

		PauseControl pauseControl = Add<PauseControl>("PauseControl");
		pauseControl.hideHud = hud;

		// the game itself
		GameObject controlObject = Go("GameControl");
		controlObject.AddComponent<AudioSource>();
		MusicControl music = controlObject.AddComponent<MusicControl>();
		music.GameMusicAudioSource = Go("GameMusic", controlObject.transform).AddComponent<AudioSource>();
		music.IngameStoreMusicAudioSource = Go("StoreMusic", controlObject.transform).AddComponent<AudioSource>();
		GameControl game = controlObject.AddComponent<GameControl>();
		// Every field is set here, before PowerUps and Gaze read them; Gaze reaches the rig
		// through game.OVRCamera's parent.
		game.cannon = cannon; game.waveController = waves; game.OVRCamera = camera;
		game.pause = pause.transform; game.gameOverScreen = gameOver; game.gameOverLabel = gameOverLabel.transform;
		game.Store = store.transform; game.RewardScreen = reward.transform;
		game.NextWave = nextWave; game.EndWave = endWave;
		PowerUps(game, ui);
		Gaze(game, ui);
		return game;
	}

	/// <summary>The headset at a place: the rig, and its right eye holding the main camera.</summary>
	static Camera Headset(Vector3 at)
	{
		// The camera sits on a RightEyeAnchor child of the rig, so the rig's parent link is what
		// Gaze follows back from the camera.
		GameObject rig = Go("OVRCameraRig");
		rig.transform.position = at;
		Transform eye = Go("RightEyeAnchor", rig.transform).transform;
		rig.AddComponent<OVRCameraRig>().rightEyeAnchor = eye;
		Camera camera = eye.gameObject.AddComponent<Camera>();
		// The MainCamera tag makes Camera.main return this camera.
		camera.tag = "MainCamera";
		return camera;
	}

	/// <summary>The missions panel: the scene opens on it, paused; Play starts the match.</summary>
	static GameObject Missions(Transform ui)
	{
		GameObject panel = Go("Missions", ui);
		panel.AddComponent<UIPlaySound>();
		Transform texts = Go("Labels", panel.transform).transform;
		Transform list = Go("Missions", texts).transform;
		for (int i = 1; i <= 3; i++) Label("" + i, list);
		Label("Level", texts);
		Transform sprites = Go("Sprites", panel.transform).transform;
		Transform number = Go("Number", sprites).transform;
		// Three mission markers, each with a number label and a hidden check sprite.
		for (int i = 1; i <= 3; i++)
		{
			UISprite n = Sprite("" + i, number, "indicador_missions");
			Label("Label", n.transform);
			Sprite("Sprite", n.transform, "check", false);
		}
		Add<UI2DSprite>("Frente", Go("LevelBar", sprites).transform);
		Transform buttons = Go("Buttons", panel.transform).transform;
		MissionsScreen screen = panel.AddComponent<MissionsScreen>();
		sceneController hide = Add<sceneController>("PlaySwap", buttons);
		hide.oldGO = panel;
		// Play calls startGame, then the added delegate has the PlaySwap controller deactivate the
		// panel.
		UIButton play = Button("Play", buttons, screen, "startGame");
		play.onClick.Add(new EventDelegate(hide, "deactivateGO"));
		screen.PlayButton = play.transform;
		// Back to the main menu exists but starts hidden.
		SceneButton("Back", buttons, "MainMenu").gameObject.SetActive(false);
		return panel;
	}

	static Transform GameOver(Transform ui)
	{
		// Game over starts inactive; GameControl gets it as gameOverScreen.
		GameObject screen = Go("GameOver", ui, false);
		Transform labels = Go("Labels", screen.transform).transform;
		foreach (string name in new[] { "Score", "Wave", "CoinsAcquired" }) Label(name, labels);
		GameOverScreen script = screen.AddComponent<GameOverScreen>();
		script.FirstScore = Label("FirstScore", labels);
		script.SecondScore = Label("SecondScore", labels);
		script.ThirdScore = Label("ThirdScore", labels);
		UIButton again = Button("PlayAgain", screen.transform, script, "playAgain");
		// PlayAgain calls playAgain, then a Reload controller's ReloadScene.
		again.onClick.Add(new EventDelegate(Add<sceneController>("Reload", screen.transform), "ReloadScene"));
		SceneButton("MainMenu", screen.transform, "MainMenu");
		return screen.transform;
	}
}
