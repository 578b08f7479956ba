/*
 * Shows one item icon: a sprite named from the item's ItemData row, with an "x" count label when a
 * count is given, or a placeholder sprite with itemID set to -1 to mark that no item is held.
 */
using UnityEngine;

public class ItemIcon : MonoBehaviour
{
    private int itemID;

    public UISprite itemIconSprite;
    public UILabel getNumLavel;

    public ResultController resultControoler;


    public void ShowItemIcon(int _itemID, int getNum)
    {
        itemID = _itemID;

        itemIconSprite.spriteName = "item_" + ItemData.ItemDatas[itemID, 0];

        getNumLavel.text = "x" + getNum;
    }

    public void ShowItemIconHome(int _itemID)
    {
        itemID = _itemID;

        itemIconSprite.spriteName = "item_" + ItemData.ItemDatas[itemID, 0];
    }


    public void ShowNoGetItem()
    {
        // -1 is the empty marker that ShowItemPlate tests before acting.
        itemID = -1;

        itemIconSprite.spriteName = "help";
    }

    public void ShowItemPlate()
    {
        if (!GlobalParam.WindowOpenFlg && itemID != -1 && resultControoler != null)
        {
        }
    }
}
