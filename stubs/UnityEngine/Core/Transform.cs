// Stand-in for Unity's Transform and RectTransform (UnityEngine): the object tree (parent, ordered children, Find by path)
// and local/world position, rotation and scale (world = parent's world applied to the local values).
// Every GameObject carries a RectTransform here, so UI code's casts and GetComponent<RectTransform>() always succeed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		protected Transform() { }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public int childCount => children.Count;
		public bool hasChanged { get; set; }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			for (Transform t = p; t != null; t = t.parentT)
				if (t == this) { Debug.LogError("Can't make a transform a child of itself."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Engine.ChangeHierarchy(owner, () => SetParentRaw(p));
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		internal void SetParentRaw(Transform p)
		{
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, whereas
		/// Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => children[index];
		public void SetSiblingIndex(int index)
		{
			// A root transform is left where it is here, whereas Unity reorders the root objects
			// within the scene.
			if (parentT == null) return;
			List<Transform> list = parentT.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		// A child by name, or a descendant by path "A/B/C" (inactive ones too).
		public Transform Find(string path)
		{
			if (string.IsNullOrEmpty(path)) return this;
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				t = part == ".." ? t.parentT : t.FindDirect(part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		internal Transform FindDirect(string name)
		{
			foreach (Transform c in children) if (c.owner.name == name) return c;
			return null;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 localPosition { get => m_localPosition; set { m_localPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get => m_localRotation; set { m_localRotation = value; hasChanged = true; } }
		public Vector3 localScale { get => m_localScale; set { m_localScale = value; hasChanged = true; } }

		public Vector3 lossyScale => parentT == null ? m_localScale : Vector3.Scale(parentT.lossyScale, m_localScale);

		public Vector3 position
		{
			get => parentT == null ? m_localPosition : parentT.TransformPoint(m_localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? m_localRotation : parentT.rotation * m_localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// This property is read-only here, whereas Unity's localEulerAngles also has a setter.
		/// </summary>
		public Vector3 localEulerAngles => localRotation.eulerAngles;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}

		internal virtual void CopyFrom(Transform o)
		{
			m_localPosition = o.m_localPosition;
			m_localRotation = o.m_localRotation;
			m_localScale = o.m_localScale;
		}
	}

	// Layout maths as Unity's: the anchor reference point is placed inside the parent's rect, and
	// localPosition = that point + anchoredPosition; rect's size = sizeDelta + parent size * (anchorMax - anchorMin).
	public sealed class RectTransform : Transform
	{
		Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_pivot = new Vector2(0.5f, 0.5f), m_sizeDelta = new Vector2(100f, 100f);

		internal RectTransform() { }

		Vector2 AnchorReference()
		{
			if (!(parentT is RectTransform p)) return Vector2.zero;
			Rect r = p.rect;
			return new Vector2(
				r.xMin + r.width * Mathf.LerpUnclamped(m_anchorMin.x, m_anchorMax.x, m_pivot.x),
				r.yMin + r.height * Mathf.LerpUnclamped(m_anchorMin.y, m_anchorMax.y, m_pivot.y));
		}

		public Vector2 anchoredPosition
		{
			get { Vector3 l = localPosition; return new Vector2(l.x, l.y) - AnchorReference(); }
			set { Vector2 a = AnchorReference() + value; localPosition = new Vector3(a.x, a.y, localPosition.z); }
		}
		public Vector3 anchoredPosition3D
		{
			get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
			set { anchoredPosition = new Vector2(value.x, value.y); Vector3 l = localPosition; localPosition = new Vector3(l.x, l.y, value.z); }
		}
		public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }

		// changing anchors keeps anchoredPosition, as Unity does
		void KeepPlace(Action change) { Vector2 a = anchoredPosition; change(); anchoredPosition = a; }

		public Rect rect
		{
			get
			{
				Vector2 size = m_sizeDelta;
				if (parentT is RectTransform p)
				{
					Rect pr = p.rect;
					size += Vector2.Scale(new Vector2(pr.width, pr.height), m_anchorMax - m_anchorMin);
				}
				return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot);
			set
			{
				Vector2 d = value - offsetMin;
				m_sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - m_pivot);
			}
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot);
			set
			{
				Vector2 d = value - offsetMax;
				m_sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, m_pivot);
			}
		}

		internal override void CopyFrom(Transform o)
		{
			base.CopyFrom(o);
			if (o is RectTransform r)
			{
				m_anchorMin = r.m_anchorMin; m_anchorMax = r.m_anchorMax; m_pivot = r.m_pivot; m_sizeDelta = r.m_sizeDelta;
			}
		}
	}
}
