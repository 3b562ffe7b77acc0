using UnityEngine;

/// <summary>
/// Spins its transform about axis at speed degrees a second, in local space when localy is set,
/// else about the world axis.
/// </summary>
public class Rotation : MonoBehaviour
{
	public Vector3 axis;
	public float speed;
	public bool localy;

	private Transform _transform;

	protected void Awake()
	{
		_transform = transform;
	}

	protected void Update()
	{
		float angle = speed * Time.deltaTime;
		if (localy)
		{
			_transform.Rotate(axis, angle);
		}
		else
		{
			_transform.RotateAround(axis, angle);
		}
	}
}
