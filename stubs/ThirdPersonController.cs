// Replacement for Unity's ThirdPersonController asset (not the game's code), written from its callers:
// it walks the transform along the input axes.
using UnityEngine;

public class ThirdPersonController : MonoBehaviour {
	public float walkSpeed = 5f, trotSpeed = 5f, runSpeed = 5f;

	void Update() {
		transform.position += GetDirection() * walkSpeed * Time.deltaTime;
	}

	public Vector3 GetDirection() {
		return new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
	}
}
