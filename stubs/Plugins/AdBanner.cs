// Stand-in for the ads plugin's banner part on the ADController object: receives ShowBanner/HideBanner
// and prints when the banner is shown or hidden. No ads.
using UnityEngine;

public class AdBanner : MonoBehaviour
{
	public bool shown { get; private set; }

	void ShowBanner() { Set(true); }
	void HideBanner() { Set(false); }

	void Set(bool show)
	{
		if (show != shown) System.Console.WriteLine(show ? "Banner ad shown" : "Banner ad hidden");
		shown = show;
	}
}
