/*
 * Shows the detail panel for one unit skill or class ability and lets the player level it with
 * skill points held in GlobalParam.haveSkillPoint. ShowWindow keeps its arguments in fields and
 * fills the labels: 0 name and level, 1 current effect, 2 cost, 3 button caption, 4 next effect, 5
 * owned points. It enables the button when the upgrade can be bought. Button spends the points,
 * saves the new level to PlayerPrefs, refreshes the live unit and starts a 0.6 s effect, after
 * which EndSkillEff redraws and rebuilds the unit detail plate. effFlg blocks buying again and
 * closing during that effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillDetealWindow : MonoBehaviour {

    public UISprite icon;
    public UILabel[] label;
    public UIButton button;
    public UnitWindowController unitWindowController;

    private int ID;
    /// <summary>
    /// -1 means no level cap: the name has no (level/max) suffix and an upgrade is always offered.
    /// </summary>
    private int maxSkillNum;
    private int unitIndex;
    /// <summary>
    /// False while the unit's title is not unlocked; the panel then shows that reason and disables
    /// the button.
    /// </summary>
    private bool activeFlg;
    private bool skillFlg;
    private int level;
    private int rankLevel;
    public UILabel[] skillRecasttime;
    private bool effFlg;
    public GameObject UpGreadEff;

    public void ShowWindow(int _ID , int _maxSkillNum , bool _activeFlg , int _unitIndex , bool _skillFlg , int _level , int _rankLevel)
    {
        ID = _ID;
        maxSkillNum = _maxSkillNum;
        activeFlg = _activeFlg;
        unitIndex = _unitIndex;
        skillFlg = _skillFlg;
        level = _level;
        rankLevel = _rankLevel;

        // Both labels are reset to left alignment on every call because the locked case below
        // centres label 1 and the panel is reused.
        label[1].pivot = UIWidget.Pivot.Left;
        label[4].pivot = UIWidget.Pivot.Left;

        label[5].text = GlobalParam.NumChangeString(GlobalParam.haveSkillPoint);

        //スキルテキスト
        if (skillFlg)
        {
            if(level == 0)
            {
                if (GlobalParam.langage == 0)
                {
                    label[1].text = "未習得";
                }
                else
                {
                    label[1].text = "Locked";
                }

                label[1].pivot = UIWidget.Pivot.Center;
            }
            else
            {
                // Skill text is built from the saved SkillLevel, while the cap test and the name
                // use the level passed in.
                label[1].text = AbirtyText.BuildSkillText(ID, PlayerPrefs.GetInt("SkillLevel" + ID));
            }
            
            if (level < _maxSkillNum || _maxSkillNum == -1)
            {
                label[4].text = AbirtyText.BuildSkillText(ID, PlayerPrefs.GetInt("SkillLevel" + ID) + 1);
            }
            else
            {
                if (GlobalParam.langage == 0)
                {
                    label[4].text = "これ以上アップグレードできません";
                }
                else
                {
                    label[4].text = "You can't upgrade any more";
                }
            }

            if (GlobalParam.langage == 0)
            {
                if (maxSkillNum == -1)
                {
                    label[0].text = SkillData.SkillNameJp[ID] + "";
                }
                else
                {
                    label[0].text = SkillData.SkillNameJp[ID] + " (" + level + "/" + maxSkillNum + ")";
                }
            }
            else
            {
                if (maxSkillNum == -1)
                {
                    label[0].text = SkillData.SkillNameEn[ID] + "";
                }
                else
                {
                    label[0].text = SkillData.SkillNameEn[ID] + " (" + level + "/" + maxSkillNum + ")";
                }
            }
            icon.spriteName = "skill_" + ID;

        }
        //能力テキスト
        else
        {
            if (level == 0)
            {
                if (GlobalParam.langage == 0)
                {
                    label[1].text = "未習得";
                }
                else
                {
                    label[1].text = "Locked";
                }

                label[1].pivot = UIWidget.Pivot.Center;
            }
            else
            {
                // Ability effects come from GetKoukaNum for the level, and column 0 of
                // ClassAbirtyDetealData gives the effect type used for the text.
                label[1].text = AbirtyText.BuildAbirtyText(UnitData.ClassAbirtyDetealData[ID, 0], GetState.GetKoukaNum(ID, level));
            }

            if (level < _maxSkillNum || _maxSkillNum == -1)
            {
                label[4].text = AbirtyText.BuildAbirtyText(UnitData.ClassAbirtyDetealData[ID, 0], GetState.GetKoukaNum(ID, level + 1));
            }
            else
            {
                if (GlobalParam.langage == 0)
                {
                    label[4].text = "これ以上アップグレードできません";
                }
                else
                {
                    label[4].text = "You can't upgrade any more";
                }
            }


            if (GlobalParam.langage == 0)
            {
                label[0].text = UnitData.UnitAbrtyNameJp[ID] + (maxSkillNum == -1 ? "" : " (" + level + "/" + maxSkillNum + ")");
            }
            else
            {
                label[0].text = UnitData.UnitAbrtyNameEn[ID] + (maxSkillNum == -1 ? "" : " (" + level + "/" + maxSkillNum + ")");
            }
            // Column 5 of the ability row picks the icon sprite.
            icon.spriteName = "abirty_" + UnitData.ClassAbirtyDetealData[ID, 5];
        }

        // Below the cap, or when uncapped, the cost and an Unlock or Upgrade caption are shown,
        // and the effect label is set to match. At the cap the cost is a dash and the caption
        // stays Upgrade, while the block below disables the button.
        if (level < maxSkillNum || maxSkillNum == -1)
        {
            label[2].text = GlobalParam.NumChangeString(GetSNeedSkillpoint());

            if (!activeFlg)
            {
                if (GlobalParam.langage == 0)
                {
                    label[3].text = "称号が解放されていません";
                }
                else
                {
                    label[3].text = "Title not unlocked";
                }
            }
            else if (skillFlg)
            {
                if (PlayerPrefs.GetInt("SkillLevel" + ID) == 0)
                {
                    if (GlobalParam.langage == 0)
                    {
                        label[3].text = "アンロック";
                    }
                    else
                    {
                        label[3].text = "Unlock";
                    }
                    UpGreadEff.GetComponent<UILabel>().text = "SKILLS\nUNLOCKED";

                }
                else
                {
                    if (GlobalParam.langage == 0)
                    {
                        label[3].text = "アップグレード";
                    }
                    else
                    {
                        label[3].text = "Upgrade";
                    }
                    UpGreadEff.GetComponent<UILabel>().text = "UPGRADE";
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("UnitAbirtyLevel" + ID) == 0)
                {
                    if (GlobalParam.langage == 0)
                    {
                        label[3].text = "アンロック";
                    }
                    else
                    {
                        label[3].text = "Unlock";
                    }
                    UpGreadEff.GetComponent<UILabel>().text = "SKILLS\nUNLOCKED";
                }
                else
                {
                    if (GlobalParam.langage == 0)
                    {
                        label[3].text = "アップグレード";
                    }
                    else
                    {
                        label[3].text = "Upgrade";
                    }
                    UpGreadEff.GetComponent<UILabel>().text = "UPGRADE";
                }
            }
        }
        else
        {
            label[2].text = "-";
            if (GlobalParam.langage == 0)
            {
                label[3].text = "アップグレード";
            }
            else
            {
                label[3].text = "Upgrade";
            }
        }

        // The button is live only when points cover the cost, the level is below the cap or
        // uncapped, and the title is active; every other case gets colour 1.
        if (GlobalParam.haveSkillPoint >= GetSNeedSkillpoint())
        {
            if ((level < maxSkillNum || maxSkillNum == -1) && activeFlg)
            {
                button.enabled = true;
                button.defaultColor = unitWindowController.buttonColor[0];
                button.GetComponentInChildren<UILabel>().color = unitWindowController.buttonColor[0];
            }
            else
            {
                button.enabled = false;
                button.defaultColor = unitWindowController.buttonColor[1];
                button.GetComponentInChildren<UILabel>().color = unitWindowController.buttonColor[1];
            }
        }
        else
        {
            button.enabled = false;
            button.defaultColor = unitWindowController.buttonColor[1];
            button.GetComponentInChildren<UILabel>().color = unitWindowController.buttonColor[1];
        }
    }

    public void Button()
    {
        if (!effFlg)
        {
            // PlayerPrefs has no double setter, so the new balance is saved as a string.
            GlobalParam.haveSkillPoint -= GetSNeedSkillpoint();
            PlayerPrefs.SetString("HaveSkillPoint", GlobalParam.haveSkillPoint.ToString());
            unitWindowController.soundControoler.SoundPlay(6);

            if (skillFlg)
            {
                // A skill with no saved level is new to the unit. Its ID goes into the next free
                // slot unitSkillID{unitIndex}_{count}, and the count unitSkillMaxNum{unitIndex} is
                // raised. With 2 skills it lands in slot 2 and the count becomes 3.
                if (!PlayerPrefs.HasKey("SkillLevel" + ID))//スキルを覚えてない時
                {
                    PlayerPrefs.SetInt("unitSkillID" + unitIndex + "_" + PlayerPrefs.GetInt("unitSkillMaxNum" + unitIndex), ID);
                    PlayerPrefs.SetInt("unitSkillMaxNum" + unitIndex, PlayerPrefs.GetInt("unitSkillMaxNum" + unitIndex) + 1);
                }

                // The new level is the one passed to ShowWindow plus 1, not a fresh read of
                // PlayerPrefs.
                PlayerPrefs.SetInt("SkillLevel" + ID, (level + 1));
            }
            else
            {
                PlayerPrefs.SetInt("UnitAbirtyLevel" + ID, level + 1);
                Debug.Log(PlayerPrefs.GetInt("UnitAbirtyLevel" + ID) + " + " + ID);
            }

            //仲間のデータを更新
            if (unitWindowController.unitGenerate.playerCharacterControoler[unitIndex] != null)
            {
                // Only a spawned unit is refreshed, so that its stats pick up the new level.
                unitWindowController.unitGenerate.playerCharacterControoler[unitIndex].UnitDataUpData();
            }

            PlayerPrefs.SetInt("GiftMissonProgress6", PlayerPrefs.GetInt("GiftMissonProgress6") + 1);//ギフトミッション進行度
            SkillPowerUpEff();
            effFlg = true;
        }
    }

    private void SkillPowerUpEff()
    {
        UpGreadEff.SetActive(true);
        UpGreadEff.GetComponent<TweenScale>().ResetToBeginning();
        UpGreadEff.GetComponent<TweenScale>().PlayForward();

        Invoke("EndSkillEff", 0.6f);
    }

    /// <summary>
    /// Passing level + 1 keeps the panel in step with what Button saved. The unit detail plate is
    /// then rebuilt for the same unit ID and index.
    /// </summary>
    private void EndSkillEff()
    {
        UpGreadEff.SetActive(false);
        effFlg = false;
        ShowWindow(ID, maxSkillNum, activeFlg, unitIndex, skillFlg, level + 1, rankLevel);
        unitWindowController.detealWindow.GetComponent<UnitDetealWindow>().InstanceDetealPlate(unitWindowController.detealWindow.GetComponent<UnitDetealWindow>().unitID, unitIndex);
    }

    /// <summary>
    /// Cost is base + step² × level², with base and step in columns 3 and 4. Skills use a row
    /// picked by rank and abilities their own row. With base 100, step 3 and level 2: 100 + 9 × 4 =
    /// 136. Uncapped abilities add level² percent, so 136 + 136 × 4 / 100 = 141.44.
    /// </summary>
    private double GetSNeedSkillpoint()
    {
        double needPoint = 0;

        int rankRow = 0;

        // RANK_TYPE values are mapped to their UNIT_ABIRTY_RANK rows; any other rank leaves row 0.
        switch (rankLevel)
        {
            case (int)RANK_TYPE.C:
                rankRow = (int)UNIT_ABIRTY_RANK.C;
                break;
            case (int)RANK_TYPE.R:
                rankRow = (int)UNIT_ABIRTY_RANK.R;
                break;
            case (int)RANK_TYPE.SR:
                rankRow = (int)UNIT_ABIRTY_RANK.SR;
                break;
            case (int)RANK_TYPE.UR:
                rankRow = (int)UNIT_ABIRTY_RANK.UR;
                break;
        }

        if (skillFlg)
        {
            needPoint = UnitData.ClassAbirtyDetealData[rankRow, 3] + (UnitData.ClassAbirtyDetealData[rankRow, 4] * UnitData.ClassAbirtyDetealData[rankRow, 4] * level * level);
        }
        else
        {
            needPoint = UnitData.ClassAbirtyDetealData[ID, 3] + (UnitData.ClassAbirtyDetealData[ID, 4] * UnitData.ClassAbirtyDetealData[ID, 4] * level * level);
            if(maxSkillNum == -1)
            {
                needPoint += (needPoint * level * level) / 100f;
            }
        }
        return needPoint;
    }

    /// <summary>
    /// Closing is refused while the upgrade effect plays. Clearing WindowOpenFlg3 lets
    /// SkillIcon.Button open a panel again.
    /// </summary>
    public void CloseSkillDetealWindow()
    {
        if (!effFlg)
        {
            unitWindowController.soundControoler.SoundPlay(2);
            GlobalParam.WindowOpenFlg3 = false;
            this.gameObject.SetActive(false);
        }
    }
}
