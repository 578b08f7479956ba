// Stand-in for UnityEngine's Animator and legacy Animation: they remember what they were asked to play
// (readable as Animator.currentState / Animation.currentClip); every state or clip lasts 1 second. A state's
// clip calls its animation events when it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float length { get { return 1f; } }
		public bool IsName(string name) { return name == state; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string currentState { get; private set; }

		// Animation events: the methods a state's clip calls on its object (through SendMessage) when it plays.
		public Dictionary<string, string[]> clipEvents = new Dictionary<string, string[]>();

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Enter(stateName); }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f) { Enter(stateName); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) { Enter(stateName); }
		void Enter(string stateName)
		{
			currentState = stateName;
			string[] events;
			if (clipEvents.TryGetValue(stateName, out events))
				foreach (string e in events) gameObject.SendMessage(e);
		}
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = currentState }; }
		public void Update(float deltaTime) { }
	}

	public class Animation : Behaviour
	{
		double startedAt = double.NegativeInfinity;
		public string currentClip { get; private set; }
		public bool isPlaying { get { return Time.now - startedAt < 1.0; } }
		public bool Play(string animation) { currentClip = animation; startedAt = Time.now; return true; }
		public bool IsPlaying(string name) { return isPlaying && name == currentClip; }
		public void Stop() { startedAt = double.NegativeInfinity; }
	}
}
