using UnityEngine;

//Attach to a gameObject to rotate it along any axis at a defined speed
public class CFX2_AutoRotate : MonoBehaviour {

	public Vector3 speed = new Vector3(0, 40, 0);

void Update () {
		// Degrees per second on each axis. The default turns Y by 40 each second.
		transform.Rotate(speed * Time.deltaTime);
}
}
