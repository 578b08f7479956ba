using UnityEngine;
using System.Collections;

//This script restarts the child particle systems one frame after they are reenabled
public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;
	
	void OnEnable ()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems)
		{
			// Stopped and cleared children restart from empty when played one frame later.
			ps.Stop(true);
			ps.Clear(true);
		}
		
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame ()
	{
		yield return null;
		foreach(ParticleSystem ps in systems)
		{
			ps.Play(true);
		}
	}
}
