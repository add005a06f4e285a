/*
 * Moves a projectile each frame along its negative right axis and handles what it strikes. After
 * half a second its collider is switched on. Striking an object named as the player hides it,
 * plays hit sounds, spawns blood and raises static hit flags, which playerHitFalse clears 0.9
 * seconds later. Striking anything else only hides it and turns its collider off.
 */
using UnityEngine;
[System.Serializable]
public class EnemyProjectile : MonoBehaviour
{
	/// <summary>
	/// Recomputed each frame from the current facing, so turning the object turns its flight.
	/// </summary>
	private 		Vector3		velocity;
	private 		bool		disabled = true;
	private 		bool		setSpeed = false;
	private 		float		life = 5;
	private 		float		shootTime;
    [System.NonSerialized]
	public static	bool		check;

	private			bool		goBackToQuiver;
	private 		Vector3		quiverLocalPosition;
	private 		Vector3 	quiverLocalRotation;
	private 		Transform	quiver;
	private			bool		forOnce1;
	private			bool		forOnce2;
	
	private			float		directionSetting;		//For calculating the direction of the arrow towards the square;
	
	
	//public
	
	public GameObject arrowPrefab;					//arrow prefab
	public shop					control;				//script
	public bool					arrowIns = true;		//findshow delete the arrow
	public GameObject archerRagdoll;					//archer ragdoll
	public GameObject bloodPrefab;						//bloodPrefab for archer
	public AudioClip arrowHitPlayer;					//Sound Effect of arrow on PLayer
	public AudioClip arrowHitPlayer1;					//Sound Effect of arrow on PLayer
	public AudioClip playerDeath;						//Sound Effect of death of player

	public GameObject archer;

	[System.NonSerialized]
	public static bool playerHit;
	

	public virtual void  Start  () {


		check = false;
		
		// colliderOn switches the collider on again half a second from now.
		Invoke ("colliderOn",0.5f);
		
		gameObject.GetComponent<Renderer>().enabled = true;
		GetComponent<Rigidbody>().isKinematic = false;
		
		quiverLocalPosition = transform.localPosition;
	 	quiverLocalRotation = transform.localRotation.eulerAngles;
	 	quiver = transform.parent;

		forOnce1 = true;
		forOnce2 = true;
		
		playerHit = false;

	}
	
	public virtual void OnCollisionEnter (Collision other)
	{
		// Set on every collision, whatever object is struck.
		PlayerRelativeControl.check=true;
		
		// The player is recognised only by one of these three object names.
		if(other.gameObject.name == "Third Person Control" || other.gameObject.name == "ArcherPlayer" || other.gameObject.name == "Player"){ 
			
			// Turning the collider off first stops further contacts from this projectile repeating
			// the hit.
			gameObject.GetComponent<Collider>().enabled = false;
		
			GameObject.Find("_FireButton").GetComponent<FireButton>().zoomin();

            // Hit sounds play only while health is above zero; the death sound below covers zero
            // or less.
            if (GameController.MAX_HEALTH > 0)
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    GetComponent<AudioSource>().PlayOneShot(arrowHitPlayer, 0.5f); 
                    GetComponent<AudioSource>().PlayOneShot(arrowHitPlayer1, 0.5f); 
                }
            }

            GameObject blood;
			gameObject.GetComponent<Renderer>().enabled=false;

            // Blood appears 2.2 units above the player when FireButton.enableHorse is set, and 1
            // unit above otherwise.
            if (FireButton.enableHorse)
                blood = Instantiate(bloodPrefab, GameObject.Find("ArcherPlayer").transform.position + new Vector3(0, 2.2f, 0), GameObject.Find("ArcherPlayer").transform.rotation);
            else
                blood = Instantiate(bloodPrefab, GameObject.Find("ArcherPlayer").transform.position + new Vector3(0, 1f, 0), GameObject.Find("ArcherPlayer").transform.rotation);
            
			playerHit = true;
			Destroy(blood,1);
			
			// The flags are cleared at 0.9 seconds, before the blood is destroyed at 1 second.
			Invoke("playerHitFalse",0.9f);
			// A health of exactly -1 leaves getHit unset.
			if(GameController.MAX_HEALTH != -1)
			GameController.getHit = true;

            if (GameController.MAX_HEALTH <= 0)
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                    GetComponent<AudioSource>().PlayOneShot(playerDeath, 0.5f);
            }
		}
		else
		{

			gameObject.GetComponent<Collider>().enabled = false;
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Clears hit flags shared with FireButton and GameController and sets the player's shoot clip
	/// speed back to 1.
	/// </summary>
	public virtual void playerHitFalse  (){
		if(Application.loadedLevel != 4)
			FireButton.isStringSound = true;
		GameController.getHit = false;
		FireButton.general = false;
		FireButton.check = true;
		playerHit = false;
		check = true;
		GameObject.Find("ArcherPlayer").GetComponent<Animation>()["shoot"].speed=1;
	}
	
	public virtual void Update ()
	{
		// At 27 units per second and 60 frames per second, each frame moves it 0.45 units.
		velocity = transform.right*(-27);
		
		transform.position = transform.position + velocity*Time.deltaTime;

		// Runs every frame, so the delayed destroy is requested again on each Update.
		Destroy(gameObject,4);
	}
	public virtual void  colliderOn  (){
		gameObject.GetComponent<Collider>().enabled = true;
	}
	
	
}
