using System;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Registers the scenes and prefabs, loads Battle, runs frames and
/// reads the player's commands, one a line, until quit or end of input.
/// </summary>
public static class Program {

	public static void Main(string[] args)
	{
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!GameHost.Command(line, Console.Out)) {
				break;
			}
		}
		GameHost.Stop();
	}
}
