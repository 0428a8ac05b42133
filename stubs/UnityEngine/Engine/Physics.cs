// Stand-in for the Unity engine (colliders, Rigidbody, RigidbodyConstraints, CharacterController, Physics): plain
// .NET code so the client runs without the engine. There is no scene geometry here: casts hit nothing, bodies keep
// the values they are given, and a CharacterController moves its transform without collisions.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		FreezeRotationZ = 64,
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves along the ground plane by speed (units per second) for this frame; always grounded.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			var velocity = new Vector3(speed.x, 0f, speed.z);
			transform.position = transform.position + velocity * Time.deltaTime;
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public sealed class Rigidbody : Component
	{
		const float FixedStep = 0.02f;

		Vector3 m_AngularVelocity;

		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		/// <summary>Adds the force to the velocity over one fixed step (unit mass); nothing integrates it further.</summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
			{
				velocity = velocity + force * FixedStep;
			}
		}

		public void AddTorque(Vector3 torque)
		{
			if (!isKinematic)
			{
				m_AngularVelocity = m_AngularVelocity + torque * FixedStep;
			}
		}
	}

	public sealed class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			return false;
		}
	}
}
