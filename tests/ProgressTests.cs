/*
 * Covers prestige, prestige powers, formations, settings, gift missions, the diamond shop and
 * help. Each test drives a booted save through GameHost and reads back PlayerPrefs keys,
 * GlobalParam fields and the engine's Application and QualitySettings values.
 * ProgressTestBase.Menu adds two flags to SavedGame's, boots, waits and opens the menu, so each
 * test writes its own save keys before calling it. A refusal is checked by GameHost.Click
 * returning text that starts with button disabled, and then by keys that did not move.
 */
using UnityEngine;
using Xunit;

// Shared by ProgressTests and RuleTests: the save booted (review asked, stars migrated), the menu opened.
public abstract class ProgressTestBase : GameTest {

	protected void Menu()
	{
		// Both flags are written before Boot so that the boot reads them with the rest of the
		// save.
		PlayerPrefs.SetInt("SocialWindowFlg", 1);
		PlayerPrefs.SetInt("prestagePointAddFlg", 1);
		Boot();
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
	}
}

// Prestige, prestige powers, formation, settings, gift missions, the diamond shop, help.
public class ProgressTests : ProgressTestBase {

	// Prestige at area 60 (a time over saved) lands on area 35 without it, pays medals and stars, opens area skip.
	[Fact]
	public void PrestigeAtArea60GoesBackToArea35WithMedalsAndStars()
	{
		SavedGame(60);
		// Before Yes the window shows the return area and the payout. Confirming writes ClearArea
		// 35 and PreStageNum 60, puts 929 medals into HaveSkillPoint and 2 stars into
		// PrestagePoint from empty, and counts mission 9 once.
		PlayerPrefs.SetInt("LoseBattleFlg", 1);
		Menu();
		Click("UI Root/Menu/PrestigeButton");
		Assert.Equal("AREA 35", Text("UI Root/Prestige/BackArea"));
		Assert.Equal("x929", Text("UI Root/Prestige/Medals"));
		Assert.Equal("x2", Text("UI Root/Prestige/SpiritStars"));
		Click("UI Root/Prestige/PrestigeButton");
		Assert.Contains("go back to area 35.", Text("UI Root/Confirm/Message"));
		Click("UI Root/Confirm/YesButton");
		Assert.True(GlobalParam.prestageFlg);
		Assert.Equal(35, PlayerPrefs.GetInt("ClearArea"));
		Assert.Equal(60, PlayerPrefs.GetInt("PreStageNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress9"));
		Assert.Equal("929", PlayerPrefs.GetString("HaveSkillPoint"));
		Assert.Equal(2, PlayerPrefs.GetInt("PrestagePoint"));
		// prestageFlg is up right after Yes and down 0.1 s later. By then the battle screen shows
		// the completion text and area 35, with no rebattle button.
		Wait(0.1f);
		Assert.Equal("Prestige Complete!", Text("UI Root/Battle/GameText"));
		Assert.Equal("AREA 35", Text("UI Root/Battle/AreaLabel"));
		Assert.False(Shown("UI Root/Battle/RebattleButton"));
		Assert.False(GlobalParam.prestageFlg);
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/OptionsButton");
		// After a prestige, area skip accepts the click: AreaSkipFlg becomes 1 and the label reads
		// OFF. SettingsTogglesFlipLabelsAndKeys shows the same button refused before any prestige.
		Click("UI Root/Options/AreaSkipButton");
		Assert.Equal("OFF", Text("UI Root/Options/AreaSkipButton/Label"));
		Assert.Equal(1, PlayerPrefs.GetInt("AreaSkipFlg"));
	}

