// Stand-in for the Unity engine: ParticleEmitter (legacy) and ParticleSystem as plain holders (no particles are simulated).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
		public Vector3 worldVelocity;
		public Vector3 localVelocity;
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool loop = true;
		public bool playOnAwake = true;
		bool playing;
		int count;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing && count == 0; } }
		/// <summary>Particles emitted by Emit and not yet cleared.</summary>
		public int particleCount { get { return count; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { count = 0; }
		public void Emit(int n) { count += n; }
	}
}
