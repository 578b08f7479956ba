// Stand-in for UnityEngine's Animator and legacy Animation: no animation; every state lasts 1 second,
// and a state's clip calls its animation events when it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float length { get { return 1f; } }
	}

	public class Animator : Behaviour
	{
		// Animation events: the methods a state's clip calls on its object (through SendMessage) when it plays.
		public Dictionary<string, string[]> clipEvents = new Dictionary<string, string[]>();

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Enter(stateName); }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f) { Enter(stateName); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) { Enter(stateName); }
		public void SetBool(string name, bool value) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public void Update(float deltaTime) { }

		void Enter(string stateName)
		{
			string[] events;
			if (clipEvents.TryGetValue(stateName, out events))
				foreach (string e in events) gameObject.SendMessage(e);
		}
	}

	public class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}
}
