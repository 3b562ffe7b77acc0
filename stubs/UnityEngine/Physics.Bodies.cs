// Stand-in for the Unity engine: Rigidbody, joints, colliders and collisions as plain holders (no physics simulation).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 centerOfMass;
		public Vector3 inertiaTensor = Vector3.one;

		/// <summary>Velocity change for a push in the given mode over one fixed step (mass 1; divisor: inertia per axis).</summary>
		static Vector3 Change(Vector3 v, Vector3 divisor, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				v = new Vector3(v.x / divisor.x, v.y / divisor.y, v.z / divisor.z);
			return mode == ForceMode.Force || mode == ForceMode.Acceleration ? v * Time.fixedDeltaTime : v;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, Vector3.one, mode); }

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			Vector3 w = angularVelocity + Change(torque, inertiaTensor, mode);
			angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position);
		}
	}

	public struct JointMotor
	{
		public float targetVelocity;
		public float force;
		public bool freeSpin;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class HingeJoint : Joint
	{
		public JointMotor motor;
		public bool useMotor;
	}

	public class FixedJoint : Joint { }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	/// <summary>A contact report; the player and tests fill it in.</summary>
	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 impactForceSum;
	}
}
