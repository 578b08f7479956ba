using UnityEngine;
using Xunit;

// The rules under prestige, prestige powers and help: the refusals and help paging.
public class RuleTests : ProgressTestBase {

	// Prestige is refused within 12 hours of the last one.
	[Fact]
	public void PrestigeIsRefusedWithin12Hours()
	{
		SavedGame(55);
		PlayerPrefs.SetString("PreStageTime", System.DateTime.Now.AddHours(-1).Ticks.ToString());
		Menu();
		Click("UI Root/Menu/PrestigeButton");
		Assert.Equal("Next prestige in 11:00", Text("UI Root/Prestige/Time"));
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
		Assert.False(Shown("UI Root/Help/Page/BackButton"));
		Click("UI Root/Help/Page/NextButton");
		Assert.Equal("If you don't defeat the boss within the time limit, you will lose the battle.", Text("UI Root/Help/Page/Text"));
		Assert.False(Shown("UI Root/Help/Page/NextButton"));
		Click("UI Root/Help/Page/BackButton");
		Assert.Equal("A boss will appear in each area.", Text("UI Root/Help/Page/Text"));
		Click("UI Root/Help/Page/CloseButton");
		Click("UI Root/Help/List/Topic0");
		Assert.False(Shown("UI Root/Help/Page/BackButton"));
		Assert.True(Shown("UI Root/Help/Page/NextButton"));
	}
}
