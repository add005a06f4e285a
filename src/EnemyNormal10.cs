using UnityEngine;
[System.Serializable]
public class EnemyNormal10 : MonoBehaviour
{
    //Public variables


    public float	dist;					//distance of player and enemy;

	//public 
	public float distCheck;
	public GameObject myCam;				//myCam camera
	public GameObject tip;
	public AudioClip oxSound;				//Sound of Monster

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
        // Plays the monster sound at once and then every 5 seconds while this component is alive,
        // only when the MusicOn preference is "True".
        InvokeRepeating("soundSet", 0, 5);

        player = GameObject.Find("ArcherPlayer").transform;		//gets the Transform of thrid person character
		check = true;
		isThrust = false;
		isSwing = true;
		isTrigger = false;

		// Only the object named DRAGONIDE4 hides the GUI and starts the slow-motion camera, 0.2
		// seconds after it spawns.
		if(gameObject.name == "DRAGONIDE4")
		{
			GameController.isGUI = false;
			Invoke("myCamActive", 0.2f);
		}

		// Enemies tagged ox show the tip after 2 seconds, and tipTrue hides it 3 seconds later.
		if(gameObject.tag == "ox")
		{
			Invoke("tipTrue",2);
		}
	}
	
	public virtual void  tipTrue  (){
		tip.SetActive(true);
		Invoke("tipFalse",3);
	}
	public virtual void  tipFalse  (){
		tip.SetActive(false);
	}

	public virtual void  soundSet  (){
        if (PlayerPrefs.GetString("MusicOn") == "True")
            GetComponent<AudioSource>().PlayOneShot(oxSound, 0.5f);
	}

	public virtual void  Update (){
		dist = (player.position - transform.position).magnitude;

		// Within 2.5 units the patrol stops and the attack is started once. Nothing in this class
		// sets isSwing back to true, so SwingLeft is not invoked again.
		if(dist<2.5)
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

			if (!GetComponent<Animation>().IsPlaying("ARCH_Dying"))
            {
				// In level 5 the enemy chases only within distCheck. In any other level it always
				// chases when outside attack range.
				if(Application.loadedLevel==5 && dist<= distCheck)
				{
					gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = true;	

					GetComponent<Animation>().Blend ("runWeapon", 0.3f, 0.3f);
				}else
				{
					if(Application.loadedLevel!=5)
					{
						gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = true;	

						GetComponent<Animation>().Blend ("runWeapon", 0.3f, 0.3f);
					}
				}
			}
		}

		
		if(isThrust)
		{
			if(!GetComponent<Animation>().IsPlaying("ARCH_Dying")){
			GetComponent<Animation>()["2HitComboSpecialWeapon"].speed=0.75f;
			GetComponent<Animation>().CrossFade ("2HitComboSpecialWeapon",0.4f, PlayMode.StopAll);
			Invoke ("idleanim",2.3f);
			isThrust = false;
			}
		}

	
		if(check == true)
		{
			check = false;
		}
	}
	
	public virtual void  myCamActive  (){
		// Time runs at a fifth of normal speed. Invoke uses scaled time, so the 1.2 s delay lasts
		// about 6 real seconds (1.2 / 0.2).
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
			GetComponent<Animation>().CrossFade ("idleWeapon",0.4f, PlayMode.StopAll);
	}
}
