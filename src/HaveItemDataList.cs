// One unequipped item of GetState.haveItemDataList: its id in the item store (key "ItemData"+itemIndex).
public class HaveItemDataList {
	public int itemIndex;

	public HaveItemDataList(int itemIndex) {
		this.itemIndex = itemIndex;
	}
}
