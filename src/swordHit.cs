/*
 * Detects an enemy sword's trigger touching the player, spawns a one-second blood effect, plays a
 * hit or death sound when music is on and flags the hit for GameController. Then, 0.9 seconds
 * later, it resets FireButton flags and the shoot animation speed.
 */
using UnityEngine;


[System.Serializable]
public class swordHit : MonoBehaviour {
	/// <summary>
	/// Static, so one flag is shared by every instance.
	/// </summary>
	public static bool playerHi;
	public GameObject bloodPrefab;
	public AudioClip arrowHitPlayer;
	public AudioClip playerDeath;
	public GameController gameController;

	// Use this for initialization
	public virtual void Start () {
		playerHi = false;
	}
	// The enemy sword meeting the player counts as a hit, as an enemy arrow's does.
	public virtual void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "Third Person Control" || other.gameObject.name == "ArcherPlayer" || other.gameObject.name == "Player") {
			playerHi = true;
			Transform player = GameObject.Find ("ArcherPlayer").transform;
			// Blood sits 2.2 units above ArcherPlayer when FireButton.enableHorse is set,
			// otherwise 1 unit.
			GameObject blood = Instantiate (bloodPrefab, player.position + new Vector3 (0, FireButton.enableHorse ? 2.2f : 1f, 0), player.rotation);
			Destroy (blood, 1);
			if (PlayerPrefs.GetString ("MusicOn") == "True")
				AudioSource.PlayClipAtPoint (GameController.MAX_HEALTH > 0 ? arrowHitPlayer : playerDeath, player.position);
			if (GameController.MAX_HEALTH != -1)
				GameController.getHit = true;
			// Calls playerHitFalse by name, 0.9 seconds later.
			Invoke ("playerHitFalse", 0.9f);
		}
	}
	public virtual void playerHitFalse () {
		FireButton.general = false;
		FireButton.check = true;
		FireButton.isSpeedOne = true;
		GameObject.Find ("ArcherPlayer").GetComponent<Animation> () ["shoot"].speed = 1;
		playerHi = false;
	}
}
