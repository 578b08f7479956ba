/*
 * Exercises the main menu and the training, unit detail, title and skill windows on booted saves,
 * comparing shown labels with the PlayerPrefs keys and GlobalParam flags that the clicks write.
 * Gold, medals and levels are written as PlayerPrefs strings after SavedGame and before the boot.
 * The helpers chain, so BootToDetail runs BootToTraining first. Many tests also click buttons that
 * must be refused, and they confirm the refusal through GameHost.Click's returned text or through
 * keys that have not changed.
 */
using UnityEngine;
using Xunit;

// The main menu, training, unit detail, titles and skills and the checks that refuse them.
public class MenuTests : GameTest {

	const string Training = "UI Root/Training/";
	const string Detail = "UI Root/UnitDetail/";

	// Boots the save, waits for BATTLE, opens the menu and its training window.
	void BootToTraining()
	{
		Boot();
		// The wait is needed because MenuRefusesOutsideBattleSecondWindowAndCloseUnderSubWindow
		// shows the menu button doing nothing right after Boot.
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/TrainingButton");
	}

	void BootToDetail()
	{
		BootToTraining();
		Click(Training + "Unit0/EquipmentButton");
	}

	[Fact]
	public void MenuOpensWithMissionBadgeAndCloses()
	{
		SavedGame(30);
		// Mission 1 is set to 100, the target ProgressTests shows for it, on top of the progress
		// SavedGame(30) already wrote. The menu badge then reads 2.
		PlayerPrefs.SetInt("GiftMissonProgress1", 100);
		Boot();
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
		Assert.True(Shown("UI Root/Menu/CloseButton"));
		Assert.True(GlobalParam.menuOpenFlg);
		Assert.Equal(GlobalParam.STEP.MENUE, GlobalParam.nowStep);
		Assert.Equal("2", Text("UI Root/Menu/MissionsButton/Badge"));
		Click("UI Root/Menu/CloseButton");
		// Closing takes effect only after a short wait, so the flag and the step are checked half
		// a second later.
		Wait(0.5f);
		Assert.False(GlobalParam.menuOpenFlg);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		Assert.False(Shown("UI Root/Menu"));
	}

	[Fact]
	public void LevelUpOneUnitSpendsGold()
	{
		SavedGame(30);
		PlayerPrefs.SetString("HaveGold", "100");
		BootToTraining();
		// Going from level 1 to level 2 costs 10 gold. The label and the saved strings both move
		// to level 2 and 90 gold, and GiftMissonProgress4 counts the one level bought.
		Assert.Equal("10", Text(Training + "Unit0/LevelUpButton/Cost"));
		Click(Training + "Unit0/LevelUpButton");
		Assert.Equal("2", Text(Training + "Unit0/Level"));
		Assert.Equal("90", Text(Training + "Gold"));
		Assert.Equal("2", PlayerPrefs.GetString("unitLevel0"));
		Assert.Equal("90", PlayerPrefs.GetString("HaveGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress4"));
	}

	[Fact]
	public void LevelUpWholePartyBuysWholeLevelsOnly()
	{
		SavedGame(30);
		// The party holds units 0 and 4, and -1 marks empty places. unitLevel1 is saved as 1 so
		// the second training row starts level with the first.
		GetState.SetAdventureMenber(new int[]{0, 4, -1, -1, -1, -1});
		PlayerPrefs.SetString("unitLevel1", "1");
		PlayerPrefs.SetString("HaveGold", "100");
		BootToTraining();
		Click(Training + "Stepx10");
		// The costs of the four levels bought come to 86, which leaves 100 - 86 = 14 gold.
		// GiftMissonProgress4 counts one for each member at each level: 4 × 2 = 8.
		Click(Training + "AllLevelUpButton");
		// Two members pay 10+10, 10+10, 11+11, 12+12; the fifth level (14+14) no longer fits.
		Assert.Equal("5", Text(Training + "Unit0/Level"));
		Assert.Equal("5", Text(Training + "Unit1/Level"));
		Assert.Equal("14", Text(Training + "Gold"));
		Assert.Equal("5", PlayerPrefs.GetString("unitLevel1"));
		Assert.Equal("14", PlayerPrefs.GetString("HaveGold"));
		Assert.Equal(8, PlayerPrefs.GetInt("GiftMissonProgress4"));
	}

