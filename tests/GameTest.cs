using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh start of the app: an empty save file, the game's statics at their
/// initial values, the scenes registered as the start registers them.
/// </summary>
public abstract class GameTest : IDisposable {

	protected readonly string prefsPath;

	protected GameTest()
	{
		prefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("GAME_PREFS_PATH", prefsPath);
		FreshStart();
	}

	// What a new start of the app has: the game's statics at their initial values, the engine
	// reset with the save file read again, the scenes registered.
	static void FreshStart()
	{
		if (initial == null) {
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in typeof(GlobalParam).Assembly.GetTypes()) {
				if (type.IsGenericTypeDefinition) {
					continue;
				}
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsLiteral && !field.IsInitOnly) {
						initial.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in initial) {
			pair.Key.SetValue(null, Copy(pair.Value));
		}
		EngineHost.Reset();
		Scenes.Register();
	}

	static List<KeyValuePair<FieldInfo, object>> initial;

	// Arrays and lists are copied, so a test's changes never reach the initial values.
	static object Copy(object value)
	{
		if (value is Array) {
			return ((Array)value).Clone();
		}
		if (value is IList && value.GetType().IsGenericType) {
			return Activator.CreateInstance(value.GetType(), value);
		}
		return value;
	}

	// Quits the game as the start's quit does and starts the app again on the same save file; Boot
	// then loads its first scene.
	protected static void Restart()
	{
		EngineHost.Quit();
		FreshStart();
	}

	// Boots the game as the start does: Battle, then the frames that follow.
	protected void Boot()
	{
		EngineHost.LoadScene("Battle");
		EngineHost.Frame();
	}

	// A save past the first run at the given area: the opening story and the stories up to that
	// area seen, every tutorial closed once.
	protected static void SavedGame(int area)
	{
		GetState.GameDataInstance();
		PlayerPrefs.SetInt("OpningEvenEndFlg", 1);
		PlayerPrefs.SetInt("checkTyutorealFlg", 1);
		PlayerPrefs.SetInt("prestagePointAddFlg", 1);
		PlayerPrefs.SetInt("EndWinCount", 1);
		PlayerPrefs.SetInt("ClearArea", area);
		PlayerPrefs.SetInt("GiftMissonProgress8", area);
		int seen = 0;
		while (seen < EventData.eventCntorrolData.GetLength(0) && EventData.eventCntorrolData[seen, 2] <= area) {
			seen++;
		}
		PlayerPrefs.SetInt("EndEventID", seen);
		for (int i = 0; i < 14; i++) {
			PlayerPrefs.SetInt("TrainingTyutorealFlg" + i, 1);
		}
	}

	protected static string Text(string path)
	{
		return LabelAt(path).text;
	}

	protected static void Wait(float seconds)
	{
		EngineHost.Run(seconds);
	}

	protected static void Click(string path)
	{
		Assert.StartsWith("clicked", GameHost.Click(path));
	}

	protected static bool Shown(string path)
	{
		return GameHost.FindActive(path) != null;
	}

	protected static UILabel LabelAt(string path)
	{
		GameObject obj = GameHost.FindActive(path);
		Assert.NotNull(obj);
		return obj.GetComponent<UILabel>();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		File.Delete(prefsPath);
	}
}
