using System;
using UnityEngine;
using Xunit;

// One test per battle job, then the rules they rest on.
public class BattleTests : GameTest {

	// A first launch seeds the save and plays the opening story; a second one loads the save.
	[Fact]
	public void FirstLaunchCreatesTheSaveAndASecondLoadsIt()
	{
		Boot();
		Assert.Equal("Event", EngineHost.SceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("OpningEvenEndFlg"));
		Assert.Equal(1, PlayerPrefs.GetInt("checkTyutorealFlg"));
		Assert.Equal(1, PlayerPrefs.GetInt("prestagePointAddFlg"));
		Assert.Equal(1, PlayerPrefs.GetInt("EndEventID"));
		Assert.Equal("1", PlayerPrefs.GetString("unitLevel0"));
		Assert.Equal(1, GlobalParam.langage);
		Assert.Equal(30, Application.targetFrameRate);
		PlayerPrefs.SetString("HaveGold", "77");
		Restart();
		Boot();
		Assert.Equal("Battle", EngineHost.SceneName);
		Assert.Equal("AREA 1", Text("UI Root/Battle/AreaLabel"));
		Assert.Equal(77, GlobalParam.haveGold);
		Assert.False(PlayerPrefs.HasKey("ItemData2"));
	}

	// The party kills enemies for gold, and the boss's death clears the area.
	[Fact]
	public void AutoBattlePaysGoldAndTheBossClearsTheArea()
	{
		SavedGame(2);
		PlayerPrefs.SetString("unitLevel0", "300");
		Boot();
		Assert.Equal("AREA 2", Text("UI Root/Battle/AreaLabel"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Battle/Units/Unit1"));
		Assert.True(Until(() => PlayerPrefs.GetInt("ClearArea") == 3, 30));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress2"));
		Assert.Equal(GetState.GetEnemyGold(2, 0) * (PlayerPrefs.GetInt("GiftMissonProgress1") + 10), GlobalParam.haveGold, 6);
		Assert.Equal(3, PlayerPrefs.GetInt("GiftMissonProgress8"));
		Assert.Equal("2", PlayerPrefs.GetString("HaveSkillPoint"));
		Wait(3.5f);
		Assert.Equal("AREA 3", Text("UI Root/Battle/AreaLabel"));
	}

	// A timed boss area (clock cut from 160 s to 3 s) runs out, comes back untimed, and rebattle brings the clock back.
	[Fact]
	public void TimedBossAreaTimesOutAndRebattleRestoresTheClock()
	{
		SavedGame(25);
		Boot();
		Assert.Equal("Remaining time : 160 sec.", Text("UI Root/Battle/TimeLabel"));
		Assert.Equal("Boss Battle", Text("UI Root/Battle/GameText"));
		GlobalParam.gameTime = 3;
		Assert.True(Until(() => GlobalParam.nowStep == GlobalParam.STEP.TIMEOVER, 5));
		Assert.Equal("Remaining time : 0 sec.", Text("UI Root/Battle/TimeLabel"));
		Assert.Equal("TIME OVER", Text("UI Root/Battle/GameText"));
		Assert.Equal(1, PlayerPrefs.GetInt("LoseBattleFlg"));
		Wait(2.5f);
		Assert.Equal("LOSE", Text("UI Root/Result/Lose"));
		Wait(2.5f);
		Assert.Equal(25, PlayerPrefs.GetInt("ClearArea"));
		Assert.False(Shown("UI Root/Battle/TimeLabel"));
		Assert.Equal("AREA 25", Text("UI Root/Battle/GameText"));
		Click("UI Root/Battle/RebattleButton");
		Assert.Equal(0, PlayerPrefs.GetInt("LoseBattleFlg"));
		Wait(2.5f);
		Assert.Equal("Remaining time : 160 sec.", Text("UI Root/Battle/TimeLabel"));
		Assert.False(Shown("UI Root/Battle/RebattleButton"));
	}

	// The win step (set as a boss's death sets it) shows the victory and the medals, keeps the gold and loads the next area.
	[Fact]
	public void ResultScreenShowsTheWinAndLoadsTheNextArea()
	{
		SavedGame(2);
		Boot();
		Wait(1.5f);
		GlobalParam.haveGold = 1234;
		GlobalParam.nextStep = GlobalParam.STEP.BATTLEWIN;
		Wait(1);
		Assert.Equal("VICTORY!", Text("UI Root/Result/Victory"));
		Assert.Equal("x2", Text("UI Root/Result/Medals/Label"));
		Wait(2);
		Assert.False(Shown("UI Root/Result"));
		Assert.Equal("AREA 3", Text("UI Root/Battle/AreaLabel"));
		Assert.Equal(1234, GlobalParam.haveGold);
	}

	// A tap on the ground casts the charged spell with the party's attack and empties the gauge.
	[Fact]
	public void SpiritSpellTapOnTheGroundSpendsTheGauge()
	{
		SavedGame(2);
		Boot();
		Wait(1.5f);
		Assert.Equal(1, GlobalParam.nowCost);
		Tap();
		ShotAttacks spell = EngineHost.Find<ShotAttacks>();
		Assert.Equal(0, spell.shotID);
		Assert.Equal(GetState.GetUnitStatsu(true, GetState.GetStartMember(6)[0], 0)[1], spell.SPWeaponATK, 6);
		Assert.Equal(0, GlobalParam.nowCost);
		Assert.Equal("none", GameHost.FindActive("UI Root/Battle/SpellIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress0"));
	}

	// A member's button blesses it (heal ball on); the same button again lifts the blessing.
	[Fact]
	public void BlessingSelectsAndDeselectsAMember()
	{
		SavedGame(2);
		Boot();
		Wait(1.5f);
		Click("UI Root/Battle/Units/Unit0");
		Assert.Equal(0, GlobalParam.choiceUnit);
		Assert.Equal("SPEED UP", Text("UI Root/Battle/Units/Unit0/SpeedUp"));
		Wait(0.5f);
		Assert.True(EngineHost.Find<UnitGenerate>().playerCharacterControoler[0].healBall.activeSelf);
		Click("UI Root/Battle/Units/Unit0");
		Assert.Equal(-1, GlobalParam.choiceUnit);
		Assert.False(Shown("UI Root/Battle/Units/Unit0/SpeedUp"));
	}

	// Gold rush and the beam fire, and each icon starts its cooldown, which a restart keeps.
	[Fact]
	public void GreatMagicFiresAndCoolsDown()
	{
		SavedGame(2);
		Boot();
		Wait(1.5f);
		Click("UI Root/Magic/GoldRushButton");
		Assert.Equal(29.9f, GlobalParam.goldRasuTime, 3);
		Assert.Equal("GOLD RUSH", Text("UI Root/Magic/GoldRushLabel"));
		Assert.Equal("299.9", Text("UI Root/Magic/GoldRushButton/Cooldown"));
		Assert.True(PlayerPrefs.HasKey("MagicRetyageTime1"));
		Click("UI Root/Magic/BeamButton");
		Assert.Equal(3, EngineHost.Find<WideRangeAttack>().shotID);
		Assert.Equal(2, PlayerPrefs.GetInt("GiftMissonProgress10"));
		Wait(1);
		Assert.InRange(GlobalParam.goldRasuTime, 28f, 29.5f);
		Restart();
		Boot();
		Wait(0.1f);
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Magic/GoldRushButton"));
		Assert.InRange(GlobalParam.magicRetyageTime[1], 280, 300);
	}

	// Boost doubles the game speed and spends a second of boost each real second until turned off.
	[Fact]
	public void BoostDoublesTheSpeedUntilTurnedOff()
	{
		SavedGame(30);
		Boot();
		Wait(0.5f);
		Assert.Equal("Boost\n02:00", Text("UI Root/BoostButton/Label"));
		Click("UI Root/BoostButton");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("Boost ON\n01:59", Text("UI Root/BoostButton/Label"));
		Wait(1);
		Assert.Equal(118f, PlayerPrefs.GetFloat("BurstTime"));
		Click("UI Root/BoostButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Boost\n01:58", Text("UI Root/BoostButton/Label"));
	}

	// A kill drops a chest (the seeded run: before 30 kills) that opens into a new item; with auto-sell on, a special chest's item becomes gold and is not in the sell list.
	[Fact]
	public void TreasureChestDropsAnItemAndAutoSellSellsIt()
	{
		SavedGame(5);
		PlayerPrefs.SetString("unitLevel0", "300");
		Boot();
		Until(() => EngineHost.Find<TorejyarBox>() != null || PlayerPrefs.GetInt("GiftMissonProgress1") >= 30, 200);
		Assert.NotNull(EngineHost.Find<TorejyarBox>());
		Wait(2);
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress3"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetItemCount"));
		Assert.True(PlayerPrefs.HasKey("ItemData2"));
		Assert.StartsWith("You obtained an ", Text("UI Root/Battle/GetItemPlate/Text"));
		PlayerPrefs.SetInt("AutoSellFlg", 5);
		PlayerPrefs.SetInt("SpecialTorejyar", 5);
		double gold = GlobalParam.haveGold;
		EngineHost.Find<BattleControoler>().GetSpesialTorejyar();
		Wait(2);
		Assert.Equal(2, PlayerPrefs.GetInt("GetItemCount"));
		Assert.False(PlayerPrefs.HasKey("ItemData3"));
		Assert.Equal(0, PlayerPrefs.GetInt("SpecialTorejyar"));
		Assert.InRange(GlobalParam.haveGold - gold, 780, 2400);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/SellItemsButton");
		Assert.False(Shown("UI Root/ItemWindow/List/Item1"));
	}

