using UnityEngine;

public class NBGoal : MonoBehaviour {
}
