using UnityEngine;

// the base of the game's modes; NBGameManager shows one at a time
public class NBGameMode : MonoBehaviour {
}
