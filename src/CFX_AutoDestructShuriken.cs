using UnityEngine;
using System.Collections;

//Attach this script to an instantiated particle system, and it'll kill it when
//all particles will disappear
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	/// <summary>
	/// when true, the instance is deactivated
	/// when false, the instance is destroyed
	/// </summary>
	public bool OnlyDeactivate;

	void OnEnable ()
	{
		// Runs on every enable, so a reactivated instance is checked again.
		StartCoroutine ("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();

		while(true && ps!=null){
			// Polls every half second, so removal can lag the last particle by up to 0.5 seconds.
			// IsAlive(true) also counts child systems.
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
					this.gameObject.SetActive(false);
				else
					GameObject.Destroy(this.gameObject);				
					
				break;
			}
		}
	}
}
