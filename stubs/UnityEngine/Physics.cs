// Stand-in for the Unity engine's physics (UnityEngine): rays against enabled sphere and box colliders
// (a world-space sphere and an axis-aligned box from the transform), layers and masks, and a Rigidbody
// that keeps its settings without simulating a fall.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual bool Hit(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			distance = 0;
			normal = Vector3.zero;
			return false;
		}
	}

	public class SphereCollider : Collider
	{
		/// <summary>Radius before the transform's scale (the host sets it, as the prefab would).</summary>
		public float radius = 0.5f;

		internal override bool Hit(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			Vector3 scale = transform.lossyScale;
			// The z scale is left out here; Unity sizes a sphere collider by the largest of all
			// three scale axes.
			float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
			Vector3 toCenter = transform.position - origin;
			float along = toCenter.x * dir.x + toCenter.y * dir.y + toCenter.z * dir.z;
			float squareGap = toCenter.x * toCenter.x + toCenter.y * toCenter.y + toCenter.z * toCenter.z - along * along;
			distance = along - (float)Math.Sqrt(Math.Max(0, r * r - squareGap));
			normal = Vector3.zero;
			if (squareGap > r * r || distance < 0) return false;
			normal = (origin + dir * distance - transform.position).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		/// <summary>Size before the transform's scale (the host sets it, as the prefab would).</summary>
		public Vector3 size = Vector3.one;

		internal override bool Hit(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, center = { c.x, c.y, c.z };
			float[] half = { Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2, Math.Abs(size.z * scale.z) / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			normal = Vector3.zero;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float lo = center[i] - half[i] - o[i], hi = center[i] + half[i] - o[i];
				if (Math.Abs(d[i]) < 1e-7f)
				{
					if (lo > 0 || hi < 0) return false;
					continue;
				}
				float t1 = lo / d[i], t2 = hi / d[i];
				if (Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					axis = i;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0) return false;
			distance = near;
			float[] n = new float[3];
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}

	public struct RaycastHit
	{
		internal float distance;

		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value;

		public static int NameToLayer(string layerName)
		{
			// A name that is not defined is added and gets a new index; Unity returns -1 for it.
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layermask)
		{
			Vector3 dir = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Player.SceneObjects())
			{
				if (!go.activeInHierarchy || (layermask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.components.OfType<Collider>())
				{
					if (!c.enabled || c.destroyed || !c.Hit(origin, dir, out float distance, out Vector3 normal) || distance > maxDistance) continue;
					hits.Add(new RaycastHit { collider = c, distance = distance, point = origin + dir * distance, normal = normal });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		internal Vector3 velocity;

		/// <summary>
		/// The mode and any mass are ignored, and the force is added to velocity as it is; Unity
		/// scales it by mode, mass and time step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}
}
