/*
 * Handles trigger contacts made by this weapon object. Archer and ox targets die on the first hit,
 * and each kill is counted, rewarded with coins and saved to PlayerPrefs. Spider targets only take
 * damage from objects tagged skull or mace, and they die once the shared lastFight.SpiderHealth
 * reaches zero.
 */
using UnityEngine;


/* Player sword is the script for the player sword and it checks the collision of player sword with the enemies, if yes then 
	it plays the sound of the hits and kills the enemy */

[System.Serializable]
public class PlayerSword : MonoBehaviour
{

	public AudioClip DogSound;
	public GameObject prefebBlood;
	private GameObject bloodEffectStag;
	public AudioClip ArcherDeathSound;

	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{
	}

	public virtual void  OnTriggerEnter ( Collider other   )
	{
		if(other.gameObject.tag=="EnemyArcher1"||other.gameObject.tag=="ox")
		{
				PlayerPrefs.SetString("ArcherEnemyDeath","Alive");
				PlayerPrefs.Save();
				if(PlayerPrefs.GetString("MusicOn")=="True")
					AudioSource.PlayClipAtPoint(ArcherDeathSound,other.gameObject.transform.position,10);
				bloodEffectStag=Instantiate(prefebBlood,other.gameObject.transform.position+new Vector3(0,1,0),other.gameObject.transform.rotation);
				Destroy(bloodEffectStag,3);
				bloodEffectStag=Instantiate(prefebBlood,other.gameObject.transform.position+new Vector3(0,1,0),other.gameObject.transform.rotation);
				Destroy(bloodEffectStag,3);
				bloodEffectStag=Instantiate(prefebBlood,other.gameObject.transform.position+new Vector3(0,1,0),other.gameObject.transform.rotation);
				Destroy(bloodEffectStag,3);
				// Disabling the capsule keeps the dying target from re-entering this branch
				// through that collider, so a kill isn't counted twice.
				other.gameObject.GetComponent<CapsuleCollider>().enabled=false;
				// Freezing Y stops the rigidbody, which no longer has its capsule, from dropping.
				other.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY;
				// Layer 104 puts the dying clip above lower layers. ClampForever holds its last
				// frame until the object is destroyed after three seconds.
				other.gameObject.GetComponent<Animation>()["ARCH_Dying"].layer= 104;
				other.gameObject.GetComponent<Animation>()["ARCH_Dying"].speed= 0.7f;
				other.gameObject.GetComponent<Animation>()["ARCH_Dying"].wrapMode=WrapMode.ClampForever;
				other.gameObject.GetComponent<Animation>().CrossFade("ARCH_Dying",0.2f,PlayMode.StopAll);
				StatsControl.noOfEnemies++;
				// Each kill adds 100 coins, so a total of 250 becomes 350 and is then saved under
				// totalCoins.
				StatsControl.noOfCoins+=100;
				PlayerPrefs.SetInt("totalCoins",StatsControl.noOfCoins);
				PlayerPrefs.Save();
				Destroy(other.gameObject,3);

		}
		
		else if(other.gameObject.tag=="spider")
			if(gameObject.tag=="skull"||gameObject.tag=="mace")
		{
				PlayerPrefs.SetString("Dog","no");
				PlayerPrefs.Save();
				if(PlayerPrefs.GetString("MusicOn")=="True")
					AudioSource.PlayClipAtPoint(DogSound,other.gameObject.transform.position);
				bloodEffectStag=Instantiate (prefebBlood, other.gameObject.transform.position+new Vector3(0,0.5f,0), other.gameObject.transform.rotation);
				Destroy(bloodEffectStag,2);
				// Every qualifying hit removes one point from the shared health, so a spider
				// starting at 3 dies on the third hit.
				lastFight.SpiderHealth--;
				if(lastFight.SpiderHealth<=0)
				{
					other.gameObject.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY;
					other.gameObject.GetComponent<CapsuleCollider>().enabled=false;
					other.gameObject.GetComponent<ArcherEnemyAI>().enabled=false;
					
					other.gameObject.GetComponent<Animation>()["deathAggressive"].layer= 104;
					other.gameObject.GetComponent<Animation>()["deathAggressive"].speed= 0.7f;
					other.gameObject.GetComponent<Animation>().CrossFade("deathAggressive",0.2f,PlayMode.StopAll);
					// The five-second delay leaves the death animation visible before the object
					// is removed.
					Destroy(other.gameObject,5);
				}
		}
	}
}
