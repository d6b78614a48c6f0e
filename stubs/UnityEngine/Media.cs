// Plain stand-in for the Unity engine (not the game's code): a top-down camera, renderers that keep a
// colour, sounds and logs that print, gizmos that draw nothing and a GUI that keeps its boxes' texts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour {
	public float orthographicSize = 5;
	public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }
	private float pixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

	// straight down from the camera's height over the ground point under the screen point
	public Ray ScreenPointToRay(Vector3 point) {
		Vector3 eye = transform.position;
		return new Ray(new Vector3(eye.x + (point.x - Screen.width / 2) / pixelsPerUnit, eye.y, eye.z + (point.y - Screen.height / 2) / pixelsPerUnit), new Vector3(0, -1, 0));
	}

	public Vector3 WorldToScreenPoint(Vector3 point) {
		Vector3 eye = transform.position;
		return new Vector3(Screen.width / 2 + (point.x - eye.x) * pixelsPerUnit, Screen.height / 2 + (point.z - eye.z) * pixelsPerUnit, eye.y - point.y);
	}
}

public class Renderer : Component {
	public Material material;
	internal override void Cloned() { if (material) material = (Material)material.Copy(); }
}

public class LineRenderer : Renderer {
	public void SetColors(Color start, Color end) { }
	public void SetWidth(float start, float end) { }
	public void SetVertexCount(int count) { }
	public void SetPosition(int index, Vector3 position) { }
}

public class Material : Object {
	public Color color = Color.white;
	public Material(Shader shader) { }
}

public class Shader : Object {
	public static Shader Find(string name) { return new Shader { name = name }; }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
}

public static class Gizmos {
	public static Color color;
	public static void DrawWireSphere(Vector3 center, float radius) { }
	public static void DrawWireCube(Vector3 center, Vector3 size) { }
	public static void DrawCube(Vector3 center, Vector3 size) { }
}

public static class GUI {
	public static Color color;
}

public static class GUILayout {
	public static List<string> boxes = new List<string>();
	public static void BeginHorizontal() { }
	public static void Space(float pixels) { }
	public static void Box(string text) { boxes.Add(text); }
	public static void EndHorizontal() { }
	public static void BeginArea(Rect area) { }
	public static void EndArea() { }
}
