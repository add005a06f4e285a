/*
 * Holds SpiderHealth, one static integer shared by all scripts, zero until set.
 */
using UnityEngine;

[System.Serializable]
public class lastFight : MonoBehaviour
{
	[System.NonSerialized]
	public static int SpiderHealth;
}
