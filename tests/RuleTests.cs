using UnityEngine;
using Xunit;

// The rules under J26-J32 and the save: table links, the item store, the refusals.
public class RuleTests : ProgressTestBase {

	// The app ends; the next Boot starts it again on the same save file.
	static void Quit()
	{
		EngineHost.Quit();
		EngineHost.Reset();
		Scenes.Register();
	}

	// Issue 3: every id a table stores is a row of the table it points into.
	[Fact]
	public void EveryStoredIdIsARowOfItsTable()
	{
		void InRows(int id, System.Array table) { Assert.InRange(id, 0, table.GetLength(0) - 1); }
		for (int u = 0; u < UnitData.UnitDatas.GetLength(0); u++) {
			if (UnitData.UnitDatas[u, 7] != -1) InRows(UnitData.UnitDatas[u, 7], ItemData.ShotAttackDatas);
			InRows(UnitData.UnitDatas[u, 9], SkillData.SkillDatas);
			InRows(UnitData.UnitDatas[u, 15], UnitData.JobQuiteData);
			Assert.NotNull(EnemyData.enemyNameEn[u]);
		}
		foreach (int[,] encount in new int[][,]{ EnemyData.MonstarEncountData1_0, EnemyData.MonstarEncountData1_1, EnemyData.MonstarEncountData1_2,
			EnemyData.MonstarEncountData2_0, EnemyData.MonstarEncountData2_1, EnemyData.MonstarEncountData2_2,
			EnemyData.MonstarEncountData3_0, EnemyData.MonstarEncountData3_1, EnemyData.MonstarEncountData3_2, EnemyData.BossMonsterEncountData }) {
			for (int i = 0; i < encount.GetLength(0); i++) InRows(encount[i, 0], UnitData.UnitDatas);
		}
		for (int s = 0; s < UnitData.ClassData.GetLength(0); s++) {
			for (int r = 0; r < 8; r += 2) {
				InRows(UnitData.ClassData[s, r], UnitData.ClassSkillData);
				Assert.NotNull(UnitData.UnitNameEn[UnitData.ClassData[s, r]]);
			}
		}
		for (int u = 0; u < UnitData.ClassSkillData.GetLength(0); u++) {
			InRows(UnitData.ClassSkillData[u, 0], SkillData.SkillDatas);
			for (int c = 2; c < 8; c += 2) {
				Assert.InRange(UnitData.ClassSkillData[u, c], 4, UnitData.ClassAbirtyDetealData.GetLength(0) - 1);
				Assert.NotNull(UnitData.UnitAbrtyNameEn[UnitData.ClassSkillData[u, c]]);
			}
		}
		for (int a = 4; a < UnitData.ClassAbirtyDetealData.GetLength(0); a++) {
			Assert.InRange(UnitData.ClassAbirtyDetealData[a, 0], 0, GlobalParam.unitAbrty.GetLength(1) - 1);
		}
		foreach (int group in UnitData.JobQuiteData) Assert.InRange(group, -1, ItemData.QuiteMarkTestEn.Length - 1);
		for (int p = 0; p < UnitData.PrestagePowerData.GetLength(0); p++) {
			InRows(UnitData.PrestagePowerData[p, 1], UnitData.PrestagePowerData);
			Assert.InRange(UnitData.PrestagePowerData[p, 4], 0, GlobalParam.prestageAbrty.Length - 1);
			Assert.NotNull(UnitData.PrestagePowerNameEN[p]);
		}
		foreach (int pos in UnitData.FormerTionData) InRows(pos, UnitData.FormerTionPos);
		for (int i = 0; i < ItemData.ItemDatas.GetLength(0); i++) {
			Assert.Equal(i, ItemData.ItemDatas[i, 0]);
			InRows(ItemData.ItemDatas[i, 13], ItemData.AbirtyData);
			Assert.InRange(ItemData.ItemDatas[i, 16], 0, ItemData.QuiteMarkTestEn.Length - 1);
			Assert.NotNull(ItemData.ItemNameEn[i]);
		}
		for (int c = 0; c < ItemData.AbirtyData.GetLength(1); c += 4) {
			Assert.InRange(ItemData.AbirtyData[0, c], 0, GlobalParam.unitAbrty.GetLength(1) - 1);
			Assert.InRange(ItemData.AbirtyData[1, c], 0, GlobalParam.unitAbrty.GetLength(1) - 1);
		}
		for (int k = 0; k < SkillData.SkillDatas.GetLength(0); k++) {
			InRows(SkillData.SkillDatas[k, 0], ItemData.ShotAttackDatas);
			Assert.NotNull(SkillData.SkillNameEn[k]);
		}
		Assert.Equal(11, MissionData.GiftMissionDatas.GetLength(0));
	}

