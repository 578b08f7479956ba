// Stand-in for UnityEngine's AudioSource and AudioListener: playback state only, no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour { }
}
