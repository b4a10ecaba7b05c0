// Stand-in for Unity's GameObject (UnityEngine): name, active state, layer, tag, the component list, the lookups
// (GetComponent..., Find) and SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		// set on the root of a prefab (a loaded view) and on a copy being built: nothing under it is active
		internal bool isTemplate;
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			// Every object starts with a RectTransform here, whereas Unity gives a new GameObject
			// a plain Transform.
			m_transform = new RectTransform();
			m_transform.owner = this;
			components.Add(m_transform);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parentT)
				{
					GameObject g = t.owner;
					if (!g.activeSelfFlag || g.isTemplate || g.destroyed) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value || destroyed) return;
			Engine.ChangeHierarchy(this, () => activeSelfFlag = value);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return m_transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (r != null && GetComponent(r) == null) AddComponent(r);
			Component c = AddComponentRaw(type);
			// Unity leaves unassigned reference fields null after AddComponent; this stub may fill
			// them with placeholder objects when Engine.AutoFillReferences is on.
			if (Engine.AutoFillReferences) References.Fill(c);
			if (activeInHierarchy) Engine.Activate(c);
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Engine.Register(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject g in Engine.Subtree(this))
				if (includeInactive || g.activeInHierarchy)
				{
					T t = g.GetComponent<T>();
					if (t != null) return t;
				}
			return default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (GameObject g in Engine.Subtree(this))
				if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}

		// Finds an active object by name, or by path ("Parent/Child", "/Root/Child" anchored at a root).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				bool anchored = name.StartsWith("/");
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject g in Engine.LiveObjects())
				{
					if (g.name != parts[0] || (anchored && g.transform.parentT != null)) continue;
					Transform t = g.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.FindDirect(parts[i]);
					if (t != null && t.owner.activeInHierarchy) return t.owner;
				}
				return null;
			}
			foreach (GameObject g in Engine.LiveObjects())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public void SendMessage(string methodName) => Send(new[] { this }, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Send(new[] { this }, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(new[] { this }, methodName, value, true, options);
		public void SendMessage(string methodName, SendMessageOptions options) => Send(new[] { this }, methodName, null, false, options);

		List<GameObject> Ancestors()
		{
			var list = new List<GameObject>();
			for (Transform t = m_transform; t != null; t = t.parentT) list.Add(t.owner);
			return list;
		}

		// Messages reach every component (enabled or not) of the active objects that has the method.
		void Send(IEnumerable<GameObject> targets, string methodName, object value, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in new List<GameObject>(targets))
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (!c.destroyed && Engine.HasMessage(c, methodName))
					{
						received = true;
						Engine.CallMessage(c, methodName, value, hasArg);
					}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
