// Stand-in for the share plugin's AndroidSocialGate: prints what would be shared to standard output.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void ShareTwitterGif(string gifPath, string message)
	{
		System.Console.WriteLine("Share to Twitter: " + message + " [image " + gifPath + "]");
	}

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		System.Console.WriteLine("Share (" + caption + "): " + message + (texture != null ? " [image " + texture.width + "x" + texture.height + "]" : ""));
	}
}
