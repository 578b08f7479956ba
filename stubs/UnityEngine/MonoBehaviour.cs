// Stand-in for UnityEngine.MonoBehaviour and its scheduling: Invoke/CancelInvoke by name, coroutines
// (by IEnumerator or method name) and the yield instructions the game uses.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void OnStateChanged(bool nowOn) { Engine.Message(this, nowOn ? "OnEnable" : "OnDisable"); }
		internal override void OnInactive() { StopAllCoroutines(); }

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.InvokeCall { owner = this, name = methodName, due = Time.now + time });
		}
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName); }

		/// <summary>
		/// An item the Hero is not allowed to equip stays in the list, but its button is labelled
		/// and disabled.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCo(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			bool found;
			object r = Engine.Message(this, methodName, out found);
			if (!found || !(r is IEnumerator))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
				return null;
			}
			return Engine.StartCo(this, (IEnumerator)r, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines) if (ReferenceEquals(c.owner, this) && c.name == methodName) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool done, endOfFrame;
		internal int readyFrame;
		internal double readyTime;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// AsyncOperation has no isDone or progress in this stub, unlike Unity's.
	/// </summary>
	public class AsyncOperation : YieldInstruction { }
}
