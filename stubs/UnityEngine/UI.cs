// Stand-in for the UnityEngine.UI namespace: the game only imports it (using UnityEngine.UI;).
namespace UnityEngine.UI
{
	internal static class Placeholder { }
}