	// Issue 4: seeded starter sword loaded; a stored item reads back, equipped survives a restart, deleted reads as none.
	[Fact]
	public void AnItemIsStoredReadEquippedAndDeleted()
	{
		SavedGame(5);
		Boot();
		Wait(0.2f);
		Assert.Equal(20 * 1.02, EngineHost.Find<UnitGenerate>().playerCharacterControoler[0].Atk, 6);
		int[] sword = { 2, 0, 5000, 0, 0, 0, -1, -1, -1, -1, -1, -1, 3, 2, 5, 0 };
		int id = GetState.SetGetItemData(sword, -1);
		Assert.Equal(sword, GetState.ItemIndexData(id));
		int starter = PlayerPrefs.GetInt("UnitItem0_0");
		GetState.SetUnitQuietItem(id, 0, 0);
		Quit();
		Boot();
		Wait(0.2f);
		Assert.Equal(sword, GetState.GetUnitQuietItem(0, 0));
		Assert.Equal(20 * 1.5, EngineHost.Find<UnitGenerate>().playerCharacterControoler[0].Atk, 6);
		Assert.Equal(starter, Assert.Single(GetState.haveItemDataList).itemIndex);
		PlayerPrefs.DeleteKey("ItemData" + starter);
		Assert.Equal(-1, GetState.ItemIndexData(starter)[0]);
		GetState.GetItemData(-1, true, -1);
		Assert.Equal(0, GlobalParam.itemHaveNum);
	}

	// Issue 6: prestige is refused within 12 hours of the last one, and up to area 50 with notice 3.
	[Fact]
	public void PrestigeIsRefusedWithin12HoursAndBeforeArea51()
	{
		SavedGame(55);
		PlayerPrefs.SetString("PreStageTime", System.DateTime.Now.AddHours(-1).Ticks.ToString());
		Menu();
		Click("UI Root/Menu/PrestigeButton");
		Assert.Equal("Next prestige in 11:00", Text("UI Root/Prestige/Time"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Prestige/PrestigeButton"));
		Click("UI Root/Prestige/CloseButton");
		PlayerPrefs.DeleteKey("PreStageTime");
		PlayerPrefs.SetInt("ClearArea", 50);
		Quit();
		Menu();
		Click("UI Root/Menu/PrestigeButton");
		Assert.Equal("The prestige system is available after completing Area 50.", Text("UI Root/ArratWindow/Text"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/Prestige/PrestigeButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("GiftMissonProgress9"));
	}

	// A power's button is refused without its prerequisite, below its area, and short of stars.
	[Fact]
	public void PrestigePowerIsRefusedWithoutPrerequisiteAreaOrStars()
	{
		SavedGame(30);
		PlayerPrefs.SetInt("PrestagePoint", 2);
		Menu();
		Click("UI Root/Menu/SpiritPowersButton");
		Click("UI Root/SpiritPowers/Power1");
		Assert.Equal("Unlock", Text("UI Root/SpiritPowerDetail/UnlockButton/Label"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/SpiritPowerDetail/UnlockButton"));
		Click("UI Root/SpiritPowerDetail/CloseButton");
		PlayerPrefs.SetInt("PrestagePower0", 2);
		Click("UI Root/SpiritPowers/Power0");
		Assert.Equal("3", Text("UI Root/SpiritPowerDetail/Cost"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/SpiritPowerDetail/UnlockButton"));
		Click("UI Root/SpiritPowerDetail/CloseButton");
		Click("UI Root/SpiritPowers/Power13");
		Assert.Equal("Acailable at area 51", Text("UI Root/SpiritPowerDetail/UnlockButton/Label"));
		Assert.StartsWith("button disabled", GameHost.Click("UI Root/SpiritPowerDetail/UnlockButton"));
		Click("UI Root/SpiritPowerDetail/CloseButton");
		Click("UI Root/SpiritPowers/Power1");
		Assert.True(GameHost.FindActive("UI Root/SpiritPowerDetail/UnlockButton").GetComponent<UIButton>().enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("PrestagePoint"));
	}

	// Help paging stays inside a topic: Back and Next hide at its first and last page.
	[Fact]
	public void HelpPagingStaysInsideATopic()
	{
		SavedGame(5);
		Boot();
		Wait(1.2f);
		Click("UI Root/MenuBar/HelpButton");
		Click("UI Root/Help/List/Topic3");
		Assert.Equal("A boss will appear in each area.", Text("UI Root/Help/Page/Text"));
		Assert.Null(GameHost.FindActive("UI Root/Help/Page/BackButton"));
		Click("UI Root/Help/Page/NextButton");
		Assert.Equal("If you don't defeat the boss within the time limit, you will lose the battle.", Text("UI Root/Help/Page/Text"));
		Assert.Null(GameHost.FindActive("UI Root/Help/Page/NextButton"));
		Click("UI Root/Help/Page/BackButton");
		Assert.Equal("A boss will appear in each area.", Text("UI Root/Help/Page/Text"));
		Click("UI Root/Help/Page/CloseButton");
		Click("UI Root/Help/List/Topic0");
		Assert.Null(GameHost.FindActive("UI Root/Help/Page/BackButton"));
		Assert.NotNull(GameHost.FindActive("UI Root/Help/Page/NextButton"));
	}
}
