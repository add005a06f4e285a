using UnityEngine;


[System.Serializable]
public class swordHit : MonoBehaviour {
	public static bool playerHi;
	public GameObject bloodPrefab;
	public AudioClip arrowHitPlayer;
	public AudioClip playerDeath;
	public GameController gameController;

	// Use this for initialization
	public virtual void Start () {
		// Static flag survives scene reloads, so clear it here or an earlier hit carries over.
		playerHi = false;
	}
	public virtual void playerHitFalse () {
		FireButton.general = false;
		FireButton.check = true;
		FireButton.isSpeedOne = true;
		(GameObject.Find ("ArcherPlayer").GetComponent ("Animation") as Animation) ["shoot"].speed = 1;
		playerHi = false;
	}
}
