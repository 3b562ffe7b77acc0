// Stand-in for the Unity engine: Ray, RaycastHit and Touch.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }

		public Vector3 origin { get; set; }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
		public override string ToString() { return "Origin: " + origin + ", Dir: " + _direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}

	/// <summary>A finger on the screen; settable so that the player and tests can feed Input.touches.</summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}
}
