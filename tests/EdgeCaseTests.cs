using System;
using UnityEngine;
using Xunit;

// Edge cases: boost recharge while boosting, free-slot chest enemies' respawn, the fairy's next timer, the win count's end,
// a status shot with no shooter.
public class EdgeCaseTests : GameTest {

	// Boost turned on before the boot's pending recharge start: after "off" it refills 1 s per 20 s, starting 20 s later.
	[Fact]
	public void BoostRefillsOnlyTwentySecondsAfterTurnedOff()
	{
		SavedGame(30);
		PlayerPrefs.SetFloat("BurstTime", 60f);
		PlayerPrefs.SetString("BurstRetyageTime", DateTime.Now.Ticks.ToString());
		Boot();
		Wait(0.5f);
		Click("UI Root/BoostButton");
		Wait(12);
		Click("UI Root/BoostButton");
		Assert.Equal("Boost\n00:47", Text("UI Root/BoostButton/Label"));
		Wait(19);
		Assert.Equal("Boost\n00:47", Text("UI Root/BoostButton/Label"));
		Wait(2);
		Assert.Equal("Boost\n00:48", Text("UI Root/BoostButton/Label"));
	}

	// Area 2 has chest enemies only in free slots (the seeded run's first in slot 0): once it dies, slot 0 spawns again.
	[Fact]
	public void FreeSlotChestEnemyRespawnsInItsSlot()
	{
		SavedGame(2);
		PlayerPrefs.SetString("unitLevel0", "300");
		Boot();
		Predicate<CharacterControoler> inSlot0 = c => !c.bossFlg && c.resprnNum == -1 && c.freeEnemyIndex == 0 && !c.deadFlg;
		CharacterControoler chest = null;
		for (int t = 0; t < 400 && chest == null; t++) {
			Wait(0.1f);
			chest = Enemy(c => !c.bossFlg && c.unitID >= 39 && c.unitID <= 41);
		}
		Assert.NotNull(chest);
		for (int t = 0; t < 300 && !chest.deadFlg; t++) {
			Wait(0.1f);
		}
		Assert.True(chest.deadFlg);
		Assert.Null(Enemy(inSlot0));
		for (int t = 0; t < 400 && Enemy(inSlot0) == null; t++) {
			Wait(0.1f);
		}
		Assert.NotNull(Enemy(inSlot0));
	}

	// A fairy left alone hides after 40 s and times the next one (70-139 s) instead of showing itself again.
	[Fact]
	public void FairyLeftAloneHidesAndTimesTheNext()
	{
		SavedGame(10);
		Boot();
		GlobalParam.youseiTime = 1;
		Wait(1.1f);
		Assert.True(Shown("UI Root/FairyButton"));
		Wait(40);
		Assert.False(Shown("UI Root/FairyButton"));
		Assert.False(GlobalParam.adShowFlg);
		Assert.InRange(GlobalParam.youseiTime, 69, 139);
	}

	// A party that beats all 100 checked areas adds 100 wins once; the next launch adds none.
	[Fact]
	public void WinCountOfAStrongPartyIsAddedOnce()
	{
		SavedGame(30);
		PlayerPrefs.SetInt("EndWinCount", 0);
		PlayerPrefs.SetString("unitLevel0", "100000");
		Boot();
		Wait(0.2f);
		Assert.Equal(100, PlayerPrefs.GetInt("WinCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("EndWinCount"));
		Restart();
		Boot();
		Wait(0.2f);
		Assert.Equal(100, PlayerPrefs.GetInt("WinCount"));
	}

	// A paralyze arrow (shot 9) whose shooter is gone still hits and is removed.
	[Fact]
	public void StatusShotWithoutAShooterStillHits()
	{
		SavedGame(2);
		Boot();
		CharacterControoler enemy = null;
		for (int t = 0; t < 100 && enemy == null; t++) {
			Wait(0.1f);
			enemy = Enemy(c => !c.deadFlg);
		}
		double hp = enemy.HP;
		Assert.True(ShotMaster.ShotEffectDo(9, enemy.HitCollider.GetComponent<Collider>(), 1, null));
		Assert.True(enemy.HP < hp);
	}

	// The first enemy-tagged unit that matches.
	static CharacterControoler Enemy(Predicate<CharacterControoler> match)
	{
		return Array.Find(Array.ConvertAll(GameObject.FindGameObjectsWithTag("Enemy"), g => g.GetComponent<CharacterControoler>()), c => c != null && match(c));
	}
}
