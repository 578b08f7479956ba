/*
 * Drives the item list through GameHost clicks on a booted area-30 save, then checks labels,
 * PlayerPrefs keys and GlobalParam flags. Items are seeded with GetState.SetGetItemData after
 * SavedGame and before Boot, so the boot reads them with the rest of the save. The list is reached
 * either through training and the Hero's detail window, which gives one equipment slot's list, or
 * through the menu's sell button.
 */
using UnityEngine;
using Xunit;

// Equip, unequip, sell and lock items through the item list and its refusals.
public class ItemTests : GameTest {

	const string Detail = "UI Root/UnitDetail/";
	const string List = "UI Root/ItemWindow/List/";

	// Holds a sword (index 2, ATK +50 %, 5 soul) and a bow (index 3) besides the starter gear; boots to the open menu.
	void BootWithItemsToMenu()
	{
		SavedGame(30);
		// The sell list shows only these two seeded items. After the sword is sold, the bow moves
		// to row 0 and row 1 hides, so the starter gear is not listed there.
		GetState.SetGetItemData(new int[]{1, 0, 5000, 0, 0, 1, -1, -1, -1, -1, -1, -1, 1, 0, 5, 0}, -1);
		GetState.SetGetItemData(new int[]{10, 0, 500, 0, 0, 1, -1, -1, -1, -1, -1, -1, 1, 0, 7, 0}, -1);
		Boot();
		// The menu button is refused until this wait has passed. MenuTests shows a click right
		// after Boot opening nothing.
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
	}

	// The Hero's detail window with the weapon list open.
	void OpenWeaponList()
	{
		BootWithItemsToMenu();
		Click("UI Root/Menu/TrainingButton");
		// Unit 0's equipment button opens the Hero's detail window. Its weapon button then opens
		// the list for that slot: the equipped Bronze Sword is in row 0 and the seeded Iron Sword
		// in row 1.
		Click("UI Root/Training/Unit0/EquipmentButton");
		Click(Detail + "WeaponButton");
	}

