/*
 * Holds check, one static flag shared by all scripts, false until set.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRelativeControl : MonoBehaviour
{
	[System.NonSerialized]
	public static bool check;
}
