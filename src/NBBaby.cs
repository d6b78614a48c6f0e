using UnityEngine;

public class NBBaby : MonoBehaviour {
	
	// how angry the baby is; the monsters read it to decide when to chase
	public float curAngry;
}
