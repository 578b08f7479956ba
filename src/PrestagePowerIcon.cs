/*
 * Draws one prestige power icon in the grid, with its sprite, a level/cap label when owned and a
 * bright or dimmed tint, and forwards clicks to PrestagePowerWindow. That window must set
 * prestagePowerWindow before ShowIcon reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestagePowerIcon : MonoBehaviour {

    public UISprite icon;
    public int ID;
    public UIButton button;
    public PrestagePowerWindow prestagePowerWindow;
    public UILabel levelLavel;
    public Color[] buttonColor;

    public void ShowIcon()
    {
        if (ID >= 1 && ID <= 6)//ユニット仲間アイコン
        {
            if (prestagePowerWindow.unitGenerate.startMemberID[(ID - 1)] == -1)
            {
                icon.spriteName = "Unit_" + ((ID -1) * 2).ToString();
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

        if (PlayerPrefs.HasKey("PrestagePower" + ID))
        {
            levelLavel.gameObject.SetActive(true);
            // Shows the saved level over the cap in column 7, for example 3/10.
            levelLavel.text = PlayerPrefs.GetInt("PrestagePower" + ID) + "/" + UnitData.PrestagePowerData[ID, 7];
        }
        else
        {
            levelLavel.gameObject.SetActive(false);
        }

        // Power 0 is never dimmed. Other powers are dimmed while their area (column 0) is beyond
        // GiftMissonProgress8 or their prerequisite (column 1) has no saved level.
        if (ID != 0 && (UnitData.PrestagePowerData[ID, 0] > PlayerPrefs.GetInt("GiftMissonProgress8") || !PlayerPrefs.HasKey("PrestagePower" + UnitData.PrestagePowerData[ID, 1])))
        {
            button.defaultColor = buttonColor[1];
            icon.color = buttonColor[1];
        }
        else
        {
            button.defaultColor = buttonColor[0];
            icon.color = buttonColor[0];
        }
    }


    public void SkillOpenButton()
    {
        prestagePowerWindow.SkillOpenButton(ID);
    }
}
