/*
 * Asks the player to confirm swapping the item in one equipment slot of a unit. It shows the old
 * and new item names and how the unit's first two parameters change. WindowOpen stores the slot,
 * unit and new item, and reads the current item from the PlayerPrefs key "UnitItem" + unitIndex +
 * "_" + itemPos. YesButton passes the stored choice to UnitDetealWindow.SetQuiteItem, while
 * NoButton only closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuiteCheckWindowControoler : MonoBehaviour {

    public UILabel[] text;
    public UnitDetealWindow unitDetealWindow;
    public Color[] color;
    public SoundController soundContorooler;

    public UILabel[] titleText;

    private Color defaltColor;
    private int[] afterItemData;
    private int itemPos;
    private int changeUnitID;
    private int unitIndex;
    private int unitID;
    private int afterItemIndex;

    public void WindowOpen(int _unitID, int _afterItemIndex, int _itemPos, int _unitIndex)
    {
        afterItemIndex = _afterItemIndex;
        afterItemData = GetState.ItemIndexData(afterItemIndex);
        itemPos = _itemPos;
        unitIndex = _unitIndex;
        unitID = _unitID;

        int[] beforeItemData = GetState.ItemIndexData(PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos));

        if (GlobalParam.langage == 0)
        {
            // Element 0 of the item data is the item ID, -1 for an empty slot, and element 5 is
            // its level.
            if (beforeItemData[0] == -1)
            {
                titleText[0].text = "なし";
            }
            else
            {
                titleText[0].text = "Lv." + beforeItemData[5] + " " + ItemData.ItemNameJp[beforeItemData[0]];
            }
            titleText[1].text = "Lv." + afterItemData[5] + " " + ItemData.ItemNameJp[afterItemData[0]];
        }
        else
        {
            if (beforeItemData[0] == -1)
            {
                titleText[0].text = "None";
            }
            else
            {
                titleText[0].text = "Lv." + beforeItemData[5] + " " + ItemData.ItemNameEn[beforeItemData[0]];
            }
            titleText[1].text = "Lv." + afterItemData[5] + " " + ItemData.ItemNameEn[afterItemData[0]];
        }
       


        double level = GlobalParam.ChangeStringNum("unitLevel" + unitIndex);
        
        // The same call gives the current stats with no override (false, -1, -1) and the preview
        // with the new item placed in slot itemPos.
        double[] beforeParam = GetState.GetUnitParam(false, -1, -1, level, true, unitID, unitIndex);
        double[] afterParam = GetState.GetUnitParam(true, itemPos, _afterItemIndex, level, true, unitID, unitIndex);

        text[0].text = GlobalParam.NumChangeString(beforeParam[0]);
        text[1].text = GlobalParam.NumChangeString(afterParam[0]);
        
        // Testing the formatted difference both ways treats a change too small to show as no
        // change, drawn in colour 2. Otherwise colour 0 marks a rise and colour 1 a fall. The
        // suffix shows the difference of the floored values: 120.7 to 135.2 gives 135 - 120 = 15,
        // shown as (+15).
        if (GlobalParam.NumChangeString(afterParam[0] - beforeParam[0]) == "0" || GlobalParam.NumChangeString(beforeParam[0] - afterParam[0]) == "0")
        {
            text[1].color = color[2];
        }
        else
        {
            if (beforeParam[0] < afterParam[0])
            {
                text[1].color = color[0];
                text[1].text += "(+" + GlobalParam.NumChangeString(Math.Floor(afterParam[0]) - Math.Floor(beforeParam[0])) + ")";
            }

            if (beforeParam[0] > afterParam[0])
            {
                text[1].color = color[1];
                text[1].text += "(-" + GlobalParam.NumChangeString(Math.Floor(beforeParam[0]) - Math.Floor(afterParam[0])) + ")";
            }

        }

        // Element 1 gets the same comparison and colouring as element 0.
        text[2].text = GlobalParam.NumChangeString(beforeParam[1]);
        text[3].text = GlobalParam.NumChangeString(afterParam[1]);


        if (GlobalParam.NumChangeString(afterParam[1] - beforeParam[1]) == "0" || GlobalParam.NumChangeString(beforeParam[1] - afterParam[1]) == "0")
        {
            text[3].color = color[2];
        }
        else
        {
            if (beforeParam[1] < afterParam[1])
            {
                text[3].color = color[0];
                text[3].text += "(+" + GlobalParam.NumChangeString(Math.Floor(afterParam[1]) - Math.Floor(beforeParam[1])) + ")";
            }

            if (beforeParam[1] > afterParam[1])
            {
                text[3].color = color[1];
                text[3].text += "(-" + GlobalParam.NumChangeString(Math.Floor(beforeParam[1]) - Math.Floor(afterParam[1])) + ")";
            }

        }
    }

    public void YesButton()
    {
        unitDetealWindow.SetQuiteItem(afterItemIndex, itemPos);

        this.gameObject.SetActive(false);
        // Confirming clears both WindowOpenFlg3 and WindowOpenFlg4, while NoButton clears only
        // WindowOpenFlg4 and leaves WindowOpenFlg3 as it was.
        GlobalParam.WindowOpenFlg3 = false;
        GlobalParam.WindowOpenFlg4 = false;
    }

    public void NoButton()
    {
        GlobalParam.WindowOpenFlg4 = false;
        this.gameObject.SetActive(false);
        soundContorooler.SoundPlay(2);

    }
}
