// Stand-in for Unity's engine: ParticleSystem. No particles are simulated or emitted; it keeps its start values.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 5f;

		public void Play() { }
		public void Stop() { }
		public void Emit(int count) { }
	}
}
