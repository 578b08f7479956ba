// Stand-in for UnityEngine.ParticleSystem: no particles, only the play state. A system plays when its
// object becomes active or on Play(), and is alive until Stop() or, unless it loops,
// until `duration` (1 s) of game time has passed.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool enableEmission = true;
		public int maxParticles = 1000;
		bool playing;
		double startedAt;

		public bool isPlaying { get { return playing && (loop || Time.now - startedAt < duration); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { ForAll(withChildren, p => { p.playing = true; p.startedAt = Time.now; }); }
		public void Stop(bool withChildren = true) { ForAll(withChildren, p => p.playing = false); }
		public void Clear(bool withChildren = true) { }
		public bool IsAlive(bool withChildren = true)
		{
			if (isPlaying) return true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p.isPlaying) return true;
			return false;
		}

		void ForAll(bool withChildren, System.Action<ParticleSystem> a)
		{
			a(this);
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
		}

		internal override void OnStateChanged(bool nowOn)
		{
			if (nowOn) Play(false);
			if (!nowOn) playing = false;
		}
	}
}
