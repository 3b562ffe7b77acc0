// Stand-in for the Unity engine: Rigidbody, joints, colliders and collisions as plain holders (no physics simulation).
namespace UnityEngine
{
	public enum ForceMode { VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 centerOfMass;
		public Vector3 inertiaTensor = Vector3.one;

		/// <summary>Velocity change for a push over one fixed step: an acceleration acts for the step, a velocity change at once.</summary>
		static Vector3 Change(Vector3 v, ForceMode mode)
		{
			return mode == ForceMode.Acceleration ? v * Time.fixedDeltaTime : v;
		}

		public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 w = angularVelocity + Change(torque, mode);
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
