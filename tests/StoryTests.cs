using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Tutorial, story, new ally, share, review, debug, screenshot, notice and the helper components, with their refusals.
public class StoryTests : GameTest {

	const string Tutorial = "UI Root/TyutorealControoler/TextWindow/";

	// The newest scene root of that name.
	static GameObject Root(string name)
	{
		return EngineHost.RootObjects().FindLast(g => g.name == name);
	}

	// Runs the action with the console captured (the plugins and OpenURL print there).
	static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return log.ToString();
	}

	// At area 3 the beam kills the boss: area 4 (story event 1) is reached and Battle reloads.
	void ClearArea3()
	{
		Boot();
		Wait(1.2f);
		Click("UI Root/Magic/BeamButton");
		Wait(5.5f);
	}

	// Tutorial 0 pages with Next/Back, paging out closes and counts it, and tutorial 1 follows 10 s later.
	[Fact]
	public void TutorialPagesThroughItsGroupAndCountsTheClose()
	{
		SavedGame(2);
		PlayerPrefs.SetInt("TrainingTyutorealFlg0", 0);
		Boot();
		Wait(2.2f);
		Assert.Equal("Ready?\n\nLet's begin our fight against the enemy!", Text(Tutorial + "TextLabel"));
		Assert.Equal(GlobalParam.STEP.TURTREAL, GlobalParam.nowStep);
		Assert.True(GlobalParam.menuOpenFlg);
		Click(Tutorial + "NextButton");
		Assert.StartsWith("As the guiding spirit", Text(Tutorial + "TextLabel"));
		Click(Tutorial + "BackButton");
		Assert.StartsWith("Ready?", Text(Tutorial + "TextLabel"));
		Click(Tutorial + "NextButton");
		Click(Tutorial + "NextButton");
		Click(Tutorial + "NextButton");
		Assert.False(Shown(Tutorial));
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg0"));
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		Assert.False(GlobalParam.menuOpenFlg);
		Wait(10.1f);
		Assert.Equal("Looks like they're not doing too well.", Text(Tutorial + "TextLabel"));
	}

	// The first start plays the opening story; a tap shows the next line, Skip fades back to Battle.
	[Fact]
	public void OpeningStoryAdvancesOnATapAndSkipReturnsToBattle()
	{
		Boot();
		Assert.Equal("Event", EngineHost.SceneName);
		Assert.Equal(0, GlobalParam.storyMissonID);
		Assert.Equal(1, PlayerPrefs.GetInt("EndEventID"));
		Wait(1.5f);
		Assert.Equal("Skip", Text("UI Root/SkipButton/Label"));
		Assert.Equal(EventData.eventTextEn[0, 0], Text("UI Root/TextWindow2/Text"));
		EngineHost.SetMouseDown(new Vector3(320, 480, 0));
		EngineHost.Frame();
		Assert.Equal(EventData.eventTextEn[1, 0], Text("UI Root/TextWindow2/Text"));
		Click("UI Root/SkipButton");
		Assert.Equal(-1, GlobalParam.storyMissonID);
		Assert.True(Shown("UI Root/BlackEff"));
		Wait(1.3f);
		Assert.Equal("Battle", EngineHost.SceneName);
		Assert.Equal("AREA 1", Text("UI Root/Battle/AreaLabel"));
	}

	// Clearing area 3 (story event 1) brings Rachael into slot 1 with starter gear, announced after the reload.
	[Fact]
	public void ClearingArea3BringsRachaelWithHerStarterGear()
	{
		SavedGame(3);
		ClearArea3();
		Assert.Equal("1", PlayerPrefs.GetString("unitLevel1"));
		Assert.True(PlayerPrefs.GetInt("UnitItem1_0") >= 0);
		Assert.True(PlayerPrefs.GetInt("UnitItem1_1") >= 0);
		Assert.Equal(2, PlayerPrefs.GetInt("EndEventID"));
		Assert.Equal("[ffcc00]Tomboy Princess Rachael[-] joined your party.", Text("UI Root/AddMemberWindow/Label"));
		Assert.Equal(GlobalParam.STEP.TURTREAL, GlobalParam.nowStep);
		Click("UI Root/AddMemberWindow/CloseButton");
		Assert.False(Shown("UI Root/AddMemberWindow"));
		Assert.False(GlobalParam.addMemberFlg);
		Assert.False(GlobalParam.menuOpenFlg);
		Assert.True(GameHost.FindActive("UI Root/Battle/Units/Unit1").GetComponent<UIButton>().enabled);
		Assert.NotNull(Root("ch" + UnitData.UnitDatas[4, 0].ToString("D3") + "(Clone)"));
	}

	// Share hands the screenshot and the English post to the share sheet; with the menu open it does nothing.
	[Fact]
	public void ShareSendsTheScreenshotWithThePostButNotUnderTheMenu()
	{
		SavedGame(10);
		string image = Path.Combine(Application.persistentDataPath, "image.png");
		File.Delete(image);
		Boot();
		Wait(1.2f);
		string printed = Printed(() => {
			Click("UI Root/MenuBar/MenuButton");
			Click("UI Root/ShareButton");
			Wait(0.1f);
		});
		Assert.DoesNotContain("Share", printed);
		Assert.False(File.Exists(image));
		Click("UI Root/Menu/CloseButton");
		printed = Printed(() => {
			Click("UI Root/ShareButton");
			Wait(0.1f);
		});
		Assert.Contains("Share (Knights of Dungeon): I'm playing Killing Time Heroes! \nhttps://heroes-en.example/ [image 1x1]", printed);
		Assert.True(File.Exists(image));
		File.Delete(image);
	}

	// From area 45 the review prompt opens the store page and closes; after a restart it is not asked again.
	[Fact]
	public void ReviewIsAskedOnceFromArea45()
	{
		SavedGame(45);
		Boot();
		Wait(1.2f);
		Assert.Equal("Thank you for\nplaying so far!\n\nWould you care to\nwrite a review?", Text("UI Root/ScialWindow/Label"));
		Assert.Equal("Close", Text("UI Root/ScialWindow/CloseButton/Label"));
		Assert.Equal(1, PlayerPrefs.GetInt("SocialWindowFlg"));
		Assert.True(GlobalParam.menuOpenFlg);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=YOUR_APP_ID", Printed(() => Click("UI Root/ScialWindow/ReviewButton")));
		Click("UI Root/ScialWindow/CloseButton");
		Assert.False(Shown("UI Root/ScialWindow"));
		Assert.False(GlobalParam.menuOpenFlg);
		Restart();
		Boot();
		Wait(1.2f);
		Assert.False(Shown("UI Root/ScialWindow"));
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
	}

	// The panel hides and shows, adds 400B gold, sets 100000 diamonds, turns the page, raises saved levels only and gives a typed row's item (a worn one's index lists nothing).
	[Fact]
	public void DebugPanelTogglesAddsGoldDiamondsAndLevels()
	{
		SavedGame(2);
		Boot();
		Wait(1.2f);
		Click("UI Root/DebugProgram/ShowDebugButton");
		Assert.False(Shown("UI Root/DebugProgram/DebugPanel"));
		Click("UI Root/DebugProgram/ShowDebugButton");
		double gold = GlobalParam.haveGold;
		Click("UI Root/DebugProgram/DebugPanel/Page0/GoldAddButton");
		Assert.True(GlobalParam.haveGold >= gold + 400000000000);
		Click("UI Root/DebugProgram/DebugPanel/Page0/ParkPointButton");
		Assert.Equal(100000, PlayerPrefs.GetInt("ParkPoint"));
		Click("UI Root/DebugProgram/DebugPanel/NextPageButton");
		Assert.False(Shown("UI Root/DebugProgram/DebugPanel/Page0"));
		Click("UI Root/DebugProgram/DebugPanel/Page1/LevelUpButton");
		Assert.Equal("2", PlayerPrefs.GetString("unitLevel0"));
		Assert.False(PlayerPrefs.HasKey("unitLevel1"));
		GameHost.Type("UI Root/DebugProgram/DebugPanel/Page1/ItemInput 0");
		Click("UI Root/DebugProgram/DebugPanel/Page1/ItemGetButton");
		Assert.Equal(0, GlobalParam.itemHaveNum);
		GameHost.Type("UI Root/DebugProgram/DebugPanel/Page1/ItemInput 12");
		Click("UI Root/DebugProgram/DebugPanel/Page1/ItemGetButton");
		Assert.Equal(1, GlobalParam.itemHaveNum);
		Assert.Equal(12, GetState.ItemIndexData(GetState.haveItemDataList[0].itemIndex)[0]);
	}

	// Space saves a time-stamped PNG under the data folder.
	[Fact]
	public void SpaceKeySavesATimeStampedScreenshot()
	{
		SavedGame(2);
		Boot();
		string before = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
		EngineHost.SetKeyDown(KeyCode.Space);
		EngineHost.Frame();
		string after = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
		string[] shots = Array.FindAll(Directory.GetFiles(Application.dataPath, "*.png"), f => string.CompareOrdinal(Path.GetFileNameWithoutExtension(f), before) >= 0 && string.CompareOrdinal(Path.GetFileNameWithoutExtension(f), after) <= 0);
		Assert.Single(shots);
		File.Delete(shots[0]);
	}

	// The notice says prestige is locked before area 51, OK closes it; a failed video load shows notice 4.
	[Fact]
	public void NoticeTellsPrestigeIsLockedAndAFailedVideo()
	{
		SavedGame(10);
		Boot();
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/PrestigeButton");
		Assert.Equal("The prestige system is available after completing Area 50.", Text("UI Root/ArratWindow/Text"));
		Assert.Equal("OK", Text("UI Root/ArratWindow/Button/Label"));
		Assert.True(GlobalParam.arratWindowOopenFlg);
		Click("UI Root/ArratWindow/Button");
		Assert.False(Shown("UI Root/ArratWindow"));
		Assert.False(GlobalParam.arratWindowOopenFlg);
		GoogleMobileAd.OnRewardedVideoAdFailedToLoad(0);
		Assert.Equal("Unable to load video. Please try again from a location with good reception.", Text("UI Root/ArratWindow/Text"));
		Assert.False(Shown("UI Root/Yousei/YouseiWindow"));
	}

	// The heal ball turns 40 deg/s, the idle-gold effect rises then stops at 1.5 s, a death effect goes with its particles.
	[Fact]
	public void EffectsRotateStopAndRemoveThemselves()
	{
		SavedGame(10);
		PlayerPrefs.SetString("SleepBunasGold", "5000");
		PlayerPrefs.SetString("unitLevel0", "500");
		Boot();
		Wait(1.2f);
		Click("UI Root/Battle/Units/Unit0");
		Wait(0.1f);
		Transform heal = Root("ch000(Clone)").GetComponent<CharacterControoler>().healBall.transform;
		float turn = heal.eulerAngles.y;
		Wait(0.5f);
		Assert.Equal((turn + 20) % 360, heal.eulerAngles.y, 1);
		Click("UI Root/IdleGoldButton");
		GameObject gold = Root("SleepGoldEff(Clone)");
		float y = gold.transform.position.y;
		Wait(1f);
		Assert.True(gold.transform.position.y > y + 0.9f);
		Assert.True(gold.GetComponent<ParticleSystem>().IsAlive(true));
		Wait(0.6f);
		Assert.False(gold.GetComponent<ParticleSystem>().IsAlive(true));
		Assert.False(gold.GetComponent<CFX_Demo_Translate>().enabled);
		GameObject seen = Root("DeadEff(Clone)"), dead = seen;
		for (int i = 0; i < 300 && (dead == null || ReferenceEquals(dead, seen)); i++) {
			EngineHost.Frame();
			dead = Root("DeadEff(Clone)");
		}
		Assert.NotNull(dead);
		Wait(1.7f);
		Assert.True(dead == null);
	}

	// UI height 480 on 640x960, camera raised to fit, clouds drift, the fairy animates, HP bars take depths from their units' z, the gold label rolls up, then (the menu stops the income) down and settles at 0.
	[Fact]
	public void SceneHelpersFitTheScreenDriftCloudsAnimateTheFairyAndRollTheGold()
	{
		SavedGame(10);
		GlobalParam.adShowFlg = true;
		Boot();
		Assert.Equal(480, EngineHost.Find<UIRoot>().manualHeight);
		Assert.Equal(12.99f, Camera.main.transform.position.y, 2);
		float x = EngineHost.Find<CloudMove>().transform.position.x;
		Wait(1.1f);
		Assert.True(EngineHost.Find<CloudMove>().transform.position.x > x);
		Assert.Equal("yousei0", EngineHost.Find<fearyAnimation>().texture.spriteName);
		Wait(0.2f);
		Assert.Equal("yousei1", EngineHost.Find<fearyAnimation>().texture.spriteName);
		Click("UI Root/DebugProgram/DebugPanel/Page0/GoldAddButton");
		Assert.NotEqual(GlobalParam.NumChangeString(GlobalParam.haveGold), Text("UI Root/Gold/GoldLabel"));
		Wait(8f);
		Assert.Equal(GlobalParam.NumChangeString(GlobalParam.haveGold), Text("UI Root/Gold/GoldLabel"));
		List<int> depths = new List<int>();
		foreach (CharacterControoler unit in EngineHost.RootObjects().ConvertAll(g => g.GetComponent<CharacterControoler>()).FindAll(c => c != null)) {
			depths.Add(unit.HPBar.GetComponent<DespChenger>().sprite[0].depth);
		}
		Assert.True(depths.Distinct().Count() > 1);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/DebugProgram/DebugPanel/Page0/GoldResetButton");
		Wait(8f);
		Assert.Equal("0", Text("UI Root/Gold/GoldLabel"));
		EngineHost.Frame();
		Assert.Equal("0", Text("UI Root/Gold/GoldLabel"));
	}

	// Rule: a tutorial called while another is open (the first battle's, while idle gold's opens at launch) is dropped; the open one keeps its page.
	[Fact]
	public void TutorialCalledWhileOneIsOpenIsIgnored()
	{
		SavedGame(2);
		PlayerPrefs.SetInt("TrainingTyutorealFlg0", 0);
		PlayerPrefs.SetInt("TrainingTyutorealFlg11", 0);
		PlayerPrefs.SetString("SleepBunasTime", DateTime.Now.AddMinutes(-30.2).Ticks.ToString());
		Boot();
		Wait(2.2f);
		Assert.NotEqual("0", PlayerPrefs.GetString("SleepBunasGold"));
		Assert.StartsWith("Your heroes will continue", Text(Tutorial + "TextLabel"));
		Click(Tutorial + "NextButton");
		Click(Tutorial + "NextButton");
		Assert.False(Shown(Tutorial));
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg11"));
		Assert.Equal(0, PlayerPrefs.GetInt("TrainingTyutorealFlg0"));
	}

	// Rule: Skip acts once; a second tap plays no click and the load still follows the first tap.
	[Fact]
	public void StorySkipActsOnce()
	{
		Boot();
		Wait(1.5f);
		Click("UI Root/SkipButton");
		AudioSource click = EngineHost.Find<SoundController>().seAudio[0];
		Assert.True(click.isPlaying);
		click.Stop();
		Wait(1f);
		Click("UI Root/SkipButton");
		Assert.False(click.isPlaying);
		Wait(0.3f);
		Assert.Equal("Battle", EngineHost.SceneName);
	}

	// Rule: a slot that already has a level gets no second set of starter items (its level drops to 1).
	[Fact]
	public void LevelledSlotGetsNoSecondStarterGear()
	{
		SavedGame(3);
		PlayerPrefs.SetString("unitLevel1", "7");
		ClearArea3();
		Assert.Equal("[ffcc00]Tomboy Princess Rachael[-] joined your party.", Text("UI Root/AddMemberWindow/Label"));
		Assert.Equal("1", PlayerPrefs.GetString("unitLevel1"));
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem1_0"));
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem1_1"));
	}
}
