/*
 * Raises the camera to a height where, given its field of view and the screen's aspect ratio, a
 * span of 10 units fills the screen width, keeping its x and z.
 */
using UnityEngine;

public class CameraControoler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Camera camera = this.gameObject.GetComponent<Camera>();          

		float y = focalLength(camera.fieldOfView, 10);
		camera.transform.position  = new Vector3(this.transform.position.x, y, this.transform.position.z);
	}
	
        
        private float focalLength(float fov, float aperture)
        {
            float fltRadian = fov / 2 * Mathf.Deg2Rad;
			
            float flLength = 0.5f / (Mathf.Tan(fltRadian) / aperture);
			
			// Scaling by height/width makes the 10 units fit the width rather than the height; on
			// a 1920x1080 screen the distance is multiplied by 0.5625.
			flLength *= (float)Screen.height / Screen.width;
			
            return flLength;
        }
}
