// Stand-in for the Unity engine: vectors, rects, maths, screen, time and the log.
using System;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
	}

	public static class Screen
	{
		/// <summary>
		/// Unity's Screen.width and height are read-only properties that report the real display;
		/// here they are plain fields that start at 1024 by 768 and that any code can set.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