	// Step machine: a timed area has two boss waves (deaths set as a boss's death sets them); only the second clears it and pays a star.
	[Fact]
	public void TimedAreaClearsOnlyAfterItsSecondBossWave()
	{
		SavedGame(25);
		Boot();
		int stars = PlayerPrefs.GetInt("PrestagePoint");
		Assert.Equal(GlobalParam.STEP.BATTLESTANDY, GlobalParam.nowStep);
		Wait(1.2f);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		GlobalParam.nextStep = GlobalParam.STEP.BATTLEWIN;
		Wait(0.1f);
		Assert.Equal(GlobalParam.STEP.WINMOVE, GlobalParam.nowStep);
		Assert.Equal(1, GlobalParam.waveNum);
		Assert.Equal(25, PlayerPrefs.GetInt("ClearArea"));
		Assert.True(Until(() => GlobalParam.nowStep == GlobalParam.STEP.BATTLE, 3));
		Assert.True(GlobalParam.BossFlg);
		GlobalParam.nextStep = GlobalParam.STEP.BATTLEWIN;
		Wait(0.1f);
		Assert.Equal(26, PlayerPrefs.GetInt("ClearArea"));
		Assert.Equal(26, PlayerPrefs.GetInt("GiftMissonProgress8"));
		Assert.Equal(stars + 1, PlayerPrefs.GetInt("PrestagePoint"));
		Assert.Equal(EngineHost.Find<PreStageWindow>().GetSkillPoint(26).ToString(), PlayerPrefs.GetString("HaveSkillPoint"));
	}

