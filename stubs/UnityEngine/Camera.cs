// Stand-in for UnityEngine.Camera. No rendering. Camera.main is the enabled Camera on an active object
// tagged "MainCamera". ScreenPointToRay(p) maps the screen onto the ground plane y = 0: the ray starts
// at the camera position and passes through the ground point
//   x = cam.x + (p.x / Screen.width - 0.5) * 20,  y = 0,  z = cam.z + (p.y / Screen.height) * 10
// (so the full 640x960 screen covers a 20 x 10 patch of ground in front of the camera).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.live)
					if (c is Camera && c.on && !c.destroyed && c.gameObject.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}
		public static Camera current { get { return Engine.renderingCamera != null ? Engine.renderingCamera : main; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 cam = transform.position;
			Vector3 ground = new Vector3(cam.x + (p.x / Screen.width - 0.5f) * 20f, 0f, cam.z + p.y / Screen.height * 10f);
			return new Ray(cam, ground - cam);
		}
	}
}
