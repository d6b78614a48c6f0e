/*
 * Drives a monster that pushes itself toward the hero with physics forces when the baby is calm or
 * the moving hero comes within attack range, and shows a "Yum!" bubble briefly after touching the
 * hero.
 */
using UnityEngine;

public class ear_monster : NBMonster {

	/////////////Variables////////////

	private Vector2 lastPlayerPos;
	private float maxSpeed;
	/// <summary>
	/// Time of the last hero touch. Starting at -1.9 keeps the 1.8 s bubble window closed at start.
	/// </summary>
	private float guiDialogMessage = -1.9f;
	
	void Start () {
		// Each monster gets its own speed between 0.1 and 0.2.
		maxSpeed = 0.1f + Random.value * 0.1f;
	}

	void Update () {
		var heroPosition = hero.transform.position;
		var pos = this.transform.position; //ear
		
		if (pos.y > 2)
		{
			Debug.DrawLine(pos, new Vector3(pos.x, 0, pos.z), Color.black, .01f);
		}
		
		Vector3 newRayDirection = heroPosition - pos;
		
		float baby_Angry = baby.curAngry;
		
		float attackDistance = 5f;
		float distance = Vector3.Distance(heroPosition, pos);
		// lastPlayerPos holds x and z, the ground plane.
		bool playerMoved = Mathf.Abs(lastPlayerPos.y - heroPosition.z) > 0.01f || Mathf.Abs(lastPlayerPos.x - heroPosition.x) > 0.01f;
		// Attacks only when the hero is within 5 units and moved more than 0.01 on x or z since
		// the last frame.
		bool attack = distance < attackDistance && playerMoved;
		
		if (baby_Angry <= 1.5f || attack) {
			if (attack) {
				baby_Angry = .1f;
			}
			
			Debug.DrawLine(pos, heroPosition, Color.red, .01f);
			
			// Lower anger means a stronger pull: anger 0.1 gives 1.4 times maxSpeed, and anger 1.5
			// gives zero.
			float maxSpeedByDifficulty = maxSpeed * (1.5f - baby_Angry);
			
			// The force scales with the full vector to the hero, so a farther hero pulls harder.
			this.GetComponent<Rigidbody>().AddForce(newRayDirection * Time.deltaTime * maxSpeedByDifficulty * 100f);
			
			base.OnAngry();
		} else {
			base.OnNormal();
		}
		
		lastPlayerPos.x = heroPosition.x;
		lastPlayerPos.y = heroPosition.z;
	}
	
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log(string.Format("EYE Touch: {0}  {1}", collider.name, collider.gameObject.name));
		
		// Matches by object name, covering both the scene instance and a spawned clone of the eye.
		if (collider.name == "Hero") {
			guiDialogMessage = Time.time;
		}
		else if (collider.name == "eye_monster" || collider.name == "eye_monster(Clone)") {
			// An eye eats this monster, body and all.
			Destroy(gameObject);
		}
	}
	
	void OnGUI ()
	{
		if (Time.time - guiDialogMessage < 1.8f) {
			Vector3 eyePosition = Camera.main.WorldToScreenPoint(this.transform.position);
			// Flips to GUI coordinates, whose y runs downward.
			eyePosition.y = Screen.height - eyePosition.y;
		
			GUILayout.BeginArea(new Rect(eyePosition.x - 60, eyePosition.y - 20, 120, 120));
			GUILayout.Box("Yum!");
			GUILayout.EndArea();
		}		
	}

}
