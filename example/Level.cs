/*
 * Build empties the engine, then creates every object and gives each script the references, clips
 * and sounds it uses. All of this happens before any frame runs, so each script's Start, which
 * Engine.Frame calls on the first frame, already sees its fields filled. The returned Level keeps
 * the objects the host needs to reach. Wait, Hold and Touch move time forward in whole FrameTime
 * frames and fill Input only for as long as they run.
 */
using System;
using UnityEngine;

/* Level does what Unity does when it loads a level of the game: it creates the objects that the
	scripts find by name or are handed, with placeholder clips, sounds and meshes and no art, and runs
	the frames. The player rides along +z past an ox and an archer, both in his aim line, and a
	skeleton; an enemy arrow flies at him from the side. The tests build this same level. */

public class Level
{
	/// <summary>
	/// One frame at 60 frames a second, about 0.0167 s.
	/// </summary>
	public const float FrameTime = 1f / 60;

	public GameObject horse, player, quiver, hand, sword, cameraPivot, mainCamera, rotatePad, movePad;
	public GameObject fire, swordmanCam, oxTip, blood, ox, archer, skeleton, skeletonSword, spider, enemyArrow;
	public GameObject[] arrows = new GameObject[3];
	public FireButton fireButton;
	public Animation playerAnimation;

