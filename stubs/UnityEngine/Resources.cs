// Stand-in for UnityEngine.Resources: Load returns what the host registered under the path
// (EngineHost.RegisterPrefab), or null.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

		public static Object Load(string path) { Object o; return registry.TryGetValue(path, out o) ? o : null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
