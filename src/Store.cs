using UnityEngine;

[System.Serializable]
public class Store : MonoBehaviour
{
	// Weapons bought; with none the bow is the only weapon.
	[System.NonSerialized]
	public static int weaponCount;
}
