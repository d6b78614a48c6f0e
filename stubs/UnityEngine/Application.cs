// Plain stand-in for the Unity engine (not the game's code): the frame loop, level loading, time, input
// and screen, driven by the host that registers the level builders.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Application {
	public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
	internal static bool building;
	private static int pending = -1;

	public static void LoadLevel(int index) { pending = index; }

	// one frame: a pending level load, Start, Update, physics, LateUpdate, OnGUI
	public static void RunFrame() {
		Time.time += Time.deltaTime;
		if (pending >= 0) {
			foreach (GameObject go in GameObject.all.ToArray()) Object.Destroy(go);
			building = true;
			levels[pending]();
			pending = -1;
			building = false;
			foreach (GameObject go in GameObject.all.ToArray()) go.Activated(go.activeInHierarchy);
		}
		MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts) {
			if (Live(script) && !script.started) {
				script.started = true;
				script.Send("Start");
			}
		}
		Send(scripts, "Update");
		Physics.Step();
		Send(scripts, "LateUpdate");
		GUILayout.boxes.Clear();
		Send(scripts, "OnGUI");
		Input.buttonsDown.Clear();
		Input.keysDown.Clear();
	}

	private static bool Live(MonoBehaviour script) { return script && script.enabled && script.gameObject.activeInHierarchy; }

	private static void Send(MonoBehaviour[] scripts, string message) {
		foreach (MonoBehaviour script in scripts) {
			if (script.started && Live(script)) script.Send(message);
		}
	}
}

public static class Time {
	public const float deltaTime = 0.02f;
	public static float time;
}

public enum KeyCode { Escape = 27 }

public static class Input {
	public static Vector3 mousePosition;
	public static float horizontal, vertical;
	public static HashSet<int> buttonsDown = new HashSet<int>();
	public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

	public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
	public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	public static float GetAxis(string axis) { return axis == "Horizontal" ? horizontal : vertical; }
}

public static class Screen {
	public const int width = 800, height = 600;
}
