// Stand-in for the Unity 4 engine (UnityEngine.dll): scene objects, their hierarchy and their
// components. Engine.cs runs them; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int sCount;

		public string name;
		internal int mId = ++sCount;
		internal bool mDestroyed;

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once here, and the cast throws for a component. Unity defers
			// destruction to the end of the frame and destroys components too.
			var go = (GameObject)obj;
			if (go.activeInHierarchy)
			{
				Engine.Deactivate(go);
			}
			if (go.transform.mParent != null)
			{
				go.transform.mParent.mChildren.Remove(go.transform);
			}
			Engine.Forget(go);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).mKeep = true;
		}

		/// <summary>
		/// Copies a GameObject with its children and components; fields and list elements that
		/// pointed into the original's hierarchy point into the copy's.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			Clone((GameObject)original, map);
			foreach (var copy in map.Values)
			{
				for (var type = copy.GetType(); type != null; type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						field.SetValue(copy, Remap(field.GetValue(copy), map));
					}
				}
			}
			var root = (GameObject)map[original];
			root.transform.mParent = null;
			Engine.Activate(root);
			return root;
		}

		private static void Clone(GameObject go, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)go.MemberwiseClone();
			copy.mId = ++sCount;
			copy.mKeep = false;
			map[go] = copy;
			Engine.sObjects.Add(copy);
			foreach (var component in go.mComponents)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.mId = ++sCount;
				var behaviour = clone as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.mAwoken = behaviour.mStarted = behaviour.mOn = false;
				}
				map[component] = clone;
			}
			foreach (var child in go.transform.mChildren)
			{
				Clone(child.gameObject, map);
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			var obj = value as Object;
			Object copy;
			if (obj != null && map.TryGetValue(obj, out copy))
			{
				return copy;
			}
			var list = value as IList;
			if (list == null)
			{
				return value;
			}
			var array = value as Array;
			list = array != null ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
			for (int i = 0; i < list.Count; i++)
			{
				list[i] = Remap(list[i], map);
			}
			return list;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mKeep;
		private Transform mTransform;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = AddComponent<Transform>();
			Engine.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy
		{
			get { return mActive && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name)
		{
			return Engine.sObjects.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// Activation walks parent first, taking each child as it is when the walk reaches it.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			mActive = value;
			if (was != activeInHierarchy)
			{
				if (value)
				{
					Engine.Activate(this);
				}
				else
				{
					Engine.Deactivate(this);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.mGameObject = this;
			mComponents.Add(component);
			var behaviour = component as MonoBehaviour;
			if (behaviour != null && activeInHierarchy)
			{
				Engine.Enable(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in mComponents)
			{
				var found = component as T;
				if ((object)found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Collider2D collider2D { get { return mGameObject.collider2D; } }
		public Renderer renderer { get { return mGameObject.renderer; } }

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Translation only: position is the parent's position plus localPosition.
	/// </summary>
	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		/// <summary>
		/// Keeps the world position; an object that becomes active or inactive by the move is
		/// walked as SetActive walks it.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				var world = position;
				if (mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if (value != null)
				{
					value.mChildren.Add(this);
				}
				position = world;
				if (was != gameObject.activeInHierarchy)
				{
					if (was)
					{
						Engine.Deactivate(gameObject);
					}
					else
					{
						Engine.Activate(gameObject);
					}
				}
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public void Translate(Vector3 translation)
		{
			localPosition += translation;
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles += eulers;
		}
	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		/// <summary>
		/// On a MonoBehaviour of an active object, switching this sends OnEnable or OnDisable.
		/// </summary>
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				mEnabled = value;
				var behaviour = this as MonoBehaviour;
				if (behaviour != null && gameObject.activeInHierarchy)
				{
					if (value)
					{
						Engine.Enable(behaviour);
					}
					else
					{
						Engine.Disable(behaviour);
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mOn;

		/// <summary>
		/// Runs to the first yield at once, then once a frame after Update.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}
}
