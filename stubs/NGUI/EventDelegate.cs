// Stand-in for NGUI's EventDelegate: a callback in an onClick / onFinished list, either a C# delegate
// or, as NGUI serializes it, a target script plus method name (and arguments); the second form is
// remapped to the copy when its object is instantiated. Exceptions thrown by a handler are logged (as
// Unity logs them) and the remaining handlers still run.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate : IRemappable
{
	readonly Action mCall;
	readonly MonoBehaviour mTarget;
	readonly string mMethodName;
	readonly object[] mArgs;

	public EventDelegate(Action call) { mCall = call; }
	public EventDelegate(MonoBehaviour target, string methodName, params object[] args)
	{
		mTarget = target;
		mMethodName = methodName;
		mArgs = args ?? new object[0];
	}


	public void Execute()
	{
		if (mCall == null)
		{
			if (mTarget == null) return;
			bool found;
			Engine.Message(mTarget, mMethodName, out found, mArgs);
			if (!found) Debug.LogError("EventDelegate: " + mTarget.GetType().Name + "." + mMethodName + " not found");
			return;
		}
		try { mCall(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}

	object IRemappable.Remap(Func<UnityEngine.Object, UnityEngine.Object> map)
	{
		return mCall != null || ReferenceEquals(mTarget, null) ? this : new EventDelegate((MonoBehaviour)map(mTarget), mMethodName, mArgs);
	}
}
