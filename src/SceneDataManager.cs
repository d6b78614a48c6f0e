/*
 * Runs one round of a placement game: it scatters stars to collect, lets the player drop monsters
 * with the mouse buttons at spots hidden from the hero, and refills a limited placement budget on
 * a timer. Awake caches the hero and the spawn points, and OnEnable then calls Reset, which
 * returns every tracked star and monster to the pool and scatters a fresh set of stars. Each
 * frame, Update raycasts the mouse into the scene, tests it for cover, draws the marker, spends
 * placements and refills them. When one star or none is left, Update speeds the hero up and starts
 * a tantrum. Pickups and kills report back through OnStarPickedup and OnMonsterKilled, which drop
 * the object from its tracking dictionary, and the last pickup calls OnWin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

///<summary>
///This class encapsulates Scene data, actions within a scene, and its monsters.
///It also generates new random stars.
///</summary>
public class SceneDataManager : NBGameMode {

	/////////////Prefabs////////////
	public GameObject prefabStoneWall;
	public GameObject prefabEarMonster;		//Prefab of an Ear Monster NPC
	public GameObject prefabEyeMonster;		//Prefab of an Eye Monster NPC
	public GameObject prefabStar;			// Prefab of the Star

	/// <summary>
	/// Indexed by mouse button in Update: button 0 places element 0, button 1 places element 1, and
	/// so on.
	/// </summary>
	public GameObject[] prefabList;

	public AudioClip audioSummoning;
	
	/////////////HERO////////////
	protected NBHero hero;
	protected NBBaby baby;
	
 	/// <summary>
 	/// Set in Awake to the most recently awoken manager, so other code can reach this scene's
 	/// manager through it.
 	/// </summary>
 	public static SceneDataManager instance = null;
	/// <summary>
	/// One int per map cell, allocated in Awake as mapWidth * mapDepth.
	/// </summary>
	public int[] objectGrid;
	
	public int mapWidth;
	public int mapDepth;
	
	/// <summary>
	/// Holds a SceneActions value as an int; OnDrawGizmos picks its gizmo shape from it.
	/// </summary>
	public int actionTool;
	public enum SceneActions
	{
		/// <summary>
		/// Sentinel at -1, so ActionMakeCube is 0 and every real action lies strictly between the
		/// two bounds.
		/// </summary>
		ActionBeginOfEnum = -1,
		
		ActionMakeCube,
		ActionMakeStoneWall,
		ActionMakeEyeMonster,
		ActionMakeEarMonster,
		
		ActionEndOfEnum
	};
	
	/// <summary>
	/// Seconds until the next refill. It starts at 0, so the first Update refills at once.
	/// </summary>
	private float placementTimer;
	public float placementCooldown = 15f;
	public int placementRefillAmount = 5;

	/// <summary>
	/// Placements left. Each spawn spends one, and each refill adds placementRefillAmount, clamped
	/// to placementCounterMax.
	/// </summary>
	private int placementCounter;
	public int placementCounterMax = 5;
	
	/// <summary>
	/// The spawn point wrapper by which to get spawn points
	/// </summary>
	public Transform spawnPointWrapper;
	/// <summary>
	/// The system's spawn points
	/// </summary>
	private Transform[] spawnPoints;

	public int numStarsPerRound = 5;
	public int numWaves = 3;

	private int curRound;
	private bool canPlaceThing;
	private LineRenderer groundMarkerRenderer;
	private LineRenderer groundTracerRenderer;
	/// <summary>
	/// Latch so that the one-star-left changes in Update apply only once.
	/// </summary>
	private bool oneBoxLeft;

	void Awake ()
	{
		hero = NBLevel.Instance.hero;
		baby = hero.baby;

		instance = this;

		// Overwrites any Inspector values, so the grid is always 50 by 50, or 2500 cells.
		mapWidth = 50;
		mapDepth = 50;
		objectGrid = new int[mapWidth * mapDepth];
		
		actionTool = (int) SceneActions.ActionMakeEyeMonster;
		
		// Without a wrapper or children, spawnPoints stays null. Stars then go to random
		// positions.
		// GetComponentsInChildren also returns the wrapper's own Transform, as element 0.
		if (spawnPointWrapper != null && spawnPointWrapper.childCount > 0) {
			spawnPoints = spawnPointWrapper.GetComponentsInChildren<Transform>();
		}
	}
	
	void OnEnable ()
	{
		hero.gameObject.SetActiveRecursively(true);
		Reset();
	}
	
	void OnDisable ()
	{
		if (hero != null) {			
		}
	}

	/// <summary>
	/// Used as a set: the value is always 1 and only the keys matter. Dictionary.Add throws on a
	/// key that is already present.
	/// </summary>
	Dictionary<GameObject, int> spawnedStars = new Dictionary<GameObject, int> ();
	void generateMapData() 
	{
		if (spawnPoints != null) {
			List<int> spawnPointChoices = new List<int> ();
			for (int i = 0; i < spawnPoints.Length; i++) {
				spawnPointChoices.Add(i);
			}

			for (int j = 0; j < numStarsPerRound; j++) {
				// Stops once only the wrapper's entry remains, so fewer stars than
				// numStarsPerRound appear when the children run out.
				if(spawnPointChoices.Count <= 1) {
					break;
				}
				// The int overload of Range excludes its upper bound, and a lower bound of 1 never
				// picks slot 0, which always holds 0, the wrapper's own Transform. For example, a
				// wrapper with 4 children gives 5 entries and at most 4 stars.
				int index = UnityEngine.Random.Range(1, spawnPointChoices.Count);
				int spawnPointChoice = spawnPointChoices[index];
				GameObject star = ObjectPoolManager.CreatePooled(prefabStar, spawnPoints[spawnPointChoice].position, Quaternion.identity);
				spawnedStars.Add(star, 1);
				spawnPointChoices.RemoveAt(index);
			}
		} else {
			for (int j = 0; j < numStarsPerRound; j++) {
				// The fallback area spans x from -50 to 50 and z from -25 to 25, at height 1.
				GameObject star = ObjectPoolManager.CreatePooled(prefabStar, new Vector3(UnityEngine.Random.Range(-50f, 50f), 1f, UnityEngine.Random.Range(-25f, 25f)), Quaternion.identity);
				spawnedStars.Add(star, 1);
			}
		}
	}

	Dictionary<GameObject, int> spawnedMonsters = new Dictionary<GameObject, int> ();
	
	/// <summary>
	/// Resets all the objects created by the user
	/// </summary>
	public void Reset ()
	{
		// The dictionaries are cleared only after each loop, because removing keys inside the
		// foreach would break the enumeration.
		foreach(GameObject go in spawnedMonsters.Keys)
		{
			ObjectPoolManager.DestroyPooled(go);	
		}
		
		spawnedMonsters.Clear();		

		foreach(GameObject go in spawnedStars.Keys)
		{
			ObjectPoolManager.DestroyPooled(go);
		}
		
		spawnedStars.Clear();
		
		generateMapData();
		
		canPlaceThing = false;
	}

	void Start ()
	{
		groundMarkerRenderer = gameObject.AddComponent<LineRenderer>();
		groundMarkerRenderer.material = new Material(Shader.Find("Particles/Additive"));
		groundMarkerRenderer.SetColors(Color.red, Color.red);
		groundMarkerRenderer.SetWidth(0.4f, 0.4f);
		groundMarkerRenderer.SetVertexCount(5);
		
		groundTracerRenderer = gameObject.GetComponent<LineRenderer>();
		groundTracerRenderer.material = new Material(Shader.Find("Particles/Additive"));
		groundTracerRenderer.SetColors(Color.red, Color.red);
		groundTracerRenderer.SetWidth(0.8f, 0.8f);
		groundTracerRenderer.SetVertexCount(7);
	}
	
	
	Vector3 getMouseTarget ()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray, out hit)) {
			var targetPosition = hit.point;
			// A height of 3 is the top of the range SpawnObject accepts, so any hit passes its
			// height check.
			targetPosition.y = 3f;
			return targetPosition;
		}
		
		// Marks a miss: a y of -100 fails SpawnObject's 0-to-3 check and the y > 0 test in
		// OnDrawGizmos.
		return new Vector3(0f, -100f, 0f);		
	}
	
	void Update () {
		Vector3 targetPosition = getMouseTarget();
		// Cached in a field so OnGUI can tint the counter box to match.
		canPlaceThing = CanPlaceThing(targetPosition);

		DrawDiamond(targetPosition, canPlaceThing);
		
		
		// A spawn needs both cover and at least one placement left.
		if (canPlaceThing && placementCounter > 0) {
			for (int i = 0; i < prefabList.Length; i++) {
				if (Input.GetMouseButtonDown(i)) {
					SpawnObject(targetPosition, prefabList[i]);
				}
			}	
		}
		
		placementTimer -= Time.deltaTime;

		// With the defaults, every 15 s the counter gains 5 and is clamped to 0..5; for example, 3
		// + 5 = 8 becomes 5.
		if (placementTimer <= 0) {
			placementTimer = placementCooldown;
			placementCounter += placementRefillAmount;
			placementCounter = Mathf.Clamp(placementCounter, 0, placementCounterMax);
		}

		// Runs once when one star or none remains. It sets all hero speeds to 20, sets volume and
		// baby anger, turns the tantrum on, and grants 22 placements, which the next refill clamps
		// back to placementCounterMax.
		if (!oneBoxLeft && spawnedStars.Count <= 1) {
			print("one box left");
			oneBoxLeft = true;
			var controller = this.hero.GetComponent<ThirdPersonController>();
			if (controller) {
				var runSpeed = 20;
				controller.runSpeed = runSpeed;
				controller.walkSpeed = runSpeed;
				controller.trotSpeed = runSpeed;
			}
			this.hero.curVolume = 10f;
			this.hero.baby.curAngry = 1f;
			this.hero.isTantrumming = true;
			placementCounter = 22;
		}
	}

	void DrawDiamond (Vector3 basePos, bool canPlace)
	{
		// A height of 0.1 keeps the marker just above the ground. The white placeable diamond has
		// radius 2, and the red one has radius 2.5.
		basePos.y = .1f;
		float rad = 2.5f;
		
		if (canPlace) {
			groundMarkerRenderer.SetColors(Color.white, Color.white);
			rad = 2f;
		} else {
			groundMarkerRenderer.SetColors(Color.red, new Color(255, 0, 0, 0));
		}
		
		// Five points trace the four corners, and the last repeats the first to close the loop.
		groundMarkerRenderer.SetPosition(0, basePos + new Vector3(0f, 0f, rad));
		groundMarkerRenderer.SetPosition(1, basePos + new Vector3(rad, 0f, 0f));
		groundMarkerRenderer.SetPosition(2, basePos + new Vector3(0f, 0f, -rad));
		groundMarkerRenderer.SetPosition(3, basePos + new Vector3(-rad, 0f, 0f));
		groundMarkerRenderer.SetPosition(4, basePos + new Vector3(0f, 0f, rad));
		
		// When placement is blocked, points 5 and 6 draw a line from the target back to the hero;
		// otherwise both sit on the target, so no line shows.
		if (!canPlace) {
			groundTracerRenderer.SetPosition(5, basePos);
			groundTracerRenderer.SetPosition(6, hero.transform.position);
		} else {
			groundTracerRenderer.SetPosition(5, basePos);
			groundTracerRenderer.SetPosition(6, basePos);
		}
	}
	
	void SpawnObject (Vector3 position, GameObject prefab)
	{
		// Rejects heights outside 0 to 3, including the -100 miss value from getMouseTarget.
		if (position.y > 3f || position.y < 0f) {
			return;
		}

		hero.audio.PlayOneShot(audioSummoning);
		GameObject monster = ObjectPoolManager.CreatePooled(prefab, position, Quaternion.identity);
		// Tracked so Reset can return it to the pool and OnMonsterKilled can drop it.
		spawnedMonsters.Add(monster, 1);
		placementCounter--;
	}

	public void OnMonsterKilled (GameObject monster)
	{
		if (spawnedMonsters.ContainsKey(monster)) {
			spawnedMonsters.Remove(monster);
		}
	}

	public void OnStarPickedup (GameObject star) 
	{
		if (spawnedStars.ContainsKey(star)) {
			spawnedStars.Remove(star);
		}

		// The last star picked up wins, wherever the stars were placed.
		if (spawnedStars.Count == 0) {
			NBLevel.Instance.OnWin();
		}
	}
	
	
	//-------GUI/OTHER

	bool CanPlaceThing(Vector3 targetPosition) 
	{
		RaycastHit hit = new RaycastHit();
		Vector3 eyePosition = hero.transform.position;
		// Points from the target to the hero, and its length is reused as the ray's range, so
		// colliders beyond the hero don't count.
		Vector3 newRayDirection = eyePosition - targetPosition;
		
		Ray newRay = new Ray(targetPosition, newRayDirection);
		
		// Casts from the target as far as the hero. Only colliders on layer 31 count.
		return Physics.Raycast(newRay, out hit, newRayDirection.magnitude, 1 << 31);
	}
	
	void OnDrawGizmos ()
	{
		// Editor preview of the placement check. The shape follows actionTool: a sphere for eye, a
		// thin box for ear, a solid cube for cube, and nothing for stone wall.
		Vector3 targetPosition = getMouseTarget();
		
		// The hero is set in Awake, which the editor's scene view does not run.
		if (targetPosition.y > 0 && hero != null) {
			Color red = Color.red;
			bool canPlace = CanPlaceThing(targetPosition);
			if (canPlace) {
				red = Color.white;
			}
			red.a = .5f;
			
			Gizmos.color = red;
			if (actionTool == (int)SceneActions.ActionMakeEyeMonster) {
				Gizmos.DrawWireSphere(targetPosition, 1.5f);
			} else if (actionTool == (int)SceneActions.ActionMakeEarMonster) {
				Gizmos.DrawWireCube(targetPosition, new Vector3(0.5f, 2f, 0.5f));
			} else if (actionTool == (int)SceneActions.ActionMakeCube) {
				Gizmos.DrawCube(targetPosition, new Vector3(1f, 1f, 1f));				
			}
			
			if (!canPlace) {
				Debug.DrawLine(targetPosition, hero.transform.position, Color.yellow, .01f);
			}
		}
	}
	
	void OnGUI ()
	{
		GUILayout.BeginHorizontal();		
		GUILayout.Space(Screen.width - 200f);
		// The cast to int truncates, so 14.7 s shows as 14.
		GUILayout.Box("More monsters in: " + (int)placementTimer);
		GUILayout.EndHorizontal();

		if (placementCounter > 0) {
			// The box follows the cursor. GUI y runs downward, so the mouse y is flipped against
			// Screen.height, then offset 28 right and 16 up.
			GUILayout.BeginArea(new Rect(Input.mousePosition.x + 28, Screen.height - Input.mousePosition.y - 16, 40, 40));
			
			if (canPlaceThing) {
				GUI.color = Color.white;
			} else {
				GUI.color = Color.red;
			}
			
			GUILayout.Box(string.Format("{0}", placementCounter));
			GUILayout.EndArea();			
		}
		
	}
}
