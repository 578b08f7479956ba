using UnityEngine;

/// <summary>
/// The scene registry: Battle and Event are built in code from the objects the game's code uses.
/// Each part first creates its objects, then wires its fields (EngineHost.Find finds the other
/// parts' components), as a Unity scene holds them before Awake runs.
/// </summary>
public static class Scenes {

	public static void Register()
	{
		Prefabs.Register();
		EngineHost.RegisterScene("Battle", BuildBattle);
		EngineHost.RegisterScene("Event", EventScene.Build);
	}

	static void BuildBattle()
	{
		BattleCore.Create();
		BattleMenus.Create();
		BattleExtras.Create();
		BattleCore.Wire();
		BattleMenus.Wire();
		BattleExtras.Wire();
	}
}