	// Step machine: with a time over saved the area replays untimed with rebattle shown, and its win (set as a boss death sets it) does not advance.
	[Fact]
	public void WinOnALostTimedAreaDoesNotAdvance()
	{
		SavedGame(25);
		PlayerPrefs.SetInt("LoseBattleFlg", 1);
		Boot();
		Assert.Equal(0, GlobalParam.gameTime);
		Assert.True(Shown("UI Root/Battle/RebattleButton"));
		Wait(1.2f);
		GlobalParam.nextStep = GlobalParam.STEP.BATTLEWIN;
		Wait(1);
		Assert.Equal("VICTORY!", Text("UI Root/Result/Victory"));
		Assert.Equal(25, PlayerPrefs.GetInt("ClearArea"));
		Assert.Equal("0", PlayerPrefs.GetString("HaveSkillPoint"));
		Wait(1.5f);
		Assert.Equal(25, GlobalParam.areaID);
		Assert.Equal(1, PlayerPrefs.GetInt("LoseBattleFlg"));
		Assert.Equal("AREA 25", Text("UI Root/Battle/GameText"));
	}

	// Refusals: no spell with an empty gauge or off the ground, no magic while cooling, no boost in a menu.
	[Fact]
	public void BattleControlsRefuseWhenTheyCannotAct()
	{
		SavedGame(30);
		Boot();
		Wait(1.5f);
		Tap();
		Tap();
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress0"));
		Assert.True(Until(() => GlobalParam.nowCost == 1, 5));
		GameObject rock = new GameObject("Rock");
		rock.transform.position = new Vector3(-9.5f, 0.5f, 4f);
		rock.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		Tap();
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress0"));
		Assert.Equal(1, GlobalParam.nowCost);
		Click("UI Root/Magic/GoldRushButton");
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Magic/GoldRushButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress10"));
		Click("UI Root/MenuBar/MenuButton");
		Assert.True(GlobalParam.menuOpenFlg);
		Click("UI Root/BoostButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Boost\n02:00", Text("UI Root/BoostButton/Label"));
	}

