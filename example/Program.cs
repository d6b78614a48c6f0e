using System;
using UnityEngine;
using Object = UnityEngine.Object;

// The start: the engine's part and no more. It builds level 0 in code, as its scene holds it, reads typed
// commands and prints what the screen shows.
public static class Program {
	
	// level 0 -------------------------------------------------------------
	public static void BuildLevel() {
		GameObject manager = new GameObject("GameManager");
		NBLevel level = new GameObject("Level").AddComponent<NBLevel>();
		
		GameObject hero = Body("Hero", new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);
		level.hero = hero.AddComponent<NBHero>();
		hero.AddComponent<ThirdPersonController>();
		hero.AddComponent<AudioSource>();
		GameObject baby = new GameObject("Baby");
		baby.transform.parent = hero.transform;
		level.hero.baby = baby.AddComponent<NBBaby>();
		level.hero.baby.curAngry = 2f;
		
		Body("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 60), false);
		// cover, on layer 31: one just north of the hero, one east of where he can walk
		Body("Wall", new Vector3(0, 3, 3), new Vector3(8, 6, 1), false).layer = 31;
		Body("Wall", new Vector3(10.5f, 3, 4), new Vector3(1, 6, 4), false).layer = 31;
		
		Transform spawnPoints = new GameObject("SpawnPoints").transform;
		level.spawnPoint = spawnPoints;
		foreach (Vector3 point in new[] { new Vector3(-15, 1, 0), new Vector3(15, 1, 0), new Vector3(0, 1, -15), new Vector3(-15, 1, -15) }) {
			GameObject spawnPoint = new GameObject("SpawnPoint");
			spawnPoint.transform.position = point;
			spawnPoint.transform.parent = spawnPoints;
		}
		
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 40, 0);
		camera.AddComponent<Camera>().orthographicSize = 30;
		TopDownCamera follower = camera.AddComponent<TopDownCamera>();
		follower.target = hero.transform;
		follower.springFactor = 5;
		
		GameObject eye = Monster("eye_monster");
		eye.AddComponent<eye_monster>().audioEyeEatEar = new AudioClip { name = "eye eats ear" };
		eye.AddComponent<Rigidbody>();
		GameObject navEar = Monster("ear_monster_nav");
		navEar.AddComponent<NavMeshAgent>();
		navEar.AddComponent<nav_monster>();
		GameObject ear = Monster("ear_monster");
		ear.AddComponent<ear_monster>();
		ear.AddComponent<Rigidbody>();
		
		SceneDataManager play = Mode<SceneDataManager>("Play");
		play.prefabStar = Body("star", new Vector3(), new Vector3(1, 1, 1), true);
		play.prefabStar.SetActiveRecursively(false);
		play.prefabList = new[] { eye, navEar, ear };
		play.audioSummoning = new AudioClip { name = "summoning" };
		play.spawnPointWrapper = spawnPoints;
		play.numStarsPerRound = 3;
		manager.AddComponent<NBGameManager>().modes = new NBGameMode[] { play, Mode<NBGameMode>("WinScreen"), Mode<NBGameMode>("LoseScreen") };
	}
	
	static GameObject Body(string name, Vector3 position, Vector3 size, bool isTrigger) {
		GameObject body = new GameObject(name);
		body.transform.position = position;
		Collider collider = body.AddComponent<Collider>();
		collider.size = size;
		collider.isTrigger = isTrigger;
		return body;
	}
	
	static GameObject Monster(string name) {
		GameObject monster = Body(name, new Vector3(), new Vector3(1, 1, 1), true);
		monster.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		monster.SetActiveRecursively(false);
		return monster;
	}
	
	// the game manager shows the modes, starting with the first
	static T Mode<T>(string name) where T : NBGameMode, new() {
		GameObject mode = new GameObject(name);
		mode.SetActiveRecursively(false);
		return mode.AddComponent<T>();
	}
	
	// main -------------------------------------------------------------
	public static void Main() {
		Application.levels[0] = BuildLevel;
		Application.LoadLevel(0);
		Application.RunFrame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (word[0]) {
					case "axis": Input.horizontal = float.Parse(word[1]); Input.vertical = float.Parse(word[2]); break;
					case "mouse": Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0); break;
					case "click": Input.buttonsDown.Add(int.Parse(word[1])); break;
					case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(word[1])); break;
					case "wait":
						for (int frames = int.Parse(word[1]); frames > 0; frames--) Application.RunFrame();
						PrintScreen();
						break;
					default: throw new FormatException();
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("usage: axis H V | mouse X Y | click B | key NAME | wait N");
			}
		}
	}
	
	static void PrintScreen() {
		Console.WriteLine("mode: " + NBGameManager.Instance.CurMode.name);
		foreach (string box in GUILayout.boxes) Console.WriteLine("[" + box + "]");
		foreach (Transform thing in Object.FindObjectsOfType<Transform>()) {
			Renderer look = thing.GetComponent<Renderer>();
			if (thing.name == "Hero" || thing.name.EndsWith("(Clone)")) Console.WriteLine(thing.name + " " + thing.position + (look ? " " + look.material.color : ""));
		}
	}
}