	[Fact]
	public void LevelUpStepIsKeptAcrossARestart()
	{
		SavedGame(30);
		BootToTraining();
		UnitWindowController window = EngineHost.Find<UnitWindowController>();
		// rajioBox holds the step buttons. Picking Stepx100 turns index 2 on and index 0 off and
		// sets levelUpNum to 100.
		Click(Training + "Stepx100");
		Assert.Equal("radio_on", window.rajioBox[2].normalSprite);
		Assert.Equal("radio_off", window.rajioBox[0].normalSprite);
		Assert.Equal(100, window.levelUpNum);
		Click(Training + "CloseButton");
		Click("UI Root/Menu/CloseButton");
		// Restart builds new objects, so the window is found again. Its step comes back from the
		// saved rajioButton value of 2.
		Restart();
		BootToTraining();
		window = EngineHost.Find<UnitWindowController>();
		Assert.Equal(2, PlayerPrefs.GetInt("rajioButton"));
		Assert.Equal("radio_on", window.rajioBox[2].normalSprite);
		Assert.Equal(100, window.levelUpNum);
	}

	[Fact]
	public void UnitDetailShowsStatsAndEquipment()
	{
		SavedGame(30);
		BootToDetail();
		// Alex is unit 0's name on the plain area-30 save. The Bronze gear labels carry [ffffff]
		// here, and ItemTests shows that colour changing once a sword is equipped from the list.
		Assert.Equal("Alex", Text(Detail + "Name"));
		Assert.Equal("122", Text(Detail + "HP"));
		Assert.Equal("20", Text(Detail + "ATK"));
		Assert.Equal("1.50 sec.", Text(Detail + "AttackSpeed"));
		Assert.Equal("Close-range Single", Text(Detail + "AttackRange"));
		Assert.Equal("[ffffff][Sword] Lv.0 Bronze Sword", Text(Detail + "WeaponButton/Label"));
		Assert.Equal("[ffffff][Heavy Armor] Lv.0 Bronze Armor", Text(Detail + "ArmorButton/Label"));
		Assert.Equal("Sword", Text(Detail + "Equippable0/Label"));
		Assert.Equal("Brave Hero", Text(Detail + "Title1/Name"));
		Click(Detail + "CloseButton");
		Assert.False(Shown("UI Root/UnitDetail"));
		Assert.False(GlobalParam.WindowOpenFlg2);
	}

	// The Hero's skills learned and area 30 reached: the Brave Hero title is on offer.
	void TitleAvailable(string medals)
	{
		SavedGame(30);
		PlayerPrefs.SetString("HaveSkillPoint", medals);
		PlayerPrefs.SetInt("SkillLevel0", 1);
		for (int id = 4; id <= 6; id++) {
			PlayerPrefs.SetInt("UnitAbirtyLevel" + id, 1);
		}
		BootToDetail();
		// This assert checks that the offer is present before anything is bought. The click then
		// opens the Confirm window.
		Assert.Equal("Title Available", Text(Detail + "Title1/TitleButton/Label"));
		Click(Detail + "Title1/TitleButton");
	}

