// Stand-in for the engine's Bounds: an axis-aligned box kept as its center and extents.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

		public Vector3 extents
		{
			get { return m_Extents; }
			set { m_Extents = value; }
		}

		public Vector3 min
		{
			get { return m_Center - m_Extents; }
			set { SetMinMax(value, max); }
		}

		public Vector3 max
		{
			get { return m_Center + m_Extents; }
			set { SetMinMax(min, value); }
		}

		void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public void Encapsulate(Vector3 point)
		{
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		// Slab method: the distance along the ray to where it enters the box, 0 when it starts inside.
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				double t1 = (lo[i] - o[i]) / (double)d[i];
				double t2 = (hi[i] - o[i]) / (double)d[i];
				if (t1 > t2)
				{
					double t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tmin)
					tmin = t1;
				if (t2 < tmax)
					tmax = t2;
				if (tmin > tmax)
					return false;
			}
			if (tmax < 0)
				return false;
			distance = tmin > 0 ? (float)tmin : 0f;
			return true;
		}

		public float SqrDistance(Vector3 point)
		{
			return (Vector3.Min(Vector3.Max(point, min), max) - point).sqrMagnitude;
		}

		public override bool Equals(object other)
		{
			if (!(other is Bounds))
				return false;
			Bounds b = (Bounds)other;
			return center.Equals(b.center) && extents.Equals(b.extents);
		}

		public override int GetHashCode()
		{
			return center.GetHashCode() ^ (extents.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
