// Stand-in for the engine's GameObject: a named, tagged, layered holder of components in the scene's hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool isPrefab;
		Transform ts;
		/// <summary>
		/// Any number is kept here; Unity's layer property rejects a value outside 0 to 31 with an
		/// error.
		/// </summary>
		public int layer;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			ts = new Transform();
			ts.go = this;
			components.Add(ts);
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types)
				AddComponent(t);
		}

		public Transform transform { get { return ts; } }

		public string tag
		{
			get { return tagName; }
			// Any string is stored here; Unity throws when the tag is not defined in the project.
			set { tagName = value; }
		}

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && (ts.parent == null || ts.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value)
				return;
			Engine.ChangeActive(this, value);
		}

		// In the scene (not a prefab template), active, and not destroyed: its scripts get messages.
		internal bool live
		{
			get { return !destroyed && activeInHierarchy && !IsTemplate; }
		}

		internal bool IsTemplate
		{
			get
			{
				for (Transform t = ts; t != null; t = t.parent)
					if (t.gameObject.isPrefab)
						return true;
				return false;
			}
		}

		public Component AddComponent(Type type)
		{
			return Engine.AddComponent(this, type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					list.Add(c);
			return list.ToArray();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (Transform t in ts.Subtree())
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			foreach (Transform t in ts.Subtree())
				if (includeInactive || t.gameObject.activeInHierarchy)
					list.AddRange(t.gameObject.GetComponents(type));
			return list.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (Transform t in ts.Subtree())
				if (t.gameObject.activeInHierarchy)
					received |= Messages.Send(t.gameObject, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here; Unity throws a UnityException for
		/// it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.tagName == tag)
					list.Add(go);
			return list.ToArray();
		}
	}
}
