using UnityEngine;

public class eye_monster : NBMonster {

	/////////////Variables////////////
	
	private float maxSpeed;

	private bool canEyesEatEarsAndGrow;
	private float thinkTimer;
	
	/// <summary>
	/// Sound of this eye eating an ear monster
	/// </summary>
	public AudioClip audioEyeEatEar;
	private float guiDialogMessage = -1.9f;

	//////////////Methods/////////////
	
	void Start ()
	{
		maxSpeed = 40f;
		if (canEyesEatEarsAndGrow)
		{
			// Shrinks by the 1.1 per axis that each eaten ear adds back in OnTriggerEnter.
			transform.localScale += new Vector3(-1.1f, -1.1f, -1.1f);
		}
	}
	
	//General Eye Behavior
	void Update ()
	{	
		//Little bit of stuff we need, and when you need to access something repeatedly you should collect it into local variables
		var heroPosition = hero.transform.position;
		var pos = transform.position; //eye
		Vector3 newRayDirection = heroPosition - pos;
		

		//Print on top - just a cosmetic/calibratin detail
		if (pos.y > 2) {
			Debug.DrawLine(pos, new Vector3(pos.x, 0, pos.z), Color.black, .01f);
		}
		
		//Check to see whether a monster is hidden behind cover - if not engage immediately
		RaycastHit hit = new RaycastHit();
		Ray newRay = new Ray(pos, newRayDirection);
		// A collider on layer 31 between the eye and the hero
		// keeps the eye idle unless the hero is tantrumming.
		if (Physics.Raycast(newRay, out hit, newRayDirection.magnitude, 1 << 31) && !hero.isTantrumming)
		{
			base.OnNormal();
			return;
		}
		
		//Get baby_Angry
		
		float baby_Angry = baby.curAngry;
		if (hero.isTantrumming) {
			// A tantrum forces anger above the 1.9 threshold.
			baby_Angry = 9;
		}
		
		//Check whether the hero's baby is angry enough
		if (baby_Angry >= 1.9f)
		{
			// Above 100 the eye turns normal. Between 20 and 100 it neither pushes nor changes
			// state.
			if (pos.y <= 100) {
				Debug.DrawLine(newRay.origin, hit.point, Color.red, .01f);
				
				//Attack the hero engineered to gravitate towards him but not cause the players loss of control!
				if (pos.y <= 20) {
					// Force grows with distance. Hero 10 units away, deltaTime 0.02 and maxSpeed
					// 40 give 8 per frame.
					rigidbody.AddForce(newRayDirection * Time.deltaTime * maxSpeed);
					
					base.OnAngry();
				}
			} 
			else {
				base.OnNormal();
			}
		}
		
		//Default (baby_Angry < 1.9f)
		else {
			base.OnNormal();
		}		
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.name == "Hero")
		{
			guiDialogMessage = Time.time;
		}
		
		if (collider.name == "ear_monster" || collider.name == "ear_monster_nav(Clone)") 
		{
			Destroy(collider.gameObject);
			hero.audio.PlayOneShot(audioEyeEatEar);
			if (canEyesEatEarsAndGrow) {
				transform.localScale += new Vector3(1.1f, 1.1f, 1.1f);
			}
		}
	}

	void OnGUI ()
	{
		if (Time.time - guiDialogMessage < 1.8f) {
			Vector3 eyePosition = Camera.main.WorldToScreenPoint(this.transform.position);
			eyePosition.y = Screen.height - eyePosition.y;
		
			GUILayout.BeginArea(new Rect(eyePosition.x - 60, eyePosition.y - 20, 120, 120));
			GUILayout.Box("Yum!");
			GUILayout.EndArea();
		}		
	}
}
