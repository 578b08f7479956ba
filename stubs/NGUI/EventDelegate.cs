// Stand-in for NGUI's EventDelegate: a C# callback in an onClick / onFinished list. Exceptions thrown
// by a handler are logged (as Unity logs them) and the remaining handlers still run.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	readonly Action mCall;

	public EventDelegate(Action call) { mCall = call; }

	public void Execute()
	{
		try { mCall(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}
}
