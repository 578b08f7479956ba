/*
 * Drives the unit detail window. InstanceDetealPlate reads the unit's saved level and computed
 * stats, fills the labels in the chosen language, lists equipped items and trait marks, and
 * refreshes every SkillPlate. Equipping or removing an item in slot 0 or 1 writes the save data,
 * refreshes the weapon for slot 0 and redraws the whole panel. A level-up spends gold, saves the
 * new level and development points, and plays tweened effects whose timed hide callbacks finish
 * the update. The shared flags GlobalParam.WindowOpenFlg and WindowOpenFlg3 are set and cleared
 * here to block other windows while one is busy.
 */
using UnityEngine;

public class UnitDetealWindow : MonoBehaviour
{
    public UILabel nameText;
    public UILabel AtkText;
    public UILabel HPText;
    public UILabel moveSpeedText;
    public UILabel attackSpeedText;
    public UILabel SkillNameText;
    public UILabel SkillDetealText;
    public UILabel SkillCTText;
    public UILabel LevelText;
    public UILabel[] ItemLabel;
    public GameObject itemWindow;
    public GameObject[] quiteMark;
    /// <summary>
    /// unitID selects rows in the UnitData tables, while unitIndex selects the owned unit's slot in
    /// save keys and per-unit arrays. InstanceDetealPlate sets both.
    /// </summary>
    public int unitID;
    public SoundController soundControoler;
    /// <summary>
    /// NGUI color tags indexed by element 12 of an equipped item's data in QuiteItemShow, so that
    /// value must stay within 0 to 6.
    /// </summary>
    private static string[] textColorStr = {
		"[ffffff]",
		"[4cff5b]",
		"[4ad2ff]",
		"[9300be]",
		"[ffd62f]",
		"[ff2200]",
		"[b9ffad]"
	};
    public UnitWindowController unitWindowControoler;
    /// <summary>
    /// A value of 3 makes CloseUnitWindow return to the unit list instead of just closing.
    /// </summary>
    public int ShowType;
    public bool itemWindowOpenFlg;
    public UISprite[] itemIconSprite;
    public GameObject unitListWindow;
    public UIButton[] equipButton;
    public GameObject[] unitObjPos;
    public GameObject charaCamera;
    public GameObject guideChara;
    public GameObject instanceObj;
    public UILabel attackRangeLabel;
    public int unitIndex;
    public UILabel messegeText;
    public UILabel typeLabel;
    public Color[] unitGreadColor;
    public UISprite typeSprite;
    public UISlider expBar;
    public SkillDetealWindow skillDetealWindow;
    public ItemWindowControoler itemWindowControoler;
    public GameObject teamWindow;
    public GameObject ItemChoiceWindow;
    public GameObject ArrartWindow;
    public JugeButtonController jugeButtonControoler;
    public int nowUnit;
    public GameObject levelUpObj;
    public GameObject getDevelopPointEff;

