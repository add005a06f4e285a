/*
 * Moves the player through a timed ride-and-dismount sequence, driven by Invoke chains and shared
 * static flags. Start resets the flags and, one second later, TwoLegs starts walkHorse, which
 * moves the horse and schedules runHorse two seconds later unless fakeSecond is set. Once check
 * becomes true, Update plays the get-off animation and schedules PlayerWalk, which in turn
 * schedules PlayerRun. Sounds are gated by checkSound, and makingTrue reopens that gate after a
 * delay.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMove : MonoBehaviour
{
	public GameObject Horse;
	/// <summary>
	/// Static speed flags: trans1 or trans2 move Horse at 3 or 5 units per second, and trans3 or
	/// trans4 move this object. Because of the else-if in Update, the first flag of a pair wins if
	/// both are set.
	/// </summary>
	[System.NonSerialized]
	public static bool trans1;
	[System.NonSerialized]
	public static bool trans2;
	[System.NonSerialized]
	public static bool trans3;
	[System.NonSerialized]
	public static bool trans4;
	public bool check;
	public bool lastCheck;
	[System.NonSerialized]
	public static bool isLastWave;
	[System.NonSerialized]
	public static bool fakeSecond;

	public AudioClip soundjump;
	public AudioClip soundWalk;
	public AudioClip soundrun;
	/// <summary>
	/// This is set false when a clip starts and back to true by makingTrue. Without it, Update
	/// would restart the clip every frame.
	/// </summary>
	public bool checkSound;

	public virtual void  Start ()
	{
		checkSound=true;
		trans1=false;
		trans2=false;
		trans3=false;
		trans4=false;
		isLastWave=false;
		check=false;
		lastCheck=true;
		Invoke("TwoLegs",1);
	}

	public virtual void  Update ()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")GetComponent<AudioSource>().enabled=true;
		if(PlayerPrefs.GetString("SoundOn")=="False")GetComponent<AudioSource>().enabled=false;	
		// Movement is along local z and scaled by deltaTime, so at 60 fps trans1 moves the horse
		// 0.05 units per frame.
		if(trans1)Horse.transform.Translate(0,0,Time.deltaTime*3);
		else if(trans2)
			Horse.transform.Translate(0,0,Time.deltaTime*5);
		if(trans3)
			gameObject.transform.Translate(0,0,Time.deltaTime*3);
		else if(trans4)
			gameObject.transform.Translate(0,0,Time.deltaTime*5);
		if(check)
		{
			gameObject.GetComponent<Animation>().CrossFade("archerHorseGetOff",0.2f,PlayMode.StopAll);
			gameObject.transform.parent=null;
			if(checkSound)
			{
				GetComponent<AudioSource>().PlayOneShot(soundjump);
				Invoke("makingTrue",1f);
				checkSound=false;
			}
			// Clearing check makes the dismount run only once, so PlayerWalk is scheduled a single
			// time.
			check=false;
			Invoke("PlayerWalk",1);
		}
		if(gameObject.GetComponent<Animation>().IsPlaying("walkBow"))
		{
			GetComponent<AudioSource>().clip=soundWalk;
			if(checkSound)
			{
				GetComponent<AudioSource>().Play();
				Invoke("makingTrue",0.5f);
				checkSound=false;
			}
		}
		if(gameObject.GetComponent<Animation>().IsPlaying("runBow"))
		{
			GetComponent<AudioSource>().clip=soundrun;
			if(checkSound)
			{
				GetComponent<AudioSource>().Play();
				Invoke("makingTrue",0.45f);
				checkSound=false;
			}
		}
	}

	public virtual  void  makingTrue ()
	{
		checkSound=true;
	}

	public virtual  void  LateUpdate ()
	{
		// This runs after Update's translation and snaps the height to the active terrain, so
		// walking and running follow the ground.
		if(gameObject.GetComponent<Animation>().IsPlaying("walkBow")||gameObject.GetComponent<Animation>().IsPlaying("runBow"))
			transform.position=new Vector3(transform.position.x,Terrain.activeTerrain.SampleHeight(transform.position),transform.position.z);
	}

	public virtual  void  PlayerWalk ()
	{
		trans3=true;
		trans4=false;
		Vector3 position = gameObject.transform.position;
		position.z -= 1;
		gameObject.transform.position = position;
		gameObject.GetComponent<Animation>().CrossFade("walkBow",0.2f,PlayMode.StopAll);
		GetComponent<AudioSource>().clip=soundWalk;
		Invoke("PlayerRun",2f);
	}

	public virtual  void  PlayerRun ()
	{
		trans4=true;
		trans3=false;
		gameObject.GetComponent<Animation>().CrossFade("runBow",0.2f,PlayMode.StopAll);
		GetComponent<AudioSource>().clip=soundrun;
		if(checkSound)
		{
			GetComponent<AudioSource>().Play();
			Invoke("makingTrue",0.2f);
			checkSound=false;
		}
	}

	public virtual  void  TwoLegs ()
	{
		Invoke("walkHorse",0);
	}

	public virtual  void  walkHorse ()
	{
		trans1=true;
		trans2=false;
		gameObject.GetComponent<Animation>().CrossFade("walkHorseBow",0.2f,PlayMode.StopAll);
		// When fakeSecond is set, the horse never switches to the running speed.
		if(!fakeSecond)
			Invoke("runHorse",2f);
	}

	public virtual  void  runHorse ()
	{
		trans2=true;
		trans1=false;
		gameObject.GetComponent<Animation>().CrossFade("runHorseBow",0.2f,PlayMode.StopAll);
	}
}
