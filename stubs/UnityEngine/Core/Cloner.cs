// Stand-in for Unity's Instantiate (UnityEngine): copies an object with all its children and components and re-points
// references into the original hierarchy at the copies. Engine components copy all their state; a game script copies
// what Unity serializes (public or [SerializeField] fields of serializable types; arrays and lists are copied), the rest
// keeps the values its constructor gives. The copy's Awake/OnEnable run once it is complete and active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		public static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, map);
			root.isTemplate = true; // nothing in the copy wakes up before it is complete
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);

			if (parent != null) root.transform.SetParentRaw(parent);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (!position.HasValue && worldSpace)
			{
				root.transform.position = source.transform.position;
				root.transform.rotation = source.transform.rotation;
			}
			Engine.ChangeHierarchy(root, () => root.isTemplate = false);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name);
			g.isTemplate = true;
			g.activeSelfFlag = src.activeSelfFlag;
			g.layer = src.layer;
			g.tag = src.tag;
			g.transform.CopyFrom(src.transform);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = g.AddComponentRaw(c.GetType());
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = CopyTree(child.owner, map);
				cg.transform.SetParentRaw(g.transform);
				cg.isTemplate = false;
			}
			g.isTemplate = false;
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
			to.hideFlags = from.hideFlags;
			bool script = from.GetType().Assembly != typeof(Cloner).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!script || Serialized(f)) f.SetValue(to, Map(f.GetValue(from), map));
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly) return false;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == typeof(Cloner).Assembly)
				|| (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					Array copy = (Array)a.Clone();
					if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
					return copy;
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var newList = (IList)Activator.CreateInstance(v.GetType());
					foreach (object item in list) newList.Add(item is Object io && map.TryGetValue(io, out Object im) ? im : item);
					return newList;
			}
			// A field holding an instance of a plain [Serializable] class falls through to here,
			// so the copy shares that very object with the original; Unity's Instantiate gives the
			// copy its own deserialized instance.
			return v;
		}
	}
}
