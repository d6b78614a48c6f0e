using UnityEngine;

public class NBLevel : MonoBehaviour {
	
	// singleton implementation - this is a bit annoying in Unity since you have to store a static reference, then do ugly singleton typecasts
	// so this kind of singleton is only really worth the effort when its' gonna be called from a whole lot of different places
	private static NBLevel instance;
	
	public NBHero hero;
	public NBGoal goalRegion;
	public Transform spawnPoint;
	
	// constructor -------------------------------------------------------------
	public NBLevel() {
	}

	// awake -------------------------------------------------------------
	void Awake() {
		// another singleton thing
		if(instance == null) {
			// Only the first level to wake is kept. After a reload, Unity compares the destroyed
			// one as null, so the new one takes over.
			instance = this;
		}
	}
	void OnEnable() {
	}
	
	// on win -------------------------------------------------------------
	public void OnWin() {
		// switch modes to the win mode
		NBGameManager.Instance.SetMode("WinScreen");
	}
	
	// on lose -------------------------------------------------------------
	public void OnLose() {
		// switch modes to the lose mode
		if(NBGameManager.Instance.CurMode.name != "WinScreen") {
			// A loss after a win is ignored, so the win screen stays up.
			NBGameManager.Instance.SetMode("LoseScreen");
		}
	}
	
	// reset the level ---------------------------------------------------
	public void Reset() {
		// Loads build index 0, whichever scene is current.
		Application.LoadLevel(0);
	}
	
	// update -------------------------------------------------------------
	void Update() {
		// handle key player input to reset the level
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Reset();
		}
	}
	
	// getters and setters ------------------------------------------------
	public static NBLevel Instance {
		get {
			return instance;
		}
	}
}
