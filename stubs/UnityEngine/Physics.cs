// Stand-in for the Unity engine's physics: colliders are boxes along the axes, scaled with their object, rotation ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal virtual Vector3 Offset { get { return Vector3.zero; } }

		internal bool Solid { get { return enabled && gameObject.activeInHierarchy; } }

		internal void Box(Vector3 at, out Vector3 min, out Vector3 max)
		{
			var s = transform.lossyScale;
			var c = at + new Vector3(Offset.x * s.x, Offset.y * s.y, Offset.z * s.z);
			var h = new Vector3(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2, Math.Abs(Size.z * s.z) / 2);
			min = c - h;
			max = c + h;
		}

		internal bool Overlaps(Vector3 at, Collider other)
		{
			Vector3 a0, a1, b0, b1;
			Box(at, out a0, out a1);
			other.Box(other.transform.position, out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
		internal override Vector3 Offset { get { return center; } }
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class CharacterController : Collider
	{
		internal override Vector3 Size { get { return new Vector3(1, 2, 1); } }

		// Moves one axis at a time, not into a solid collider, and tells the mover what it ran into.
		public void Move(Vector3 motion)
		{
			var at = transform.position;
			var solid = Physics.colliders.FindAll(c => c.Solid && !c.isTrigger && !Own(c));
			for (int axis = 0; axis < 3; axis++)
			{
				var step = axis == 0 ? new Vector3(motion.x, 0, 0) : axis == 1 ? new Vector3(0, motion.y, 0) : new Vector3(0, 0, motion.z);
				if (step == Vector3.zero)
				{
					continue;
				}
				var hit = solid.Find(c => Overlaps(at + step, c));
				if (hit)
				{
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = hit.gameObject }, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					at = at + step;
				}
			}
			transform.position = at;
		}

		public void SimpleMove(Vector3 speed)
		{
			// Moves down at a fixed 9.81 per second and returns nothing, unlike Unity, which
			// applies its own gravity and returns whether the controller is grounded.
			Move(new Vector3(speed.x, -9.81f, speed.z) * Time.deltaTime);
		}

		bool Own(Collider c)
		{
			for (var t = c.transform; t; t = t.parent)
			{
				if (t == transform)
				{
					return true;
				}
			}
			return false;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		internal static List<Collider> colliders
		{
			get { return Engine.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c); }
		}

		// The nearest enabled collider along the ray within the distance; a ray that starts inside
		// a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			var d = direction * (1 / direction.magnitude);
			foreach (var c in colliders)
			{
				if (!c.Solid)
				{
					continue;
				}
				Vector3 min, max;
				c.Box(c.transform.position, out min, out max);
				float near = float.MinValue, far = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(v[i]) < 1e-7f)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
						{
							far = -1;
						}
						continue;
					}
					float t0 = (lo[i] - o[i]) / v[i], t1 = (hi[i] - o[i]) / v[i];
					near = Math.Max(near, Math.Min(t0, t1));
					far = Math.Min(far, Math.Max(t0, t1));
				}
				if (near >= 0 && near <= far && near <= distance && near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = c, transform = c.transform, distance = near };
				}
			}
			return hitInfo.collider;
		}

		// A new overlap of a trigger with a character controller tells both objects once, until they part.
		internal static void Triggers(HashSet<(Collider, Collider)> touching)
		{
			var all = colliders.FindAll(c => c.Solid);
			var now = new HashSet<(Collider, Collider)>();
			foreach (var t in all.FindAll(c => c.isTrigger))
			{
				foreach (var cc in all.FindAll(c => c is CharacterController && c.gameObject != t.gameObject && t.Overlaps(t.transform.position, c)))
				{
					now.Add((t, cc));
					if (!touching.Contains((t, cc)))
					{
						t.gameObject.SendMessage("OnTriggerEnter", cc, SendMessageOptions.DontRequireReceiver);
						cc.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// Parting only drops the pair here, so no OnTriggerExit or OnTriggerStay is ever sent,
			// unlike Unity, and only overlaps with character controllers count, where Unity also
			// counts rigidbodies.
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
