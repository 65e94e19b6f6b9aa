// Stand-in for Unity's Physics (UnityEngine.dll): 3D ray casts against the active colliders' world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (!c.bounds.IntersectRay(ray, out d) || d > maxDistance) continue;
				RaycastHit hit = new RaycastHit();
				// Only the collider is set on each hit; Unity's hits also carry point, normal and
				// distance.
				hit.m_Collider = c;
				hits.Add(hit);
			}
			return hits.ToArray();
		}
	}
}
