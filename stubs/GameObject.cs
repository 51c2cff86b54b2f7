// Stand-in for the Unity engine: game objects, components, messages, coroutines and the player's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static int lastInstanceID;
		readonly int instanceID = ++lastInstanceID;
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();

		/// <summary>
		/// Awake waits here for the next Engine.Frame, whereas Unity calls Awake inside
		/// AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public int GetInstanceID() => instanceID;
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that was never defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.activeSelf && o.tag == tag).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = behaviour.GetType().GetMethods(Engine.AnyInstance).FirstOrDefault(m => m.Name == methodName
					&& (m.GetParameters().Length == 0 || value != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
				if (method == null)
					continue;
				received = true;
				object result = method.Invoke(behaviour, Engine.AnyInstance, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
				if (result is IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Console.WriteLine(message);
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
	}

	public class Transform : Component
	{
		Vector3 eulerAngles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localEulerAngles
		{
			get => eulerAngles;
			set => eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}

		public void Rotate(Vector3 eulers) => localEulerAngles = eulerAngles + eulers;
		static float Wrap(float angle) => (angle % 360 + 360) % 360;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Engine
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
		static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();

		internal static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((routine, routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time));
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Live().Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in Live().Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Live().Where(b => b.enabled))
				Call(behaviour, "Update");
			foreach ((IEnumerator routine, float resumeAt) coroutine in coroutines.Where(c => c.resumeAt < Time.time).ToArray())
			{
				coroutines.Remove(coroutine);
				Run(coroutine.routine);
			}
			// OnGUI runs once per frame here with the single queued event, whereas Unity calls it
			// once for each GUI event, such as layout, repaint and input.
			foreach (MonoBehaviour behaviour in Live().Where(b => b.enabled))
				Call(behaviour, "OnGUI");
			Event.current = new Event();
		}

		public static void Clear()
		{
			GameObject.scene.Clear();
			coroutines.Clear();
			Time.time = 0;
			Input.touches = new Touch[0];
			Event.current = new Event();
			Event.pointerHeld = false;
			GUI.focused = "";
		}

		static MonoBehaviour[] Live() => GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static void Call(MonoBehaviour behaviour, string method) => behaviour.GetType().GetMethod(method, AnyInstance, Type.EmptyTypes)?.Invoke(behaviour, null);
	}
}
