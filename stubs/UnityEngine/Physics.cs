// Stand-in for Unity's physics: rigidbodies, box/sphere colliders, joints, collision and trigger messages, ray and sphere casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public class ConstantForce : Behaviour { public Vector3 force, relativeForce; }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation;
		public RigidbodyConstraints constraints;
		internal Vector3 force, torque;
		internal bool driven;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			driven = true;
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: force += f * mass; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				case ForceMode.VelocityChange: velocity += f; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddRelativeForce(new Vector3(x, y, z), mode); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public RigidbodyInterpolation interpolation;
		/// <summary>
		/// Does nothing in this stub, where bodies never sleep; in Unity it wakes a sleeping body.
		/// </summary>
		public void WakeUp() { }
		/// <summary>What the body's colliders would hit moving along direction.</summary>
		public RaycastHit[] SweepTestAll(Vector3 direction, float distance) { return Physics.SweepAll(this, direction, distance); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			// Acceleration torque is later divided by mass in Step just like Force, and impulses
			// here by mass, unlike Unity, where Acceleration ignores mass and torque acts through
			// the inertia tensor.
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) torque += t;
			else angularVelocity += mode == ForceMode.Impulse ? t / mass : t;
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { AddTorque(transform.TransformDirection(t), mode); }
		/// <summary>
		/// The position is ignored here, so no torque results, unlike Unity, which also turns the
		/// body when the force acts off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForce(f); }
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode) { AddForce(f, mode); }
		public void AddExplosionForce(float explosionForce, Vector3 position, float radius) { AddExplosionForce(explosionForce, position, radius, 0f, ForceMode.Force); }
		public void AddExplosionForce(float explosionForce, Vector3 position, float radius, float upwards) { AddExplosionForce(explosionForce, position, radius, upwards, ForceMode.Force); }
		public void AddExplosionForce(float explosionForce, Vector3 position, float radius, float upwards, ForceMode mode)
		{
			Vector3 d = transform.position - (position - Vector3.up * upwards);
			float dist = d.magnitude;
			if (radius > 0f && dist > radius) return;
			float scale = radius > 0f ? 1f - dist / radius : 1f;
			AddForce(d.normalized * explosionForce * scale, mode);
		}
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
	}

	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Vector3 HalfSize { get { return Vector3.one * 0.5f; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual bool IsSphere { get { return false; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 h = Vector3.Scale(HalfSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				if (IsSphere) h = Vector3.one * Math.Max(h.x, Math.Max(h.y, h.z));
				else
				{
					Quaternion r = transform.rotation;
					Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
					h = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				}
				return new Bounds(transform.TransformPoint(LocalCenter), h * 2f);
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 HalfSize { get { return size * 0.5f; } }
		internal override Vector3 LocalCenter { get { return center; } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 HalfSize { get { return Vector3.one * radius; } }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override bool IsSphere { get { return true; } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		/// <summary>
		/// Measured as a box of radius by height by radius in this stub, unlike Unity's rounded
		/// capsule.
		/// </summary>
		internal override Vector3 HalfSize { get { return new Vector3(radius, height * 0.5f, radius); } }
		internal override Vector3 LocalCenter { get { return center; } }
	}
	/// <summary>
	/// Ignores its mesh here and keeps the default box of Collider, unlike Unity, which collides
	/// against the mesh.
	/// </summary>
	public class MeshCollider : Collider { public bool convex; public Mesh sharedMesh; }

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct JointLimits { public float min, max, bounciness; }
	public struct JointSpring { public float spring, damper, targetPosition; }
	/// <summary>
	/// Joints apply no forces or limits in this stub; Moves only uses them to decide which of two
	/// connected bodies moves, unlike Unity, which solves the joint.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right, connectedAnchor;
		public float breakForce = Mathf.Infinity;
	}
	public class HingeJoint : Joint
	{
		public JointLimits limits;
		public JointSpring spring;
		public bool useLimits, useSpring;
	}
	public class SpringJoint : Joint { public float spring = 2f, damper = 0.2f, minDistance, maxDistance; }
	public class CharacterJoint : Joint { }
	public enum ConfigurableJointMotion { Locked, Limited, Free }
	public struct SoftJointLimit { public float limit, spring, damper, bounciness; }
	public class ConfigurableJoint : Joint { public Vector3 secondaryAxis; public SoftJointLimit linearLimit; public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion; }
	public class FixedJoint : Joint { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		/// <summary>The project's layer collision matrix: colliders on these two layers never touch.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
				if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			return Engine.ActiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = Engine.ActiveObjects().SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.destroyed).ToList();
			foreach (Rigidbody b in bodies)
			{
				if (!Moves(b)) { b.force = b.torque = Vector3.zero; continue; }
				if (b.useGravity) b.velocity += gravity * dt;
				ConstantForce push = b.GetComponent<ConstantForce>();
				if (push != null && push.enabled) b.force += push.force + b.transform.TransformDirection(push.relativeForce);
				b.velocity += b.force / b.mass * dt;
				b.angularVelocity += b.torque / b.mass * dt;
				b.force = b.torque = Vector3.zero;
				b.velocity *= 1f / (1f + b.drag * dt);
				b.angularVelocity *= 1f / (1f + b.angularDrag * dt);
				Vector3 v = b.velocity;
				if ((b.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((b.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((b.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				Sweep(b, v * dt);
				b.transform.position += v * dt;
				// Any one rotation freeze flag stops all rotation here, unlike Unity, which
				// freezes each axis on its own.
				if (!b.freezeRotation && (b.constraints & RigidbodyConstraints.FreezeRotation) == 0 && b.angularVelocity.sqrMagnitude > 1e-8f)
					b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity.magnitude * dt * Mathf.Rad2Deg, b.angularVelocity) * b.transform.rotation;
			}
			Contacts();
			foreach (Rigidbody b in bodies) b.driven = false;
		}

		// A body held by a joint stays where the joint holds it; a kinematic one moves only by script.
		static bool Moves(Rigidbody b)
		{
			if (b == null || b.isKinematic) return false;
			Joint joint = b.GetComponent<Joint>();
			// Of two jointed bodies the upper one in the hierarchy moves and carries the lower (a ragdoll's
			// root bone, once it is the enemy's parent, carries the enemy; a body carries its parachute).
			if (joint != null && joint.connectedBody != null && joint.connectedBody.transform.IsChildOf(b.transform)) joint = null;
			for (Transform t = b.transform.parent; t != null; t = t.parent)
				if (t.GetComponents<Joint>().Any(j => j.connectedBody == b)) return false;
			return joint == null || joint.connectedBody == null || joint.connectedBody.destroyed;
		}
		// A fast body is stopped at the first collider on its way, so that it touches it this step
		// instead of passing through.
		static void Sweep(Rigidbody b, Vector3 move)
		{
			Collider own = b.GetComponent<Collider>();
			if (own == null || own.isTrigger || !own.enabled) return;
			Bounds mine = own.bounds;
			float size = Math.Min(mine.extents.x, Math.Min(mine.extents.y, mine.extents.z));
			if (move.magnitude <= size) return;
			RaycastHit hit;
			if (Cast(mine.center, move, size, out hit, move.magnitude, -1, own))
				b.transform.position += move.normalized * Math.Min(hit.distance + size * 0.5f, move.magnitude) - move;
		}

		static void Contacts()
		{
			List<Collider> all = Colliders();
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			Transform[] roots = all.Select(c => c.transform.root).ToArray();
			Bounds[] bounds = all.Select(c => c.bounds).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], c = all[j];
					Rigidbody ra = bodies[i], rc = bodies[j];
					if (ra == null && rc == null) continue;
					// Colliders under one root never touch here, even on separate rigidbodies,
					// unlike Unity.
					if (ra == rc || roots[i] == roots[j] || ignoredLayers.Contains(a.gameObject.layer * 32 + c.gameObject.layer)) continue;
					Bounds ba = bounds[i], bc = bounds[j];
					if (!Overlap(a, ba, c, bc)) continue;
					Tuple<Collider, Collider> key = Tuple.Create(a, c);
					now.Add(key);
					bool trigger = a.isTrigger || c.isTrigger;
					if (!trigger) PushOut(a, ra, ba, c, rc, bc);
					if (touching.Contains(key)) continue;
					if (trigger)
					{
						messages.Add(() => Send(a, "OnTriggerEnter", c));
						messages.Add(() => Send(c, "OnTriggerEnter", a));
					}
					else
					{
						Vector3 rel = (ra != null ? ra.velocity : Vector3.zero) - (rc != null ? rc.velocity : Vector3.zero);
						Vector3 point = (ba.center + bc.center) * 0.5f;
						// The contact point is the midpoint of the two bounds centres, not a point
						// on the surfaces as in Unity.
						messages.Add(() => Send(a, "OnCollisionEnter", new Collision { collider = c, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = point, normal = (ba.center - bc.center).normalized, thisCollider = a, otherCollider = c } } }));
						messages.Add(() => Send(c, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rel, contacts = new[] { new ContactPoint { point = point, normal = (bc.center - ba.center).normalized, thisCollider = c, otherCollider = a } } }));
					}
				}
			// Only triggers get exit messages; no OnCollisionExit, OnCollisionStay or
			// OnTriggerStay is sent, unlike Unity.
			foreach (Tuple<Collider, Collider> old in touching.Where(k => !now.Contains(k)).ToList())
			{
				if (old.Item1.destroyed || old.Item2.destroyed) continue;
				if (old.Item1.isTrigger || old.Item2.isTrigger)
				{
					messages.Add(() => Send(old.Item1, "OnTriggerExit", old.Item2));
					messages.Add(() => Send(old.Item2, "OnTriggerExit", old.Item1));
				}
			}
			touching = now;
			foreach (Action m in messages) m();
		}
		static void Send(Collider to, string message, object arg)
		{
			if (to.destroyed) return;
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != to.gameObject && !r.destroyed) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
		static bool Overlap(Collider a, Bounds ba, Collider c, Bounds bc)
		{
			if (a.IsSphere && c.IsSphere) return (ba.center - bc.center).magnitude <= ba.extents.x + bc.extents.x;
			if (a.IsSphere || c.IsSphere)
			{
				Bounds s = a.IsSphere ? ba : bc, box = a.IsSphere ? bc : ba;
				Vector3 closest = Vector3.Max(box.min, Vector3.Min(box.max, s.center));
				return (closest - s.center).magnitude <= s.extents.x;
			}
			return ba.Intersects(bc);
		}
		/// <summary>
		/// Fixed for every pair, unlike Unity, which takes bounce and friction from physic
		/// materials.
		/// </summary>
		const float Bounciness = 0.3f, Friction = 0.5f;
		// A moving body is pushed out of a static collider along the shallowest axis, and bounces off it.
		static void PushOut(Collider a, Rigidbody ra, Bounds ba, Collider c, Rigidbody rc, Bounds bc)
		{
			bool aMoves = Moves(ra), cMoves = Moves(rc);
			// When both bodies move, or neither, nothing is pushed apart here, unlike Unity, which
			// separates two dynamic bodies.
			if (aMoves == cMoves) return;
			Rigidbody body = aMoves ? ra : rc;
			Bounds mine = aMoves ? ba : bc, other = aMoves ? bc : ba;
			Vector3 push = Vector3.zero; float best = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float up = other.max[axis] - mine.min[axis], down = mine.max[axis] - other.min[axis];
				if (up < best) { best = up; push = Vector3.zero; push[axis] = up; }
				if (down < best) { best = down; push = Vector3.zero; push[axis] = -down; }
			}
			body.transform.position += push;
			Vector3 n = push.normalized;
			float into = Vector3.Dot(body.velocity, n);
			if (into < 0) body.velocity -= n * into * (1f + Bounciness);
			// Friction on what it stands on slows a body that nothing drives (a script pushing it
			// every step keeps the speed it asks for).
			if (n.y > 0.5f && !body.driven)
			{
				Vector3 slide = body.velocity - n * Vector3.Dot(body.velocity, n);
				float slowed = Math.Max(0f, slide.magnitude - Friction * gravity.magnitude * Time.fixedDeltaTime);
				body.velocity += slide.normalized * slowed - slide;
			}
		}

		/// <summary>What a ray or a sphere meets first; a sweep of a body's own collider skips what it already touches and what the layer matrix keeps apart.</summary>
		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float maxDistance, int layerMask, Collider sweeping = null)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				// Triggers are never hit here, unlike Unity, whose queries hit triggers by
				// default.
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (sweeping != null && (c.transform.root == sweeping.transform.root || ignoredLayers.Contains(c.gameObject.layer * 32 + sweeping.gameObject.layer))) continue;
				Bounds b = c.bounds;
				float t;
				// Non-sphere colliders are tested as their world bounding box grown by the radius,
				// with the normal from the bounds centre to the hit point, unlike Unity's exact
				// shapes and surface normals.
				if (c.IsSphere ? RaySphere(origin, direction, b.center, b.extents.x + radius, out t) : RayBox(origin, direction, new Bounds(b.center, b.size + Vector3.one * radius * 2f), out t))
					if (t <= maxDistance && t < hit.distance && (sweeping == null || t > 0f))
					{
						Vector3 p = origin + direction * t;
						hit = new RaycastHit { collider = c, distance = t, point = p, normal = (p - b.center).normalized };
						found = true;
					}
			}
			return found;
		}
		static bool RaySphere(Vector3 o, Vector3 d, Vector3 center, float r, out float t)
		{
			Vector3 m = o - center;
			float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - r * r;
			t = 0;
			if (c > 0 && b > 0) return false;
			float disc = b * b - c;
			if (disc < 0) return false;
			t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
			return true;
		}
		static bool RayBox(Vector3 o, Vector3 d, Bounds box, out float t)
		{
			float tmin = 0f, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < box.min[i] || o[i] > box.max[i]) { t = 0; return false; } continue; }
				float t1 = (box.min[i] - o[i]) / d[i], t2 = (box.max[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			t = tmin;
			return tmin <= tmax;
		}

		internal static RaycastHit[] SweepAll(Rigidbody body, Vector3 direction, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Collider[] own = body.GetComponentsInChildren<Collider>();
			foreach (Collider mine in own)
			{
				Bounds b = mine.bounds;
				foreach (Collider c in Colliders())
				{
					if (c.isTrigger || own.Contains(c)) continue;
					float t;
					Bounds grown = new Bounds(c.bounds.center, c.bounds.size + b.size);
					if (RayBox(b.center, direction.normalized, grown, out t) && t <= distance)
						hits.Add(new RaycastHit { collider = c, distance = t, point = b.center + direction.normalized * t });
				}
			}
			return hits.ToArray();
		}

		/// <summary>
		/// A mask of -1 also hits the Ignore Raycast layer, unlike Unity's default mask, which
		/// leaves it out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray.origin, ray.direction, 0f, out hit, Mathf.Infinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Cast(ray.origin, ray.direction, 0f, out hit, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Cast(ray.origin, ray.direction, 0f, out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Cast(origin, direction, 0f, out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit hit; return Cast(origin, direction, 0f, out hit, maxDistance, layerMask); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Cast(origin, direction, radius, out hit, maxDistance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int layerMask) { return Cast(ray.origin, ray.direction, radius, out hit, maxDistance, layerMask); }
	}
}
