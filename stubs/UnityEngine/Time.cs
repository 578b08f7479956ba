// Stand-in for UnityEngine.Time: game time advances by EngineHost.FrameSeconds * timeScale per frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; } = EngineHost.FrameSeconds;
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
	}
}
