/*
 * Builds the game scene in code. Small factories make the effect, particle, flyer, helper, icon
 * and rider objects. GameWorld wires together the managers, Finn, Jake, the power charger, the
 * floor and cloud limit, the spawners with their templates, Finn's riders and forces, and the
 * scenery, then passes the shared pieces to Hud. One DataContainer, AchievementsManager,
 * TutorialsManager and language manager are handed to most scripts. Jake's kicker states, the
 * penguin's enemy states and Finn's riders and forces are all added disabled. Active objects named
 * Main Camera and MusicManager must already exist.
 */
using UnityEngine;

// GameWorldBackUp, the game: managers, Finn, Jake, the power charger, the world, the spawners and the HUD.
public static partial class Scenes
{
	/// <summary>
	/// The clip is set to play on its own and sends DestroyGO on frame index 2. Finn's explosions
	/// and Jake's missed-bounce explosion are made here.
	/// </summary>
	static GameObject Effect(string name, string clip)
	{
		GameObject go = B.Prefab(name);
		B.SpriteAnim(go, B.Clip(clip, false, 3).Event(2, "DestroyGO")).playAutomatically = true;
		go.AddComponent<GameObjectDestroyer>();
		return go;
	}

	/// <summary>
	/// Unlike Effect, the clip is not set to play automatically; gravity is off and a
	/// ParticleDeactivator is attached. Feather, CloudParticle and IceParticle come from here.
	/// </summary>
	static GameObject Particle(string name)
	{
		GameObject go = B.Prefab(name);
		B.SpriteAnim(go, B.Clip(name, false, 3));
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<ParticleDeactivator>();
		return go;
	}

	static GameObject Flyer(string name, float z = 0)
	{
		GameObject go = B.Prefab(name);
		// B.Sprite gets the lower-cased name, so Laser gives laser and Helm gives helm.
		B.Sprite(go, name.ToLowerInvariant(), 60, 60);
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<OutScreenDeleter>();
		return go;
	}

	// first: a script that must hear Finn's touch before ActionContainer moves the helper away
	static GameObject Helper(string name, string action, string anim = "", System.Type first = null)
	{
		GameObject go = B.Prefab(name);
		if (first != null) go.AddComponent(first);
		ActionContainer container = go.AddComponent<ActionContainer>();
		container.action = action;
		container.anim = anim;
		// A trigger of radius 80 reports overlaps without pushing anything.
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = 80;
		sphere.isTrigger = true;
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<RelativeVelocity>().velocityMultiplier = new Vector2(0.2f, 0.2f);
		go.AddComponent<OutScreenActivator>();
		// The child must be named Sprite, because Marceline's animation setup below finds it by
		// that name.
		B.Sprite(B.Obj("Sprite", go), name.ToLowerInvariant(), 160, 160);
		return go;
	}

	/// <summary>
	/// Child sprites are requested by the lower-cased button name plus _fill (under
	/// Mask/MaskChild), _off or _bright.
	/// </summary>
	static ActionIcon Icon(GameObject parent, string name, float x, float y)
	{
		CommonButton button = B.Button<CommonButton>(parent, name, x, y);
		ActionIcon icon = button.gameObject.AddComponent<ActionIcon>();
		GameObject mask = B.Obj("Mask", button.gameObject);
		icon.mask = mask.AddComponent<exSoftClip>();
		icon.maskChild = B.Sprite(B.Obj("MaskChild", mask), name.ToLowerInvariant() + "_fill");
		icon.off = B.Sprite(B.Obj("Off", button.gameObject), name.ToLowerInvariant() + "_off");
		icon.bright = B.Sprite(B.Obj("Bright", button.gameObject), name.ToLowerInvariant() + "_bright").gameObject;
		return icon;
	}

