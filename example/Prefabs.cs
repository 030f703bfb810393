// The stage's prefabs, composed in code in their plainest working form (the Unity prefabs and their art are not
// here): each holds the scripts, colliders, layers, tags and parts that the game's code reads, and nothing else.
// They are assets (Host.Asset): outside the scene until the game instantiates them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Every piece of every prefab starts here: a named object whose layer and tag are set as it is
	/// made, hung under parent (null leaves it at the scene root) and placed at `at` in that
	/// parent's space. Layer 0 and "Untagged" are the defaults for pieces that no contact test
	/// reads.
	/// </summary>
	static GameObject Part(string name, Transform parent, Vector3 at, int layer = 0, string tag = "Untagged")
	{
		var go = new GameObject(name) { layer = layer, tag = tag };
		// The parent is set before the position. Setting a Transform's parent keeps its world
		// position, so the reverse order would leave `at` as a world point rather than an offset
		// from the parent.
		go.transform.parent = parent;
		go.transform.localPosition = at;
		return go;
	}

	/// <summary>
	/// Adds a collider of type T and shapes it. A box takes size and center as given. A sphere
	/// takes half of size.x as its radius, so Field's size 16 gives a radius of 8. Any other
	/// collider type only gets its trigger flag. Colliders are triggers unless false is passed; the
	/// runner's own box and its dinosaur forms pass false.
	/// </summary>
	static T Box<T>(GameObject go, Vector3 size, Vector3 center, bool trigger = true) where T : Collider, new()
	{
		T collider = go.AddComponent<T>();
		collider.isTrigger = trigger;
		// The type tests pick the shape's fields after AddComponent, because the generic
		// constraint alone does not expose size, radius or center.
		if (collider is BoxCollider box) { box.size = size; box.center = center; }
		else if (collider is SphereCollider sphere) { sphere.radius = size.x * 0.5f; sphere.center = center; }
		return collider;
	}

	// A renderer whose mesh spans the given box (what the camera may see of it)
	static MeshRenderer Shape(GameObject go, Vector3 from, Vector3 to)
	{
		// The four corners run from `from` to `to`: the first two share from.y, and the last two
		// share to.y and to.z. For Block(…, 0, 50) that gives (-8,0,0), (8,0,0), (-8,0,50) and
		// (8,0,50), a flat strip 16 wide and 50 long. For Wall, from (-8,0,0) to (8,8,0) gives an
		// upright sheet 16 wide and 8 high.
		go.AddComponent<MeshFilter>().mesh.vertices = new[] { from, new Vector3(to.x, from.y, from.z), new Vector3(from.x, to.y, to.z), to };
		return go.AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// Ties gravity to kinematic: a kinematic body gets no gravity and moves only when it is moved.
	/// A free body falls under gravity, like the ragdoll hips with mass 20.
	/// </summary>
	static Rigidbody Body(GameObject go, bool kinematic, float mass = 1)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = kinematic;
		body.useGravity = !kinematic;
		body.mass = mass;
		return body;
	}

	/// <summary>
	/// A bare particle system on its own child at the parent's origin. Callers keep the returned
	/// component in the script field that plays it.
	/// </summary>
	static ParticleSystem Particles(string name, Transform parent) => Part(name, parent, Vector3.zero).AddComponent<ParticleSystem>();

	/// <summary>
	/// Fills the stage's block and player fields; each block kind is its own asset. Roads are 100
	/// long with pits, crossings are bare 50-long blocks, and cave passages are 25 long.
	/// </summary>
	static void Stage(StageHandler stage)
	{
		stage.playerPrefab = Host.Asset(PlayerPrefab);
		stage.blockJungleRoad01Prefab = Host.Asset(() => Road("JungleRoad01", StageHandler.JUNGLE_ROAD_01));
		stage.blockJungleRoad02Prefab = Host.Asset(() => Road("JungleRoad02", StageHandler.JUNGLE_ROAD_02));
		// Crossings use Block directly, so their pits list stays the empty array that Block sets
		// rather than null.
		stage.blockJungleCrossPrefab = Host.Asset(() => Block("JungleCross", StageHandler.JUNGLE_CROSS, 0, 50).transform);
		stage.blockCaveUndergroundPrefab = Host.Asset(() => Road("CaveUnderground", StageHandler.CAVE_UNDERGROUND));
		stage.blockCavePassageEnter01Prefab = Host.Asset(() => Passage("CavePassageEnter01", true));
		// The lamps sit at the wall's place in each passage. Passage puts the wall at Z(10): 10
		// going in and 25 − 10 = 15 coming out, matching the 10 and 15 given here.
		stage.blockCavePassageEnter02Prefab = Host.Asset(() => Lamps(Passage("CavePassageEnter02", true), 10));
		stage.blockCavePassageExit01Prefab = Host.Asset(() => Passage("CavePassageExit01", false));
		stage.blockCavePassageExit02Prefab = Host.Asset(() => Lamps(Passage("CavePassageExit02", false), 15));
		stage.blockCanyonRoadPrefab = Host.Asset(() => Road("CanyonRoad", StageHandler.CANYON_ROAD));
		stage.blockCanyonCrossPrefab = Host.Asset(() => Block("CanyonCross", StageHandler.CANYON_CROSS, 0, 50).transform);
		// The lightmaps are empty textures that carry only a name, which is all that this
		// composition gives them.
		stage.dayTimeLightmap = new Texture2D { name = "Lightmaps/day" };
		stage.sunsetTimeLightmap = new Texture2D { name = "Lightmaps/sunset" };
		stage.nightTimeLightmap = new Texture2D { name = "Lightmaps/night" };
		stage.undergroundLightmap = new Texture2D { name = "Lightmaps/underground" };
	}

	// The runner faces the road (world -z); its own collider is on the PLAYER layer and its body gathers the contacts
	// of the dinosaur forms it takes; the generator's point rides ahead of it
	static Transform PlayerPrefab()
	{
		// The root is on the PLAYER layer, and so are the dinosaur forms that Dino builds.
		GameObject root = Part("Player", null, Vector3.zero, StageHandler.PLAYER);
		root.transform.rotation = Quaternion.Euler(0, 180, 0);
		PlayerHandler player = root.AddComponent<PlayerHandler>();
		// This is a solid box (trigger false) 1×2×1, centred 1 up so that it spans from the feet
		// (y 0) to y 2.
		player.playerBoxCollider = Box<BoxCollider>(root, new Vector3(1, 2, 1), new Vector3(0, 1, 0), false);
		// The runner's body is kinematic, so it moves only as the scripts place it and never falls
		// on its own.
		Body(root, true);
		// The point is 150 ahead along the root's local +z. Since the root is turned 180° about y,
		// that is world −z, the way the runner faces.
		Part("GenPoint", root.transform, new Vector3(0, 0, 150), 0, StageHandler.GEN_OBJECT);
		player.playerShadowTransform = Part("Shadow", root.transform, Vector3.zero).transform;
		player.playerShadowTransform.gameObject.AddComponent<MeshRenderer>();
		player.playerSkinnedGO = Part("Caveman", root.transform, Vector3.zero);
		player.playerSkinnedGO.AddComponent<MeshRenderer>();
		player.playerAnimator = player.playerSkinnedGO.AddComponent<Animator>();
		player.playerHips = Part("Hips", root.transform, new Vector3(0, 1, 0));
		// Field sizes become sphere radii: 16 gives 8 for the magnet and 5 gives 2.5 for
		// invincibility. Both fields are saved inactive.
		player.magnetGO1 = Field("MagnetField", root.transform, StageHandler.MAGNET_FIELD, 16);
		// The glow is a child of the magnet field, so it is shown only while that field is active.
		player.magnetGO2 = Part("MagnetGlow", player.magnetGO1.transform, Vector3.zero);
		player.magnetGO2.AddComponent<MeshRenderer>();
		player.invincibilityGO = Field("InvincibilityField", root.transform, StageHandler.INVINCIBILITY_FIELD, 5);
		player.invincibilityGO.AddComponent<MeshRenderer>();
		player.armorGO = Part("Armor", root.transform, Vector3.zero);
		player.armorGO.AddComponent<MeshRenderer>();
		// The armour starts hidden, like the fields and the dinosaur forms.
		player.armorGO.SetActive(false);
		// Each form gets its own solid box sized to it. For the TRex, (3,4,6) is centred 2 up, so
		// it spans from y 0 to y 4.
		player.trexGO = Dino("TRex", root.transform, new Vector3(3, 4, 6));
		player.triceratopsGO = Dino("Triceratops", root.transform, new Vector3(3, 3, 6));
		player.pteroGO = Dino("Ptero", root.transform, new Vector3(4, 2, 3));
		player.fxSpecialModeParticles = Particles("SpecialModeFX", root.transform);
		player.fxBonusParticles = Particles("BonusFX", root.transform);
		player.fxBonusSpecialModeParticles = Particles("BonusSpecialModeFX", root.transform);
		// The transform of the bonus special-mode particles is kept in a field of its own beside
		// the particle component.
		player.fxBonusSMParticlesTransform = player.fxBonusSpecialModeParticles.transform;
		player.fxSmokeParticles = Particles("SmokeFX", root.transform);
		// A single source on the root plays all three footstep clips. The clips are empty and
		// carry only their names.
		player.footstepASource = root.AddComponent<AudioSource>();
		player.playerFootstep01AClip = new AudioClip { name = "Audio/footstep_cave" };
		player.playerFootstep02AClip = new AudioClip { name = "Audio/footstep_jungle" };
		player.dinosaurFootstepAClip = new AudioClip { name = "Audio/footstep_dinosaur" };
		player.ragdollPrefab = Host.Asset(() => Ragdoll("PlayerRagdoll", RagdollHandler.TYPE_PLAYER));
		Shots(player);
		return root.transform;
	}

	// A field around the runner (magnet, invincibility): a body of its own, so its contacts stay its own
	static GameObject Field(string name, Transform parent, int layer, float size)
	{
		// The field is centred 1 up, level with the middle of the runner's 2-high box, and saved
		// inactive so that it reaches nothing until it is switched on.
		GameObject go = Part(name, parent, new Vector3(0, 1, 0), layer);
		Box<SphereCollider>(go, new Vector3(size, size, size), Vector3.zero);
		Body(go, true);
		go.SetActive(false);
		return go;
	}

	static GameObject Dino(string name, Transform parent, Vector3 size)
	{
		// The box is raised by half its height so that it rests on the ground. It is solid rather
		// than a trigger, like the runner's own collider.
		GameObject go = Part(name, parent, Vector3.zero, StageHandler.PLAYER);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Animation>();
		Box<BoxCollider>(go, size, new Vector3(0, size.y * 0.5f, 0), false);
		go.SetActive(false);
		return go;
	}

	// A road block: BlockHandler on a root whose mesh spans the block's length along its own +z (the road ahead once
	// placed), the root tagged as the basic environment that distance culling keeps
	static GameObject Block(string name, int type, float from, float to)
	{
		// Only the root carries the ENV_BASIC tag. Child pieces that need it (the pits) set it
		// themselves.
		GameObject root = Part(name, null, Vector3.zero, 0, StageHandler.ENV_BASIC);
		// The block is turned 180° about y like the runner, so its local +z, along which the mesh
		// runs, is world −z.
		root.transform.rotation = Quaternion.Euler(0, 180, 0);
		BlockHandler block = root.AddComponent<BlockHandler>();
		block.blockType = type;
		Shape(root, new Vector3(-8, 0, from), new Vector3(8, 0, to));
		// Blocks without pits get an empty list rather than null; Road replaces it with its three
		// pits.
		block.pitsRendererList = new MeshRenderer[0];
		return root;
	}

	// A road with three pits, one a lane: a floor piece (basic environment too) whose two halves kill the runner
	// once the pit is open
	static Transform Road(string name, int type)
	{
		// Roads are 100 long, twice the length of a crossing.
		GameObject root = Block(name, type, 0, 100);
		var pits = new MeshRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			// The pits sit side by side at x = 2.8 × (i − 1), that is −2.8, 0 and 2.8. Each is one
			// lane 2.8 wide, 60 along the block.
			GameObject pit = Part("Pit" + i, root.transform, new Vector3(2.8f * (i - 1), 0, 60), 0, StageHandler.ENV_BASIC);
			pits[i] = pit.AddComponent<MeshRenderer>();
			// Each pit gets two edge boxes at z −1.5 and +1.5, each 3 long, so together they cover
			// z −3 to 3 around the pit. They are 2.3 high with a centre of −0.85, so they reach
			// from y −2 to y 0.3, on ENEMY_03. They start disabled.
			for (int half = 0; half < 2; half++)
				Box<BoxCollider>(Part("PitEdge", pit.transform, new Vector3(0, 0, 3 * half - 1.5f), StageHandler.ENEMY_03), new Vector3(2.8f, 2.3f, 3), new Vector3(0, -0.85f, 0)).enabled = false;
		}
		// This replaces the empty list that Block set, so that the handler holds the three pit
		// renderers.
		root.GetComponent<BlockHandler>().pitsRendererList = pits;
		return root.transform;
	}

	// The marks the runner passes on a block: generation stops and starts, doors open, footsteps and environment change
	static void Mark(GameObject block, string name, int layer, float z, string tag = "Untagged") =>
		Box<BoxCollider>(Part(name, block.transform, new Vector3(0, 0, z), layer, tag), new Vector3(16, 4, 1), new Vector3(0, 2, 0));

	static GameObject Doors(GameObject block, int type, float z)
	{
		// One ObjectHandler drives both halves. Both start at the doors' origin, and
		// Effects.Figure reports door positions only once the left half's world x is more than
		// 0.005 from zero.
		GameObject doors = Part("Doors", block.transform, new Vector3(0, 0, z));
		ObjectHandler handler = doors.AddComponent<ObjectHandler>();
		handler.objectType = type;
		handler.doorLeftTransform = Part("DoorLeft", doors.transform, Vector3.zero).transform;
		handler.doorRightTransform = Part("DoorRight", doors.transform, Vector3.zero).transform;
		handler.doorLeftTransform.gameObject.AddComponent<MeshRenderer>();
		handler.doorRightTransform.gameObject.AddComponent<MeshRenderer>();
		return doors;
	}

	// A cave passage, laid on from the end of the last road: into the cave the way the road goes (its +z), out of it
	// facing back; either way the runner meets its marks in this order
	static Transform Passage(string name, bool enter)
	{
		// Passages are 25 long and typed as entry or exit, so the stage can tell which way the
		// cave lies.
		GameObject block = Block(name, enter ? StageHandler.CAVE_PASSAGE_ENTER : StageHandler.CAVE_PASSAGE_EXIT, 0, 25);
		// This mirrors positions for an exit: StopGen at Z(1) is at z 1 going in and z 24 coming
		// out, and StartGen at Z(24) is at 24 and 1.
		float Z(float along) => enter ? along : 25 - along;
		Mark(block, "StopGen", StageHandler.STOP_GEN, Z(1));
		// The mark is 2 before the doors at Z(8), and its tag tells which doors it opens.
		Mark(block, "OpenDoor", StageHandler.OPEN_DOOR, Z(3), enter ? StageHandler.DOOR_ENTER : StageHandler.DOOR_EXIT);
		Doors(block, enter ? ObjectHandler.DOOR_ENTER : ObjectHandler.DOOR_EXIT, Z(8));
		// The fake wall stands 2 past the doors. Lamps, when a passage has them, stand beside it
		// at the same z.
		Wall(block, Z(10));
		// The footstep mark's tag picks the cave sound going in and the jungle sound coming out.
		Mark(block, "Footstep", StageHandler.CHANGE_FOOTSTEP, Z(12), enter ? StageHandler.CAVE_FOOTSTEP : StageHandler.JUNGLE_FOOTSTEP);
		Mark(block, "EndOfEnv", StageHandler.END_OF_ENV, Z(20));
		Mark(block, "StartGen", StageHandler.START_GEN, Z(24));
		return block.transform;
	}

	// The runner's weapons: each a pooled shot saved inactive and free, its collider on PLAYER_SHOOT tagged with the weapon
	static void Shots(PlayerHandler player)
	{
		// Each weapon gets one saved shot. Its tag (WPN_AXE and so on) is the same one that the
		// matching weapon pick-up in Generator carries.
		player.axeShootPrefab = Host.Asset(() => Shot("Axe", ShootHandler.TYPE_AXE, StageHandler.WPN_AXE));
		player.rollingStoneShootPrefab = Host.Asset(() => Shot("RollingStone", ShootHandler.TYPE_ROLLING_STONE, StageHandler.WPN_STONE));
		player.boomerangShootPrefab = Host.Asset(() => Shot("Boomerang", ShootHandler.TYPE_BOOMERANG, StageHandler.WPN_BOOMERANG));
		player.torchShootPrefab = Host.Asset(() => Shot("Torch", ShootHandler.TYPE_TORCH, StageHandler.WPN_TORCH));
		player.spearShootPrefab = Host.Asset(() => Shot("Spear", ShootHandler.TYPE_SPEAR, StageHandler.WPN_SPEAR));
		// the winged form's fireball flies along its -up: tilted so that it goes ahead and a little down
		player.pteroShootPrefab = Host.Asset(() => Shot("PteroFireball", ShootHandler.TYPE_FIREBALL, StageHandler.WPN_FIREBALL));
		// The tilt is set on the saved asset after Shot returns, so only the fireball prefab gets
		// it.
		player.pteroShootPrefab.rotation = Quaternion.Euler(80, 0, 0);
		// The meteor is built by its own method rather than Shot, because it blasts on another
		// layer.
		player.meteorShootPrefab = Host.Asset(Meteor);
	}

	static Transform Shot(string name, int type, string weapon)
	{
		// The root is on PLAYER_SHOOT and tagged with its weapon, so whatever it touches can tell
		// the shot's layer and weapon.
		GameObject root = Part(name, null, Vector3.zero, StageHandler.PLAYER_SHOOT, weapon);
		ShootHandler shot = root.AddComponent<ShootHandler>();
		shot.type = type;
		// Shots are saved free and inactive, ready to be taken from their pool.
		shot.isFree = true;
		// A 1×1×1 trigger box at the shot's centre, the same for every shot type.
		Box<BoxCollider>(root, Vector3.one, Vector3.zero);
		shot.childTransform = Part("Mesh", root.transform, Vector3.zero).transform;
		shot.childTransform.gameObject.AddComponent<MeshRenderer>();
		// Extra parts by type: smoke for the rolling stone, a trail for the boomerang and spear,
		// fire and a blast for the torch, and a flame for the fireball.
		if (type == ShootHandler.TYPE_ROLLING_STONE) shot.smokeParticles = Particles("Smoke", root.transform);
		if (type == ShootHandler.TYPE_BOOMERANG || type == ShootHandler.TYPE_SPEAR) shot.trailRenderer = Part("Trail", root.transform, Vector3.zero).AddComponent<TrailRenderer>();
		if (type == ShootHandler.TYPE_TORCH)
		{
			shot.fireParticles = Particles("Fire", root.transform);
			// The torch's blast is a trigger cube 4 across, on PLAYER_SHOOT and tagged
			// WPN_EXPLOSION, and it starts inactive inside the shot.
			shot.torchExplosionScript = Explosion(root.transform, StageHandler.PLAYER_SHOOT, StageHandler.WPN_EXPLOSION, 4);
			shot.torchExplosionGO = shot.torchExplosionScript.gameObject;
		}
		if (type == ShootHandler.TYPE_FIREBALL) shot.flameGORenderer = Part("Flame", root.transform, Vector3.zero).AddComponent<MeshRenderer>();
		// Deactivating the root last hides every part added above along with it.
		root.SetActive(false);
		return root.transform;
	}

	// A blast that grows from its shot's place: what it touches takes the hit of its layer and tag
	static TorchExplosionHandler Explosion(Transform shot, int layer, string tag, float size)
	{
		// The blast is a child at its shot's own place. The layer and tag passed in decide what
		// kind of hit it gives.
		GameObject go = Part("Explosion", shot, Vector3.zero, layer, tag);
		go.AddComponent<MeshRenderer>();
		// The cube's size is its full width: 4 for the torch and 8 for the meteor.
		Box<BoxCollider>(go, new Vector3(size, size, size), Vector3.zero);
		TorchExplosionHandler explosion = go.AddComponent<TorchExplosionHandler>();
		// The blast holds its shot's transform as well as being its child.
		explosion.torchShootTransform = shot;
		// The growth rate is 4, the same for the torch and the meteor.
		explosion.scaleSpeed = 4;
		// Saved inactive, so Effects.Look, which skips inactive objects, reports its scale and
		// tint alpha only once it is switched on.
		go.SetActive(false);
		return explosion;
	}

	// The megabomb's meteor falls far ahead of the runner and blasts (EXPLOSION, "meteor") what its blast reaches
	static Transform Meteor()
	{
		// The root is tagged WPN_STONE on PLAYER_SHOOT. Its blast, unlike the torch's, goes on the
		// EXPLOSION layer with the METEOR tag.
		GameObject root = Part("Meteor", null, Vector3.zero, StageHandler.PLAYER_SHOOT, StageHandler.WPN_STONE);
		MeteorHandler meteor = root.AddComponent<MeteorHandler>();
		meteor.isFree = true;
		Box<BoxCollider>(root, Vector3.one, Vector3.zero);
		// The smoke is on the root itself, while shots put their particles on child objects.
		meteor.smokeParticles = root.AddComponent<ParticleSystem>();
		meteor.meteorTransform = Part("Rock", root.transform, Vector3.zero).transform;
		meteor.meteorTrailTransform = Part("Trail", root.transform, Vector3.zero).transform;
		// The flame renderer is the rock's own mesh renderer.
		meteor.flameGORenderer = meteor.meteorTransform.gameObject.AddComponent<MeshRenderer>();
		meteor.torchExplosionScript = Explosion(root.transform, StageHandler.EXPLOSION, StageHandler.METEOR, 8);
		meteor.torchExplosionGO = meteor.torchExplosionScript.gameObject;
		root.SetActive(false);
		return root.transform;
	}

	// A short-lived effect that grows and goes (kills, hits, broken obstacles)
	static Transform Effect(string name)
	{
		// Starts at a tenth of full size. Effects.Look reports the scale and tint alpha of such
		// effects while they are active.
		GameObject go = Part(name, null, Vector3.zero);
		go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ExplosionFXHandler>();
		return go.transform;
	}

	static Transform Ragdoll(string name, int type)
	{
		// The root and its hips share the RAGDOLL layer.
		GameObject root = Part(name, null, Vector3.zero, StageHandler.RAGDOLL);
		RagdollHandler ragdoll = root.AddComponent<RagdollHandler>();
		ragdoll.type = type;
		root.AddComponent<MeshRenderer>();
		// The visibility script gets the ragdoll it belongs to.
		root.AddComponent<VisibilityHandler>().ragdollScript = ragdoll;
		// The hips are a free body with mass 20 that falls under gravity, unlike the kinematic
		// runner and enemies.
		ragdoll.ragdollRootRigidbody = Body(Part("Hips", root.transform, new Vector3(0, 1, 0), StageHandler.RAGDOLL), false, 20);
		return root.transform;
	}

	static void Generator(ElementsGenerator generator)
	{
		// The ragdolls and effects are made once here and shared by every enemy prefab below
		// through the local Enemy function.
		Transform cavemanRagdoll = Host.Asset(() => Ragdoll("CavemanRagdoll", RagdollHandler.TYPE_CAVEMAN));
		Transform dinoRagdoll = Host.Asset(() => Ragdoll("DinoRagdoll", RagdollHandler.TYPE_DINOSAUR));
		Transform bigDinoRagdoll = Host.Asset(() => Ragdoll("BigDinoRagdoll", RagdollHandler.TYPE_DINOSAUR_BIG));
		Transform killCaveman = Host.Asset(() => Effect("KillCavemanFX")), killDino = Host.Asset(() => Effect("KillDinosaurFX"));
		Transform splash = Host.Asset(() => Effect("SplashHit")), smash = Host.Asset(() => Effect("Destroy01FX"));
		Transform Enemy(string name, int type, Vector3 size, Transform ragdoll)
		{
			GameObject root = Part(name, null, Vector3.zero);
			// The enemy's script, collider and layer (ENEMY_01, tag MONSTER) are on the Body
			// child, so its root is a plain holder that can also carry a shadow or a rock.
			GameObject body = Part("Body", root.transform, Vector3.zero, StageHandler.ENEMY_01, StageHandler.MONSTER);
			EnemyHandler enemy = body.AddComponent<EnemyHandler>();
			enemy.type = type;
			enemy.basicAnimationSpeed = 1;
			body.AddComponent<Animation>();
			// Only the three ptero types get a sphere and a speed.
			bool ptero = type == EnemyHandler.PTERO_01 || type == EnemyHandler.PTERO_02 || type == EnemyHandler.PTERO_03;
			// flying ones: a sphere around the body, which flies 3.5 up at its scale
			if (ptero) Box<SphereCollider>(body, size, Vector3.zero);
			else Box<BoxCollider>(body, size, new Vector3(0, size.y * 0.5f, 0));
			// Pteros and the baby TRex get a kinematic body and a shadow under the root.
			if (ptero || type == EnemyHandler.TREX_03_BABY)
			{
				Body(body, true);
				enemy.shadowTransform = Part("Shadow", root.transform, Vector3.zero).transform;
				enemy.shadowTransform.gameObject.AddComponent<MeshRenderer>();
			}
			body.AddComponent<MeshRenderer>();
			body.AddComponent<VisibilityHandler>().enemyScript = enemy;
			enemy.ragdollPrefab = ragdoll;
			enemy.killCavemanFXPrefab = killCaveman;
			enemy.killDinosaurFXPrefab = killDino;
			enemy.splashHitPrefab = splash;
			// Only types at or below CAVEMAN_03 get the jump box and attack range.
			if (type <= EnemyHandler.CAVEMAN_03)
			{
				// jumped over from above, and whether a hut stands in its throw
				BoundingHandler bounding = Part("Bounding", body.transform, new Vector3(0, 2.5f, 0)).AddComponent<BoundingHandler>();
				bounding.enemyScript = enemy;
				// The box is 1 high, centred 2.5 up, so it spans 2 to 3, just over Caveman01's
				// 2-high body box.
				Box<BoxCollider>(bounding.gameObject, new Vector3(1, 1, 1), Vector3.zero);
				CavemanAtkChecker checker = Part("AttackRange", body.transform, Vector3.zero, StageHandler.AVOID_GEN, StageHandler.CAVEMAN_ATK_RANGE).AddComponent<CavemanAtkChecker>();
				checker.enemyScript = enemy;
				// The range is 2×2×10 centred 6 ahead, so it covers z 1 to 11 in front of the
				// caveman, on AVOID_GEN with the CAVEMAN_ATK_RANGE tag.
				Box<BoxCollider>(checker.gameObject, new Vector3(2, 2, 10), new Vector3(0, 1, 6));
			}
			// Each of these enemy prefabs gets its own saved projectile asset.
			if (type == EnemyHandler.CAVEMAN_02) enemy.rockAxeShootPrefab = Host.Asset(() => EnemyShot("RockAxe", EnemyShootHandler.TYPE_AXE));
			if (type == EnemyHandler.CAVEMAN_03) enemy.rollingStoneShootPrefab = Host.Asset(() => EnemyShot("RollingStone", EnemyShootHandler.TYPE_ROLLING_STONE));
			if (type == EnemyHandler.PTERO_03) enemy.fireballShootPrefab = Host.Asset(() => EnemyShot("Fireball", EnemyShootHandler.TYPE_FIREBALL));
			if (type == EnemyHandler.PTERO_02)
			{
				// the rock it carries, hung under it when it comes
				Transform rock = EnemyShot("Rock", EnemyShootHandler.TYPE_ROUND_ROCK);
				// The carried rock is made directly rather than as an asset, so it is part of the
				// ptero's prefab, under its root and inactive as EnemyShot leaves it.
				rock.parent = root.transform;
				rock.GetComponent<EnemyShootHandler>().parentTransform = body.transform;
				enemy.shootTransform = rock;
			}
			// Pteros start with a speed of 4, set on the prefab.
			if (ptero) enemy.currentSpeed = 4;
			return root.transform;
		}
		generator.caveman01Prefab = Host.Asset(() => Enemy("Caveman01", EnemyHandler.CAVEMAN_01, new Vector3(1, 2, 1), cavemanRagdoll));
		generator.caveman02Prefab = Host.Asset(() => Enemy("Caveman02", EnemyHandler.CAVEMAN_02, new Vector3(1, 2, 1), cavemanRagdoll));
		generator.caveman03Prefab = Host.Asset(() => Enemy("Caveman03", EnemyHandler.CAVEMAN_03, new Vector3(1.2f, 2.2f, 1.2f), cavemanRagdoll));
		generator.ptero01Prefab = Host.Asset(() => Enemy("Ptero01", EnemyHandler.PTERO_01, new Vector3(5, 5, 5), dinoRagdoll));
		generator.ptero02Prefab = Host.Asset(() => Enemy("Ptero02", EnemyHandler.PTERO_02, new Vector3(5, 5, 5), dinoRagdoll));
		generator.ptero03Prefab = Host.Asset(() => Enemy("Ptero03", EnemyHandler.PTERO_03, new Vector3(5, 5, 5), dinoRagdoll));
		// The big triceratops and the big and middle TRex share the big ragdoll; the other
		// dinosaurs use the plain one.
		generator.trice01Prefab = Host.Asset(() => Enemy("Trice01", EnemyHandler.TRICE_01_BIG, new Vector3(2.5f, 3, 5), bigDinoRagdoll));
		generator.trice02Prefab = Host.Asset(() => Enemy("Trice02", EnemyHandler.TRICE_02_BABY, new Vector3(1.2f, 1.2f, 2), dinoRagdoll));
		generator.trex01Prefab = Host.Asset(() => Enemy("TRex01", EnemyHandler.TREX_01_BIG, new Vector3(3, 4, 6), bigDinoRagdoll));
		generator.trex02Prefab = Host.Asset(() => Enemy("TRex02", EnemyHandler.TREX_02_MID, new Vector3(2, 3, 4), bigDinoRagdoll));
		generator.trex03Prefab = Host.Asset(() => Enemy("TRex03", EnemyHandler.TREX_03_BABY, new Vector3(3, 3, 4), dinoRagdoll));

		// obstacles: ElementHandler and its renderer and collider on the root, the low ones let axes, spears and fireballs by
		Transform Obstacle(string name, int type, Vector3 size, string tag = "Untagged")
		{
			// Obstacles are on ENEMY_02, the same layer as enemy shots.
			GameObject root = Part(name, null, Vector3.zero, StageHandler.ENEMY_02, tag);
			ElementHandler element = root.AddComponent<ElementHandler>();
			element.type = type;
			element.destroy01FXPrefab = smash;
			root.AddComponent<MeshRenderer>();
			// Raised by half its height, so the box rests on the ground: the hut's box of 4 spans
			// y 0 to 4.
			Box<BoxCollider>(root, size, new Vector3(0, size.y * 0.5f, 0));
			return root.transform;
		}
		generator.hutPrefab = Host.Asset(() => Obstacle("Hut", ElementHandler.TYPE_HUT, new Vector3(4, 4, 4)));
		generator.campFirePrefab = Host.Asset(() => Obstacle("CampFire", ElementHandler.TYPE_FIRECAMP, new Vector3(1.5f, 1, 1.5f), StageHandler.OBSTACLE_SMALL));
		generator.smallRockPrefab = Host.Asset(() => Obstacle("SmallRock", ElementHandler.TYPE_ROCKSMALL, new Vector3(1.5f, 1, 1.5f), StageHandler.OBSTACLE_SMALL));
		generator.largeRockPrefab = Host.Asset(() => Obstacle("LargeRock", ElementHandler.TYPE_ROCKLARGE, new Vector3(4, 4, 4)));
		generator.plantPrefab = Host.Asset(() => Obstacle("Plant", ElementHandler.TYPE_PLANT, new Vector3(1.5f, 1.5f, 1.5f)));
		generator.crystals01Prefab = Host.Asset(() => Obstacle("Crystals01", ElementHandler.TYPE_CRYSTALS_01, new Vector3(1.5f, 2, 1.5f)));
		generator.crystals02Prefab = Host.Asset(() => Obstacle("Crystals02", ElementHandler.TYPE_CRYSTALS_02, new Vector3(1.5f, 2, 1.5f)));

		// pick-ups: BonusHandler on the item, a child of the root that its shadow shares
		Transform Bonus(string name, int type, int layer, string tag = "Untagged")
		{
			// The root holds the item and its shadow side by side, so the item can move without
			// its shadow.
			GameObject root = Part(name, null, Vector3.zero);
			// The item is 1 up, with the pick-up's layer and tag.
			GameObject item = Part("Item", root.transform, new Vector3(0, 1, 0), layer, tag);
			BonusHandler bonus = item.AddComponent<BonusHandler>();
			bonus.bonusType = type;
			item.AddComponent<MeshRenderer>();
			// A 1×1×1 trigger around the item.
			Box<BoxCollider>(item, Vector3.one, Vector3.zero);
			bonus.shadowTransform = Part("Shadow", root.transform, Vector3.zero).transform;
			bonus.shadowTransform.gameObject.AddComponent<MeshRenderer>();
			// girls are let go when they are passed by, as the other pooled actors
			if (type == BonusHandler.TYPE_GIRL) item.AddComponent<VisibilityHandler>().bonusScript = bonus;
			return root.transform;
		}
		// The five coins differ only in their tag, COIN_01 to COIN_05.
		generator.bonusCoin01Prefab = Host.Asset(() => Bonus("Coin01", BonusHandler.TYPE_COIN, StageHandler.BONUS_COIN, StageHandler.COIN_01));
		generator.bonusCoin02Prefab = Host.Asset(() => Bonus("Coin02", BonusHandler.TYPE_COIN, StageHandler.BONUS_COIN, StageHandler.COIN_02));
		generator.bonusCoin03Prefab = Host.Asset(() => Bonus("Coin03", BonusHandler.TYPE_COIN, StageHandler.BONUS_COIN, StageHandler.COIN_03));
		generator.bonusCoin04Prefab = Host.Asset(() => Bonus("Coin04", BonusHandler.TYPE_COIN, StageHandler.BONUS_COIN, StageHandler.COIN_04));
		generator.bonusCoin05Prefab = Host.Asset(() => Bonus("Coin05", BonusHandler.TYPE_COIN, StageHandler.BONUS_COIN, StageHandler.COIN_05));
		generator.bonusStarPrefab = Host.Asset(() => Bonus("Star", BonusHandler.TYPE_STAR, StageHandler.BONUS_STAR));
		generator.bonusMagnetPrefab = Host.Asset(() => Bonus("Magnet", BonusHandler.TYPE_MAGNET, StageHandler.BONUS_MAGNET));
		generator.bonusGirl01Prefab = Host.Asset(() => Bonus("Girl01", BonusHandler.TYPE_GIRL, StageHandler.BONUS_GIRL));
		generator.bonusGirl02Prefab = Host.Asset(() => Bonus("Girl02", BonusHandler.TYPE_GIRL, StageHandler.BONUS_GIRL));
		generator.bonusGirl03Prefab = Host.Asset(() => Bonus("Girl03", BonusHandler.TYPE_GIRL, StageHandler.BONUS_GIRL));
		// Each weapon pick-up is tagged with the same weapon tag as its shot in Shots.
		generator.bonusGunPrefab = Host.Asset(() => Bonus("WpnAxe", BonusHandler.TYPE_WEAPON, StageHandler.BONUS_WEAPON, StageHandler.WPN_AXE));
		generator.bonusMachineGunPrefab = Host.Asset(() => Bonus("WpnBoomerang", BonusHandler.TYPE_WEAPON, StageHandler.BONUS_WEAPON, StageHandler.WPN_BOOMERANG));
		generator.bonusPlasmaGunPrefab = Host.Asset(() => Bonus("WpnSpear", BonusHandler.TYPE_WEAPON, StageHandler.BONUS_WEAPON, StageHandler.WPN_SPEAR));
		generator.bonusBazookaPrefab = Host.Asset(() => Bonus("WpnTorch", BonusHandler.TYPE_WEAPON, StageHandler.BONUS_WEAPON, StageHandler.WPN_TORCH));
		generator.bonusFlameThrowerPrefab = Host.Asset(() => Bonus("WpnStone", BonusHandler.TYPE_WEAPON, StageHandler.BONUS_WEAPON, StageHandler.WPN_STONE));
	}

	// What enemies throw: pooled by their thrower, saved inactive; the box sits ahead of the shot (toward the runner)
	// so that it does not touch its thrower as it leaves
	static Transform EnemyShot(string name, int type)
	{
		// Enemy shots are on ENEMY_02 with no tag of their own.
		GameObject root = Part(name, null, Vector3.zero, StageHandler.ENEMY_02);
		EnemyShootHandler shot = root.AddComponent<EnemyShootHandler>();
		shot.type = type;
		// Every shot box is 0.6 across. It sits 1.2 ahead except for the round rock, which hangs
		// centred under its ptero.
		Box<BoxCollider>(root, new Vector3(0.6f, 0.6f, 0.6f), type == EnemyShootHandler.TYPE_ROUND_ROCK ? Vector3.zero : new Vector3(0, 0, 1.2f));
		root.AddComponent<MeshRenderer>();
		// The visibility script gets its shot, as the enemies' and ragdolls' scripts get theirs.
		root.AddComponent<VisibilityHandler>().enemyShootScript = shot;
		shot.childTransform = Part("Mesh", root.transform, Vector3.zero).transform;
		shot.childTransform.gameObject.AddComponent<MeshRenderer>();
		// a fireball falls along its -up: tilted toward the runner
		if (type == EnemyShootHandler.TYPE_FIREBALL)
		{
			shot.flameGORenderer = Part("Flame", root.transform, Vector3.zero).AddComponent<MeshRenderer>();
			// Turned −60° about x, so the fireball's fall is tilted toward the runner.
			root.transform.rotation = Quaternion.Euler(-60, 0, 0);
		}
		// Saved inactive like the runner's shots.
		root.SetActive(false);
		return root.transform;
	}
}