	[Fact]
	public void EquipFromListChangesLabelAndStats()
	{
		OpenWeaponList();
		Assert.Equal("20", Text(Detail + "ATK"));
		Assert.Equal("[Sword] Lv.1 Iron Sword", Text(List + "Item1/Name"));
		// Choosing a row opens EquipCheck rather than equipping at once. It compares the two
		// swords, with ATK 20 against 30 and the +10 difference.
		Click(List + "Item1/ChoiceButton");
		Assert.Equal("Lv.0 Bronze Sword", Text("UI Root/EquipCheck/ItemNow"));
		Assert.Equal("Lv.1 Iron Sword", Text("UI Root/EquipCheck/ItemNew"));
		Assert.Equal("20", Text("UI Root/EquipCheck/ATKNow"));
		Assert.Equal("30(+10)", Text("UI Root/EquipCheck/ATKNew"));
		// Yes equips the sword. The label colour changes from the [ffffff] the detail window shows
		// before, UnitItem0_0 holds the sword's index 2, and the list and both window flags close.
		Click("UI Root/EquipCheck/YesButton");
		Assert.Equal("[4cff5b][Sword] Lv.1 Iron Sword", Text(Detail + "WeaponButton/Label"));
		Assert.Equal("30", Text(Detail + "ATK"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnitItem0_0"));
		Assert.False(Shown("UI Root/ItemWindow"));
		Assert.False(GlobalParam.WindowOpenFlg3 || GlobalParam.WindowOpenFlg4);
	}

	[Fact]
	public void UnequipReturnsTheItemToTheList()
	{
		OpenWeaponList();
		Assert.Equal("[Sword] Lv.0 Bronze Sword", Text(List + "Item0/Name"));
		// The equipped mark unequips at once, with no EquipCheck. The slot key becomes -1, unit 0
		// has no weapon object, and ATK still reads 20 when compared to six decimals.
		Click(List + "Item0/EquippedMark");
		Assert.Equal("None", Text(Detail + "WeaponButton/Label"));
		Assert.Equal(20, EngineHost.Find<UnitGenerate>().playerCharacterControoler[0].Atk, 6);
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem0_0"));
		Assert.Null(EngineHost.Find<UnitGenerate>().playerWeapon[0]);
		Assert.False(Shown("UI Root/ItemWindow"));
		Click(Detail + "WeaponButton");
		Assert.Equal("[Sword] Lv.0 Bronze Sword", Text(List + "Item0/Name"));
		Assert.Equal("Equip", Text(List + "Item0/ChoiceButton/Label"));
		Click("UI Root/ItemWindow/CloseButton");
		Click(Detail + "ArmorButton");
		Click(List + "Item0/EquippedMark");
		Assert.Equal("None", Text(Detail + "ArmorButton/Label"));
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem0_1"));
	}

	[Fact]
	public void SellPaysThePriceAndRemovesTheItem()
	{
		BootWithItemsToMenu();
		Click("UI Root/Menu/SellItemsButton");
		Assert.Equal("[Sword] Lv.1 Iron Sword", Text(List + "Item0/Name"));
		Assert.Equal("x5", Text(List + "Item0/ChoiceButton/Sell/Price"));
		Assert.Equal("Sale", Text(List + "Item0/ChoiceButton/Sell/Label"));
		// The price on the row is paid at once, 5 soul into an empty purse. The sword's ItemData2
		// key is deleted and the held count drops to 1.
		Click(List + "Item0/ChoiceButton");
		Assert.Equal("5", Text("UI Root/ItemWindow/Soul"));
		Assert.Equal(5, PlayerPrefs.GetInt("HaveSoul"));
		Assert.False(PlayerPrefs.HasKey("ItemData2"));
		Assert.Equal("[Bow] Lv.1 Bronze Bow", Text(List + "Item0/Name"));
		Assert.False(Shown(List + "Item1"));
		Assert.Equal(1, GlobalParam.itemHaveNum);
	}

	[Fact]
	public void LockedItemCannotBeSoldUntilUnlocked()
	{
		BootWithItemsToMenu();
		Click("UI Root/Menu/SellItemsButton");
		// Locking writes ProtectionItem2 = 1 and the sale click is refused with the soul still 0.
		// Unlocking deletes the key rather than writing 0 and enables the button again.
		Click(List + "Item0/LockButton");
		Assert.Equal(1, PlayerPrefs.GetInt("ProtectionItem2"));
		Assert.Equal("No sale", Text(List + "Item0/ChoiceButton/Sell/Label"));
		Assert.StartsWith("button disabled", GameHost.Click(List + "Item0/ChoiceButton"));
		Assert.True(PlayerPrefs.HasKey("ItemData2"));
		Assert.Equal(0, PlayerPrefs.GetInt("HaveSoul"));
		Click(List + "Item0/LockButton");
		Assert.False(PlayerPrefs.HasKey("ProtectionItem2"));
		Assert.Equal("Sale", Text(List + "Item0/ChoiceButton/Sell/Label"));
		Assert.True(GameHost.FindActive(List + "Item0/ChoiceButton").GetComponent<UIButton>().enabled);
	}

	// A list longer than its five rows: a drag moves the top row on to the sixth item, which then sells.
	[Fact]
	public void DraggingTheListBringsLaterItemsIntoItsRows()
	{
		SavedGame(30);
		for (int level = 1; level <= 8; level++) {
			GetState.SetGetItemData(new int[]{1, 0, 5000, 0, 0, level, -1, -1, -1, -1, -1, -1, 1, 0, 5, 0}, -1);
		}
		Boot();
		Wait(1.2f);
		Click("UI Root/MenuBar/MenuButton");
		Click("UI Root/Menu/SellItemsButton");
		Assert.Equal("dragged UI Root/ItemWindow/List", GameHost.Drag("UI Root/ItemWindow/List 1.3"));
		Assert.Equal("[Sword] Lv.6 Iron Sword", Text(List + "Item0/Name"));
		Click(List + "Item0/ChoiceButton");
		// The first seeded item gets index 2, so the sixth sword, shown as Lv.6 after the drag, is
		// index 7.
		Assert.False(PlayerPrefs.HasKey("ItemData7"));
	}

	[Fact]
	public void ItemListRefusesOtherJobsItemsAndWindowsAlreadyOpen()
	{
		OpenWeaponList();
		Assert.Equal("Can't Equip", Text(List + "Item2/ChoiceButton/Label"));
		Assert.StartsWith("button disabled", GameHost.Click(List + "Item2/ChoiceButton"));
		// While the weapon list is open, the detail window's close and armor buttons are refused.
		// The detail window stays shown and the list still holds the swords.
		Click(Detail + "CloseButton");
		Click(Detail + "ArmorButton");
		Assert.True(Shown("UI Root/UnitDetail"));
		Assert.Equal("[Sword] Lv.0 Bronze Sword", Text(List + "Item0/Name"));
		// While EquipCheck is open, neither the list's close button nor the equipped mark acts, so
		// the list stays and UnitItem0_0 still holds 0.
		Click(List + "Item1/ChoiceButton");
		Click("UI Root/ItemWindow/CloseButton");
		Click(List + "Item0/EquippedMark");
		Assert.True(Shown("UI Root/ItemWindow/CloseButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnitItem0_0"));
		// Once No has closed EquipCheck, the list closes and WindowOpenFlg3 clears. The armor list
		// that opens next holds only the Bronze Armor.
		Click("UI Root/EquipCheck/NoButton");
		Click("UI Root/ItemWindow/CloseButton");
		Assert.False(Shown("UI Root/ItemWindow"));
		Assert.False(GlobalParam.WindowOpenFlg3);
		Click(Detail + "ArmorButton");
		Assert.Equal("[Heavy Armor] Lv.0 Bronze Armor", Text(List + "Item0/Name"));
		Assert.False(Shown(List + "Item1"));
	}
}
