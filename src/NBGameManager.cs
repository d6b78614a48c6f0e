using UnityEngine;

public class NBGameManager : MonoBehaviour {
	
	// singleton, as in NBLevel
	private static NBGameManager instance;
	
	public NBGameMode[] modes;
	private NBGameMode curMode;
	
	// awake -------------------------------------------------------------
	void Awake() {
		if(instance == null) {
			instance = this;
		}
	}
	
	// start -------------------------------------------------------------
	void Start() {
		SetMode(modes[0].name);
	}
	
	// set mode -------------------------------------------------------------
	public void SetMode(string name) {
		// deactivate the other modes first, then activate the one asked for
		foreach(NBGameMode mode in modes) {
			if(mode.name == name) {
				curMode = mode;
			} else {
				mode.gameObject.SetActiveRecursively(false);
			}
		}
		curMode.gameObject.SetActiveRecursively(true);
	}
	
	// getters and setters ------------------------------------------------
	public NBGameMode CurMode {
		get {
			return curMode;
		}
	}
	
	public static NBGameManager Instance {
		get {
			return instance;
		}
	}
}
