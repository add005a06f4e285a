using UnityEngine;
[System.Serializable]
public class EnemyNormal11 : MonoBehaviour
{
    //Public variables


    public float	dist;					//distance of player and enemy;

	//public 
	public GameObject myCam;				//myCam camera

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
		player = GameObject.Find("ArcherPlayer").transform;		//gets the Transform of thrid person character
		check = true;
		isThrust = false;
		isSwing = true;
		isTrigger = false;

		// Levels 3 and 11 skip the slow-motion camera. Every other level starts it immediately.
		if(Application.loadedLevel!=3 && Application.loadedLevel!=11)
		{
			Invoke("myCamActive", 0);
		}
	}
	
	public virtual void  Update (){
		dist = (player.position - transform.position).magnitude;

		// Closer than 2 units, the patrol stops and the attack is started once, because isSwing is
		// cleared after the first time.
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
				// Only level 3 turns the chase back on, and only within 18 units. In other levels
				// the patrol is left as it is.
				if(Application.loadedLevel==3 && dist<=18)
				{
					gameObject.GetComponent<PatrolBehaviornewlivemenu>().enabled = true;	
					GetComponent<Animation>()["ARCH_Run"].speed=1.3f;
					GetComponent<Animation>().Blend ("ARCH_Run", 0.3f, 0.3f);
				}
			}
		}

		if(isThrust)
		{
			if(!GetComponent<Animation>().IsPlaying("ARCH_Dying")){
				GetComponent<Animation>().CrossFade ("ARCH_thrust",0.4f, PlayMode.StopAll);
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
		Destroy(myCam);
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
			GetComponent<Animation>().CrossFade ("ARCH_Idle",0.4f, PlayMode.StopAll);
	}
}
