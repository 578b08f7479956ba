using UnityEngine;

//An orbiting camera
//The script defines the rotating speed and the rotation center
public class CFX_Demo_RotateCamera : MonoBehaviour
{
	/// <summary>
	/// Static, so one toggle pauses every orbiting camera.
	/// </summary>
	public static bool rotating = true;
	
	public Transform rotationCenter;
	public float speed = 30;
	
	void Update ()
	{
		if (rotating)
		transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
