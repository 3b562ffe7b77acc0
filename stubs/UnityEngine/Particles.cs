// Stand-in for the Unity engine: ParticleEmitter (legacy) and ParticleSystem as plain holders (no particles are simulated).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public Vector3 worldVelocity;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>No particles are simulated, so there are none to clear.</summary>
		public void Clear() { }
	}
}
