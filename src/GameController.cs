using UnityEngine;

[System.Serializable]
public class GameController : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isGUI;
	[System.NonSerialized]
	public static bool getHit;
	[System.NonSerialized]
	public static bool isSnipper;
	// Hit sounds play only while it is above 0; at -1 a hit is not counted.
	[System.NonSerialized]
	public static float MAX_HEALTH = 1000f;
}
