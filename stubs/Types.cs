// Stand-in for the Unity 4 engine (UnityEngine.dll): values, input, time, components that only
// record what would be drawn or played, and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		/// <summary>
		/// t is clamped to [0, 1], and the result is exactly b at 1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return t >= 1 ? b : t <= 0 ? a : a + (b - a) * t;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", r, g, b);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60; } }
	}

	public static class Mathf
	{
		public static int Max(params int[] values)
		{
			int max = values[0];
			foreach (var value in values)
			{
				max = Math.Max(max, value);
			}
			return max;
		}
	}

	public static class Random
	{
		private static System.Random sRandom = new System.Random();

		public static int seed
		{
			set { sRandom = new System.Random(value); }
		}

		/// <summary>
		/// The top is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max > min ? min + sRandom.Next(max - min) : min;
		}

		/// <summary>
		/// The top is included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)(sRandom.Next() / (double)(int.MaxValue - 1)) * (max - min);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.x * v.x + v.y * v.y + v.z * v.z <= 1)
					{
						return v;
					}
				}
			}
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// Set by the host (Engine) for the next frame; the tilt stays until set again.
	/// </summary>
	public static class Input
	{
		internal static bool sClick;
		internal static KeyCode sKey;
		internal static Touch[] sTouches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return sTouches.Length; } }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && sClick;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == sKey;
		}

		public static Touch GetTouch(int index)
		{
			return sTouches[index];
		}

		internal static void Clear()
		{
			sClick = false;
			sKey = KeyCode.None;
			sTouches = new Touch[0];
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The enabled Camera on an active object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.sObjects)
				{
					var camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// A screen point is in world units from the camera's centre.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var centre = transform.position;
			return new Vector3(centre.x + position.x, centre.y + position.y, centre.z);
		}
	}

	/// <summary>
	/// A box of size around transform.position.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (var go in Engine.sObjects)
			{
				var collider = go.GetComponent<Collider2D>();
				if (collider != null && collider.enabled && go.activeInHierarchy)
				{
					var centre = go.transform.position;
					if (Math.Abs(point.x - centre.x) * 2 <= collider.size.x && Math.Abs(point.y - centre.y) * 2 <= collider.size.y)
					{
						return collider;
					}
				}
			}
			return null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>
	/// A placeholder with a name.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// A placeholder with a name.
	/// </summary>
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>
	/// Plays no sound: records the clip that is playing until Stop.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// Play makes a state current. In place of a clip's event, a state can be given a method that
	/// is sent once the state has played for its length.
	/// </summary>
	public class Animator : Behaviour
	{
		private Dictionary<string, KeyValuePair<string, float>> mEvents = new Dictionary<string, KeyValuePair<string, float>>();
		private string mState;
		private float mTime;

		public void Play(string stateName)
		{
			mState = stateName;
			mTime = 0;
		}

		public void AddEvent(string stateName, string method, float length)
		{
			mEvents[stateName] = new KeyValuePair<string, float>(method, length);
		}

		internal void Advance()
		{
			KeyValuePair<string, float> e;
			if (mState != null && mEvents.TryGetValue(mState, out e) && mTime < e.Value && (mTime += Time.deltaTime) >= e.Value - 1e-4f)
			{
				mTime = e.Value;
				Engine.Send(gameObject, e.Key);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.sPendingLoad = Engine.SceneName(index);
		}
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt in the working folder, read at first use and
	/// written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		internal static Dictionary<string, string> sValues;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = new Dictionary<string, string>();
					if (File.Exists(FILE))
					{
						foreach (var line in File.ReadAllLines(FILE))
						{
							int split = line.IndexOf('=');
							if (split > 0)
							{
								sValues[line.Substring(0, split)] = line.Substring(split + 1);
							}
						}
					}
				}
				return sValues;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Set(null, null);
		}

		private static void Set(string key, string value)
		{
			if (key != null)
			{
				Values[key] = value;
			}
			var lines = new List<string>();
			foreach (var pair in Values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FILE, lines);
		}
	}
}