	public static Level Build (int level)
	{
		// Clear empties the scene and PlayerPrefs, so it must run before the sound settings and
		// the objects below, or it would wipe them.
		Engine.Clear();
		Application.loadedLevel = level;
		PlayerPrefs.SetString("MusicOn", "True");
		PlayerPrefs.SetString("SoundOn", "True");
		Level l = new Level();
		Make("Terrain", null, Vector3.zero, typeof(Terrain));
		// Engine.Prefab takes this object out of the scene at once, so it gets no frames or
		// collisions; scripts are only handed it as a prefab.
		l.blood = Engine.Prefab(new GameObject("Blood"));

		l.horse = Make("Horse", null, Vector3.zero);
		// The player is the horse's child, one unit up, so he moves with it; Body gives him a 0.4
		// radius body centred one unit above his origin.
		l.player = Body(Make("ArcherPlayer", l.horse, new Vector3(0, 1, 0), typeof(Animation), typeof(AudioSource), typeof(PlayerMove), typeof(HorizontalMovementScript)), 0.4f);
		l.playerAnimation = Loop(l.player, "walkHorseBow", "runHorseBow", "walkBow", "runBow");
		PlayerMove move = l.player.GetComponent<PlayerMove>();
		move.Horse = l.horse;
		move.soundjump = Sound("jump");
		move.soundWalk = Sound("step");
		move.soundrun = Sound("run");
		l.hand = Make("Bip01_R_Hand", l.player, new Vector3(0.3f, 1.2f, 0.3f));
		l.quiver = Make("Quiver", l.player, new Vector3(-0.2f, 1.3f, -0.2f));
		// Arrow0, Arrow1 and Arrow2 sit at 0, 0.05 and 0.1 along the quiver's x; each Renderer
		// makes the engine log when its arrow is shown or hidden.
		for(int i = 0; i < l.arrows.Length; i++)
			l.arrows[i] = Make("Arrow" + i, l.quiver, new Vector3(0.05f * i, 0, 0), typeof(Renderer));
		// Trigger needs this CapsuleCollider; as a trigger, the sword's overlaps raise
		// OnTriggerEnter instead of OnCollisionEnter.
		l.sword = Make("Sword", l.player, new Vector3(0.4f, 1, 0.5f), typeof(CapsuleCollider), typeof(PlayerSword));
		l.sword.tag = "mace";
		Trigger(l.sword, 0.2f);
		PlayerSword playerSword = l.sword.GetComponent<PlayerSword>();
		playerSword.prefebBlood = l.blood;
		playerSword.DogSound = Sound("spiderHit");
		playerSword.ArcherDeathSound = Sound("archerDeath");

		l.cameraPivot = Make("CameraPivot", null, l.player.transform.position, typeof(FollowTransform));
		l.cameraPivot.GetComponent<FollowTransform>().targetTransform = l.player.transform;
		l.mainCamera = Make("Main Camera", l.cameraPivot, Vector3.zero, typeof(Camera));
		l.mainCamera.tag = "MainCamera";
		// Insets are in pixels: this pad spans 40 to 240 on both axes with its centre at 140, 140,
		// so a touch at 230, 140 gives a joystick position of (0.9, 0).
		l.movePad = Pad("MoveJoystick", new Rect(40, 40, 200, 200));
		l.rotatePad = Pad("RotateJoystick", new Rect(1040, 300, 200, 200));
		HorizontalMovementScript look = l.player.GetComponent<HorizontalMovementScript>();
		look.moveJoystick = l.movePad.GetComponent<Joystick>();
		look.rotateJoystick = l.rotatePad.GetComponent<Joystick>();
		look.cameraPivot = l.cameraPivot.transform;

		l.fire = Make("_FireButton", null, Vector3.zero, typeof(GUITexture), typeof(FireButton));
		FireButton f = l.fireButton = l.fire.GetComponent<FireButton>();
		f.attackPlayerWithBowAnim = Clip("shoot");
		f.PlayerAttackWithBowAnim = Clip("IdleHorseBowShoot");
		f.tempStandingAnim = Clip("idleBow");
		f.tempHorseAttackAnim = Clip("IdleHorseBowShoot");
		f.stringSound = Sound("bowString");
		f.SwordSound = Sound("swordSwing");
		f.ArcherDeathSound = Sound("archerDeath");
		f.oxDeathSound = Sound("oxDeath");
		f.arrows = l.arrows;
		f.quiver = l.quiver.transform;
		f.rightHand = l.hand.transform;
		f.MainCamera = l.mainCamera;
		f.animcheck = l.playerAnimation;
		f.prefebBlood = l.blood;

		// Inactive objects get no frames or collisions until a script activates them; the ox and
		// archer scripts hold references to both.
		l.swordmanCam = Make("SwordmanCam", null, Vector3.zero);
		l.swordmanCam.SetActive(false);
		l.oxTip = Make("OxTip", null, Vector3.zero);
		l.oxTip.SetActive(false);
		l.ox = Enemy("Ox", "ox", new Vector3(1.8f, 0, 25), 1.3f, typeof(EnemyNormal10));
		Loop(l.ox, "runWeapon", "idleWeapon");
		EnemyNormal10 oxScript = l.ox.GetComponent<EnemyNormal10>();
		oxScript.oxSound = Sound("oxGrunt");
		oxScript.tip = l.oxTip;
		oxScript.myCam = l.swordmanCam;
		oxScript.distCheck = 10;
		l.archer = Enemy("swordMan", "EnemyArcher1", new Vector3(0.82f, 0, 45), 0.8f, typeof(EnemyNormal11));
		Loop(l.archer, "ARCH_Run", "ARCH_Idle");
		l.archer.GetComponent<EnemyNormal11>().myCam = l.swordmanCam;
		l.skeleton = Enemy("Skeleton", "Untagged", new Vector3(1, 0, 60), 0.5f, typeof(EnemyNormal12));
		Loop(l.skeleton, "run_normal", "idle_normal");
		l.skeleton.GetComponent<EnemyNormal12>().skeletonSound = Sound("skeletonRattle");
		l.skeleton.GetComponent<EnemyNormal12>().dist1 = 15;
		// As the skeleton's child it moves with the skeleton, and overlaps of its trigger raise
		// OnTriggerEnter on swordHit.
		l.skeletonSword = Make("SkeletonSword", l.skeleton, new Vector3(-0.6f, 1.5f, 0), typeof(CapsuleCollider), typeof(swordHit));
		Trigger(l.skeletonSword, 0.6f);
		swordHit skeletonHit = l.skeletonSword.GetComponent<swordHit>();
		skeletonHit.bloodPrefab = l.blood;
		skeletonHit.arrowHitPlayer = Sound("playerHit");
		skeletonHit.playerDeath = Sound("playerDeath");
		l.spider = Enemy("Spider", "spider", new Vector3(10, 0, 30), 0.5f, typeof(ArcherEnemyAI));

		l.enemyArrow = Make("EnemyArrow", null, new Vector3(20, 2, 0), typeof(Renderer), typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource), typeof(EnemyProjectile));
		CapsuleCollider arrowCollider = l.enemyArrow.GetComponent<CapsuleCollider>();
		arrowCollider.radius = 0.1f;
		// While disabled, this collider is skipped by the engine's collisions and by
		// Physics.Raycast.
		arrowCollider.enabled = false;
		EnemyProjectile projectile = l.enemyArrow.GetComponent<EnemyProjectile>();
		projectile.bloodPrefab = l.blood;
		projectile.arrowHitPlayer = Sound("arrowHit");
		projectile.arrowHitPlayer1 = Sound("arrowHit1");
		projectile.playerDeath = Sound("playerDeath");
		return l;
	}

	/// <summary>Runs frames with nothing held for the given real seconds.</summary>
	public void Wait (float seconds)
	{
		// The frame count is seconds over FrameTime, rounded: 0.5 s gives 30 frames, 0.01 s gives
		// 1, and 0.005 s or a negative time gives none.
		for(int i = 0; i < Math.Round(seconds / FrameTime); i++)
			Engine.Frame(FrameTime);
	}

	/// <summary>Holds a key for the given real seconds, at least one frame.</summary>
	public void Hold (KeyCode key, float seconds = FrameTime)
	{
		Input.keys.Add(key);
		// Max makes even 0 seconds run one frame, so every script's Update sees the key.
		Wait(Math.Max(seconds, FrameTime));
		Input.keys.Clear();
	}

	/// <summary>Touches the screen at pixels x, y for one frame.</summary>
	public void Touch (float x, float y)
	{
		// The touch lasts one frame; each Joystick reads it in Update and goes back to zero on the
		// next frame without it.
		Input.touches.Add(new UnityEngine.Touch { position = new Vector2(x, y) });
		Engine.Frame(FrameTime);
		Input.touches.Clear();
	}

	static GameObject Make (string name, GameObject parent, Vector3 localPosition, params Type[] components)
	{
		GameObject o = new GameObject(name);
		// The parent is set before localPosition so that the position counts from the parent; with
		// no parent it is a world position.
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.localPosition = localPosition;
		foreach(Type component in components)
			o.AddComponent(component);
		return o;
	}

	static GameObject Body (GameObject o, float radius)
	{
		CapsuleCollider body = o.AddComponent<CapsuleCollider>();
		body.radius = radius;
		body.center = new Vector3(0, 1, 0);
		return o;
	}

	static void Trigger (GameObject o, float radius)
	{
		// The object must already have a CapsuleCollider, added through Make.
		o.GetComponent<CapsuleCollider>().radius = radius;
		o.GetComponent<CapsuleCollider>().isTrigger = true;
	}

	static GameObject Enemy (string name, string tag, Vector3 position, float radius, params Type[] scripts)
	{
		// Every enemy gets the same base components and a solid body, and its tag is set before
		// the given scripts are added.
		GameObject o = Body(Make(name, null, position, typeof(Animation), typeof(AudioSource), typeof(Rigidbody), typeof(PatrolBehaviornewlivemenu)), radius);
		o.tag = tag;
		foreach(Type script in scripts)
			o.AddComponent(script);
		return o;
	}

	// Walking, running and idle clips loop, as the game's clips are made.
	static Animation Loop (GameObject o, params string[] clips)
	{
		Animation animation = o.GetComponent<Animation>();
		foreach(string clip in clips)
			animation[clip].wrapMode = WrapMode.Loop;
		return animation;
	}

	static GameObject Pad (string name, Rect inset)
	{
		GameObject o = Make(name, null, Vector3.zero, typeof(GUITexture), typeof(Joystick));
		o.GetComponent<GUITexture>().pixelInset = inset;
		return o;
	}

	/// <summary>
	/// Each call makes a new clip holding only a name, and the engine prints that name when the
	/// clip plays; two calls with the same name give two separate clips.
	/// </summary>
	static AudioClip Sound (string name) { return new AudioClip { name = name }; }
	static AnimationClip Clip (string name) { return new AnimationClip { name = name }; }
}