    /// <summary>
    /// Rebuilds the whole panel for one unit. It runs again after every equip, removal and
    /// level-up, so it first destroys any previous instanceObj.
    /// </summary>
    public void InstanceDetealPlate(int _unitID,int _unitIndex)
    {
        if (instanceObj != null)
        {
            GameObject.Destroy(instanceObj);
        }
        LevelText.text = string.Empty;
        unitID = _unitID;
        unitIndex = _unitIndex;
        // The level is saved as a string and must parse as a number, since double.Parse throws on
        // non-numeric text.
        LevelText.text = double.Parse(PlayerPrefs.GetString("unitLevel" + _unitIndex)).ToString();
        double[] st = GetState.GetUnitStatsu(true, unitID, unitIndex);
        if (GlobalParam.langage == 0)
        {
            nameText.text = UnitData.PlayerNameJp[unitIndex];
        }
        else
        {
            nameText.text = UnitData.PlayerNameEn[unitIndex];
        }
        QuiteItemShow();
        HPText.text = GlobalParam.NumChangeString(st[0]);
        AtkText.text = GlobalParam.NumChangeString(st[1]);
        if (GlobalParam.langage == 0)
        {
            // st[4] is in tenths of a second: a value of 15 shows as 1.50.
            attackSpeedText.text = (st[4] / 10.0d).ToString("F2")+"秒";
            // Column 8 of 0 marks a melee unit; then column 7 of -1 means single target and
            // anything else area. For ranged units, column 7 indexes ShotAttackDatas, whose first
            // column gives 0 single, 1 piercing or 2 area. Any other value leaves the label's
            // previous text.
            if (UnitData.UnitDatas[unitID, 8] == 0)
            {
                if (UnitData.UnitDatas[unitID, 7] == -1)
                {
                    attackRangeLabel.text = "近距離単体";
                }
                else
                {
                    attackRangeLabel.text = "近距離範囲";
                }
            }
            else
            {
                switch ((int)ItemData.ShotAttackDatas[UnitData.UnitDatas[unitID, 7], 0])
                {
                    case 0:
                        attackRangeLabel.text = "遠距離単体";
                        break;
                    case 1:
                        attackRangeLabel.text = "遠距離貫通";
                        break;
                    case 2:
                        attackRangeLabel.text = "遠距離範囲";
                        break;
                }
            }
        }
        else
        {
            attackSpeedText.text = (st[4] / 10.0d).ToString("F2") + " sec.";
            if (UnitData.UnitDatas[unitID, 8] == 0)
            {
                if (UnitData.UnitDatas[unitID, 7] == -1)
                {
                    attackRangeLabel.text = "Close-range Single";
                }
                else
                {
                    attackRangeLabel.text = "Close-range AoE";
                }
            }
            else
            {
                switch ((int)ItemData.ShotAttackDatas[UnitData.UnitDatas[unitID, 7], 0])
                {
                    case 0:
                        attackRangeLabel.text = "Long-range Single";
                        break;
                    case 1:
                        attackRangeLabel.text = "Long-range Piercing";
                        break;
                    case 2:
                        attackRangeLabel.text = "Long-range AoE";
                        break;
                }
            }
        }

        // Column 15 of the unit row picks a row of JobQuiteData. Each column turns one trait mark
        // on with its text, or off when -1, so quiteMark needs at least as many entries as the
        // table has columns.
        for (int i = 0; i < UnitData.JobQuiteData.GetLength(1); i++)
        {
            if (UnitData.JobQuiteData[UnitData.UnitDatas[unitID, 15], i] != -1)
            {
                quiteMark[i].SetActive(true);
                if (GlobalParam.langage == 0)
                {
                    quiteMark[i].GetComponentInChildren<UILabel>().text = ItemData.QuiteMarkTestJP[UnitData.JobQuiteData[UnitData.UnitDatas[unitID, 15], i]];
                }
                else
                {
                    quiteMark[i].GetComponentInChildren<UILabel>().text = ItemData.QuiteMarkTestEn[UnitData.JobQuiteData[UnitData.UnitDatas[unitID, 15], i]];
                }
            }
            else
            {
                quiteMark[i].SetActive(false);
            }
        }
        ShowSkillPlate();
    }

    /// <summary>
    /// While WindowOpenFlg3 is set, neither slot button opens the item window; OutQuiteItem clears
    /// it. The slot number is passed both as the slot and as the third argument.
    /// </summary>
    public void CoiceQuiteItem0()
    {
        if (!GlobalParam.WindowOpenFlg3)
        {
            GlobalParam.WindowOpenFlg3 = true;
            itemWindow.SetActive(true);
            int slot = 0;
            itemWindowControoler.CallItemWindow(slot, true, 0, unitID, unitIndex,0);
        }
    }

    public void CoiceQuiteItem1()
    {
        if (!GlobalParam.WindowOpenFlg3)
        {
            GlobalParam.WindowOpenFlg3 = true;
            itemWindow.SetActive(true);
            int slot = 1;
            itemWindowControoler.CallItemWindow(slot, true, 1, unitID, unitIndex,0);
        }
    }

    /// <summary>
    /// Equips itemID in slot itemPos, then refreshes in this order: the weapon for slot 0, the unit
    /// list entry, this panel, and the spawned character if one exists for this unit.
    /// </summary>
    public void SetQuiteItem(int itemID, int itemPos)
    {
        itemWindow.SetActive(false);
        ItemChoiceWindow.SetActive(false);
        itemWindowOpenFlg = false;
        int[] beforeitem = GetState.GetUnitQuietItem(unitIndex, itemPos);
        GetState.SetUnitQuietItem(itemID, itemPos, unitIndex);
        if (itemPos == 0)
        {
            unitWindowControoler.unitGenerate.UnitWeaponUpData(unitIndex);
        }
        unitWindowControoler.ShowUnitDetealUnit(unitIndex);
        InstanceDetealPlate(unitID, unitIndex);
        soundControoler.SoundPlay(4);
        if (unitWindowControoler.unitGenerate.playerCharacterControoler[unitIndex] != null)
        {
            unitWindowControoler.unitGenerate.playerCharacterControoler[unitIndex].UnitDataUpData();
        }
    }

