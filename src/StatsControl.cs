/*
 * Static enemy, coin and arrow counts, printed in Program's status line.
 */
using UnityEngine;

[System.Serializable]
public class StatsControl : MonoBehaviour
{
	[System.NonSerialized]
	public static int noOfEnemies;
	[System.NonSerialized]
	public static int noOfCoins;
	[System.NonSerialized]
	public static int noOfArrows;
}
