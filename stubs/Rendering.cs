// Stand-in for the Unity engine: renderers, textures, animations, cameras, colliders, ray hits and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using StbImageSharp;

namespace UnityEngine
{
	public class Texture
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AnimationState
	{
		public float length;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float startTime;

		public AnimationState this[string name] => states[name];
		public bool isPlaying => playing != null && Time.time - startTime < states[playing].length;
		public bool IsPlaying(string name) => isPlaying && playing == name;
		public void AddClip(string name, float length) => states[name] = new AnimationState { length = length };

		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
			{
				Console.Error.WriteLine("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			startTime = Time.time;
			return true;
		}
	}

	public record struct Ray(Vector3 origin);

	public class Camera : Behaviour
	{
		/// <summary>
		/// The ray here is the camera position plus the screen point, with no direction, and
		/// Raycast tests colliders as transform boxes, unlike Unity, which projects through the
		/// camera and uses real collider shapes.
		/// </summary>
		public Ray ScreenPointToRay(Vector2 position) => new Ray(transform.localPosition + new Vector3(position.x, position.y, 0));
	}

	public class Collider : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider collider in GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()))
			{
				Vector3 centre = collider.transform.localPosition, size = collider.transform.localScale;
				float distance = Math.Max(0, centre.z - size.z / 2 - ray.origin.z);
				if (Math.Abs(ray.origin.x - centre.x) <= size.x / 2 && Math.Abs(ray.origin.y - centre.y) <= size.y / 2 && ray.origin.z <= centre.z + size.z / 2
					&& distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { collider = collider, distance = distance };
			}
			return hitInfo.collider != null;
		}
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		public string error;
		public Texture2D texture;

		/// <summary>
		/// The download finishes inside the constructor and keeps only the image size, whereas
		/// Unity's WWW loads asynchronously and reports progress through isDone.
		/// </summary>
		public WWW(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				ImageResult image = ImageResult.FromMemory(uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : http.GetByteArrayAsync(uri).Result);
				texture = new Texture2D(image.Width, image.Height);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
