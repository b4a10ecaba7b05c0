// Stand-in for Unity's Object (UnityEngine): the base of every engine object, with Unity's "destroyed object == null" semantics,
// Destroy (deferred to the end of the frame), DestroyImmediate, Instantiate (deep copy of a hierarchy) and the scene queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		string m_name;
		readonly int id = System.Threading.Interlocked.Increment(ref nextId);

		public virtual string name { get => m_name; set => m_name = value; }
		public HideFlags hideFlags { get; set; }

		public override string ToString() => (name ?? "") + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => id;

		internal static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>
		/// Does nothing in this stub, while Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, true, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.SceneObjects(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in Engine.SceneObjects(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
	}

	[Flags]
	public enum HideFlags
	{
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
		DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum Space { World = 0, Self = 1 }

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}
}
