// Plain stand-in for the Unity engine (not the game's code): its value types and maths.
using System;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
	public void Normalize() { float length = magnitude; this = length > 1e-5f ? this * (1 / length) : new Vector3(); }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Vector2 {
	public float x, y;
}

public struct Quaternion {
	public static Quaternion identity { get { return new Quaternion(); } }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color yellow { get { return new Color(1, 1, 0, 1); } }
	public static Color black { get { return new Color(0, 0, 0, 1); } }
	public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

public struct Rect {
	public Rect(float x, float y, float width, float height) { }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
}

public static class Random {
	private static System.Random random = new System.Random();
	public static float value { get { return (float)random.NextDouble(); } }
	public static int Range(int min, int max) { return random.Next(min, max); }
	public static float Range(float min, float max) { return min + value * (max - min); }
}
