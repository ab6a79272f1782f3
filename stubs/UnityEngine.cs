// Stand-in for the Unity engine's core objects (UnityEngine): objects, components, the scene's
// hierarchy, maths, time, PlayerPrefs and Application. Only what the game's scripts use; no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps objects, components and their hierarchy in memory. A destroyed object tests false and
	/// compares equal to null, as in Unity. Unlike Unity, Destroy acts at once rather than at the
	/// end of the frame. Neither Destroy nor DestroyTree sends OnDestroy, and removing a lone
	/// component sends no OnDisable.
	/// </summary>
	public class Object
	{
		internal bool m_Destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !x;
			bool yNull = !y;
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object CloneShallow()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyTree();
			}
			else if (obj is Component && obj)
			{
				Component comp = (Component)obj;
				comp.gameObject.m_Components.Remove(comp);
				comp.m_Destroyed = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in PlayerLoop.s_Objects)
			{
				if (go.activeInHierarchy)
				{
					Component comp = go.m_Components.FirstOrDefault(c => type.IsInstanceOfType(c));
					if (comp != null)
					{
						return comp;
					}
				}
			}
			return null;
		}

		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = original.CloneTree(map);
			clone.transform.SetParent(parent);
			foreach (Object copy in map.Values)
			{
				Component comp = copy as Component;
				if (comp == null)
				{
					continue;
				}
				for (Type t = comp.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(comp);
						Object mapped;
						if (value is Events.UnityEventBase)
						{
							// Listeners added at run time are not copied with an object.
							f.SetValue(comp, Activator.CreateInstance(value.GetType()));
						}
						else if (value is Object && map.TryGetValue((Object)value, out mapped))
						{
							f.SetValue(comp, mapped);
						}
					}
				}
			}
			foreach (Object copy in map.Values)
			{
				if (copy is Component)
				{
					PlayerLoop.Register((Component)copy);
				}
			}
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		private bool m_ActiveSelf = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			PlayerLoop.s_Objects.Add(this);
			// Every object gets a RectTransform, where Unity gives a plain Transform unless the
			// object is built for UI.
			new RectTransform().Attach(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return !m_Destroyed && m_ActiveSelf && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			if (wasActive != activeInHierarchy)
			{
				PlayerLoop.ActiveChanged(this, !wasActive);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component comp = (Component)Activator.CreateInstance(type, true);
			comp.Attach(this);
			PlayerLoop.Register(comp);
			return comp;
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.m_Children.ToList())
			{
				foreach (GameObject go in child.gameObject.SelfAndDescendants())
				{
					yield return go;
				}
			}
		}

		internal void DestroyTree()
		{
			if (m_Destroyed)
			{
				return;
			}
			if (activeInHierarchy)
			{
				PlayerLoop.ActiveChanged(this, false);
			}
			foreach (GameObject go in SelfAndDescendants().ToList())
			{
				go.m_Destroyed = true;
				go.m_Components.ForEach(c => c.m_Destroyed = true);
				PlayerLoop.s_Objects.Remove(go);
			}
			transform.SetParent(null);
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(name);
			clone.m_ActiveSelf = m_ActiveSelf;
			clone.m_Components.Clear();
			map[this] = clone;
			foreach (Component comp in m_Components)
			{
				Component copy = (Component)comp.CloneShallow();
				copy.Attach(clone);
				map[comp] = copy;
			}
			Transform t = clone.transform;
			t.m_Children = new List<Transform>();
			t.m_Parent = null;
			foreach (Transform child in transform.m_Children)
			{
				child.gameObject.CloneTree(map).transform.SetParent(t);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		private GameObject m_GameObject;

		internal void Attach(GameObject go)
		{
			m_GameObject = go;
			go.m_Components.Add(this);
		}

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.SelfAndDescendants().Where(go => go.activeInHierarchy).SelectMany(go => go.m_Components.OfType<T>()).ToArray();
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Transform parent { get { return m_Parent; } }
		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public void SetParent(Transform newParent)
		{
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = newParent;
			if (newParent != null)
			{
				newParent.m_Children.Add(this);
			}
		}
	}

	public sealed class RectTransform : Transform
	{
		private Vector2 m_SizeDelta;

		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set
			{
				bool changed = m_SizeDelta.x != value.x || m_SizeDelta.y != value.y;
				m_SizeDelta = value;
				if (changed)
				{
					PlayerLoop.SendMessage(gameObject, "OnRectTransformDimensionsChange");
				}
			}
		}
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					if (gameObject != null && gameObject.activeInHierarchy)
					{
						PlayerLoop.Invoke(this, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
	}

	public sealed class Canvas : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public string CurrentState { get; private set; }

		/// <summary>
		/// Play only records the state name; no animation runs and no state machine is consulted,
		/// unlike Unity's Animator.
		/// </summary>
		public void Play(string stateName)
		{
			CurrentState = stateName;
		}
	}

	public class PropertyAttribute : Attribute
	{
	}

	public class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip)
		{
			this.tooltip = tooltip;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0f;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Mathf
	{
		public static int Abs(int value) { return Math.Abs(value); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
	}

	public sealed class Random
	{
		private static System.Random s_Random = new System.Random();

		/// <summary>In [0, 1], both ends included, as Unity's.</summary>
		public static float value { get { return (float)(s_Random.Next(0, 1000001) / 1000000.0); } }

		/// <summary>The upper bound is excluded, as Unity's int overload.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}
	}

	public class Time
	{
		/// <summary>
		/// Unity's deltaTime is the measured time of the last frame; here it is always 1/60 second.
		/// </summary>
		public static float deltaTime { get { return PlayerLoop.DeltaTime; } }
		public static int frameCount { get { return PlayerLoop.FrameCount; } }
	}

	public class Application
	{
		/// <summary>Addresses the game asked to open; there is no browser here.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static string persistentDataPath { get { return PlayerLoop.DataFolder; } }

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
		}
	}

	/// <summary>Whole-number preferences kept in a file in the data folder.</summary>
	public class PlayerPrefs
	{
		/// <summary>
		/// Only whole numbers are kept, in a tab-separated text file under the data folder, where
		/// Unity also keeps floats and strings in the platform's own store; Forget drops every
		/// value not yet saved.
		/// </summary>
		private static Dictionary<string, int> s_Values;

		private static string FilePath { get { return Path.Combine(PlayerLoop.DataFolder, "playerprefs.txt"); } }

		private static Dictionary<string, int> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] parts = line.Split('\t');
							int value;
							if (parts.Length == 2 && int.TryParse(parts[1], out value))
							{
								s_Values[parts[0]] = value;
							}
						}
					}
				}
				return s_Values;
			}
		}

		internal static void Forget()
		{
			s_Values = null;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void Save()
		{
			Directory.CreateDirectory(PlayerLoop.DataFolder);
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}
	}
}