	[Fact]
	public void TitleIsBoughtWithMedals()
	{
		TitleAvailable("600");
		Assert.Equal("Use [ffcc00]500[-] medals to get the [ffcc00]Brave Hero[-] title?", Text("UI Root/Confirm/Message"));
		// HP reads 128 with the seeded skill levels, up from the 122 of the plain save. Buying the
		// title spends 500 of the 600 medals, leaving 100, and marks GetStartMember(6)[0] = 1. HP
		// doubles to 256 once the 2.5 s wait is over.
		Assert.Equal("128", Text(Detail + "HP"));
		Click("UI Root/Confirm/YesButton");
		Assert.Equal("100", PlayerPrefs.GetString("HaveSkillPoint"));
		Assert.Equal(1, GetState.GetStartMember(6)[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress5"));
		Wait(2.5f);
		Assert.False(Shown(Detail + "Title1/TitleButton/Label"));
		Assert.Equal("256", Text(Detail + "HP"));
		Assert.False(GlobalParam.WindowOpenFlg3);
	}

	[Fact]
	public void TitleWithTooFewMedalsShowsNoticeAndSpendsNothing()
	{
		TitleAvailable("100");
		// With 100 medals the Yes click gets an alert instead. Nothing is spent, the title stays
		// unowned, and once the alert is closed the title button opens Confirm again.
		Click("UI Root/Confirm/YesButton");
		Assert.Equal("You do not have enough medals.", Text("UI Root/ArratWindow/Text"));
		Assert.Equal("100", PlayerPrefs.GetString("HaveSkillPoint"));
		Assert.Equal(0, GetState.GetStartMember(6)[0]);
		Click("UI Root/ArratWindow/Button");
		Assert.False(Shown("UI Root/ArratWindow"));
		Click(Detail + "Title1/TitleButton");
		Assert.True(Shown("UI Root/Confirm/Message"));
	}

	[Fact]
	public void SkillIsLearnedWithMedals()
	{
		SavedGame(30);
		PlayerPrefs.SetString("HaveSkillPoint", "100");
		BootToDetail();
		Click(Detail + "Title0/Skill0");
		Assert.Equal("Power Strike (0/10)", Text("UI Root/SkillDetail/Name"));
		Assert.Equal("Locked", Text("UI Root/SkillDetail/Now"));
		Assert.Equal("5", Text("UI Root/SkillDetail/Cost"));
		Assert.Equal("Unlock", Text("UI Root/SkillDetail/LearnButton/Label"));
		// Learning costs 5 medals (100 to 95). It also puts skill 0 into the unit's first skill
		// slot and raises unitSkillMaxNum0 to 1. The window refreshes after 0.7 s, when the next
		// level costs 9.
		Click("UI Root/SkillDetail/LearnButton");
		Assert.Equal("95", PlayerPrefs.GetString("HaveSkillPoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("SkillLevel0"));
		Assert.Equal(0, PlayerPrefs.GetInt("unitSkillID0_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("unitSkillMaxNum0"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress6"));
		Wait(0.7f);
		Assert.Equal("Power Strike (1/10)", Text("UI Root/SkillDetail/Name"));
		Assert.Equal("Upgrade", Text("UI Root/SkillDetail/LearnButton/Label"));
		Assert.Equal("9", Text("UI Root/SkillDetail/Cost"));
		Assert.Equal("1/10", Text(Detail + "Title0/Skill0/Label"));
		Click("UI Root/SkillDetail/CloseButton");
		Assert.False(GlobalParam.WindowOpenFlg3);
	}

	[Fact]
	public void SkillButtonDisabledWithoutMedalsAtCapOrWithoutTitle()
	{
		SavedGame(30);
		PlayerPrefs.SetString("HaveSkillPoint", "30");
		// SkillLevel0 is set to 10, the cap that Power Strike's x/10 label shows, so the cost
		// reads - and the button is off.
		PlayerPrefs.SetInt("SkillLevel0", 10);
		PlayerPrefs.SetInt("UnitAbirtyLevel4", 3);
		BootToDetail();
		Click(Detail + "Title0/Skill0");
		Assert.Equal("-", Text("UI Root/SkillDetail/Cost"));
		Assert.Equal("You can't upgrade any more", Text("UI Root/SkillDetail/Next"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/SkillDetail/LearnButton"));
		Click("UI Root/SkillDetail/CloseButton");
		// Uncapped ability at level 3: 5 + 4*9 = 41, plus 9 % = 44.69 medals.
		Click(Detail + "Title0/Skill1");
		Assert.Equal("Vitality", Text("UI Root/SkillDetail/Name"));
		// The 44.69 medals show as 44, so the cost is cut down rather than rounded. That is more
		// than the 30 held, so the button stays off.
		Assert.Equal("44", Text("UI Root/SkillDetail/Cost"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/SkillDetail/LearnButton"));
		Click("UI Root/SkillDetail/CloseButton");
		Click(Detail + "Title1/Skill0");
		// At 20 medals this cost fits in the 30 held, so the refusal comes only from the title not
		// being owned. The check after it shows no medals were spent.
		Assert.Equal("20", Text("UI Root/SkillDetail/Cost"));
		Assert.Equal("Title not unlocked", Text("UI Root/SkillDetail/LearnButton/Label"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/SkillDetail/LearnButton"));
		Assert.Equal("30", PlayerPrefs.GetString("HaveSkillPoint"));
	}

	[Fact]
	public void LevelUpGreysWhenNextLevelUnaffordableAndIgnoresTapsDuringARun()
	{
		SavedGame(30);
		PlayerPrefs.SetString("HaveGold", "25");
		BootToTraining();
		// 25 gold: the first click pays 10 for level 2. The second click comes while that level-up
		// is still running and is ignored. After the wait, level 3 costs 10 and leaves 5, and
		// level 4's cost of 11 no longer fits, so the button greys.
		Click(Training + "Unit0/LevelUpButton");
		Click(Training + "Unit0/LevelUpButton");
		Assert.Equal("2", Text(Training + "Unit0/Level"));
		Wait(1f);
		Click(Training + "Unit0/LevelUpButton");
		Assert.Equal("3", Text(Training + "Unit0/Level"));
		Assert.Equal("5", PlayerPrefs.GetString("HaveGold"));
		Assert.Equal("11", Text(Training + "Unit0/LevelUpButton/Cost"));
		Wait(1f);
		Assert.StartsWith("button disabled", GameHost.Click(Training + "Unit0/LevelUpButton"));
	}

	[Fact]
	public void PartyLevelIsBoughtForNobodyWhenOneMemberCannotBePaid()
	{
		SavedGame(30);
		GetState.SetAdventureMenber(new int[]{0, 4, -1, -1, -1, -1});
		PlayerPrefs.SetString("unitLevel1", "30");
		PlayerPrefs.SetString("HaveGold", "100");
		BootToTraining();
		// Unit 1 at level 30 cannot be paid for from 100 gold, so nobody gains a level. Both
		// levels and the gold stay as saved.
		Click(Training + "AllLevelUpButton");
		Wait(0.5f);
		Assert.Equal("1", Text(Training + "Unit0/Level"));
		Assert.Equal("30", Text(Training + "Unit1/Level"));
		Assert.Equal("100", PlayerPrefs.GetString("HaveGold"));
		Assert.Equal("1", PlayerPrefs.GetString("unitLevel0"));
	}

	[Fact]
	public void MenuRefusesOutsideBattleSecondWindowAndCloseUnderSubWindow()
	{
		SavedGame(30);
		Boot();
		// Right after Boot the menu button is refused. While Training is open, Prestige and the
		// menu's close do nothing, and the menu stays in MENUE until Training closes first.
		Click("UI Root/MenuBar/MenuButton");
		Assert.False(Shown("UI Root/Menu"));
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/TrainingButton");
		Click("UI Root/Menu/PrestigeButton");
		Assert.False(Shown("UI Root/Prestige"));
		Click("UI Root/Menu/CloseButton");
		Assert.True(GlobalParam.menuOpenFlg);
		Assert.Equal(GlobalParam.STEP.MENUE, GlobalParam.nowStep);
		Click(Training + "CloseButton");
		Click("UI Root/Menu/CloseButton");
		Assert.False(GlobalParam.menuOpenFlg);
	}

	[Fact]
	public void DetailWindowBlocksLevelUpAndStepChange()
	{
		SavedGame(30);
		PlayerPrefs.SetString("HaveGold", "100");
		BootToDetail();
		// While the detail window is over training, the level-up and step buttons change nothing.
		// rajioButton is never written and levelUpNum stays 1.
		Click(Training + "Unit0/LevelUpButton");
		Click(Training + "Stepx10");
		Assert.Equal("1", PlayerPrefs.GetString("unitLevel0"));
		Assert.Equal("100", PlayerPrefs.GetString("HaveGold"));
		Assert.False(PlayerPrefs.HasKey("rajioButton"));
		Assert.Equal(1, EngineHost.Find<UnitWindowController>().levelUpNum);
	}
}
