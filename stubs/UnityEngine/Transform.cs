// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy and local/world position and
// scale. Rotation is kept as angles but does not turn the children's positions (the game's boards are
// not rotated).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Vector3 scale = Vector3.one;
		Vector3 localAngles = Vector3.zero;

		public override Transform transform { get { return this; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Unity's parent setter also keeps the world rotation; here localAngles are left
				// as they were.
				Vector3 worldPos = position;
				Vector3 worldScale = lossyScale;
				SetParentLocal(value);
				position = worldPos;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				scale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
			}
		}

		// Re-parents without keeping the world position, as a copy of a hierarchy is built.
		internal void SetParentLocal(Transform value, bool awaken = true)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value == null) return;
			value.children.Add(this);
			if (value.gameObject.isAsset) foreach (Transform t in SelfAndDescendants()) t.gameObject.isAsset = true;
			if (awaken) gameObject.Awaken();
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in children.ToList())
			{
				foreach (Transform t in child.SelfAndDescendants()) yield return t;
			}
		}

		/// <summary>The children (host side: the host finds its way in what it built).</summary>
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 lossyScale
		{
			get
			{
				if (parentTransform == null) return scale;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPos;
				Vector3 p = parentTransform.lossyScale;
				return parentTransform.position + new Vector3(p.x * localPos.x, p.y * localPos.y, p.z * localPos.z);
			}
			set
			{
				if (parentTransform == null)
				{
					localPos = value;
					return;
				}
				Vector3 p = parentTransform.lossyScale;
				Vector3 d = value - parentTransform.position;
				localPos = new Vector3(p.x == 0 ? 0 : d.x / p.x, p.y == 0 ? 0 : d.y / p.y, p.z == 0 ? 0 : d.z / p.z);
			}
		}

		public Vector3 localEulerAngles { get { return localAngles; } set { localAngles = value; } }

		public Vector3 eulerAngles
		{
			// Angles add axis by axis here, without the quaternion composition or the wrap into
			// 0..360 that Unity's eulerAngles performs.
			get { return parentTransform == null ? localAngles : parentTransform.eulerAngles + localAngles; }
			set { localAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.FromEuler(localAngles); }
			set { localAngles = value.ToEuler(); }
		}
	}
}
