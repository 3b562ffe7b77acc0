// Stand-in for the Unity engine: Camera (main camera lookup, screen rays) and Physics (no physics world: no hits).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active scene object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera")
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		/// <summary>Legacy name of main.</summary>
		public static Camera mainCamera { get { return main; } }

		/// <summary>A ray from the camera's position along its forward direction.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public static class Physics
	{
		/// <summary>There are no colliders to hit: always false with an empty hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}
}
