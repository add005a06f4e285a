using UnityEngine;

// Switched on and off by the scripts here; its work is done elsewhere in the game.
[System.Serializable]
public class PatrolBehaviornew : MonoBehaviour
{
}
