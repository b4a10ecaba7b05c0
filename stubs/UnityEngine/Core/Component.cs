// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): components attached to a GameObject,
// enabling (OnEnable/OnDisable), Invoke timers and coroutines driven by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awakened;

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get => m_enabled;
			set
			{
				// Setting enabled on a destroyed component is silently ignored here, whereas Unity
				// throws a MissingReferenceException.
				if (m_enabled == value || destroyed) return;
				m_enabled = value;
				if (owner != null && owner.activeInHierarchy && awakened)
					Engine.CallMessage(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled => m_enabled && owner != null && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
	}
}
