using UnityEngine;
[System.Serializable]
public class EnemyNormal12 : MonoBehaviour
{
    //Public variables


    public float	dist;					//distance of player and enemy;
	public float dist1;					//distance of player and enemy1;

	//public 
	public GameObject myCam;				//myCam camera
	public AudioClip skeletonSound;				//Sound of Monster

	public Transform player;			//Gets the transform of the character
	public bool check;
	//public
	[System.NonSerialized]
	public static bool isTrigger;

	public bool isThrust;				//is Charater thrust?
	public bool isSwing;				//is Charater sword?

	public GameController gameController;					//gets the gameController;

	public virtual void Start ()
	{
        // Plays the skeleton sound at once and then every 5 seconds, at volume 0.07, only when
        // MusicOn is "True".
        InvokeRepeating("soundSet", 0, 5);

        player = GameObject.Find("ArcherPlayer").transform;		//gets the Transform of thrid person character
		check = true;
		isThrust = false;
		isSwing = true;
		isTrigger = false;
	}

	public virtual void  soundSet  (){
        if (PlayerPrefs.GetString("MusicOn") == "True")
            GetComponent<AudioSource>().PlayOneShot(skeletonSound, 0.07f);
	}

	public virtual void  Update (){
		dist = (player.position - transform.position).magnitude;
		
		// Closer than 2 units, the patrol stops and the attack is started once.
		if(dist<2)
		{
			isTrigger = true;
			gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = false;	
			if(isSwing == true)
			{
				if(!GetComponent<Animation>().IsPlaying("ARCH_Dying"))
				{
					Invoke("SwingLeft", 0);
				}
				isSwing = false;
			}
		}else{
			
			if(!GetComponent<Animation>().IsPlaying("ARCH_Dying"))
			{
				// The chase range comes from dist1. This branch only runs when dist is 2 or more,
				// so a dist1 below 2 means the enemy never resumes chasing.
				if(dist<=dist1)
				{
					gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = true;	

					GetComponent<Animation>()["run_normal"].speed=1.3f;
					GetComponent<Animation>().Blend ("run_normal", 0.3f, 0.3f);
				}
			}
		}
		
		if(isThrust)
		{
			if(!GetComponent<Animation>().IsPlaying("ARCH_Dying")){
				// At speed 0.7 the two-handed attack plays slower than its authored length.
				// idleanim is invoked 1 s later in any case.
				GetComponent<Animation>()["attack_1_2handed"].speed=0.7f;
				GetComponent<Animation>().CrossFade ("attack_1_2handed",0.4f, PlayMode.StopAll);
				Invoke ("idleanim",1);
				isThrust = false;
			}
		}
		
		if(check == true)
		{
			check = false;
		}
	}
	
	public virtual void  myCamActive  (){
		// A time scale of 0.2 makes the scaled 1.2 s delay last about 6 real seconds.
		Time.timeScale = 0.2f;
		myCam.SetActive(true);
		Invoke("myCamDeactive", 1.2f);
	}
	
	public virtual void  myCamDeactive  (){
		Destroy(GameObject.Find("SwordmanCam"));
		GameController.isGUI = true;
		Time.timeScale = 1;
	}
	
	public virtual void Thrust (){
		isThrust = true;
	}

	// Invoked when the player comes within reach: the attack is played by Update's isThrust block.
	public virtual void  SwingLeft  (){
		Thrust();
	}

	// Invoked once the attack clip has played: the enemy stands idle again.
	public virtual void  idleanim  (){
		if(!GetComponent<Animation>().IsPlaying("ARCH_Dying"))
			GetComponent<Animation>().CrossFade ("idle_normal",0.4f, PlayMode.StopAll);
	}
}
