// Stand-in for the Unity engine: orthographic cameras, box colliders and raycasts, sprites, text,
// sound (silent clips whose play position advances with time), resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480 and writable here, whereas Unity reports the real window
		/// size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The default is 6.4 here; a new Unity camera starts at 5.
		/// </summary>
		public float orthographicSize = 6.4f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.Active().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>())
					.FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(p);
			origin.z = transform.position.z;
			return new Ray { origin = origin };
		}
	}

	/// <summary>Rays from the orthographic camera, straight into the screen (+z).</summary>
	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			RaycastHit[] hits = RaycastAll(ray, distance);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>Enabled box colliders of active objects under the ray, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.Active())
				foreach (BoxCollider box in go.components.OfType<BoxCollider>())
				{
					// Boxes stay axis-aligned here, since transforms carry no rotation.
					Vector3 scale = box.transform.lossyScale;
					Vector3 c = box.transform.position + Vector3.Scale(box.center, scale);
					Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
					float d = c.z - Math.Abs(half.z) - ray.origin.z;
					if (box.enabled && Math.Abs(ray.origin.x - c.x) <= Math.Abs(half.x) && Math.Abs(ray.origin.y - c.y) <= Math.Abs(half.y) && d >= 0 && d <= distance)
						hits.Add(new RaycastHit { transform = box.transform, distance = d });
				}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1, time;
		public bool isPlaying { get; private set; }

		public void Play() { time = 0; isPlaying = true; }
		public void Stop() { isPlaying = false; }

		internal void Advance(float dt)
		{
			if (!isPlaying)
				return;
			time += dt;
			if (time >= clip.length)
			{
				time = loop ? time - clip.length : 0;
				isPlaying = loop;
			}
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object[]> items = new Dictionary<string, Object[]>();

		public static T Load<T>(string path) where T : Object
		{
			// A path or type that was never registered throws here, whereas Unity's Load returns
			// null.
			return items[path].OfType<T>().First();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return items[path].OfType<T>().ToArray();
		}
	}

	/// <summary>Kept in the file prefs.txt in the data folder, one key a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
							values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Every set rewrites the whole file at once; Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : 0; }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			System.IO.File.Delete(File);
		}
	}
}
