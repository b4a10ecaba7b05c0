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
		public string tag { get => owner?.tag; set { if (owner != null) owner.tag = value; } }
		public bool CompareTag(string t) => owner != null && owner.CompareTag(t);

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public Component GetComponent(string type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public Component[] GetComponents(Type type) => owner.GetComponents(type);
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => owner.GetComponentInChildren(type, false);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>() => owner.GetComponentsInParent<T>();

		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName) => owner.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => owner.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => owner.BroadcastMessage(methodName, parameter, options);
		public void SendMessageUpwards(string methodName) => owner.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => owner.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => owner.SendMessageUpwards(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get => m_enabled;
			set
			{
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

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public bool IsInvoking() => Engine.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.CallMessage(this, methodName, value, value != null);
			if (r is IEnumerator e) return Engine.StartCoroutine(this, e, methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
	}
}
