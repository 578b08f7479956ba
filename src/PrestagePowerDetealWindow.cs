/*
 * Shows the detail panel for one prestige power and lets the player unlock or level it with
 * prestige points kept in PlayerPrefs. ShowWindow reads the saved level under "PrestagePower" +
 * ID, where a missing key means the power is locked. From that level and the power's
 * UnitData.PrestagePowerData row it fills the icon, name, current and next effect, cost and button
 * state. UnLockButton spends the points, raises the saved level and plays a scale tween; 1.5
 * seconds later CallShowWindow redraws the panel and clears EffFlg. EffFlg blocks a second
 * purchase and closing while that effect runs, and closing hands control back to
 * PrestagePowerWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestagePowerDetealWindow : MonoBehaviour
{
    public UISprite icon;
    public UILabel skillName;
    public UILabel skillText;
    public UILabel upGreadTitle;
    public UILabel upGreadText;
    public UILabel skillPoint;
    public UILabel needSkillPoint;
    public UILabel buttonText;
    public UIButton button;
    /// <summary>
    /// Index 0 is the colour for an active button and index 1 the colour for a disabled one.
    /// </summary>
    public Color[] buttonColor;

    public SoundController soundController;
    public PrestagePowerWindow prestagePowerWindow;

    /// <summary>
    /// ShowWindow stores the ID of the power shown here, and its cost in needPoint, so that
    /// UnLockButton and CallShowWindow can reuse them.
    /// </summary>
    private int ID;
    private int needPoint;
    /// <summary>
    /// True from a purchase until CallShowWindow runs, and blocks buying again and closing in the
    /// meantime.
    /// </summary>
    private bool EffFlg;
    public UILabel upGreadEffLabel;

    public GameControoler gameControoler;

    public void ShowWindow(int _ID)
    {
        ID = _ID;

        //必要ポイント計算
        if (PlayerPrefs.HasKey("PrestagePower" + ID))
        {
            // Cost grows linearly with the saved level: column 2 is the base and column 3 the
            // step. With base 10, step 5 and level 2, the next purchase costs 10 + 5 × 2 = 20. A
            // locked power costs the base alone.
            needPoint = UnitData.PrestagePowerData[ID, 2] + UnitData.PrestagePowerData[ID, 3] * PlayerPrefs.GetInt("PrestagePower" + ID);
        }
        else
        {
            needPoint = UnitData.PrestagePowerData[ID, 2];
        }

        //アイコンセット
        if (ID >= 1 && ID <= 6)//ユニット仲間アイコン
        {
            // IDs 1 to 6 map to start member slots 0 to 5. An empty slot (-1) falls back to the
            // sprite Unit_((ID-1)*2), so ID 3 shows Unit_4. Otherwise the sprite comes from column
            // 0 of that member's UnitDatas row.
            if (prestagePowerWindow.unitGenerate.startMemberID[(ID - 1)] == -1)
            {
                icon.spriteName = "Unit_" + ((ID - 1) * 2).ToString();
            }
            else
            {
                icon.spriteName = "Unit_" + UnitData.UnitDatas[(prestagePowerWindow.unitGenerate.startMemberID[(ID - 1)]), 0].ToString();
            }
        }
        else//プレステ技アイコン
        {
            icon.spriteName = "preStageAbirty_" + ID.ToString();
        }

        //今のエフェクトタイプの今の効果を計算
        int nowValue = UnitData.PrestagePowerData[ID, 5];
        // For each listed status type, the shown base value is column 5 plus column 6; other types
        // keep column 5 alone. Once the power is owned, the value from GetPrestageAbirtyNum below
        // replaces this one.
        switch (UnitData.PrestagePowerData[ID, 4])
        {
            case (int)EFFECT_TYPE.STATUS_OTHER_UP:
                nowValue += UnitData.PrestagePowerData[ID, 6];
                break;
            case (int)EFFECT_TYPE.STATUS_ATTACK_UP:
                nowValue += UnitData.PrestagePowerData[ID, 6];
                break;
            case (int)EFFECT_TYPE.STATUS_DEFENCE_UP:
                nowValue += UnitData.PrestagePowerData[ID, 6];
                break;
            case (int)EFFECT_TYPE.STATUS_HP_UP:
                nowValue += UnitData.PrestagePowerData[ID, 6];
                break;
            case (int)EFFECT_TYPE.STATUS_ITEM_UP:
                nowValue += UnitData.PrestagePowerData[ID, 6];
                break;
            case (int)EFFECT_TYPE.STATUS_HEAL_UP:
                nowValue += UnitData.PrestagePowerData[ID, 6];
                break;
        }


        //現在の効果の値を更新
        if (PlayerPrefs.HasKey("PrestagePower" + ID))
        {
            nowValue = GetState.GetPrestageAbirtyNum(ID, PlayerPrefs.GetInt("PrestagePower" + ID));
        }

        bool canBuyFlg = false;

        // A purchase needs enough points and either ID 0 or an owned prerequisite, whose ID is
        // column 1. The area gate is checked separately when the button is drawn.
        if (needPoint <= PlayerPrefs.GetInt("PrestagePoint") && ID == 0
            || needPoint <= PlayerPrefs.GetInt("PrestagePoint") && PlayerPrefs.HasKey("PrestagePower" + UnitData.PrestagePowerData[ID, 1]))
        {
            canBuyFlg = true;
        }

        string[] langText = new string[8];

        // This is the value after one more level. GetInt gives 0 for a locked power, so the
        // preview is level 1. At the cap in column 7 the value is set to 0, but the cap message in
        // langText[1] is shown instead.
        int nextValue = GetState.GetPrestageAbirtyNum(ID, PlayerPrefs.GetInt("PrestagePower" + ID) + 1);

        if (PlayerPrefs.GetInt("PrestagePower" + ID) >= UnitData.PrestagePowerData[ID, 7]) nextValue = 0;

        


        // langage 0 selects Japanese text and any other value English. Slots 0-6 hold the title,
        // cap message, cap button caption, next effect, upgrade caption, locked-area caption and
        // unlock caption.
        if (GlobalParam.langage == 0)
        {
            skillName.text = UnitData.PrestagePowerNameJP[ID];
            if (PlayerPrefs.HasKey("PrestagePower" + ID))
            {
                skillName.text += " Lv." + PlayerPrefs.GetInt("PrestagePower" + ID);
            }

            langText[0] = "アップグレード後";
            langText[1] = "これ以上アップグレードできません";
            langText[2] = "アップグレード不可";
            langText[3] = AbirtyText.BuildAbirtyText(UnitData.PrestagePowerData[ID, 4], nextValue);
            langText[4] = "アップグレード";
            langText[5] = "エリア" + UnitData.PrestagePowerData[ID, 0] + "クリアでアンロック";
            langText[6] = "アンロック";
        }
        else
        {
            skillName.text = UnitData.PrestagePowerNameEN[ID];
            if (PlayerPrefs.HasKey("PrestagePower" + ID))
            {
                skillName.text += " Lv." + PlayerPrefs.GetInt("PrestagePower" + ID);
            }

            langText[0] = "Next Upgrade";
            langText[1] = "You can't upgrade any more";
            langText[2] = "You can't upgrade any more";
            langText[3] = AbirtyText.BuildAbirtyText(UnitData.PrestagePowerData[ID, 4], nextValue);
            langText[4] = "Upgrade";
            langText[5] = "Acailable at area " + UnitData.PrestagePowerData[ID, 0];
            langText[6] = "Unlock";

        }

        // Start from the disabled look; only the purchasable branches below switch to colour 0 and
        // enable the button.
        button.enabled = false;
        button.defaultColor = buttonColor[1];
        buttonText.color = buttonColor[1];

        if (PlayerPrefs.HasKey("PrestagePower" + ID))
        {
            upGreadTitle.gameObject.SetActive(true);
            upGreadText.gameObject.SetActive(true);
            upGreadTitle.text = langText[0];

            if (PlayerPrefs.GetInt("PrestagePower" + ID) >= UnitData.PrestagePowerData[ID, 7])
            {
                upGreadText.text = langText[1];
                buttonText.text = langText[2];
                needSkillPoint.text = "-";
            }
            else
            {
                upGreadText.text = langText[3];
                buttonText.text = langText[4];
                if (canBuyFlg)
                {
                    button.enabled = true;
                    button.defaultColor = buttonColor[0];
                    buttonText.color = buttonColor[0];
                }
                needSkillPoint.text = needPoint.ToString();
            }
        }
        else
        {
            upGreadTitle.gameObject.SetActive(false);
            upGreadText.gameObject.SetActive(false);
            needSkillPoint.text = needPoint.ToString();

            // Column 0 is the area that must be cleared, compared with the progress saved under
            // GiftMissonProgress8. This picks the caption even when points are short.
            if (UnitData.PrestagePowerData[ID, 0] > PlayerPrefs.GetInt("GiftMissonProgress8"))
            {
                buttonText.text = langText[5];
            }
            else
            {
                buttonText.text = langText[6];
            }

            if (canBuyFlg)
            {
                if (UnitData.PrestagePowerData[ID, 0] <= PlayerPrefs.GetInt("GiftMissonProgress8"))
                {
                    button.enabled = true;
                    button.defaultColor = buttonColor[0];
                    buttonText.color = buttonColor[0];
                }
            }
        }

        //今のスキル効果を表記
        skillText.text = AbirtyText.BuildAbirtyText(UnitData.PrestagePowerData[ID, 4], nowValue);

        //スキルポイントを表記
        skillPoint.text = PlayerPrefs.GetInt("PrestagePoint").ToString();
    }

    /// <summary>
    /// Closing redraws the icon grid so new levels and tints appear. It also clears WindowOpenFlg2
    /// so that PrestagePowerWindow.SkillOpenButton can open a panel again.
    /// </summary>
    public void CloseSkillDetealWindow()
    {
        //スキル習得中は閉じられなくする
        if (EffFlg == false && GlobalParam.WindowOpenFlg3 == false)
        {
            soundController.SoundPlay(2);
            this.gameObject.SetActive(false);
            prestagePowerWindow.ShowPlayerSkillWindow();
            GlobalParam.WindowOpenFlg2 = false;
        }

    }

    public void UnLockButton()
    {
        // Only EffFlg and the point balance are checked here; the prerequisite and area conditions
        // are reflected only in the button state set by ShowWindow.
        if (EffFlg == false && needPoint <= PlayerPrefs.GetInt("PrestagePoint"))
        {
            soundController.SoundPlay(21);
            upGreadEffLabel.gameObject.SetActive(true);
            upGreadEffLabel.GetComponent<TweenScale>().ResetToBeginning();
            upGreadEffLabel.GetComponent<TweenScale>().PlayForward();
            // A missing key means this is the first purchase, which is an unlock.
            if (!PlayerPrefs.HasKey("PrestagePower" + ID))
            {
                upGreadEffLabel.text = "SKILLS\nUNLOCKED";
                if (ID == 0)
                {
                    // Unlocking power 0 resets the saved burst wait time and seeds prestageAbrty
                    // slot 30 with the power's base value. After 1.5 s it asks GameControoler to
                    // recheck the burst button.
                    PlayerPrefs.SetString("BurstRetyageTime", "0");
                    GlobalParam.prestageAbrty[30] = UnitData.PrestagePowerData[0, 5];
                    Invoke("CallBurstButtonCheck", 1.5f);
                }
            }
            else
            {
                upGreadEffLabel.text = "UPGRADE";
            }

            PlayerPrefs.SetInt("PrestagePoint", PlayerPrefs.GetInt("PrestagePoint") - needPoint);
            // GetInt returns 0 for a missing key, so the first purchase saves level 1 and thereby
            // marks the power unlocked.
            PlayerPrefs.SetInt("PrestagePower" + ID, PlayerPrefs.GetInt("PrestagePower" + ID) + 1);

            // The redraw waits 1.5 s so the tween can play; EffFlg stays true until then.
            Invoke("CallShowWindow", 1.5f);
            EffFlg = true;
        }
    }

    private void CallBurstButtonCheck()
    {
        gameControoler.CheckBurstButton();
    }

    private void CallShowWindow()
    {
        ShowWindow(ID);
        upGreadEffLabel.gameObject.SetActive(false);
        EffFlg = false;
    }
}
