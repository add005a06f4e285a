/*
 * Drives the player's bow and sword attacks from keyboard keys or an on-screen touch area, and
 * keeps most of its state in public static flags. Start resets those flags and caches each quiver
 * arrow's rest pose. Update positions the camera, raycasts the aim and, while ShootAnim is set,
 * runs AttackWithBowNoHorse, which plays the shoot clip, moves the current arrow from quiver to
 * hand and pauses the draw past 70%. A second fire press sets general, which resumes the clip
 * through PausePlay and lets checkHit settle kills and coins reported through PlayerPrefs flags.
 * Pressing Y plays the draw backwards, and delayed Invoke callbacks such as generalfalse re-arm
 * the fire latch invers.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class FireButton : MonoBehaviour
{
    public static float MAX_HEALTH = 1000f;
    /// <summary>
    /// While false, OnGUI on touch platforms treats fire as held, sets fireClicked and fireSelected
    /// and starts the fire cooldown; FireAllowedTrue sets it back to true.
    /// </summary>
    public static bool istexFire = true;
    public static bool isStringSound;
    /// <summary>
    /// One-frame request to reverse the draw: the Y key sets it and Update clears it right after
    /// calling ReverseAnimation.
    /// </summary>
    public static bool controller1;
    public static bool isVelocity;
    public static Vector3 velocity1;
    public static bool isInvoke;
    /// <summary>
    /// One-shot flag: while set, the next AttackWithBowNoHorse call clears general, sets check and
    /// restores the shoot clip to forward speed 1, then clears this flag so later frames leave a
    /// paused speed of 0 alone. Start and ReverseAnimation set it again.
    /// </summary>
    public static bool isSpeedOne;
    /// <summary>
    /// Sword sound gate: cleared when the strike sound plays and set again by AgainSwordSound one
    /// second later, so the sound plays at most once per second.
    /// </summary>
    public bool isSwordSound;
    public static bool fireTexChange = true;
    public static bool Stagbool;
    public static bool stagExcited;
    /// <summary>
    /// Tracks which side of the pause the draw is on in AttackWithBowNoHorse: true means the next
    /// pass beyond 70% should pause, false means it is paused and a release should resume it. Each
    /// PausePlay call there flips it, so the pause and the resume each happen once.
    /// </summary>
    public static bool check = true;
    public static bool noWeaponSelected = true;
    public static bool getOff = true;
    public static bool isOne = true;
    /// <summary>
    /// Hit counter for the ox branch of checkHit: it starts at 3, so the third counted hit kills,
    /// and it is reset to 3 afterwards. Being static, one counter serves every ox.
    /// </summary>
    public static int staghealth1;
    public static bool isShooting = true;
    /// <summary>
    /// Mirrors the shoot clip speed the code last set: 1 forward, 0 paused, -1 reversed.
    /// </summary>
    public static int SS4Cam;
    public static int statespeed;
    public static bool control;
    public static bool setHealthbar;
    public GameObject bloodEffectStag;
    [NonSerialized]
    private static GameObject CGO;
    [NonSerialized]
    private static GameObject PGO;
    private GameObject ac;
    public GameController G_Control;
    public static Transform transformArrow;
    public static Transform transformBlood;
    public static Transform bloodeffect;
    private int touchCount;
    public static int DragonHealth;
    public static int Playerhealth;
    public Transform parentTransform;
    public Texture2D FireTexture;
    public Texture2D JumpTexture;
    public Texture2D WeaponChangeTexture;
    public Texture2D FireNot;
    /// <summary>
    /// True while the draw is paused at full pull; touches in rectFire only count while it is set.
    /// PausePlayAnimation sets it, and PausePlayAnimatio and ReverseAnimation clear it.
    /// </summary>
    public static bool isZero;
    private float screenWidth;
    private float screenHeight;
    /// <summary>
    /// Touch area for fire in screen pixels with the origin at the bottom left, as touch positions
    /// use; built in Start.
    /// </summary>
    private Rect rectFire;
    public AnimationClip shootFrontPlayerAnim;
    public AnimationClip attackPlayerWithoutWeaponAnim1;
    public AnimationClip attackPlayerWithoutWeaponAnim2;
    public AnimationClip attackPlayerWithSwordAnim1;
    public AnimationClip attackPlayerWithSwordAnim2;
    public AnimationClip attackPlayerWithBowAnim;
    public AnimationClip HorseAttackWithBowAnim;
    public AnimationClip PlayerAttackWithBowAnim;
    public Animation animcheck;
    public AnimationClip tempStandingAnim;
    public AnimationClip tempStandingAnim1;
    public AnimationClip tempStandingAnim2;
    public AnimationClip tempHorseAttackAnim;
    public GameObject ArrowInstantiate;
    public GameObject Arroww;
    public GameObject Actioncam;
    public GameObject prefebBlood;
    public GameObject prefebSmoke;
    public GameObject prefebDirt;
    public AudioClip stringSound;
    public AudioClip FireSound;
    public AudioClip arrowRelease;
    public AudioClip DeerSound;
    public AudioClip ArcherDeathSound;
    public AudioClip skeletonDeathSound;
    public AudioClip oxDeathSound;
    public AudioClip DeerDeathSound;
    public AudioClip[] objectSound;
    public AudioClip SwordSound;
    public AudioClip HorseSound;
    public AudioClip DogSound;
    public AudioClip DragonSound;
    public AudioClip rabbitDeath;
    public AudioClip boardeathsound;
    public AudioClip wolfdeathsound;
    public AudioClip Elephantdeathsound;
    public AudioClip beardeathsound;
    public AudioClip liondeathsound;
    public AudioClip wolfdeath;
    public float native_width;
    public float native_height;
    public GameObject muzzelFlash;
    /// <summary>
    /// Result of the raycast checkHit makes while a release is in progress; the kill handling in
    /// checkHit reads hit1 instead.
    /// </summary>
    public static RaycastHit hit;
    /// <summary>
    /// Aim raycast result, refreshed by every Update while the bow is selected; checkHit picks the
    /// target and places blood from it.
    /// </summary>
    public static RaycastHit hit1;
    public static RaycastHit hit2;
    public Animation idle_Anim;
    public Animation playerA;
    public GameObject horseOfPlayer;
    public static bool isHitOne;
    /// <summary>
    /// Collider of the ox last hit by a non-fatal shot, held so getHitSetting acts on that ox after
    /// its delay.
    /// </summary>
    private Collider hitOneCollider;
    /// <summary>
    /// Release flag: set by a second fire press, it makes AttackWithBowNoHorse resume the paused
    /// draw and lets checkHit settle hits; generalfalse clears it one second after the resume.
    /// </summary>
    public static bool general;
    /// <summary>
    /// Fire latch: a press is accepted only while it is set, and accepting clears it.
    /// PausePlayAnimation and generalfalse set it again, so one press starts a draw and the next
    /// one releases it.
    /// </summary>
    public static bool invers;
    public bool isgeneral;
    public static bool swordSelected;
    public static bool bowSelected;
    public static bool enableHorse;
    public static bool getOn;
    public static bool playIdleNow;
    public int integ;
    /// <summary>
    /// Holds 0 or 1 from Random.Range(0, 2), since the int overload excludes the upper bound.
    /// </summary>
    public int forRandomAttack;
    public int forWeapon;
    public static bool fireSelected;
    public bool startFireSound;
    public int enemyPower;
    public Transform archer;
    public Transform sword;
    public Transform bow;
    public Transform quiver;
    /// <summary>
    /// Arrow objects resting in the quiver; only arrows[currentArrow] is animated into the hand.
    /// </summary>
    public GameObject[] arrows;
    public UnityScript.Lang.Array Firedarrows;
    public int n;
    public Transform horse;
    public Transform rightHand;
    /// <summary>
    /// Index into arrows; lastArrow resets it to 0.
    /// </summary>
    private int currentArrow;
    /// <summary>
    /// Quiver-local rest pose of each arrow, captured once in Start, used to put an arrow back and
    /// as the start of the grab blend.
    /// </summary>
    private Vector3[] arrowsQuiverPosition;
    private Vector3[] arrowsQuiverRotation;
    /// <summary>
    /// Last quiver pose applied to the drawn arrow; OnGUI uses it to return an arrow still in the
    /// hand early in a new draw.
    /// </summary>
    public Vector3 tempArrowPos;
    public Vector3 tempArrowRot;
    /// <summary>
    /// Set while the draw is before 20% of the clip, cleared on release.
    /// </summary>
    private bool arrowGrabbed;
    private bool arrowGrabbed_Horse;
    public static bool jump;
    private Rect rectJump;
    private bool istexJump;
    private Rect rectWeapon;
    private bool istexWeaponChange;
    public bool weaponChangeAllowed;
    /// <summary>
    /// Cooldown gate for touch fire: cleared when fire starts and restored by FireAllowedTrue after
    /// 2.4 s with the bow or 0.7 s otherwise.
    /// </summary>
    public bool fireAllowed;
    public static bool fireClicked;
    public GameObject MainCamera;
    public GameObject touchpad;
    public GameObject joystick;
    public bool isEnemyCameraActive;
    public GameObject arrowPrefab;
    public Ray ray1;
    public Ray ray2;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 player1;
    /// <summary>
    /// Camera local positions for the combinations of sniper zoom and riding; the four positions
    /// are set in Start and one is applied each Update.
    /// </summary>
    private Vector3 cameraHorsePosition;
    private Quaternion cameraHorseRotation;
    private Vector3 cameraArcherPosition;
    private Quaternion cameraArcherRotation;
    private Vector3 zoomedArcherPosition;
    private Quaternion zoomedArcherRotation;
    private Vector3 zoomedHorsePosition;
    /// <summary>
    /// Draw active: while set, Update calls AttackWithBowNoHorse every frame. The first fire press
    /// sets it; generalfalse, generalfalseforReverse, the reverse path and the end of a rewind
    /// clear it.
    /// </summary>
    public static bool ShootAnim;

    /// <summary>
    /// Field defaults run at construction. screenWidth and screenHeight read the screen size here,
    /// before Start.
    /// </summary>
    public FireButton()
    {
        this.screenWidth = Screen.width;
        this.screenHeight = Screen.height;
        // Design resolution that the GUI matrix in OnGUI scales from.
        this.native_width = 1280f;
        this.native_height = 800f;
        this.forRandomAttack = 1;
        this.forWeapon = 1;
        this.enemyPower = 10;
        this.istexJump = true;
        this.istexWeaponChange = true;
        this.weaponChangeAllowed = true;
        this.fireAllowed = true;
    }

    /// <summary>
    /// Static fields keep their values across scene loads, so Start sets them again for each new
    /// instance.
    /// </summary>
    public virtual void Start()
    {
        // Archer normal and zoomed, then horse normal and zoomed camera positions, in the camera's
        // parent space.
        this.cameraArcherPosition = new Vector3(0.8248644f, 0.703126f, -2.907867f);
        this.zoomedArcherPosition = new Vector3(0.519805f, 0.5003486f, -0.4745505f);
        this.cameraHorsePosition = new Vector3(0.5969477f, 1.501606f, -3.725499f);
        this.zoomedHorsePosition = new Vector3(0.4280913f, 1.547763f, -0.7469332f);
        DragonHealth = 5;
        isStringSound = true;
        isSwordSound = true;
        isVelocity = true;
        isSpeedOne = true;
        this.n = 0;
        isInvoke = true;
        stagExcited = false;
        Stagbool = false;
        setHealthbar = true;
        isHitOne = false;
        staghealth1 = 3;
        Playerhealth = 12;
        controller1 = false;
        control = true;
        check = true;
        statespeed = 1;
        this.currentArrow = 0;
        fireTexChange = true;
        fireClicked = false;
        this.forWeapon = 3;
        general = false;
        invers = true;
        // Level index 4 starts mounted; every other level starts on foot.
        if (Application.loadedLevel != 4)
        {
            enableHorse = false;
        }
        else
        {
            enableHorse = true;
        }
        jump = false;
        playIdleNow = true;
        this.startFireSound = true;
        // Areas scale with the screen, and their heights come from the screen width, so the jump
        // and weapon areas are square. At 1280x800 the fire area is at x 1062.4, y 8, 179.2 wide
        // and 153.6 high.
        this.rectFire = new Rect(Screen.width * 0.83f, Screen.height * 0.01f, Screen.width * 0.14f, Screen.width * 0.12f);
        this.rectJump = new Rect(Screen.width * 0.85f, Screen.height * 0.25f, Screen.width * 0.1f, Screen.width * 0.1f);
        this.rectWeapon = new Rect(Screen.width * 0.8f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.width * 0.1f);
        // Rect is a struct. pixelInset has to be copied, edited and assigned back. Assigning to a
        // field of the returned copy would not change the texture.
        Rect inset = base.GetComponent<GUITexture>().pixelInset;
        inset.x = Screen.width * 0.8f;
        inset.y = Screen.height * 0.1f;
        inset.width = Screen.width * 0.1f;
        inset.height = Screen.width * 0.1f;
        base.GetComponent<GUITexture>().pixelInset = inset;
        // Unity gives higher layers weight first, so these clips override lower-layer clips while
        // they play.
        GameObject.Find("ArcherPlayer").GetComponent<Animation>()[this.attackPlayerWithBowAnim.name].layer = 31;
        GameObject.Find("ArcherPlayer").GetComponent<Animation>()[this.PlayerAttackWithBowAnim.name].layer = 59;
        GameObject.Find("ArcherPlayer").GetComponent<Animation>()[this.tempStandingAnim.name].layer = 80;
        GameObject.Find("ArcherPlayer").GetComponent<Animation>()[this.tempHorseAttackAnim.name].layer = 81;
        // The arrays match arrows in length; the loop stores each arrow's quiver-local pose before
        // any arrow is moved.
        this.arrowsQuiverPosition = new Vector3[this.arrows.Length];
        this.arrowsQuiverRotation = new Vector3[this.arrows.Length];
        for (int i = 0; i < this.arrows.Length; i++)
        {
            this.arrowsQuiverPosition[i] = this.arrows[i].transform.localPosition;
            this.arrowsQuiverRotation[i] = this.arrows[i].transform.localRotation.eulerAngles;
        }
        noWeaponSelected = false;
        swordSelected = false;
        // With Store.weaponCount at 0 the bow is selected; otherwise the sword is selected on
        // every level except 4, where bowSelected and ShootAnim keep their earlier values.
        if (Store.weaponCount == 0)
        {
            bowSelected = true;
            ShootAnim = true;
        }
        else if (Application.loadedLevel != 4)
        {
            bowSelected = false;
            swordSelected = true;
            ShootAnim = false;
        }
    }

    public virtual void Update()
    {
        // checkHit runs first each frame, so it works with hit1 from the previous frame's aim
        // raycast.
        this.checkHit();
        // Exactly one of the four zoom and riding combinations matches, so the camera gets one
        // local position per frame.
        if (GameController.isSnipper && !enableHorse)
        {
            this.MainCamera.transform.localPosition = this.zoomedArcherPosition;
        }
        else if (!GameController.isSnipper && !enableHorse)
        {
            this.MainCamera.transform.localPosition = this.cameraArcherPosition;
        }
        else if (!GameController.isSnipper && enableHorse)
        {
            this.MainCamera.transform.localPosition = this.cameraHorsePosition;
        }
        else if (GameController.isSnipper && enableHorse)
        {
            this.MainCamera.transform.localPosition = this.zoomedHorsePosition;
        }
        // Armed by the reverse path (and at start) until the reversed shoot clip is back at time
        // 0. Then its speed is set to forward again and ShootAnim is cleared, so the next press starts
        // a fresh draw.
        if (control)
        {
            if (!enableHorse)
            {
                if (GameObject.Find("ArcherPlayer").GetComponent<Animation>()["shoot"].normalizedTime == 0f)
                {
                    ShootAnim = false;
                    control = false;
                    // Walks the states of animcheck; an element that is not already an
                    // AnimationState is converted with Coerce.
                    IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.animcheck);
                    while (enumerator.MoveNext())
                    {
                        object current = enumerator.Current;
                        if (!(current is AnimationState))
                        {
                            current = RuntimeServices.Coerce(current, typeof(AnimationState));
                        }
                        AnimationState state = (AnimationState)current;
                        if (state.name == "shoot")
                        {
                            state.speed = 1f;
                            UnityRuntimeServices.Update(enumerator, state);
                            SS4Cam = 1;
                        }
                    }
                }
            }
            else if (enableHorse && (GameObject.Find("ArcherPlayer").GetComponent<Animation>()["IdleHorseBowShoot"].normalizedTime == 0f))
            {
                ShootAnim = false;
                control = false;
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.animcheck);
                while (enumerator.MoveNext())
                {
                    object current = enumerator.Current;
                    if (!(current is AnimationState))
                    {
                        current = RuntimeServices.Coerce(current, typeof(AnimationState));
                    }
                    AnimationState state = (AnimationState)current;
                    if (state.name == "IdleHorseBowShoot")
                    {
                        state.speed = 1f;
                        UnityRuntimeServices.Update(enumerator, state);
                        SS4Cam = 1;
                    }
                }
            }
        }
        // GetKey is true on every frame the key is held, so a held Y requests a reverse on each of
        // those frames.
        if (Input.GetKey(KeyCode.Y))
        {
            statespeed = -1;
            controller1 = true;
        }
        // Reversing plays the held draw backwards, no longer driven by AttackWithBowNoHorse. control
        // stays set until the control block restores forward speed once the clip is back at 0.
        if (controller1)
        {
            check = true;
            control = true;
            ShootAnim = false;
            this.ReverseAnimation(this.animcheck);
            controller1 = false;
        }
        if (bowSelected)
        {
            // player1 keeps its last value when RayPoint is absent.
            if (GameObject.Find("RayPoint") != null)
            {
                this.player1 = GameObject.Find("RayPoint").transform.position;
            }
            if (!enableHorse)
            {
                // On foot the aim is the viewport centre; mounted it is moved to (0.4975, 0.605),
                // slightly left and above the centre.
                this.ray1 = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
            }
            else
            {
                this.ray1 = Camera.main.ViewportPointToRay(new Vector3(0.4975f, 0.605f, 0f));
            }
            // The debug lines use hit1 from the previous frame, because the raycast below
            // overwrites it; the raycast's bool result is not kept, so hit1 is its only output.
            Vector3 aimDirection = hit1.point - this.player1;
            Vector3 reflection = Vector3.Reflect(aimDirection, hit1.normal);
            Debug.DrawLine(this.player1, hit1.point, Color.green);
            Debug.DrawRay(hit1.point, reflection, Color.red);
            Physics.Raycast(this.ray1, out hit1);
        }
        // While a draw is active the bow logic runs every frame, not only on frames with input.
        if (ShootAnim)
        {
            this.AttackWithBowNoHorse();
        }
    }

    public virtual void OnGUI()
    {
        // OnGUI can run several times per frame, once per GUI event, so each input check here may
        // repeat within a frame; the invers latch keeps a held key from acting more than once.
        GUI.depth = 1;
        if (Input.GetKey(KeyCode.T))
        {
            if (swordSelected)
            {
                if (!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("die1") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("hit1"))
                {
                    GameObject.Find("ArcherPlayer").GetComponent<Animation>().CrossFade("swordStrike2", 0.2f, PlayMode.StopAll);
                }
                // The sound waits until the strike clip is past 40%, then locks for one second
                // through AgainSwordSound.
                if (this.isSwordSound && !(GameObject.Find("ArcherPlayer").GetComponent<Animation>()["swordStrike2"].normalizedTime <= 0.4f))
                {
                    AudioSource.PlayClipAtPoint(this.SwordSound, base.transform.position);
                    base.Invoke("AgainSwordSound", 1f);
                    this.isSwordSound = false;
                }
            }
            // The first accepted press starts a draw by setting ShootAnim; a press while ShootAnim
            // is set sets general, which releases the paused draw. invers then stays false until
            // the draw pauses or generalfalse runs.
            if ((bowSelected && invers))
            {
                fireTexChange = !fireTexChange;
                if (!ShootAnim)
                {
                    ShootAnim = true;
                }
                else
                {
                    general = true;
                }
                invers = false;
            }
        }
        // In the editor, Left Control held or a draw in progress drives the bow; other platforms
        // use the touch handling below.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKey(KeyCode.LeftControl) || ShootAnim)
            {
                if (bowSelected)
                {
                    this.AttackWithBowNoHorse();
                }
                else
                {
                    this.forRandomAttack = UnityEngine.Random.Range(0, 2);
                    fireClicked = false;
                }
                // A second call in the same pass; its guards on IsPlaying and check keep repeated
                // calls from restarting the clip or pausing twice.
                if (bowSelected)
                {
                    this.AttackWithBowNoHorse();
                }
            }
            if (!enableHorse)
            {
                // An arrow still in the hand while a new draw is under 15% goes back to the quiver
                // at its last recorded pose and is hidden, so it does not show in the hand at the
                // start of the draw. The parent is matched by bone name.
                if ((this.arrows[this.currentArrow].transform.parent.name == "Bip01_R_Hand") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("shoot") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>()["shoot"].normalizedTime < 0.15f)))
                {
                    this.arrows[this.currentArrow].transform.parent = this.quiver;
                    this.arrows[this.currentArrow].transform.localPosition = this.tempArrowPos;
                    Quaternion localRotation = this.arrows[this.currentArrow].transform.localRotation;
                    localRotation.eulerAngles = this.tempArrowRot;
                    this.arrows[this.currentArrow].transform.localRotation = localRotation;
                    this.arrows[this.currentArrow].transform.localScale = new Vector3(1.4f, 1.5f, 1f);
                    this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
                }
            }
            else if (enableHorse && ((this.arrows[this.currentArrow].transform.parent.name == "Bip01_R_Hand") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("IdleHorseBowShoot") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>()["IdleHorseBowShoot"].normalizedTime < 0.15f))))
            {
                this.arrows[this.currentArrow].transform.parent = this.quiver;
                this.arrows[this.currentArrow].transform.localPosition = this.tempArrowPos;
                Quaternion localRotation = this.arrows[this.currentArrow].transform.localRotation;
                localRotation.eulerAngles = this.tempArrowRot;
                this.arrows[this.currentArrow].transform.localRotation = localRotation;
                this.arrows[this.currentArrow].transform.localScale = new Vector3(1.4f, 1.5f, 1f);
                this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
            }
        }
        else
        {
            // Every active touch is checked; a touch counts only inside rectFire and while the
            // draw is paused.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if ((this.rectFire.Contains(Input.GetTouch(i).position) && (Input.touchCount > 0)) && isZero)
                {
                    // A sword strike starts only from the sword stance and not while dying or
                    // being hit.
                    if ((GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("swordStance") && swordSelected) && (!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("die1") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("hit1")))
                    {
                        GameObject.Find("ArcherPlayer").GetComponent<Animation>().CrossFade("swordStrike2", 0.2f, PlayMode.StopAll);
                        if (this.isSwordSound && !(GameObject.Find("ArcherPlayer").GetComponent<Animation>()["swordStrike2"].normalizedTime <= 0.4f))
                        {
                            AudioSource.PlayClipAtPoint(this.SwordSound, base.transform.position);
                            base.Invoke("AgainSwordSound", 1f);
                            this.isSwordSound = false;
                        }
                    }
                    // ShootAnim is already true on this path, so the else branch runs: general is
                    // set and the paused draw is released.
                    if (ShootAnim && invers)
                    {
                        fireTexChange = !fireTexChange;
                        if (!ShootAnim)
                        {
                            ShootAnim = true;
                        }
                        else
                        {
                            general = true;
                        }
                        invers = false;
                    }
                }
            }
            // Only the first frame with fireAllowed starts the timer, so fireAllowed and istexFire
            // return after 2.4 s with the bow or 0.7 s otherwise.
            if (!istexFire)
            {
                fireClicked = true;
                fireSelected = true;
                if (this.fireAllowed)
                {
                    this.fireAllowed = false;
                    if (bowSelected)
                    {
                        base.Invoke("FireAllowedTrue", 2.4f);
                    }
                    else
                    {
                        base.Invoke("FireAllowedTrue", 0.7f);
                    }
                }
            }
            else
            {
                // With fire not held, the attack flags are cleared, and an arrow left in the hand
                // early in a draw goes back to the quiver.
                this.forRandomAttack = UnityEngine.Random.Range(0, 2);
                fireSelected = false;
                fireClicked = false;
                isShooting = false;
                if (!enableHorse)
                {
                    if ((this.arrows[this.currentArrow].transform.parent.name == "Bip01_R_Hand") && ((GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("shoot") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>()["shoot"].normalizedTime < 0.15f))))
                    {
                        this.arrows[this.currentArrow].transform.parent = this.quiver;
                        this.arrows[this.currentArrow].transform.localPosition = this.tempArrowPos;
                        Quaternion localRotation = this.arrows[this.currentArrow].transform.localRotation;
                        localRotation.eulerAngles = this.tempArrowRot;
                        this.arrows[this.currentArrow].transform.localRotation = localRotation;
                        this.arrows[this.currentArrow].transform.localScale = Vector3.one;
                        this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
                    }
                }
                else if (enableHorse && ((this.arrows[this.currentArrow].transform.parent.name == "Bip01_R_Hand") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("IdleHorseBowShoot") && (GameObject.Find("ArcherPlayer").GetComponent<Animation>()["IdleHorseBowShoot"].normalizedTime < 0.15f))))
                {
                    this.arrows[this.currentArrow].transform.parent = this.quiver;
                    this.arrows[this.currentArrow].transform.localPosition = this.tempArrowPos;
                    Quaternion localRotation = this.arrows[this.currentArrow].transform.localRotation;
                    localRotation.eulerAngles = this.tempArrowRot;
                    this.arrows[this.currentArrow].transform.localRotation = localRotation;
                    this.arrows[this.currentArrow].transform.localScale = Vector3.one;
                    this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
                }
            }
        }
        // Scales a 1280x800 layout to the screen; at 1920x1080 the factors are 1.5 and 1.35.
        float x = Screen.width / this.native_width;
        float y = Screen.height / this.native_height;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(x, y, 1f));
    }

    public virtual void AgainSwordSound()
    {
        this.isSwordSound = true;
    }

    public virtual void WeaponChangeAllowedTrue()
    {
        this.weaponChangeAllowed = true;
    }

    public virtual void FireAllowedTrue()
    {
        this.fireAllowed = true;
        istexFire = true;
    }

    /// <summary>
    /// Called first in every Update; it only settles hits while general marks a release in
    /// progress.
    /// </summary>
    public virtual void checkHit()
    {
        // Same aim ray as Update: viewport centre on foot, offset when mounted.
        Ray ray;
        if (!enableHorse)
        {
            ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
        }
        else
        {
            ray = Camera.main.ViewportPointToRay(new Vector3(0.4975f, 0.605f, 0f));
        }
        // Set on every call, before OnGUI runs later in the frame and may clear it.
        fireClicked = true;
        Vector3 rayOrigin = new Vector3();
        // A raycast that hits nothing ends the check for this frame.
        if (general)
        {
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }
            if (bowSelected)
            {
                if (GameObject.Find("RayPoint") != null)
                {
                    rayOrigin = GameObject.Find("RayPoint").transform.position;
                }
                Vector3 aimDirection = hit.point - rayOrigin;
                Vector3 reflection = Vector3.Reflect(aimDirection, hit.normal);
                Debug.DrawLine(rayOrigin, hit.point, Color.red);
                Debug.DrawRay(hit.point, reflection, Color.green);
            }
            // Each report flag is read, set back and saved, so one report is settled once.
            if (PlayerPrefs.GetString("ArcherEnemyDeath") == "Death")
            {
                PlayerPrefs.SetString("ArcherEnemyDeath", "Alive");
                PlayerPrefs.Save();
                Stagbool = true;
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    // Sound, blood and all target changes use hit1, the aim hit, not hit from the
                    // raycast above.
                    AudioSource.PlayClipAtPoint(this.ArcherDeathSound, hit1.collider.gameObject.transform.position, 10f);
                }
                this.bloodEffectStag = UnityEngine.Object.Instantiate(this.prefebBlood, hit1.point, base.transform.rotation);
                UnityEngine.Object.Destroy(bloodEffectStag, 3f);
                isHitOne = true;
                hit1.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                // Targets named swordMan, AncientWarrior or DobermannLP have
                // PatrolBehaviornewlivemenu turned off; all others have PatrolBehaviornew and
                // ArcherEnemyAI turned off.
                if (((hit1.collider.gameObject.name != "swordMan") && (hit1.collider.gameObject.name != "AncientWarrior")) && (hit1.collider.gameObject.name != "DobermannLP"))
                {
                    hit1.collider.gameObject.GetComponent<PatrolBehaviornew>().enabled = false;
                    hit1.collider.gameObject.GetComponent<ArcherEnemyAI>().enabled = false;
                }
                else
                {
                    hit1.collider.gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = false;
                }
                // Freezing Y keeps the body at its height once its capsule collider is off.
                hit1.collider.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
                hit1.collider.gameObject.GetComponent<Animation>()["ARCH_Dying"].layer = 104;
                hit1.collider.gameObject.GetComponent<Animation>()["ARCH_Dying"].speed = 0.7f;
                // ClampForever holds the last frame of the dying clip until the object is
                // destroyed, and layer 104 puts it above the other clips.
                hit1.collider.gameObject.GetComponent<Animation>()["ARCH_Dying"].wrapMode = WrapMode.ClampForever;
                hit1.collider.gameObject.GetComponent<Animation>().CrossFade("ARCH_Dying", 0.2f, PlayMode.StopAll);
                StatsControl.noOfEnemies++;
                // swordMan is destroyed after 5 s, all others after 2.3 s. Each kill adds 100
                // coins, saved under totalCoins.
                if (hit1.collider.gameObject.name == "swordMan")
                {
                    UnityEngine.Object.Destroy(hit1.collider.gameObject, 5f);
                }
                else
                {
                    UnityEngine.Object.Destroy(hit1.collider.gameObject, 2.3f);
                }
                StatsControl.noOfCoins += 100;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
                Handlerjs.deadCount++;
            }
            if (PlayerPrefs.GetString("ox") == "yes")
            {
                PlayerPrefs.SetString("ox", "no");
                PlayerPrefs.Save();
                Stagbool = true;
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    AudioSource.PlayClipAtPoint(this.oxDeathSound, hit1.collider.gameObject.transform.position, 10f);
                }
                this.bloodEffectStag = UnityEngine.Object.Instantiate(this.prefebBlood, hit1.point, base.transform.rotation);
                UnityEngine.Object.Destroy(bloodEffectStag, 3f);
                // Example: staghealth1 goes from 3 to 2 on the first hit (getHit plays, the AI
                // pauses and getHitSetting re-enables it 0.7 s later), from 2 to 1 on the second,
                // and from 1 to 0 on the third, which plays ARCH_Dying and resets the counter to
                // 3.
                staghealth1--;
                isHitOne = true;
                if (staghealth1 > 0)
                {
                    hitOneCollider = hit1.collider;
                    base.Invoke("getHitSetting", 0.7f);
                }
                if (staghealth1 <= 0)
                {
                    hit1.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    hit1.collider.gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = false;
                    hit1.collider.gameObject.GetComponent<EnemyNormal10>().enabled = false;
                    hit1.collider.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
                    hit1.collider.gameObject.GetComponent<Animation>()["ARCH_Dying"].layer = 104;
                    hit1.collider.gameObject.GetComponent<Animation>()["ARCH_Dying"].speed = 0.7f;
                    hit1.collider.gameObject.GetComponent<Animation>()["ARCH_Dying"].wrapMode = WrapMode.ClampForever;
                    hit1.collider.gameObject.GetComponent<Animation>().CrossFade("ARCH_Dying", 0.2f, PlayMode.StopAll);
                    StatsControl.noOfEnemies++;
                    UnityEngine.Object.Destroy(hit1.collider.gameObject, 2.3f);
                    StatsControl.noOfCoins += 100;
                    PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                    PlayerPrefs.Save();
                    staghealth1 = 3;
                }
                else
                {
                    hit1.collider.gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = false;
                    hit1.collider.gameObject.GetComponent<EnemyNormal10>().enabled = false;
                    hit1.collider.gameObject.GetComponent<Animation>().CrossFade("getHit", 0.2f, PlayMode.StopAll);
                }
            }
            // Bonus reports: movin adds 200 coins, smal 150, mediu 100, larg 50, thirt 50 and sixt
            // 100, each added once and saved.
            if (PlayerPrefs.GetString("movin") == "yes")
            {
                PlayerPrefs.SetString("movin", "no");
                StatsControl.noOfCoins += 200;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("smal") == "yes")
            {
                PlayerPrefs.SetString("smal", "no");
                StatsControl.noOfCoins += 150;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("mediu") == "yes")
            {
                PlayerPrefs.SetString("mediu", "no");
                StatsControl.noOfCoins += 100;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("larg") == "yes")
            {
                PlayerPrefs.SetString("larg", "no");
                StatsControl.noOfCoins += 50;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("thirt") == "yes")
            {
                PlayerPrefs.SetString("thirt", "no");
                StatsControl.noOfCoins += 50;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetString("sixt") == "yes")
            {
                PlayerPrefs.SetString("sixt", "no");
                StatsControl.noOfCoins += 100;
                PlayerPrefs.SetInt("totalCoins", StatsControl.noOfCoins);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Delayed recovery after a non-fatal ox hit. It re-enables the AI on the ox that was hit, 0.7 s
    /// later, wherever the aim has moved since.
    /// </summary>
    public virtual void getHitSetting()
    {
        if (isHitOne)
        {
            hitOneCollider.gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = true;
            hitOneCollider.gameObject.GetComponent<EnemyNormal10>().enabled = true;
            // Cross-fades the ox from getHit back into runWeapon.
            hitOneCollider.gameObject.GetComponent<Animation>().CrossFade("runWeapon", 0.2f, PlayMode.StopAll);
            isHitOne = false;
        }
    }

    public virtual void maincamera()
    {
        GameController.isGUI = true;
        this.MainCamera.SetActive(true);
        stagExcited = true;
    }

    public virtual void StartSoundAgain()
    {
        this.startFireSound = true;
    }

    public virtual void jumpFalse()
    {
        jump = false;
    }

    public virtual void getOnFalse()
    {
        getOn = false;
    }

    public virtual void getOffFalse()
    {
        getOff = false;
    }

    public virtual void playIdleNowTrue()
    {
        playIdleNow = true;
        // Puts ArcherPlayer back at its parent's origin and orientation.
        GameObject.Find("ArcherPlayer").transform.localPosition = Vector3.zero;
        GameObject.Find("ArcherPlayer").transform.localEulerAngles = Vector3.zero;
    }

    public virtual void ZoomCameraTrue()
    {
    }

    /// <summary>
    /// Called every frame from Update while ShootAnim is set, and from OnGUI in the editor.
    /// </summary>
    public virtual void AttackWithBowNoHorse()
    {
        if (isSpeedOne)
        {
            general = false;
            check = true;
            if (!enableHorse)
            {
                GameObject.Find("ArcherPlayer").GetComponent<Animation>()["shoot"].speed = 1f;
            }
            else if (enableHorse)
            {
                GameObject.Find("ArcherPlayer").GetComponent<Animation>()["IdleHorseBowShoot"].speed = 1f;
            }
            isSpeedOne = false;
        }
        if (!enableHorse)
        {
            // The shoot clip starts only when it is not already playing and the archer is not
            // dying, hit, strafing or dismounting, so calling this every frame does not restart
            // it.
            if (((!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("shoot") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("die1")) && (!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("hit1") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("strafeLBow"))) && (!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("strafeRBow") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerHorseGetOff_Take 001")))
            {
                GameObject.Find("ArcherPlayer").GetComponent<Animation>().CrossFade("shoot", 0.2f, PlayMode.StopAll);
            }
        }
        else if ((enableHorse && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("IdleHorseBowShoot")) && ((!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("die1") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerRunHorseBow_Take 001")) && (!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerSpinLeftHorse_Take 001") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerSpinRightHorse_Take 001"))))
        {
            if (((!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerHorseGetOn_Take 001") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerSpinLeftHorse_Take 001")) && (!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerSpinRightHorse_Take 001") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerRunHorseBow_Take 001"))) && ((!GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("archerWalkHorseBow_Take 001") && !GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("horseWalk"))))
            {
                GameObject.Find("ArcherPlayer").GetComponent<Animation>().CrossFade("IdleHorseBowShoot", 0.2f, PlayMode.StopAll);
            }
        }
        // isShooting is set just before the check, so the branch depends only on enableHorse.
        isShooting = true;
        if (isShooting && !enableHorse)
        {
            Animation archerAnimation = GameObject.Find("ArcherPlayer").GetComponent<Animation>();
            AnimationState shootState = archerAnimation["shoot"];
            Transform arrowTransform = this.arrows[this.currentArrow].transform;
            // Weight 1 means the cross-fade into shoot has finished; until then the else branch
            // keeps the arrow hidden in the quiver.
            if (shootState.weight == 1f)
            {
                // A wrapped clip is brought back to 0 so the thresholds below apply to a single
                // draw.
                if (shootState.normalizedTime > 1f)
                {
                    shootState.normalizedTime = 0f;
                }
                // The string sound plays once between 43.75% and 74%, with the upper bound read
                // from the clip named by attackPlayerWithBowAnim; generalfalse re-arms
                // isStringSound.
                if ((shootState.normalizedTime > 0.4375f) && (archerAnimation[this.attackPlayerWithBowAnim.name].normalizedTime < 0.74f) && isStringSound)
                {
                    if (PlayerPrefs.GetString("MusicOn") == "True")
                    {
                        AudioSource.PlayClipAtPoint(this.stringSound, base.transform.position, 0.5f);
                    }
                    isStringSound = false;
                }
                // From 12% of the clip the arrow's quiver pose and hand pose are both measured by
                // parenting it to each in turn; it is then left on the hand and placed between the
                // two.
                float grabStart = 0.12f;
                if (shootState.normalizedTime > grabStart)
                {
                    arrowTransform.parent = this.quiver;
                    arrowTransform.localPosition = this.arrowsQuiverPosition[this.currentArrow];
                    arrowTransform.localRotation = Quaternion.Euler(this.arrowsQuiverRotation[this.currentArrow]);
                    this.tempArrowPos = this.arrowsQuiverPosition[this.currentArrow];
                    this.tempArrowRot = this.arrowsQuiverRotation[this.currentArrow];
                    Vector3 quiverPosition = arrowTransform.position;
                    Quaternion quiverRotation = arrowTransform.rotation;
                    arrowTransform.parent = this.rightHand;
                    this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = true;
                    arrowTransform.localScale = new Vector3(0.71f, 0.7f, 1f);
                    arrowTransform.localPosition = new Vector3(-0.1f, 0.04f, 0.05f);
                    arrowTransform.localRotation = Quaternion.Euler(new Vector3(359.9409f, 359.9561f, 268f));
                    Vector3 handPosition = arrowTransform.position;
                    Quaternion handRotation = arrowTransform.rotation;
                    // The blends are capped at 1, and Lerp and Slerp clamp below 0. Example: at
                    // 0.17 the position is halfway (0.05 x 10) and the rotation is still the
                    // quiver's, since (0.17 - 0.21) x 6 is negative; the position reaches the hand
                    // at 0.22 and the rotation at about 0.377.
                    float moveBlend = Mathf.Min((shootState.normalizedTime - grabStart) * 10f, 1f);
                    float turnBlend = Mathf.Min((shootState.normalizedTime - grabStart - 0.09f) * 6f, 1f);
                    arrowTransform.position = Vector3.Lerp(quiverPosition, handPosition, moveBlend);
                    arrowTransform.rotation = Quaternion.Slerp(quiverRotation, handRotation, turnBlend);
                    if (shootState.normalizedTime < 0.2f)
                    {
                        this.arrowGrabbed = true;
                    }
                    // Past 70%, without a release the clip pauses once and check goes false; after
                    // a release it resumes once, check goes true, and the arrow is returned to the
                    // quiver and hidden so it no longer shows in the hand.
                    if (shootState.normalizedTime > 0.7f)
                    {
                        if (!general)
                        {
                            if (check)
                            {
                                // general is false here, so PausePlay pauses the clip.
                                this.PausePlay();
                                check = false;
                            }
                        }
                        else
                        {
                            if (!check)
                            {
                                // general is true here, so PausePlay resumes through
                                // PausePlayAnimatio, which also spends an arrow.
                                this.PausePlay();
                                check = true;
                            }
                            if (!general)
                            {
                                return;
                            }
                            if (this.arrowGrabbed)
                            {
                                this.arrowGrabbed = false;
                            }
                            arrowTransform.parent = this.quiver;
                            arrowTransform.localPosition = this.arrowsQuiverPosition[this.currentArrow];
                            arrowTransform.localRotation = Quaternion.Euler(this.arrowsQuiverRotation[this.currentArrow]);
                            this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
                        }
                    }
                }
            }
            else
            {
                arrowTransform.parent = this.quiver;
                arrowTransform.localPosition = this.arrowsQuiverPosition[this.currentArrow];
                arrowTransform.localRotation = Quaternion.Euler(this.arrowsQuiverRotation[this.currentArrow]);
                this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
            }
        }
        // Mounted version of the same sequence on IdleHorseBowShoot, with its own hand offset and
        // a sound bound read from that clip.
        if (isShooting && enableHorse)
        {
            AnimationState horseShootState = GameObject.Find("ArcherPlayer").GetComponent<Animation>()["IdleHorseBowShoot"];
            Transform horseArrowTransform = this.arrows[this.currentArrow].transform;
            if (horseShootState.weight == 1f)
            {
                if (horseShootState.normalizedTime > 1f)
                {
                    horseShootState.normalizedTime = 0f;
                }
                if ((horseShootState.normalizedTime > 0.4375f) && (horseShootState.normalizedTime < 0.74f) && isStringSound)
                {
                    if (PlayerPrefs.GetString("MusicOn") == "True")
                    {
                        AudioSource.PlayClipAtPoint(this.stringSound, base.transform.position, 0.5f);
                    }
                    isStringSound = false;
                }
                float horseGrabStart = 0.12f;
                if (horseShootState.normalizedTime > horseGrabStart)
                {
                    horseArrowTransform.parent = this.quiver;
                    horseArrowTransform.localPosition = this.arrowsQuiverPosition[this.currentArrow];
                    horseArrowTransform.localRotation = Quaternion.Euler(this.arrowsQuiverRotation[this.currentArrow]);
                    this.tempArrowPos = this.arrowsQuiverPosition[this.currentArrow];
                    this.tempArrowRot = this.arrowsQuiverRotation[this.currentArrow];
                    Vector3 quiverPosition = horseArrowTransform.position;
                    Quaternion quiverRotation = horseArrowTransform.rotation;
                    horseArrowTransform.parent = this.rightHand;
                    this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = true;
                    horseArrowTransform.localScale = new Vector3(0.71f, 0.7f, 1f);
                    horseArrowTransform.localPosition = new Vector3(-0.1006031f, 0.02271612f, 0.0500196f);
                    horseArrowTransform.localRotation = Quaternion.Euler(new Vector3(359.9409f, 359.9561f, 268f));
                    Vector3 handPosition = horseArrowTransform.position;
                    Quaternion handRotation = horseArrowTransform.rotation;
                    float moveBlend = Mathf.Min((horseShootState.normalizedTime - horseGrabStart) * 10f, 1f);
                    float turnBlend = Mathf.Min((horseShootState.normalizedTime - horseGrabStart - 0.09f) * 6f, 1f);
                    horseArrowTransform.position = Vector3.Lerp(quiverPosition, handPosition, moveBlend);
                    horseArrowTransform.rotation = Quaternion.Slerp(quiverRotation, handRotation, turnBlend);
                    if (horseShootState.normalizedTime < 0.2f)
                    {
                        this.arrowGrabbed = true;
                    }
                    if (horseShootState.normalizedTime > 0.7f)
                    {
                        if (!general)
                        {
                            if (check)
                            {
                                this.PausePlay();
                                check = false;
                            }
                        }
                        else
                        {
                            if (!check)
                            {
                                this.PausePlay();
                                check = true;
                            }
                            if (!general)
                            {
                                return;
                            }
                            if (this.arrowGrabbed)
                            {
                                this.arrowGrabbed = false;
                            }
                            horseArrowTransform.parent = this.quiver;
                            horseArrowTransform.localPosition = this.arrowsQuiverPosition[this.currentArrow];
                            horseArrowTransform.localRotation = Quaternion.Euler(this.arrowsQuiverRotation[this.currentArrow]);
                            this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
                        }
                    }
                }
            }
            else
            {
                horseArrowTransform.parent = this.quiver;
                horseArrowTransform.localPosition = this.arrowsQuiverPosition[this.currentArrow];
                horseArrowTransform.localRotation = Quaternion.Euler(this.arrowsQuiverRotation[this.currentArrow]);
                this.arrows[this.currentArrow].GetComponent<Renderer>().enabled = false;
            }
        }
    }

    public virtual void PausePlay()
    {
        // general picks the direction: false pauses the draw, true resumes it.
        if (!general)
        {
            this.PausePlayAnimation(this.animcheck);
        }
        else
        {
            this.PausePlayAnimatio(this.animcheck);
        }
    }

    /// <summary>
    /// Pauses the shoot clip at speed 0 and marks the draw as held. isZero lets touches release it,
    /// and invers re-arms the fire latch. firstMatch limits the change to the first matching state.
    /// </summary>
    public virtual void PausePlayAnimation(Animation animcheck)
    {
        bool firstMatch = true;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animcheck);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is AnimationState))
            {
                current = RuntimeServices.Coerce(current, typeof(AnimationState));
            }
            AnimationState state = (AnimationState)current;
            if (!enableHorse)
            {
                if (state.name != "shoot")
                {
                    continue;
                }
            }
            else if ((enableHorse && (state.name != "IdleHorseBowShoot")))
            {
                continue;
            }
            if (firstMatch)
            {
                state.speed = 0f;
                UnityRuntimeServices.Update(enumerator, state);
                SS4Cam = 0;
                isZero = true;
                // The paused state is also stored as the PlayerPrefs string General.
                PlayerPrefs.SetString("General", "false");
                PlayerPrefs.Save();
                playIdleNow = false;
                invers = true;
                firstMatch = false;
            }
        }
    }

    /// <summary>
    /// Resumes the paused draw at speed 1 for the first matching state and spends one arrow from
    /// StatsControl.noOfArrows. general is set and generalfalse is scheduled one second later,
    /// which ends the release window in which checkHit settles hits.
    /// </summary>
    public virtual void PausePlayAnimatio(Animation animcheck)
    {
        bool firstMatch = true;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animcheck);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is AnimationState))
            {
                current = RuntimeServices.Coerce(current, typeof(AnimationState));
            }
            AnimationState state = (AnimationState)current;
            if (!enableHorse)
            {
                if (state.name != "shoot")
                {
                    continue;
                }
            }
            else if ((enableHorse && (state.name != "IdleHorseBowShoot")))
            {
                continue;
            }
            if (firstMatch)
            {
                StatsControl.noOfArrows--;
                state.speed = 1f;
                UnityRuntimeServices.Update(enumerator, state);
                SS4Cam = 1;
                isZero = false;
                general = true;
                base.Invoke("generalfalse", 1f);
                PlayerPrefs.SetString("General", "true");
                PlayerPrefs.Save();
                firstMatch = false;
            }
            // playIdleNow is set for every matching state, not only the first.
            playIdleNow = true;
        }
    }

    /// <summary>
    /// Plays the first matching shoot state backwards at speed -1 and schedules cleanup:
    /// generalfalse after 0.1 s, plus generalfalseforReverse when mounted because generalfalse
    /// leaves ShootAnim alone then, and zoomin after 1 s. isSpeedOne is set so the next
    /// AttackWithBowNoHorse call restores forward speed.
    /// </summary>
    public virtual void ReverseAnimation(Animation animcheck)
    {
        bool firstMatch = true;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animcheck);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is AnimationState))
            {
                current = RuntimeServices.Coerce(current, typeof(AnimationState));
            }
            AnimationState state = (AnimationState)current;
            if (!enableHorse)
            {
                if ((state.name != "shoot"))
                {
                    continue;
                }
            }
            else if ((enableHorse && (state.name != "IdleHorseBowShoot")))
            {
                continue;
            }
            if (firstMatch)
            {
                state.speed = -1f;
                UnityRuntimeServices.Update(enumerator, state);
                SS4Cam = -1;
                isZero = false;
                base.Invoke("zoomin", 1f);
                base.Invoke("generalfalse", 0.1f);
                if (enableHorse)
                {
                    base.Invoke("generalfalseforReverse", 0.1f);
                }
                firstMatch = false;
                playIdleNow = true;
                isSpeedOne = true;
            }
        }
    }

    /// <summary>
    /// Ends a release or a reverse: re-arms the string sound and the fire latch, and on foot clears
    /// ShootAnim so Update stops driving the bow.
    /// </summary>
    public virtual void generalfalse()
    {
        isStringSound = true;
        general = false;
        playIdleNow = true;
        if (!enableHorse)
        {
            ShootAnim = false;
        }
        invers = true;
    }

    public virtual void generalfalseforReverse()
    {
        ShootAnim = false;
    }

    /// <summary>
    /// Hides CGO and sets the health bar flag again; the GUI is restored unless hit1's collider is
    /// tagged EnemyArcher1.
    /// </summary>
    public virtual void flyDeactive()
    {
        CGO.SetActive(false);
        if (hit1.collider.tag != "EnemyArcher1")
        {
            GameController.isGUI = true;
        }
        setHealthbar = true;
    }

    /// <summary>
    /// During a reverse, sniper zoom is dropped and zoomout is scheduled 2.5 s later; zoomout turns
    /// it back on only if the shoot clip is playing again by then. Update moves the camera to match
    /// isSnipper each frame.
    /// </summary>
    public virtual void zoomin()
    {
        if (GameController.isSnipper)
        {
            GameController.isSnipper = false;
            base.Invoke("zoomout", 2.5f);
        }
    }

    public virtual void zoomout()
    {
        if (GameObject.Find("ArcherPlayer").GetComponent<Animation>().IsPlaying("shoot") && !GameController.isSnipper)
        {
            GameController.isSnipper = true;
        }
    }

    /// <summary>
    /// Coroutine, run through StartCoroutine: after one second it returns every arrow to its quiver
    /// rest pose from Start and resets currentArrow to 0. Renderers and scales are left as they
    /// are.
    /// </summary>
    public virtual IEnumerator lastArrow()
    {
        yield return new WaitForSeconds(1f);
        this.currentArrow = 0;
        int index = 0;
        while (index < this.arrows.Length)
        {
            this.arrows[index].transform.parent = this.quiver;
            this.arrows[index].transform.localPosition = this.arrowsQuiverPosition[index];
            Quaternion localRotation = this.arrows[index].transform.localRotation;
            localRotation.eulerAngles = this.arrowsQuiverRotation[index];
            this.arrows[index].transform.localRotation = localRotation;
            index++;
        }
    }
}