	// Refusal: at the item cap no kill drops a chest (the seeded chest battle, whose first chest drops before 30 kills).
	[Fact]
	public void NoChestDropsAtTheItemCap()
	{
		SavedGame(5);
		PlayerPrefs.SetString("unitLevel0", "300");
		for (int i = 2; i < 52; i++) {
			GetState.SetGetItemData(new int[] { 0, 0, 200, 0, 0, 0, -1, -1, -1, -1, -1, -1, 0, 0, 1, 0 }, i);
		}
		Boot();
		Assert.Equal(50, GlobalParam.itemHaveNum);
		Assert.True(Until(() => PlayerPrefs.GetInt("GiftMissonProgress1") >= 30, 200));
		Assert.Null(EngineHost.Find<TorejyarBox>());
		Assert.Equal(0, PlayerPrefs.GetInt("GiftMissonProgress3"));
	}

	// Floating numbers stay over a moving target and go back to the pool; a shown HP bar sits over its unit.
	[Fact]
	public void FloatingNumbersFollowTheirTarget()
	{
		SavedGame(2);
		Boot();
		PoolManerger pool = EngineHost.Find<PoolManerger>();
		Transform target = new GameObject("Target").transform;
		GameObject damage = pool.InstangeObj1(Vector3.zero, Quaternion.identity, target, 1500, 0, 1);
		GameObject miss = pool.InstangeObj1(Vector3.zero, Quaternion.identity, target, 0, -1, 1);
		GameObject heal = pool.InstangeObj1(Vector3.zero, Quaternion.identity, target, 80, 1, 0);
		GameObject critical = pool.InstangeObj1(Vector3.zero, Quaternion.identity, target, 3000, 15, 1);
		GameObject debuff = pool.InstangeObj1(Vector3.zero, Quaternion.identity, target, -1, 3, 1);
		Assert.Equal("1.500K", damage.GetComponent<UILabel>().text);
		Assert.Equal("MISS", miss.GetComponent<UILabel>().text);
		Assert.Equal("80", heal.GetComponent<UILabel>().text);
		Assert.Equal(40, critical.GetComponent<UILabel>().fontSize);
		Assert.Equal("ATK DOWN", debuff.GetComponent<UILabel>().text);
		UnitHUD hud = damage.GetComponent<UnitHUD>();
		for (int i = 0; i < 10; i++) {
			target.position = new Vector3(i, 0f, 2f);
			EngineHost.Frame();
			Assert.Equal(new Vector3(i, 1f + hud.YPos, 2f), damage.transform.position);
		}
		Wait(1);
		Assert.False(damage.activeSelf);
		Assert.Equal(0f, hud.YPos);
		Assert.Equal(0, hud.viewCount);
		Assert.True(miss == null);
		Assert.Same(damage, pool.InstangeObj1(Vector3.zero, Quaternion.identity, target, 7, 0, 1));
		CharacterControoler unit = EngineHost.Find<UnitGenerate>().playerCharacterControoler[0];
		Assert.True(Until(() => unit.HPBar.activeSelf, 20));
		Assert.Equal(unit.transform.position + Vector3.up, unit.HPBar.transform.position);
	}

	// Enemies' level, HP and gold rise with the area, level-ups cost more each level, and the spell hits with the party's average attack.
	[Fact]
	public void BattleFormulasRiseWithAreaAndLevel()
	{
		SavedGame(2);
		for (int n = 1; n < 200; n += 20) {
			Assert.True(GetState.GetEnemyLevel(n + 20) > GetState.GetEnemyLevel(n));
			Assert.True(GetState.GetUnitHP(GetState.GetEnemyLevel(n + 20), 0, -1) > GetState.GetUnitHP(GetState.GetEnemyLevel(n), 0, -1));
			Assert.True(GetState.GetEnemyGold(n + 20, 0) > GetState.GetEnemyGold(n, 0));
			Assert.True(GetState.GetLevelUpNeedGold(n + 20, 0, false) > GetState.GetLevelUpNeedGold(n, 0, false));
		}
		GetState.SetAdventureMenber(new int[] { 0, 4, -1, -1, -1, -1 });
		PlayerPrefs.SetString("unitLevel1", "20");
		double average = (GetState.GetUnitStatsu(true, 0, 0)[1] + GetState.GetUnitStatsu(true, 4, 1)[1]) / 2;
		Assert.Equal(average, GetState.GetSPWeaponATK(GetState.GetStartMember(6)), 6);
	}

	// Waits until the condition holds, at most maxSeconds of game time.
	static bool Until(Func<bool> condition, float maxSeconds)
	{
		for (float t = 0; t < maxSeconds && !condition(); t += 0.1f) {
			Wait(0.1f);
		}
		return condition();
	}

	// Taps the middle of the screen, a point on the ground.
	static void Tap()
	{
		EngineHost.SetMouseDown(new Vector3(320, 480, 0));
		EngineHost.Frame();
	}
}
