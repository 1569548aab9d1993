// Stand-in for UnityEngine picking (Unity 4.x): Collider, BoxCollider, Rigidbody, RaycastHit and
// Physics.Raycast along +Z against the colliders' world boxes.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 tScale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(tScale.x), size.y * Mathf.Abs(tScale.y), size.z * Mathf.Abs(tScale.z)));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		//--------------------------------------------------------------------------------------------
		// The game only casts along +Z (pDirection is taken as forward): a collider is hit when the
		// origin's x/y lie in its world box; the nearest box in front of the origin wins.
		//--------------------------------------------------------------------------------------------
		public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHit, float pMaxDistance, int pLayerMask)
		{
			pHit = new RaycastHit();
			foreach (Component tComponent in EngineHost._components)
			{
				Collider tCollider = tComponent as Collider;
				if (tCollider == null || !tCollider.gameObject.activeInHierarchy || (pLayerMask & (1 << tCollider.gameObject.layer)) == 0)
				{
					continue;
				}
				Bounds tBounds = tCollider.bounds;
				Vector3 tMin = tBounds.min;
				Vector3 tMax = tBounds.max;
				float tDistance = Mathf.Max(0, tMin.z - pOrigin.z);
				if (pOrigin.x >= tMin.x && pOrigin.x <= tMax.x && pOrigin.y >= tMin.y && pOrigin.y <= tMax.y && tMax.z >= pOrigin.z
					&& tDistance <= pMaxDistance && (pHit.collider == null || tDistance < pHit.distance))
				{
					pHit.collider = tCollider;
					pHit.distance = tDistance;
				}
			}
			return pHit.collider != null;
		}
	}
}
