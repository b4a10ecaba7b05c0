// Stand-in for the inspector references that a Unity scene or prefab fills (UnityEngine): with no scene, a component's
// public and [SerializeField] fields of GameObject or Component types that are still null get a blank placeholder,
// a new child GameObject named after the field that carries the field's type (one level deep: the placeholder's own
// fields are not filled). Arrays and List<> of such types that are null become empty. Abstract and interface types stay null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class References
	{
		// The serialized instance fields of a component type, its base types' included (engine bases excluded).
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						yield return f;
		}

		internal static bool IsReferenceType(Type t) =>
			!t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
			&& (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t)
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)));

		internal static Type ListElement(Type t) =>
			t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		public static void Fill(Component c)
		{
			if (c == null || c is Transform) return;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				if ((object)f.GetValue(c) != null) continue;
				if (IsReferenceType(ft))
					f.SetValue(c, Placeholder(c.owner, f.Name, ft));
				else if (ft.IsArray && ft.GetArrayRank() == 1 && IsReferenceType(ft.GetElementType()))
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ListElement(ft) is Type e && IsReferenceType(e))
					f.SetValue(c, Activator.CreateInstance(ft));
			}
		}

		// An array or list of n placeholders named field[0], field[1], ...
		internal static object Sized(GameObject owner, string field, Type ft, int n)
		{
			Type e = ft.IsArray ? ft.GetElementType() : ListElement(ft);
			if (e == null) return null;
			Array a = Array.CreateInstance(e, n);
			if (IsReferenceType(e))
				for (int i = 0; i < n; i++) a.SetValue(Placeholder(owner, field + "[" + i + "]", e), i);
			if (ft.IsArray) return a;
			var list = (IList)Activator.CreateInstance(ft);
			foreach (object o in a) list.Add(o);
			return list;
		}

		internal static object Placeholder(GameObject owner, string name, Type type)
		{
			bool old = Engine.AutoFillReferences;
			Engine.AutoFillReferences = false;
			try
			{
				var go = new GameObject(name);
				go.transform.SetParent(owner.transform, false);
				if (type == typeof(GameObject)) return go;
				if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
				return go.AddComponent(type);
			}
			finally { Engine.AutoFillReferences = old; }
		}
	}
}