	/// <summary>
	/// Riders are components on Finn himself, added disabled, with a default verticalLimit of -200.
	/// Every call below passes the HelpersSpawner object as spawner.
	/// </summary>
	static T Rider<T>(GameObject finn, GameObject spawner, float time, string anim) where T : Rider
	{
		T rider = finn.AddComponent<T>();
		rider.enabled = false;
		rider.spawner = spawner;
		rider.time = time;
		rider.anim = anim;
		rider.verticalLimit = -200;
		return rider;
	}

	static void GameWorld()
	{
		// The language manager returned here is shared by achievements, tutorials and Hud.
		LanguageManager language = B.Keepers(true);
		// A global setting: 600 units per second squared downward for every Rigidbody that uses
		// gravity.
		Physics.gravity = new Vector3(0, -600, 0);
		// Requires an active object named Main Camera, since the sky is parented to it and the
		// TargetFollower is added to it.
		GameObject cam = GameObject.Find("Main Camera");

		// managers
		DataContainer data = B.Obj("DataContainer").AddComponent<DataContainer>();
		data.upgradeData = B.Data("upgrades");
		data.variableData = B.Data("variables");
		AchievementsManager achievements = B.Obj("AchievementsManager").AddComponent<AchievementsManager>();
		achievements.languageManager = language;
		achievements.achievementsData = B.Data("achievements");
		TutorialsManager tutorials = B.Obj("TutorialsManager").AddComponent<TutorialsManager>();
		tutorials.languageManager = language;
		tutorials.tutorialsData = B.Data("tutorials");
		BeesCounter bees = B.Obj("BeesCounter").AddComponent<BeesCounter>();
		bees.achievementsManager = achievements;
		PopupManager popups = B.Obj("PopupManager").AddComponent<PopupManager>();

		// Finn
		GameObject finn = B.Obj("Finn", null, 0, -214);
		finn.tag = "Finn";
		// Finn's Rigidbody, like Jake's, keeps the default gravity, unlike the helpers, birds,
		// flyers and particles, which switch it off.
		finn.AddComponent<Rigidbody>();
		finn.AddComponent<SphereCollider>().radius = 40;
		finn.AddComponent<AudioSource>();
		PlayerAI player = finn.AddComponent<PlayerAI>();
		FinnScript finnScript = finn.AddComponent<FinnScript>();
		GameObject finnSprite = B.Obj("Sprite", finn);
		// FinnFrozen, FinnRainicorn, FinnLordMonochromicorn, FinnBirds, FinnComet and
		// FinnCometRide are the anim values given to the riders below.
		B.SpriteAnim(finnSprite, B.Clip("FinnIdle", true, 2), B.Clip("FinnFrozen", false, 5), B.Clip("FinnComet", false, 5),
			B.Clip("FinnRainicorn", true, 2), B.Clip("FinnLordMonochromicorn", true, 2), B.Clip("FinnBirds", true, 2), B.Clip("FinnCometRide", true, 2));
		finnSprite.AddComponent<AnimationControl>();
		// Needs an active MusicManager object already in the scene; it is not created here.
		GameObject.Find("MusicManager").GetComponent<MusicManager>().player = finn.transform;
		AmbientSoundManager ambience = B.Obj("AmbientSoundManager").AddComponent<AmbientSoundManager>();
		ambience.player = finn.transform;
		ambience.level0 = B.Obj("Ground", ambience.gameObject);
		ambience.level1 = B.Obj("Sky", ambience.gameObject);
		ambience.level2 = B.Obj("Space", ambience.gameObject);
		foreach (GameObject level in new[] { ambience.level0, ambience.level1, ambience.level2 }) level.AddComponent<AudioSource>();
		// Each array lists four ascending heights, and the bands share breakpoints: ground's 500
		// and 1500 are sky's first two values, and sky's 3000 and 4000 are space's first two.
		ambience.volume0 = new float[] { -100000, -99999, 500, 1500 };
		ambience.volume1 = new float[] { 500, 1500, 3000, 4000 };
		ambience.volume2 = new float[] { 3000, 4000, 1000000, 1000001 };

		// Jake
		GameObject jake = B.Obj("Jake", null, -150, -204);
		jake.AddComponent<Rigidbody>();
		B.Box(jake, 100, 100);
		jake.AddComponent<AudioSource>();
		KickerAI kicker = jake.AddComponent<KickerAI>();
		kicker.player = player;
		kicker.dataContainer = data;
		kicker.achievementsManager = achievements;
		kicker.tutorialsManager = tutorials;
		KickerLaunch launch = jake.AddComponent<KickerLaunch>();
		launch.angle = 45;
		KickerFollow follow = jake.AddComponent<KickerFollow>();
		jake.AddComponent<KickerJump>();
		jake.AddComponent<KickerBoost>().force = new Vector3(400, 900, 0);
		jake.AddComponent<KickerFall>();
		jake.AddComponent<KickerRebound>();
		jake.AddComponent<KickerStop>();
		// All seven kicker state components start disabled; KickerAI, which holds the managers,
		// stays enabled.
		foreach (Component state in new Component[] { launch, follow, jake.GetComponent<KickerJump>(), jake.GetComponent<KickerBoost>(), jake.GetComponent<KickerFall>(), jake.GetComponent<KickerRebound>(), jake.GetComponent<KickerStop>() })
			((Behaviour)state).enabled = false;
		GameObject jakeSprite = B.Obj("Sprite", jake);
		// Each Event call sets one frame's TellParent message and its argument. Since events are
		// keyed by frame, a second Event on the same frame would replace the first.
		B.SpriteAnim(jakeSprite, B.Clip("JakeIdle", true, 2),
			B.Clip("JakePunt", false, 4).Event(1, "TellParent", "PlayPuntAudio").Event(2, "TellParent", "MakeContact").Event(3, "TellParent", "EndContact"),
			B.Clip("JakeSuperPunt", false, 5).Event(1, "TellParent", "StartLaunchIntro").Event(2, "TellParent", "PlayPuntAudio").Event(3, "TellParent", "MakeContact").Event(4, "TellParent", "EndContact"),
			B.Clip("JakeJumpAndKick", false, 3).Event(2, "TellParent", "kick"),
			B.Clip("JakeJumpAndPowerKick", false, 3).Event(2, "TellParent", "kick"));
		jakeSprite.AddComponent<AnimationControl>();
		GameObject zone = B.Obj("BounceZone", jake);
		BounceController bounce = zone.AddComponent<BounceController>();
		bounce.tutorialsManager = tutorials;
		// The zone is Jake's child, so it moves with him, and its box centre is set 420 up.
		B.Box(zone, 300, 700, true).center = new Vector3(0, 420, 0);
		// Jake's KickerFollow, the BounceChecker on Finn and Hud are all given this one
		// BounceController.
		follow.bounceController = bounce;
		follow.bounceMissExplosion = Effect("BounceMissExplosion", "JakeExplosion");

		GameObject checker = B.Obj("BounceChecker", finn);
		B.Sprite(checker, "bounce_checker");
		BounceChecker bounceChecker = checker.AddComponent<BounceChecker>();
		bounceChecker.bounceController = bounce;
		bounceChecker.playerScript = finnScript;

		// power charger, floor, clouds' band
		GameObject charger = B.Obj("PowerCharger", null, -300, 120);
		B.Sprite(charger, "power_charger", 150, 150);
		B.Box(charger, 150, 150);
		PowerCharger power = charger.AddComponent<PowerCharger>();
		// The charger holds Jake's GameObject, not his KickerAI.
		power.kicker = jake;
		power.needle = B.Obj("Needle", charger);
		B.Sprite(power.needle, "power_needle", 10, 70);
		power.speed = 1.25f;
		// Floor, CloudLimit and CastleSign all use the x of 1,000,000.
		GameObject floor = B.Obj("Floor", null, 1000000, -354);
		floor.tag = "Floor";
		B.Box(floor, 2200000, 200);
		GameObject cloudLimit = B.Obj("CloudLimit", null, 1000000, 2600);
		cloudLimit.tag = "CloudLimit";
		B.Box(cloudLimit, 2200000, 200, true);

		// spawners and their prefabs
		GameObject feather = Particle("Feather");
		// One Feather template serves the feathers spawner, each bird's explosion and the birds
		// rider's explosion.
		FeathersSpawner feathers = B.Obj("FeathersSpawner").AddComponent<FeathersSpawner>();
		feathers.particlesGO = new[] { feather };

		GameObject bird = B.Prefab("Bird");
		bird.AddComponent<FlyingBird>().explosion = feather;
		bird.AddComponent<Rigidbody>().useGravity = false;
		bird.AddComponent<SphereCollider>().radius = 30;
		B.Sprite(B.Obj("Sprite", bird), "bird", 60, 60);
		BirdsSpawner birds = B.Obj("BirdsSpawner").AddComponent<BirdsSpawner>();
		birds.player = player;
		birds.featherSpawner = feathers;
		birds.bird = bird;

		// Every rider below names this object as its spawner.
		GameObject helpersObject = B.Obj("HelpersSpawner");
		// BlastronautShoot goes in as first, ahead of ActionContainer, and its laser is a Flyer
		// template.
		GameObject blastronaut = Helper("Blastronaut", "BlastronautForce", "", typeof(BlastronautShoot));
		blastronaut.GetComponent<BlastronautShoot>().laser = Flyer("Laser");
		GameObject marceline = Helper("Marceline", "MarcelineForce", "MarcelineKiss");
		B.Anim(marceline.transform.Find("Sprite").gameObject, false, new AnimationClip("MarcelineFly", 1), new AnimationClip("MarcelineKiss", 1));
		marceline.transform.Find("Sprite").gameObject.AddComponent<AnimationTimelineControl>();
		HelpersSpawner helpers = helpersObject.AddComponent<HelpersSpawner>();
		helpers.dataContainer = data;
		helpers.player = player;
		helpers.min = -100;
		helpers.max = 100000;
		// Each action string names a component type that is added, disabled, to Finn below:
		// CloudForce, MarcelineForce, BlastronautForce and the five riders.
		helpers.gameObjects = new[] { Helper("Cloud", "CloudForce"), marceline, blastronaut, Helper("Birds", "BirdsRider"),
			Helper("Rainicorn", "RainicornRider"), Helper("Comet", "CometRider"), Helper("LordMonochromicorn", "LordMonochromicornRider"), Helper("Ice", "IceRider") };

		GameObject penguin = B.Prefab("Penguin");
		EnemyAI enemy = penguin.AddComponent<EnemyAI>();
		enemy.speed = 300;
		enemy.attackSpeed = 700;
		enemy.minVerticalAttackLimit = -100;
		enemy.maxVerticalAttackLimit = 100000;
		enemy.flyAnim = "PenguinFly";
		enemy.explosionAnim = "PenguinExplosion";
		enemy.attackAnim = "PenguinAttack";
		// EnemyAI stays enabled, while the eleven state behaviours are added disabled.
		foreach (System.Type t in new[] { typeof(EnemyLimbo), typeof(EnemyAppearance), typeof(EnemyCircularMove), typeof(EnemyLimitsChecker), typeof(EnemyLifeChecker),
			typeof(EnemyWait), typeof(EnemyAttack), typeof(EnemyLinearMove), typeof(EnemyGo), typeof(EnemyGoBack), typeof(EnemyDeath) })
			((Behaviour)penguin.AddComponent(t)).enabled = false;
		SphereCollider penguinCollider = penguin.AddComponent<SphereCollider>();
		penguinCollider.radius = 40;
		penguinCollider.isTrigger = true;
		penguin.AddComponent<GameObjectTapper>().rigidbody.useGravity = false;
		GameObject penguinSprite = B.Obj("Sprite", penguin);
		B.SpriteAnim(penguinSprite, B.Clip("PenguinFly", true, 2));
		penguinSprite.AddComponent<AnimationControl>();
		GameObject star = B.Obj("Star", penguin);
		B.Sprite(star, "star");
		B.Anim(star, false, new AnimationClip("Star", 0.5f));
		star.SetActive(false);
		EnemiesSpawner enemies = B.Obj("EnemiesSpawner").AddComponent<EnemiesSpawner>();
		// The spawners' player fields differ in type: this one takes Finn's GameObject,
		// BirdsSpawner and HelpersSpawner take his PlayerAI, and CloudsSpawner takes his
		// FinnScript.
		enemies.player = finn;
		enemies.gameObjects = new[] { penguin };
		enemies.min = 200;
		enemies.max = 100000;
		enemies.seconds = 4;
		enemies.minSeconds = 1.5f;

		GameObject cloudParticle = Particle("CloudParticle");
		GameObject cloud = B.Prefab("Cloud");
		B.SpriteAnim(cloud, B.Clip("Clouds", false, 3)).GetComponent<exSprite>().width = 300;
		cloud.AddComponent<RandomFrame>();
		cloud.AddComponent<OutScreenActivator>();
		ParticleContainer particles = cloud.AddComponent<ParticleContainer>();
		particles.particle = cloudParticle;
		particles.qty = 6;
		particles.velocityRatio = 0.3f;
		particles.sound = "cloudPuff";
		B.Box(cloud, 300, 100, true);
		CloudsSpawner clouds = B.Obj("CloudsSpawner", null, 0, 0, 5).AddComponent<CloudsSpawner>();
		clouds.player = finnScript;
		clouds.gameObjects = new[] { cloud };
		clouds.min = 300;
		clouds.max = 100000;
		clouds.seconds = 0.5f;

		// Finn's riders, forces and the rest
		GameObject iceParticle = Particle("IceParticle");
		// These are the same cloud and ice particle templates used by the clouds'
		// ParticleContainer and by the ice rider.
		finn.AddComponent<MyParticleEmitter>().particlesGO = new[] { cloudParticle, iceParticle };
		finnScript.dataContainer = data;
		finnScript.achievementsManager = achievements;
		finnScript.tutorialsManager = tutorials;
		finnScript.kicker = jake;
		finnScript.helm = Flyer("Helm");
		finnScript.explosion = Effect("Explosion", "Explosion");
		finnScript.iceExplosion = Effect("IceExplosion", "IceExplosion");
		finnScript.onFireVelocity = -2200;
		// cosmos is the same 4000 that closes the sky's volume array and is the second value of
		// space's.
		finnScript.cosmos = 4000;
		GameObject gameOut = B.Prefab("GameOut");
		B.Sprite(gameOut, "ice_king_castle", 960, 640);
		gameOut.AddComponent<AudioAutoplayer>().audioID = "iceKing";
		// LevelWiner starts disabled and holds the GameOut template: a 960 by 640 sprite with an
		// AudioAutoplayer set to iceKing.
		LevelWiner winer = finn.AddComponent<LevelWiner>();
		winer.GameOut = gameOut;
		winer.enabled = false;
		// Rider times: ice 3, rainicorn and Lord Monochromicorn 4, comet 2 plus extraTime 3, and
		// birds 3.
		IceRider ice = Rider<IceRider>(finn, helpersObject, 3, "FinnFrozen");
		ice.verticalLimit = -354; // the floor's level: a frozen fall ends on the floor, buried
		ice.particle = iceParticle;
		ice.qty = 5;
		ice.radius = 30;
		ice.velocityRatio = 0.2f;
		ice.tutorialsManager = tutorials;
		ice.achievementsManager = achievements;
		RainicornRider rainicorn = Rider<RainicornRider>(finn, helpersObject, 4, "FinnRainicorn");
		rainicorn.dataContainer = data;
		rainicorn.tutorialsManager = tutorials;
		rainicorn.achievementsManager = achievements;
		LordMonochromicornRider lord = Rider<LordMonochromicornRider>(finn, helpersObject, 4, "FinnLordMonochromicorn");
		lord.dataContainer = data;
		lord.tutorialsManager = tutorials;
		lord.achievementsManager = achievements;
		CometRider comet = Rider<CometRider>(finn, helpersObject, 2, "FinnComet");
		comet.dataContainer = data;
		comet.animRide = "FinnCometRide";
		comet.extraTime = 3;
		comet.tutorialsManager = tutorials;
		comet.achievementsManager = achievements;
		// The comet ball template has gravity off and carries an OutScreenDeleter, like the
		// flyers.
		comet.comet = B.Prefab("CometBall");
		comet.comet.AddComponent<Comet>();
		comet.comet.AddComponent<Rigidbody>().useGravity = false;
		comet.comet.AddComponent<OutScreenDeleter>();
		B.SpriteAnim(B.Obj("Sprite", comet.comet), B.Clip("Comet", true, 2)).gameObject.AddComponent<AnimationControl>();
		BirdsRider birdsRider = Rider<BirdsRider>(finn, helpersObject, 3, "FinnBirds");
		birdsRider.dataContainer = data;
		birdsRider.feathersSpawner = feathers;
		birdsRider.birdsSpawner = birds;
		birdsRider.explosion = feather;
		birdsRider.tutorialsManager = tutorials;
		birdsRider.achievementsManager = achievements;
		MarcelineForce marcelineForce = finn.AddComponent<MarcelineForce>();
		BlastronautForce blastronautForce = finn.AddComponent<BlastronautForce>();
		CloudForce cloudForce = finn.AddComponent<CloudForce>();
		// The chained assignments give all three forces the same data and achievements manager,
		// and start them disabled.
		marcelineForce.dataContainer = blastronautForce.dataContainer = cloudForce.dataContainer = data;
		marcelineForce.achievementsManager = blastronautForce.achievementsManager = cloudForce.achievementsManager = achievements;
		marcelineForce.enabled = blastronautForce.enabled = cloudForce.enabled = false;

		// the world
		GameObject ground1 = B.Obj("Ground1", null, 0, -330, 2), ground2 = B.Obj("Ground2", null, 998, -330, 2);
		// The two tiles are 1000 wide and placed at 0 and 998, so they overlap by 2. Each names
		// the other as neighbor for OutScreenPositionSwaper.
		foreach (GameObject ground in new[] { ground1, ground2 })
		{
			B.SpriteAnim(ground, B.Clip("Ground", false, 3)).GetComponent<exSprite>().width = 1000;
			ground.AddComponent<OutScreenPositionSwaper>().neighbor = ground == ground1 ? ground2 : ground1;
			ground.AddComponent<OutScreenTextureSwaper>().dataContainer = data;
		}
		// z 128 makes Hills and 256 makes Mountains; B.Sprite gets the lower-cased object name.
		foreach (int z in new[] { 128, 256 })
		{
			GameObject layer = B.Obj(z == 128 ? "Hills" : "Mountains", null, 0, -150, z);
			B.Sprite(layer, layer.name.ToLowerInvariant(), 2000, 300);
			layer.AddComponent<FakeParallax>();
		}
		// The sky hangs from the camera, and its 960 by 640 matches Boot's default screen.
		GameObject sky = B.Obj("Sky", cam, 0, 0, 600);
		B.Sprite(sky, "sky", 960, 640);
		sky.AddComponent<ImageSizeAdapter>();
		GameObject sign = B.Obj("CastleSign", null, 1000000, -200, 1);
		B.Sprite(sign, "castle_sign", 200, 200);
		sign.AddComponent<GameObjectScaler>();
		TargetFollower follower = cam.AddComponent<TargetFollower>();
		follower.widths = new[] { -1000, 0 };
		follower.heights = new[] { 0, 0 };
		follower.target = finn;

		// Hud comes last, since it takes Finn, Jake and the bounce controller built above.
		Hud(cam, language, data, achievements, tutorials, bees, popups, finn, jake, bounce);
	}
}
