// Stand-in for the Unity engine's player loop: Awake, OnEnable/OnDisable, Start, then each frame
// Update, FixedUpdate, LateUpdate and the tweens, on the private magic methods found by reflection.
// The host calls Begin once its scene is built, then RunFrames; Reset drops every object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scene's script messages only when a host calls it: Begin wakes what exists, and
	/// each RunFrames step starts new behaviours, then calls Update, FixedUpdate and LateUpdate
	/// once each, in that order, and steps tweens by a fixed 1/60 second.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>The environment variable that names the folder for saves and preferences.</summary>
		public const string DATA_FOLDER_VARIABLE = "GAME_DATA_FOLDER";

		internal static List<GameObject> s_Objects = new List<GameObject>();
		private static List<Component> s_Components = new List<Component>();
		private static bool s_Begun;
		private static string s_DataFolder;

		public static int FrameCount { get; private set; }
		public static float DeltaTime { get { return 1.0f / 60.0f; } }

		public static string DataFolder
		{
			get
			{
				if (s_DataFolder == null)
				{
					s_DataFolder = Environment.GetEnvironmentVariable(DATA_FOLDER_VARIABLE);
					if (string.IsNullOrEmpty(s_DataFolder))
					{
						s_DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gym-game");
					}
				}
				return s_DataFolder;
			}
		}

		/// <summary>Destroys the whole scene and starts again at frame 0 with the given data folder
		/// (null: the one the environment names).</summary>
		public static void Reset(string dataFolder)
		{
			foreach (GameObject go in s_Objects.ToList())
			{
				go.DestroyTree();
			}
			s_Objects.Clear();
			s_Components.Clear();
			DG.Tweening.DOTween.KillAll();
			s_Begun = false;
			FrameCount = 0;
			s_DataFolder = dataFolder;
			PlayerPrefs.Forget();
		}

		/// <summary>Awake and OnEnable for everything in the scene, as a scene load does.</summary>
		public static void Begin()
		{
			s_Begun = true;
			foreach (Component comp in s_Components.ToList())
			{
				Wake(comp);
			}
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				FrameCount++;
				foreach (MonoBehaviour mb in Running().ToList())
				{
					if (!mb.m_Started && IsRunning(mb))
					{
						mb.m_Started = true;
						Invoke(mb, "Start");
					}
				}
				// Unity runs FixedUpdate on its own fixed timestep, before Update, zero or more
				// times per frame; here it runs once per frame, after Update.
				foreach (string message in new[] { "Update", "FixedUpdate", "LateUpdate" })
				{
					foreach (MonoBehaviour mb in Running().ToList())
					{
						if (IsRunning(mb))
						{
							Invoke(mb, message);
						}
					}
				}
				DG.Tweening.DOTween.Step(DeltaTime);
			}
		}

		private static IEnumerable<MonoBehaviour> Running()
		{
			return s_Components.OfType<MonoBehaviour>().Where(IsRunning);
		}

		private static bool IsRunning(MonoBehaviour mb)
		{
			return mb && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void Register(Component comp)
		{
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null)
			{
				mb.m_Awoken = false;
				mb.m_Started = false;
			}
			s_Components.Add(comp);
			if (s_Begun)
			{
				Wake(comp);
			}
		}

		private static void Wake(Component comp)
		{
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null && !mb.m_Awoken && mb.gameObject.activeInHierarchy)
			{
				mb.m_Awoken = true;
				Invoke(mb, "Awake");
				if (mb.enabled)
				{
					Invoke(mb, "OnEnable");
				}
			}
		}

		internal static void ActiveChanged(GameObject root, bool nowActive)
		{
			if (!s_Begun)
			{
				return;
			}
			foreach (GameObject go in root.SelfAndDescendants().ToList())
			{
				if (!ActiveUpTo(go, root))
				{
					continue;
				}
				foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive && !mb.m_Awoken)
					{
						Wake(mb);
					}
					else if (mb.enabled)
					{
						Invoke(mb, nowActive ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		private static bool ActiveUpTo(GameObject go, GameObject root)
		{
			for (; go != root; go = go.transform.parent.gameObject)
			{
				if (!go.activeSelf)
				{
					return false;
				}
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string method)
		{
			if (go != null && s_Begun)
			{
				foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
				{
					Invoke(mb, method);
				}
			}
		}

		internal static void Invoke(Component comp, string method)
		{
			for (Type t = comp.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try
					{
						m.Invoke(comp, null);
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return;
				}
			}
		}
	}
}
