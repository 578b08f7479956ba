using System;
using UnityEngine;
using Xunit;

// Login bonus, idle gold, area skip, fairy and ads, the checks that refuse them and their time gates.
public class BonusTests : GameTest {

	static string Ago(double minutes)
	{
		return DateTime.Now.AddMinutes(-minutes).Ticks.ToString();
	}

	// Back from the background: OnApplicationPause(false), then the 0.1 s check.
	static void Resume()
	{
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		Wait(0.2f);
	}

	// A prestiged save at area 41 (record 44), away for an hour: the Save at 3 s opens the skip window.
	void AwayAfterPrestige()
	{
		SavedGame(41);
		PlayerPrefs.SetInt("GiftMissonProgress8", 44);
		PlayerPrefs.SetInt("GiftMissonProgress9", 1);
		PlayerPrefs.SetString("AreaSkipTime", Ago(60));
		PlayerPrefs.SetString("unitLevel0", "300");
		Boot();
		Wait(3.2f);
	}

	// The fairy timer set to run out at the next count.
	static void CallFairy()
	{
		GlobalParam.youseiTime = 1;
		Wait(1.1f);
	}

	// After 12 h the bonus pays 25 diamonds, and once its interstitial closes, a special chest.
	[Fact]
	public void LoginBonusAfterTwelveHoursPaysDiamondsAndAChest()
	{
		SavedGame(10);
		PlayerPrefs.SetString("GetLoginBunasTime", Ago(13 * 60));
		Boot();
		Wait(1.2f);
		Click("UI Root/LoginBonusButton");
		Assert.True(Shown("UI Root/LoginBonusWindow"));
		Assert.Equal(GlobalParam.STEP.MENUE, GlobalParam.nowStep);
		Click("UI Root/LoginBonusWindow/GetButton");
		Assert.False(Shown("UI Root/LoginBonusWindow"));
		Assert.False(Shown("UI Root/LoginBonusButton"));
		Assert.Equal(25, PlayerPrefs.GetInt("ParkPoint"));
		Assert.InRange(long.Parse(PlayerPrefs.GetString("GetLoginBunasTime")), DateTime.Now.AddMinutes(-1).Ticks, DateTime.Now.Ticks);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		Assert.False(GlobalParam.adTorejyarFlg);
		Assert.Equal(10, PlayerPrefs.GetInt("SpecialTorejyar"));
		Assert.NotNull(EngineHost.Find<TorejyarBox>());
	}

	// 30 min away adds power ratio x minutes x enemy gold at launch; collecting moves it into the gold.
	[Fact]
	public void IdleGoldAtLaunchIsCollectedIntoTheGold()
	{
		SavedGame(10);
		PlayerPrefs.SetString("SleepBunasTime", Ago(30.2));
		Boot();
		Wait(0.2f);
		UnitGenerate units = EngineHost.Find<UnitGenerate>();
		double per = Math.Min(6, GetState.GetSPWeaponATK(units.startMemberID) * 6 / GetState.GetUnitHP(GetState.GetEnemyLevel(10), 0, -1));
		double idle = double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
		Assert.Equal(per * 30 * GetState.GetEnemyGold(10, 0), idle, 6);
		Assert.InRange(long.Parse(PlayerPrefs.GetString("SleepBunasTime")), DateTime.Now.AddMinutes(-1).Ticks, DateTime.Now.Ticks);
		double gold = GlobalParam.haveGold;
		Click("UI Root/IdleGoldButton");
		Assert.False(Shown("UI Root/IdleGoldButton"));
		Assert.Equal("0", PlayerPrefs.GetString("SleepBunasGold"));
		Assert.True(GlobalParam.haveGold >= gold + idle);
		Assert.Equal("Receive [ffcc00]" + GlobalParam.NumChangeString(Math.Floor(idle)) + " Gold[-]", Text("UI Root/Battle/GetItemPlate/Text"));
		Assert.False(Shown("UI Root/Battle/GetItemPlate/New"));
	}

	// An hour away after a prestige clears areas 41-43 for their medals and 10x gold; OK reloads at 44.
	[Fact]
	public void AreaSkipAfterAPrestigeAdvancesToTheRecord()
	{
		AwayAfterPrestige();
		Assert.Equal("While you were gone, the party advanced to [ffcc00]area 44[-]!", Text("UI Root/AreaSkipWindow/Text"));
		double medals = GetState.GetSkillPoint(41) + GetState.GetSkillPoint(42) + GetState.GetSkillPoint(43);
		double gold = (GetState.GetEnemyGold(41, 0) + GetState.GetEnemyGold(42, 0) + GetState.GetEnemyGold(43, 0)) * 10;
		Assert.Equal("x " + GlobalParam.NumChangeString(medals), Text("UI Root/AreaSkipWindow/Medals"));
		Assert.Equal("x " + GlobalParam.NumChangeString(gold), Text("UI Root/AreaSkipWindow/Gold"));
		Assert.Equal(44, PlayerPrefs.GetInt("ClearArea"));
		Assert.Equal(medals.ToString(), PlayerPrefs.GetString("HaveSkillPoint"));
		Assert.Equal(GlobalParam.STEP.TURTREAL, GlobalParam.nowStep);
		Click("UI Root/AreaSkipWindow/OkButton");
		Assert.False(Shown("UI Root/AreaSkipWindow"));
		Wait(1.1f);
		Assert.Equal("AREA 44", Text("UI Root/Battle/AreaLabel"));
	}