	// Unlocking Boost Time spends a star, then the window offers the upgrade at the next cost.
	[Fact]
	public void UnlockingAPrestigePowerSpendsStars()
	{
		SavedGame(30);
		PlayerPrefs.SetInt("PrestagePoint", 3);
		Menu();
		Click("UI Root/Menu/SpiritPowersButton");
		Assert.Equal("3", Text("UI Root/SpiritPowers/Stars"));
		Click("UI Root/SpiritPowers/Power0");
		Assert.Equal("Unlock", Text("UI Root/SpiritPowerDetail/UnlockButton/Label"));
		// Unlocking takes one star (3 to 2), writes PrestagePower0 = 1 and sets BurstRetyageTime
		// to "0". The window refreshes after 1.6 s with an upgrade cost of 2.
		Click("UI Root/SpiritPowerDetail/UnlockButton");
		Assert.Equal(2, PlayerPrefs.GetInt("PrestagePoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("PrestagePower0"));
		Assert.Equal("0", PlayerPrefs.GetString("BurstRetyageTime"));
		Wait(1.6f);
		Assert.Equal("Boost Time Lv.1", Text("UI Root/SpiritPowerDetail/Name"));
		Assert.Equal("Upgrade", Text("UI Root/SpiritPowerDetail/UnlockButton/Label"));
		Assert.Equal("2", Text("UI Root/SpiritPowerDetail/Cost"));
		Assert.Equal("2", Text("UI Root/SpiritPowerDetail/Stars"));
		Click("UI Root/SpiritPowerDetail/CloseButton");
		Assert.Equal("1/10", Text("UI Root/SpiritPowers/Power0/Level"));
		Click("UI Root/SpiritPowers/CloseButton");
		// Closing the powers window leaves GlobalParam.prestageAbrty[30] equal to what
		// GetState.GetPrestageAbirtyNum returns for 0 and 1.
		Assert.Equal(GetState.GetPrestageAbirtyNum(0, 1), GlobalParam.prestageAbrty[30]);
	}

	// A formation sets its bonuses (the Spirit one's magic charge from launch until switched away) and is kept; blessing taps wait until the window closes.
	[Fact]
	public void PickingAFormationSetsItsBonuses()
	{
		SavedGame(10);
		PlayerPrefs.SetInt("FromationID", 5);
		Menu();
		// prestageAbrty[43] reads 10 while the saved formation 5 is active. Switching to formation
		// 3 sets it to 0, gives formationAbirty[3] and [5] 25 each and formationAbirty[1] 0, and
		// saves FromationID 3.
		Assert.Equal(10, GlobalParam.prestageAbrty[43]);
		Click("UI Root/Menu/FormationButton");
		Assert.Equal(UnitData.FormerTionNameEn[5], Text("UI Root/Formation/Name"));
		Click("UI Root/Formation/Formation3");
		Assert.Equal(UnitData.FormerTionNameEn[3], Text("UI Root/Formation/Name"));
		Assert.Equal(UnitData.FormerTionTextEn[3], Text("UI Root/Formation/Text"));
		Assert.Equal(3, PlayerPrefs.GetInt("FromationID"));
		Assert.Equal(new int[]{ 0, 25, 25, 0 }, new int[]{ GlobalParam.formationAbirty[1], GlobalParam.formationAbirty[3], GlobalParam.formationAbirty[5], GlobalParam.prestageAbrty[43] });
		// While the formation window is open, the tap on a battle unit leaves choiceUnit at -1.
		// After the window closes, the same tap picks unit 0.
		Click("UI Root/Battle/Units/Unit0");
		Assert.Equal(-1, GlobalParam.choiceUnit);
		Click("UI Root/Formation/CloseButton");
		Click("UI Root/Battle/Units/Unit0");
		Assert.Equal(0, GlobalParam.choiceUnit);
	}

	// The toggles flip their labels and keys (low cost off: 60 fps); area skip stays refused before a prestige.
	[Fact]
	public void SettingsTogglesFlipLabelsAndKeys()
	{
		SavedGame(10);
		Menu();
		Click("UI Root/Menu/OptionsButton");
		Assert.Equal("OFF", Text("UI Root/Options/LowCostButton/Label"));
		Assert.Equal("ON", Text("UI Root/Options/DamageNumbersButton/Label"));
		// Turning low cost on sets vSyncCount to 0 and LowCostFlg to 1. Turning it off sets
		// targetFrameRate to 60 and LowCostFlg to 0.
		Click("UI Root/Options/LowCostButton");
		Assert.Equal("ON", Text("UI Root/Options/LowCostButton/Label"));
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(1, PlayerPrefs.GetInt("LowCostFlg"));
		Click("UI Root/Options/LowCostButton");
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, PlayerPrefs.GetInt("LowCostFlg"));
		// The damage-number and hit-effect keys store 1 when their labels read OFF.
		Click("UI Root/Options/DamageNumbersButton");
		Assert.Equal("OFF", Text("UI Root/Options/DamageNumbersButton/Label"));
		Assert.Equal(1, PlayerPrefs.GetInt("DamageEffFlg"));
		Click("UI Root/Options/HitEffectsButton");
		Assert.Equal("OFF", Text("UI Root/Options/HitEffectsButton/Label"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowEffFlg"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Options/AreaSkipButton"));
		Assert.Equal("ON", Text("UI Root/Options/AreaSkipButton/Label"));
		Assert.Equal(0, PlayerPrefs.GetInt("AreaSkipFlg"));
	}

	// A claim is refused below its target and paid at it; the badge follows.
	[Fact]
	public void MissionClaimPaysAtItsTarget()
	{
		SavedGame(5);
		PlayerPrefs.SetInt("GiftMissonProgress0", 10);
		PlayerPrefs.SetInt("GiftMissonProgress1", 99);
		Menu();
		// Mission 0 at 10/10 is claimable and mission 1 at 99/100 is not, so the badge reads 1.
		Assert.Equal("1", Text("UI Root/Menu/MissionsButton/Badge"));
		Click("UI Root/Menu/MissionsButton");
		Assert.Equal("99/100", Text("UI Root/Missions/Mission1/Progress"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Missions/Mission1/ClaimButton"));
		Assert.Equal("10/10", Text("UI Root/Missions/Mission0/Progress"));
		// Claiming pays 5 diamonds into ParkPoint and marks GiftMissonClear0. Mission 0 then needs
		// 100 for a reward of x10, so at 10/100 it is refused and the badge disappears.
		Click("UI Root/Missions/Mission0/ClaimButton");
		Assert.Equal(5, PlayerPrefs.GetInt("ParkPoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonClear0"));
		Assert.Equal("10/100", Text("UI Root/Missions/Mission0/Progress"));
		Assert.Equal("x10", Text("UI Root/Missions/Mission0/Reward"));
		Assert.False(Shown("UI Root/Menu/MissionsButton/Badge"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Missions/Mission0/ClaimButton"));
	}

	// Diamonds buy attack x1.2 and a special chest; with none left both are refused.
	[Fact]
	public void ShopSellsAttackBoostAndSpecialChest()
	{
		SavedGame(5);
		PlayerPrefs.SetInt("ParkPoint", 150);
		Menu();
		Click("UI Root/Menu/ShopButton");
		Assert.Equal("150", Text("UI Root/Shop/Diamonds"));
		CharacterControoler hero = EngineHost.Find<UnitGenerate>().playerCharacterControoler[0];
		double atk = hero.GetAtk();
		// The boost costs 50 of the 150 diamonds and multiplies GetAtk by 1.2, within 0.001. The
		// chest takes the remaining 100 and closes the shop.
		Click("UI Root/Shop/BuyAttackBoostButton");
		Assert.InRange(hero.GetAtk() / atk, 1.199, 1.201);
		Assert.Equal("100", Text("UI Root/Shop/Diamonds"));
		Click("UI Root/Shop/BuyChestButton");
		Assert.Equal(0, PlayerPrefs.GetInt("ParkPoint"));
		Assert.False(Shown("UI Root/Shop"));
		// 1.6 s later the item plate shows the drop. GetItemCount and mission 3 each count it
		// once, and SpecialTorejyar stays 0.
		Wait(1.6f);
		Assert.StartsWith("You obtained an ", Text("UI Root/Battle/GetItemPlate/Text"));
		Assert.Equal(0, PlayerPrefs.GetInt("SpecialTorejyar"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress3"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetItemCount"));
		Wait(1f);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/ShopButton");
		// With no diamonds left, both buy buttons are disabled.
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Shop/BuyChestButton"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Shop/BuyAttackBoostButton"));
	}

	// Help lists the topics, opens them on their own first line, goes back to the list, and closing resumes the battle.
	[Fact]
	public void HelpShowsATopicAndClosesBackToTheBattle()
	{
		SavedGame(5);
		Boot();
		Wait(1.2f);
		// Help opens from the menu bar, not from the menu, and still puts the step into MENUE.
		// Closing its list returns to BATTLE with the menu flag down.
		Click("UI Root/MenuBar/HelpButton");
		Assert.Equal(GlobalParam.STEP.MENUE, GlobalParam.nowStep);
		Assert.Equal("About a spirit spell", Text("UI Root/Help/List/Topic0/Label"));
		Assert.Equal("About titles", Text("UI Root/Help/List/Topic7/Label"));
		Click("UI Root/Help/List/Topic5");
		// Topic 5 opens on its first line, and closing a page brings back the list so that topic 7
		// can be opened next.
		Assert.Equal("About prestige", Text("UI Root/Help/Page/Title"));
		Assert.Equal("After you have completed Area 50, you will be able to use the prestige system.", Text("UI Root/Help/Page/Text"));
		Click("UI Root/Help/Page/CloseButton");
		Assert.False(Shown("UI Root/Help/Page"));
		Click("UI Root/Help/List/Topic7");
		Assert.Equal("Each unit has four titles.", Text("UI Root/Help/Page/Text"));
		Click("UI Root/Help/Page/CloseButton");
		Click("UI Root/Help/List/CloseButton");
		Assert.False(Shown("UI Root/Help"));
		Assert.False(GlobalParam.menuOpenFlg);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
	}
}
