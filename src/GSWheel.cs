using UnityEngine;

/// <summary>
/// Drives one physics wheel: a hinge motor for throttle and braking, a brief squash of the local
/// scale on hard impacts, and dust and trail emitters placed at the contact point.
/// </summary>
public class GSWheel : MonoBehaviour 
{
	public ParticleEmitter dust;	
	public ParticleEmitter trail;
	
	/// <summary>
	/// in contact with the ground
	/// </summary>
	public bool inContact;
	
	private Rigidbody _rigidbody;
	private Transform _transform;
	
	private HingeJoint joint;
	private FixedJoint fixedJoint;
	
	private Transform dustTransform;
	private Transform trailTransform;
		
	/// <summary>
	/// Never assigned.
	/// </summary>
	private float PiR2;//2pi(radius)
	/// <summary>
	/// throttle input
	/// </summary>
	public float throttle;
	
	/// <summary>
	/// brake input
	/// </summary>
	public float brake;
	public float MotorPower = 3;

	
	void Awake()
	{
		useGUILayout = false;
		
		_rigidbody = rigidbody;
		_transform = transform;
		
		// A high cap so the throttle target velocity is not clipped by the default angular
		// velocity limit.
		_rigidbody.maxAngularVelocity = 3000;
		joint = GetComponent<HingeJoint>();
		
		// change the center of mass and inertia tensor to improve handling
		rigidbody.centerOfMass = Vector3.zero;
		
		// a low inertia tensor will make the wheel go round faster - because it has less resistance to the applied torque.
		rigidbody.inertiaTensor = new Vector3(0.5f,0.5f,0.5f);
		
		// no angular drag for wheels
		rigidbody.angularDrag = 0;
	}

	void Start()
	{
		dustTransform = dust.transform;
		
		//simulate static disabling
		dust.emit = false;
		
		// Fetched again here because Awake and Start both read the same HingeJoint.
		joint = GetComponent<HingeJoint>();
		
		if(trail)
		{
			trailTransform = trail.transform;
			trail.emit = false;
		}

	}
		
	void OnDisable()
	{
	}
	
	//make this wheel shadow
	void BecameShadow()
	{
		//destroy 
		Destroy(dust.gameObject);
		if(trail)
			Destroy(trail.gameObject);
		
		//and ourself
		Destroy(joint);
		Destroy(_rigidbody);
		Destroy(this);
	}
	
	void FixedUpdate()
	{				
		// check if we are braking
		joint.useMotor = false;
		// Braking only applies while touching the ground and while the hinge has a body attached;
		// in the air the brake input has no effect.
		if (inContact && brake > 0.01f && joint.connectedBody)
		{
			JointMotor motor = new JointMotor();
			motor.force = MotorPower;	
			// Target velocity 0 with freeSpin off makes the motor hold the wheel still, which acts
			// as the brake.
			motor.targetVelocity = 0;
			motor.freeSpin = false;
			joint.motor = motor;
			joint.useMotor = true;
		}
		else if (throttle > 0.01f)
		{
			JointMotor motor = new JointMotor();
			motor.force = MotorPower;
			motor.targetVelocity = throttle;
			motor.freeSpin = true;
			joint.motor = motor;
			joint.useMotor = true;
		}
		
		// Squash recovery: each physics step closes half the gap to full scale. For example 0.6
		// becomes 0.8, then 0.9, so it eases back rather than snapping.
		if(_transform.localScale.x < Vector3.one.x)
		{
			_transform.localScale = Vector3.MoveTowards(_transform.localScale, Vector3.one, (1 - _transform.localScale.x ) * 0.5f);
		}
		else
		{
			_transform.localScale = Vector3.one;
		}
	}
	
	void OnCollisionEnter(Collision coll)
	{
		inContact = true;
		updateDust(coll);
		UpdateWheel(coll);
	}
	
	void UpdateWheel(Collision coll)
	{
		// Only the impulse component along the contact normal counts, so sliding contact does not
		// squash the wheel.
		Vector3 impulse = Vector3.Project(coll.impactForceSum, coll.contacts[0].normal);
		float mg = impulse.magnitude;
		if(mg > 2){
			// This simplifies to mg/100, clamped to the 0..1 range. An impulse of 30 shrinks every
			// axis by 0.3, and 100 or more shrinks it by 1.
			float strength = Mathf.Clamp01(1 - (100-mg)/100);
			_transform.localScale -= new Vector3(strength,strength,strength);
		}
	}
	
	void OnCollisionStay(Collision coll)
	{
		inContact = true;
		updateDust(coll);
		UpdateWheel(coll);
	}

	void OnCollisionExit(Collision coll)
	{
		inContact = false;
		dust.emit = false;
		if(trail)
			trail.emit = false;
	}
	
	void updateDust(Collision coll)
	{
		ContactPoint contact = coll.contacts[0];
		
		Vector3 tangSpeed = _rigidbody.GetPointVelocity(contact.point);
		
		// project speed in tangent plane
		tangSpeed -= Vector3.Project(tangSpeed, contact.normal) * 1.1f;
		
		// show dust
		float speed = tangSpeed.magnitude;
		
		if (speed > 0 && dustTransform)
		{
			
			dustTransform.position = contact.point;			
			
			dust.emit = true;
			dust.minEmission = tangSpeed.magnitude * 10;
			dust.maxEmission = dust.minEmission * 1.5f;
			dust.worldVelocity = tangSpeed + Vector3.up * speed * 0.2f;
			if(trail)
			{
				trailTransform.position = contact.point;
				trail.emit = true;
				trail.minEmission = tangSpeed.magnitude * 20;
				trail.maxEmission = trail.minEmission * 1.5f;
				trail.worldVelocity = tangSpeed.normalized;
			}
		}
		else
		{
			dust.emit = false;
			
			if(trail)
				trail.emit = false;
		}
	}
}
