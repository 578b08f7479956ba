using UnityEngine;

//This script translates the attached GameObject (which is a particle effect) along a defined axis by a defined speed. 
//The initial rotation is randomized.
//The script is used as an example

public class CFX_Demo_Translate : MonoBehaviour
{
	public bool gravity = false;

	private Vector3 dir;
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	
	void Start () {
		dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
		// Each random angle is multiplied by its rotation component, so a zero keeps that axis at
		// zero. The default randomizes only Z.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
		}

	void Update () {
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
		
		}
	}
