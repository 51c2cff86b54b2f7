// Stand-in for the Unity engine: touches, axes, events and the immediate-mode GUI, all fed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public record struct Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition);

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public class Event
	{
		public static Event current = new Event();
		public static Vector2 pointer;
		public static bool pointerHeld;
		public string type = "Repaint";
		public string keyCode = "";
		public string characters = "";

		public static Event KeyboardEvent(string key) => new Event { type = "KeyDown", keyCode = key };
		public override bool Equals(object other) => other is Event e && e.type == type && e.keyCode == keyCode;
		public override int GetHashCode() => HashCode.Combine(type, keyCode);
	}

	public static class GUI
	{
		static string nextControlName = "";
		internal static string focused = "";

		public static void SetNextControlName(string name) => nextControlName = name;
		public static string GetNameOfFocusedControl() => focused;

		/// <summary>
		/// Any mouse-up inside the rectangle counts as a click here, wherever the press began,
		/// whereas Unity's GUI.Button needs the press to start on the same button.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			nextControlName = "";
			if (Event.current.type != "MouseUp" || !position.Contains(Event.pointer))
				return false;
			Event.current.type = "Used";
			return true;
		}

		public static bool RepeatButton(Rect position, string text, string style = "")
		{
			nextControlName = "";
			return Event.pointerHeld && position.Contains(Event.pointer);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			string name = nextControlName;
			nextControlName = "";
			if (Event.current.type == "MouseDown")
				focused = position.Contains(Event.pointer) ? name : focused == name ? "" : focused;
			else if (Event.current.type == "KeyDown" && focused == name)
				text = Event.current.keyCode == "Backspace" ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + Event.current.characters;
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}
}
