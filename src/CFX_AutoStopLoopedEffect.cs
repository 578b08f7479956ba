using UnityEngine;

//Attach this script to a looped particle system, and it'll stop it automatically
//It also disables a CFX_Demo_Translate component on the same object
[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float _timer;

	/// <summary>
	/// The countdown restarts on every enable, so a reused instance stops again.
	/// </summary>
	void OnEnable () {_timer = effectDuration;}

	void Update ()
	{
		if (_timer > 0)
		{
			_timer -= Time.deltaTime;
			
			// Runs once, because the timer stays at or below zero afterwards.
			if (_timer <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				
				CFX_Demo_Translate comp = gameObject.GetComponent<CFX_Demo_Translate>();
				if (comp != null) comp.enabled = false;
			}
		}
	}
}
