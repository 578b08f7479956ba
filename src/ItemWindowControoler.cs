using UnityEngine;

/// <summary>
/// The item list: type 0 equips an item on a unit, type 2 sells items for soul. Five ItemPlate rows
/// are laid out from startPlate and then move themselves down the list as it scrolls.
/// </summary>
public class ItemWindowControoler : MonoBehaviour {

	public ItemPlate[] itemPlate;
	public GameObject startPlate;
	public float startXPos;
	public SoundController soundControoler;
	public GameObject backSeet;
	public UILabel soulLabel;

	private int itemPos;
	private int unitIndex;
	private int type;

	public void CallItemWindow(int _itemPos, bool newFlg, int posNum, int unitID, int _unitIndex, int _type)
	{
		itemPos = _itemPos;
		unitIndex = _unitIndex;
		type = _type;
		// The list is read again from the store, which an auto-sold chest item has left; an equip
		// slot (posNum 0 weapon, 1 armour) lists only its kind: equip groups 0-5 weapons, 6-8 armour.
		GetState.GetItemData(-1, true, -1);
		if( type != 2 )
		{
			GetState.haveItemDataList.RemoveAll(x => ( ItemData.ItemDatas[GetState.ItemIndexData(x.itemIndex)[0], 16] < 6 ? 0 : 1 ) != posNum);
		}
		backSeet.SetActive(true);
		ShowItemList();
	}

	private void ShowItemList()
	{
		soulLabel.text = PlayerPrefs.GetInt("HaveSoul").ToString();
		startXPos = startPlate.transform.position.x;
		// In equip mode the item the unit has on takes row 0, so the list starts one row lower.
		int shift = 0;
		if( type != 2 && PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos) != -1 )
		{
			shift = 1;
		}
		for(int i = 0; i < itemPlate.Length; i++)
		{
			ItemPlate plate = itemPlate[i];
			plate.StopCoroutine("UpdateFanction");
			plate.gameObject.SetActive( i < GetState.haveItemDataList.Count + shift );
			if( !plate.gameObject.activeSelf )
			{
				continue;
			}
			plate.itemWindowControoler = this;
			plate.startPlate = startPlate;
			plate.posIndex = i;
			plate.itemListIndex = i - shift < 0 ? 0 : i - shift;
			plate.transform.position = new Vector3(startXPos, startPlate.transform.position.y - ( 0.435f * i ), startPlate.transform.position.z);
			plate.sellObj.SetActive( type == 2 );
			plate.buttonLabel.gameObject.SetActive( type != 2 );
			int itemDataIndex = -1;
			if( i - shift >= 0 )
			{
				itemDataIndex = GetState.haveItemDataList[i - shift].itemIndex;
			}
			plate.InstancePlate(itemDataIndex, false, type, itemPos, unitIndex);
			plate.SendMessage("StartCorutin");
		}
	}

	public void ItemSell(int price, int itemDataIndex, int posIndex, int itemListIndex)
	{
		PlayerPrefs.DeleteKey("ItemData" + itemDataIndex);
		PlayerPrefs.DeleteKey("ProtectionItem" + itemDataIndex);
		PlayerPrefs.SetInt("HaveSoul", PlayerPrefs.GetInt("HaveSoul") + price);
		GlobalParam.itemHaveNum--;
		GetState.haveItemDataList.RemoveAt(itemListIndex);
		ShowItemList();
	}

	public void CloseItemWindow()
	{
		// An open equip confirmation (WindowOpenFlg4) keeps the list open below it.
		if( !GlobalParam.WindowOpenFlg4 )
		{
			if( type == 2 )
			{
				GlobalParam.WindowOpenFlg = false;
			}
			else
			{
				GlobalParam.WindowOpenFlg3 = false;
			}
			backSeet.SetActive(false);
			gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
		}
	}
}