    /// <summary>
    /// Unequips slot itemPos, which must be 0 or 1 because only two saved keys are read. A held
    /// item goes back to the inventory count, and an item of type 6 also takes its column-1 value
    /// back out of goldPlus.
    /// </summary>
    public void OutQuiteItem(int itemPos)
    {
        itemWindow.SetActive(false);
        itemWindowControoler.backSeet.SetActive(false);
        itemWindowOpenFlg = false;
        gameObject.SetActive(true);
        int[] beforeItem = { PlayerPrefs.GetInt("UnitItem" + unitIndex + "_0"), PlayerPrefs.GetInt("UnitItem" + unitIndex + "_1") };
        if (beforeItem[itemPos] != -1)
        {
            GetState.SetItemData(beforeItem[itemPos], 1);
            itemIconSprite[itemPos].spriteName = string.Empty;
            if (ItemData.ItemDatas[beforeItem[itemPos], 0] == 6)
            {
                GlobalParam.goldPlus -= ItemData.ItemDatas[beforeItem[itemPos], 1];
            }
        }
        // Writing -1 marks the slot empty, which both QuiteItemShow and this method test for.
        GetState.SetUnitQuietItem(-1, itemPos, unitIndex);
        if (itemPos == 0)
        {
            unitWindowControoler.unitGenerate.UnitWeaponUpData(unitIndex);
        }
        InstanceDetealPlate(unitID, unitIndex);
        soundControoler.SoundPlay(7);
        GlobalParam.WindowOpenFlg3 = false;
        if (unitWindowControoler.unitGenerate.playerCharacterControoler[unitIndex] != null)
        {
            unitWindowControoler.unitGenerate.playerCharacterControoler[unitIndex].UnitDataUpData();
        }
    }

    /// <summary>
    /// Labels each item slot from GetUnitQuietItem, where element 0 is the item ID or -1, 5 its
    /// level and 12 its color index. ItemDatas column 16 picks the mark text. For example, color
    /// index 2 and level 3 give the third color tag, the mark in brackets, Lv.3 and the item name.
    /// </summary>
    private void QuiteItemShow()
    {
        for (int i = 0; i < ItemLabel.Length; i++)
        {
            int[] quiteItem = GetState.GetUnitQuietItem(unitIndex, i);
            if (quiteItem[0] != -1)
            {
                int quiteItemID = ItemData.ItemDatas[quiteItem[0], 0];
            }

            if (GlobalParam.langage == 0)
            {
                if (quiteItem[0] != -1)
                {
                    ItemLabel[i].text = textColorStr[quiteItem[12]] + "[" + ItemData.QuiteMarkTestJP[ItemData.ItemDatas[quiteItem[0], 16]]+"] Lv."+quiteItem[5]
                      + " " + ItemData.ItemNameJp[quiteItem[0]];
                }
                else
                {
                    ItemLabel[i].text = "なし";
                }
            }
            else
            {
                if (quiteItem[0] != -1)
                {
                    ItemLabel[i].text = textColorStr[quiteItem[12]] + "[" + ItemData.QuiteMarkTestEn[ItemData.ItemDatas[quiteItem[0], 16]]+"] Lv." + quiteItem[5]
                      + " " + ItemData.ItemNameEn[quiteItem[0]];
                }
                else
                {
                    ItemLabel[i].text = "None";
                }
            }
        }
    }

    /// <summary>
    /// Opens the confirmation window for putting itemID into slot itemPos, passing along this
    /// unit's ID and index.
    /// </summary>
    public void OpenChangeItemWindow(int itemID, int itemPos)
    {
        bool bf = true;
        if (bf)
        {
            ItemChoiceWindow.SetActive(true);
            ItemChoiceWindow.GetComponent<QuiteCheckWindowControoler>().WindowOpen(unitID, itemID, itemPos, unitIndex);
        }
    }

