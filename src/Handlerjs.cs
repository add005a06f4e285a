/*
 * Holds deadCount, one static integer shared by all scripts, zero until set.
 */
using UnityEngine;

[System.Serializable]
public class Handlerjs : MonoBehaviour
{
	[System.NonSerialized]
	public static int deadCount;
}
