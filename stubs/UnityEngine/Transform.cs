// Stand-in for the Unity engine's Transform: the hierarchy, positions, rotations and scales.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[SerializeField] internal Vector3 _localPosition;
		[SerializeField] internal Quaternion _localRotation = Quaternion.identity;
		[SerializeField] internal Vector3 _localScale = Vector3.one;
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				SetParentRaw(value);
				position = pos;
				rotation = rot;
				Vector3 ps = parentValue == null ? Vector3.one : parentValue.lossyScale;
				_localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
		}
		internal void SetParentRaw(Transform value)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = value;
			if (value != null) value.children.Add(this);
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, unlike Unity,
		/// which throws its own exception.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 lossyScale
		{
			get { return parentValue == null ? _localScale : Vector3.Scale(parentValue.lossyScale, _localScale); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? _localRotation : parentValue.rotation * _localRotation; }
			set { _localRotation = parentValue == null ? value : parentValue.rotation.inverse * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentValue == null ? _localPosition : parentValue.TransformPoint(_localPosition); }
			set { _localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// Scales and then rotates by this transform's own world rotation. With non-uniform scale
		/// under a rotated parent, this can differ from Unity, which applies the full
		/// local-to-world matrix.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = rotation.inverse * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && c.alive) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		internal string path { get { return parentValue == null ? name : parentValue.path + "/" + name; } }
	}
}