    /// <summary>
    /// The character camera is switched off on every close and back on only when ShowType is 3,
    /// where the unit list is shown again.
    /// </summary>
    public void CloseUnitWindow()
    {
        if (instanceObj != null)
        {
            GameObject.Destroy(instanceObj);
        }
        GlobalParam.WindowOpenFlg = false;
        gameObject.SetActive(false);
        guideChara.SetActive(true);
        charaCamera.SetActive(false);
        if (ShowType == 3)
        {
            unitListWindow.SetActive(true);
            charaCamera.SetActive(true);
        }
    }

    private void OpenUnitListWindow()
    {
        unitListWindow.SetActive(true);
    }

    /// <summary>
    /// Returns from the confirmation window to the item list without changing the equipment.
    /// </summary>
    public void CloseQuiteWindow()
    {
        ItemChoiceWindow.SetActive(false);
        itemWindow.SetActive(true);
    }

    public void LevelUPButton()
    {
        // The level cap is three times CountryLevel plus one: with CountryLevel 0 a unit can rise
        // only while below level 3. The request goes to a type-9 confirmation button carrying the
        // current cost.
        if (GlobalParam.ChangeStringNum("unitLevel" + unitIndex) < (PlayerPrefs.GetInt("CountryLevel") + 1) * 3)
        {
            jugeButtonControoler.InstanceJugeButton(9, unitID, GetLevelUpNeedGold(), -1);
        }
    }

    /// <summary>
    /// Acts only when the gold covers the cost, which is computed before the level is raised so
    /// both reads match. The saved development points rise here, but GlobalParam.developPoint
    /// itself rises in HideDevelopEff two seconds later, and WindowOpenFlg stays set until then.
    /// Cancelling before each Invoke restarts the timers on a repeated level-up.
    /// </summary>
    private void LevelUpDo()
    {
        if (GlobalParam.haveGold >= GetLevelUpNeedGold())
        {
            GlobalParam.haveGold -= GetLevelUpNeedGold();
            PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
            PlayerPrefs.SetString("unitLevel" + unitIndex, (GlobalParam.ChangeStringNum("unitLevel" + unitIndex)+1).ToString());
            PlayerPrefs.SetInt("HaveDeveropPoint", GlobalParam.developPoint+1);
            levelUpObj.SetActive(true);
            levelUpObj.GetComponent<TweenScale>().ResetToBeginning();
            levelUpObj.GetComponent<TweenScale>().PlayForward();
            base.CancelInvoke("HideLevelUP");
            base.Invoke("HideLevelUP", 1f);
            getDevelopPointEff.SetActive(true);
            getDevelopPointEff.GetComponent<TweenScale>().ResetToBeginning();
            getDevelopPointEff.GetComponent<TweenScale>().PlayForward();
            getDevelopPointEff.GetComponent<TweenPosition>().ResetToBeginning();
            getDevelopPointEff.GetComponent<TweenPosition>().PlayForward();
            base.CancelInvoke("HideDevelopEff");
            base.Invoke("HideDevelopEff", 2f);
            GlobalParam.WindowOpenFlg = true;
        }
    }

    private int GetLevelUpNeedGold()
    {
        double level = GlobalParam.ChangeStringNum("unitLevel" + unitIndex);
        // The cost is level squared times 100, truncated: level 3 costs 900 gold and level 10
        // costs 10000.
        return (int)(level * level * 100);
    }

    private void HideLevelUP()
    {
        levelUpObj.SetActive(false);
    }

    /// <summary>
    /// Ends the level-up: the in-memory development points catch up with the saved value, and the
    /// panel is redrawn with the new level.
    /// </summary>
    private void HideDevelopEff()
    {
        getDevelopPointEff.SetActive(false);
        GlobalParam.developPoint++;
        InstanceDetealPlate(unitID, unitIndex);
        GlobalParam.WindowOpenFlg = false;
    }

    public SkillPlate[] skillPlate;
    /// <summary>
    /// Each plate gets this window before ShowPlate runs, since ShowPlate reads the unit list
    /// through it.
    /// </summary>
    public void ShowSkillPlate()
    {
        for (int i = 0; i < skillPlate.Length; i++)
        {
            skillPlate[i].unitDetealWindow = this;
            skillPlate[i].ShowPlate(unitIndex);
        }
    }
}