	// The fairy pays 15x enemy gold until a roll offers the video, whose reward is the one offered.
	[Fact]
	public void FairyPaysGoldUntilItOffersTheVideoWhichPaysTheOffer()
	{
		SavedGame(10);
		Boot();
		Wait(1.2f);
		int normal = 0;
		for (; normal < 4; normal++) {
			CallFairy();
			Click("UI Root/FairyButton");
			Assert.False(Shown("UI Root/FairyButton"));
			if (Shown("UI Root/Yousei/YouseiWindow")) {
				break;
			}
			Assert.Equal(normal + 1, PlayerPrefs.GetInt("GiftMissonProgress7"));
			Assert.Equal("Receive [ffcc00]" + GlobalParam.NumChangeString(Math.Floor(GetState.GetEnemyGold(10, 0) * 15)) + " Gold[-]", Text("UI Root/Battle/GetItemPlate/Text"));
		}
		Assert.True(Shown("UI Root/Yousei/YouseiWindow"));
		Assert.True(GlobalParam.menuOpenFlg);
		string offer = Text("UI Root/Yousei/YouseiWindow/Text");
		const string ask = "If you watch the video ad now, you can get [ffee88]";
		Assert.StartsWith(ask, offer);
		Assert.EndsWith("[-]!", offer);
		string prize = offer.Substring(ask.Length, offer.Length - ask.Length - 4);
		double gold = GlobalParam.haveGold;
		Click("UI Root/Yousei/YouseiWindow/WatchButton");
		Assert.True(Shown("UI Root/Yousei/AdLoading"));
		Wait(1f);
		Assert.False(Shown("UI Root/Yousei/AdLoading"));
		Assert.False(GlobalParam.menuOpenFlg);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		Assert.Equal("Receive [ffcc00]" + prize + "[-]", Text("UI Root/Battle/GetItemPlate/Text"));
		Assert.Equal(normal + 1, PlayerPrefs.GetInt("GiftMissonProgress7"));
		if (prize.EndsWith(" Gold")) {
			Assert.Equal(GlobalParam.NumChangeString(Math.Floor(GetState.GetEnemyGold(10, 0) * 45)) + " Gold", prize);
			Assert.True(GlobalParam.haveGold >= gold + GetState.GetEnemyGold(10, 0) * 45);
		} else if (prize.EndsWith(" medals")) {
			Assert.Equal(prize.Split(' ')[0], PlayerPrefs.GetString("HaveSkillPoint"));
		} else {
			Assert.Equal(30, PlayerPrefs.GetInt("ParkPoint"));
		}
	}

	// The banner hides while the menu is open; the fifth count preloads an interstitial; the next menu close shows it and resets the count.
	[Fact]
	public void FifthCountPreloadsAnInterstitialShownAtTheNextMenuClose()
	{
		SavedGame(10);
		PlayerPrefs.SetInt("ADCount", 4);
		Boot();
		Wait(1.2f);
		Assert.Equal(5, PlayerPrefs.GetInt("ADCount"));
		Assert.True(GoogleMobileAd.IsInterstitialReady);
		AdBanner banner = EngineHost.Find<AdBanner>();
		Assert.True(banner.shown);
		Click("UI Root/MenuBar/MenuButton");
		Assert.False(banner.shown);
		Click("UI Root/Menu/CloseButton");
		Assert.True(banner.shown);
		Assert.Equal(0, PlayerPrefs.GetInt("ADCount"));
		Assert.False(GoogleMobileAd.IsInterstitialReady);
		Assert.False(GlobalParam.interSticalFlg);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
	}

	// Rule: with the menu open, tapping the idle-gold button or the fairy does nothing.
	[Fact]
	public void MenuOpenIgnoresIdleGoldAndFairyTaps()
	{
		SavedGame(10);
		PlayerPrefs.SetString("SleepBunasGold", "5000");
		Boot();
		Wait(1.2f);
		CallFairy();
		Click("UI Root/MenuBar/MenuButton");
		double gold = GlobalParam.haveGold;
		Click("UI Root/IdleGoldButton");
		Click("UI Root/FairyButton");
		Assert.True(Shown("UI Root/IdleGoldButton"));
		Assert.True(Shown("UI Root/FairyButton"));
		Assert.False(Shown("UI Root/Yousei/YouseiWindow"));
		Assert.Equal("5000", PlayerPrefs.GetString("SleepBunasGold"));
		Assert.Equal(0, PlayerPrefs.GetInt("GiftMissonProgress7"));
		Assert.Equal(gold, GlobalParam.haveGold);
	}

	// Rule: the area-skip OK acts once; shown again before the reload, a second OK does nothing.
	[Fact]
	public void AreaSkipOkActsOnce()
	{
		AwayAfterPrestige();
		Click("UI Root/AreaSkipWindow/OkButton");
		EngineHost.Find<GameControoler>().AreaSkipWindow.SetActive(true);
		Click("UI Root/AreaSkipWindow/OkButton");
		Assert.True(Shown("UI Root/AreaSkipWindow"));
		Wait(1.1f);
		Assert.Equal("AREA 44", Text("UI Root/Battle/AreaLabel"));
	}

	// Time gates: no login bonus before 12 h; an idle gap under a minute adds nothing and keeps its start.
	[Fact]
	public void LoginBonusWaitsTwelveHoursAndIdleGoldAWholeMinute()
	{
		SavedGame(10);
		PlayerPrefs.SetString("GetLoginBunasTime", Ago(12 * 60 - 1));
		string since = Ago(0.9);
		PlayerPrefs.SetString("SleepBunasTime", since);
		Boot();
		Wait(1.2f);
		Resume();
		Assert.False(Shown("UI Root/LoginBonusButton"));
		Assert.False(Shown("UI Root/IdleGoldButton"));
		Assert.Equal("0", PlayerPrefs.GetString("SleepBunasGold"));
		Assert.Equal(since, PlayerPrefs.GetString("SleepBunasTime"));
	}
}
