// Stand-in for the engine's Physics: no simulation. Raycast and OverlapSphere test against each collider's world
// bounds and honour layer masks.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();

		// A box in an object's space, as an axis-aligned box in the world.
		internal static Bounds WorldBounds(Transform t, Bounds local)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Vector3 min = local.min, max = local.max;
			var b = new Bounds(m.MultiplyPoint3x4(min), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
			return b;
		}

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (Component c in go.components)
					{
						Collider col = c as Collider;
						if (col != null && !col.destroyed)
							yield return col;
					}
		}

		internal static bool RaycastCollider(Collider c, Ray ray, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds b = c.bounds;
			float d;
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance)
				return false;
			hit.point = ray.GetPoint(d);
			hit.distance = d;
			hit.collider = c;
			// The normal comes from the world box's nearest face, so a sphere or tilted shape
			// reports an axis direction where the engine reports the true surface normal. On an
			// edge, the face checked first wins.
			hit.normal = FaceNormal(b, hit.point);
			return true;
		}

		static Vector3 FaceNormal(Bounds b, Vector3 p)
		{
			Vector3 best = Vector3.up;
			float nearest = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float toMin = Mathf.Abs(p[axis] - b.min[axis]), toMax = Mathf.Abs(p[axis] - b.max[axis]);
				Vector3 n = Vector3.zero;
				if (toMin < nearest)
				{
					nearest = toMin;
					n[axis] = -1;
					best = n;
				}
				n = Vector3.zero;
				if (toMax < nearest)
				{
					nearest = toMax;
					n[axis] = 1;
					best = n;
				}
			}
			return best;
		}

		static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			RaycastHit hit;
			foreach (Collider c in Colliders(layerMask))
				if (RaycastCollider(c, ray, distance, out hit))
					hits.Add(hit);
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		internal static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask, Collider ignore)
		{
			foreach (RaycastHit h in RaycastAll(ray, distance, layerMask))
				if (ignore == null || h.collider.transform.root != ignore.transform.root)
				{
					hitInfo = h;
					return true;
				}
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray, out hitInfo, distance, layerMask, null); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (c.bounds.SqrDistance(position) <= radius * radius)
					found.Add(c);
			return found.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			var pair = new KeyValuePair<Collider, Collider>(collider1, collider2);
			if (ignore)
				ignored.Add(pair);
			else
				ignored.Remove(pair);
		}

		// Whether the host may deliver a collision between the two.
		internal static bool Ignored(Collider a, Collider b)
		{
			return ignored.Contains(new KeyValuePair<Collider, Collider>(a, b)) || ignored.Contains(new KeyValuePair<Collider, Collider>(b, a));
		}
	}
}
