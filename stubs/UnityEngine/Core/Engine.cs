// Part of the engine stand-in, not an engine class: the host's side of the engine. It keeps the scene's objects,
// runs their messages (Awake, OnEnable, Start, the per-frame ones, OnDisable, OnDestroy) and the frame loop,
// and lets the host (the player or a test) load scenes, mark prefab templates and step frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class Engine
	{
		// Root objects, scene and templates, in the order they were made.
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static int deferWake;

		// The host's scene loader, called by Application.LoadLevel at the end of the frame.
		public static Action<string> SceneLoader;
		internal const float FrameStep = 0.02f;
		internal static string pendingLevel;
		internal static bool quitRequested;

		public static bool QuitRequested { get { return quitRequested; } }

		internal static void Register(GameObject go)
		{
			roots.Add(go);
		}

		// Every object of the scene (not a template, not destroyed), depth first in the order made.
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (root.isPrefab || root.destroyed)
					continue;
				foreach (Transform t in root.transform.Subtree())
					yield return t.gameObject;
			}
		}

		// The prefab templates the host made, for Network.Instantiate to find by name.
		internal static IEnumerable<GameObject> Templates()
		{
			return roots.Where(r => r.isPrefab && !r.destroyed);
		}

		internal static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			foreach (GameObject go in SceneObjects())
				if (go.live)
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && !b.destroyed)
							yield return b;
					}
		}

		internal static GameObject Find(string name)
		{
			return FindAll(name).FirstOrDefault();
		}

		/// <summary>Every active object that GameObject.Find's path names, in scene order.</summary>
		public static IEnumerable<GameObject> FindAll(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in SceneObjects())
			{
				if (name.StartsWith("/") && go.transform.parent != null)
					continue;
				if (go.name != parts[0])
					continue;
				Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
				if (t != null && t.gameObject.activeInHierarchy)
					yield return t.gameObject;
			}
		}

		/// <summary>Names a user layer (8..31), as the project's settings do.</summary>
		public static void SetLayerName(int layer, string name)
		{
			LayerMask.SetName(layer, name);
		}

		/// <summary>Marks a root object as a prefab template: outside the scene, not found, not updated; Instantiate copies it.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>Builds objects without waking them, then wakes what is live, as a scene's load does.</summary>
		public static void Build(Action build)
		{
			deferWake++;
			try
			{
				build();
			}
			finally
			{
				deferWake--;
			}
			if (deferWake == 0)
				foreach (GameObject go in SceneObjects().ToArray())
					if (go.live)
						Activate(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.m_Type0) == null)
					AddComponent(go, req.m_Type0);
			if (deferWake == 0 && go.live)
				Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed || !b.go.live)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Invoke(b, "Awake");
			}
			if (b.enabledFlag && !b.isOn && !b.destroyed && b.go.live)
			{
				b.isOn = true;
				Messages.Invoke(b, "OnEnable");
			}
		}

		static void Sleep(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.isOn)
				return;
			b.isOn = false;
			Messages.Invoke(b, "OnDisable");
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Wake(c);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Sleep(c);
			StopCoroutines(go);
		}

		internal static void ChangeActive(GameObject go, bool value)
		{
			bool was = go.live;
			go.activeFlag = value;
			LivenessChanged(go, was);
		}

		// After a change that may have woken or stopped the object, tells its whole hierarchy.
		internal static void LivenessChanged(GameObject go, bool wasLive)
		{
			bool now = go.live;
			if (now == wasLive || deferWake > 0)
				return;
			foreach (Transform t in go.transform.Subtree())
			{
				if (!ChainActive(t, go.transform))
					continue;
				if (now)
					Activate(t.gameObject);
				else
					Deactivate(t.gameObject);
			}
		}

		static bool ChainActive(Transform t, Transform top)
		{
			for (; t != top; t = t.parent)
				if (!t.gameObject.activeFlag)
					return false;
			return top.gameObject.activeFlag;
		}

		internal static void ChangeEnabled(Behaviour b, bool value)
		{
			b.enabledFlag = value;
			if (deferWake > 0 || b.go == null)
				return;
			if (value)
				Wake(b);
			else
				Sleep(b);
		}

		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.now + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				// What a script moves out of the hierarchy while it goes (in OnDisable or OnDestroy) stays.
				Transform[] all = go.transform.Subtree().ToArray();
				// Every script hears OnDisable while all the components are still there, as in the engine.
				foreach (Transform t in all)
					if (t.IsChildOf(go.transform))
						foreach (Component c in t.gameObject.components.ToArray())
							Sleep(c);
				foreach (Transform t in all)
					if (t.IsChildOf(go.transform))
						foreach (Component c in t.gameObject.components.ToArray())
							if (!(c is Transform))
								EndComponent(c);
				foreach (Transform t in all)
					if (t.IsChildOf(go.transform))
						t.gameObject.destroyed = t.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				EndComponent(comp);
				comp.go.components.Remove(comp);
				return;
			}
			if (comp == null)
				obj.destroyed = true;
		}

		static void EndComponent(Component c)
		{
			if (c.destroyed)
				return;
			Sleep(c);
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken)
				Messages.Invoke(b, "OnDestroy");
			if (b is MonoBehaviour)
				StopCoroutines((MonoBehaviour)b);
			c.OnEngineDestroy();
			c.destroyed = true;
		}

		static void RunDestroys()
		{
			for (int i = 0; i < pendingDestroy.Count; i++)
				if (pendingDestroy[i].Value <= Time.now)
				{
					Object obj = pendingDestroy[i].Key;
					pendingDestroy.RemoveAt(i--);
					DestroyNow(obj);
				}
		}

		/// <summary>Replaces the scene with the one the scene loader builds: every object goes.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject root in roots.ToArray())
				DestroyNow(root);
			pendingDestroy.RemoveAll(p => p.Key.destroyed);
			Application.loadedLevelName = name;
			GUI.ResetState();
			if (SceneLoader == null)
				Debug.LogError("No scene loader for " + name);
			else
				Build(() =>
				{
					SceneLoader(name);
					Network.AssignSceneViews();
				});
			foreach (GameObject go in SceneObjects().ToArray())
				if (go.live)
					Messages.Send(go, "OnLevelWasLoaded", 0);
		}

		/// <summary>Destroys every object, templates too: a fresh engine for the next run.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
				DestroyNow(root);
			roots.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			pendingLevel = null;
			quitRequested = false;
			Input.Reset();
			Network.Reset();
			Random.Reset();
			GUI.ResetState();
		}
	}
}
