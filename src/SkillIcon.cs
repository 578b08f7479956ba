/*
 * Draws one skill or class ability icon on the unit detail window with its saved level, and opens
 * SkillDetealWindow when clicked. ShowSkillIcon reads the level from SkillLevel or UnitAbirtyLevel
 * by ID and keeps it, with the other arguments, for Button to pass on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillIcon : MonoBehaviour {

    private int ID;
    private int maxSkillLevel;
    private int unitIndex;
    public UILabel skillNumLabel;
    public UISprite icon;
    /// <summary>
    /// Not set by ShowSkillIcon. It chooses colour 0 or colour 1 for the icon, label and button,
    /// and the detail panel receives it as its title-unlocked state.
    /// </summary>
    public bool activeFlg;
    public UnitDetealWindow unitDetealWindow;
    private bool skillFlg;
    private int level;
    private int rankLevel;

    public void ShowSkillIcon(int _ID , int _maxSkillLevel , int _unitIndex , bool _skillFlg , int _rankLevel)
    {
        ID = _ID;
        maxSkillLevel = _maxSkillLevel;
        unitIndex = _unitIndex;

        skillFlg = _skillFlg;
        rankLevel = _rankLevel;

        if (skillFlg)
        {
            level = PlayerPrefs.GetInt("SkillLevel" + ID);
            icon.spriteName = "skill_" + ID;
        }
        else
        {
            level = PlayerPrefs.GetInt("UnitAbirtyLevel" + ID);
            icon.spriteName = "abirty_" + UnitData.ClassAbirtyDetealData[ID, 5];
        }

        //スキルレベル表示
        if (maxSkillLevel != -1)
        {
            // With a cap the label reads level/cap, for example 2/5; a cap of -1 shows the level
            // alone.
            skillNumLabel.text = level + "/" + maxSkillLevel;
        }
        else
        {
            skillNumLabel.text = level + "";
        }

        if (activeFlg)
        {
            icon.color = unitDetealWindow.unitWindowControoler.buttonColor[0];
            skillNumLabel.color = unitDetealWindow.unitWindowControoler.buttonColor[0];
            GetComponent<UIButton>().defaultColor = unitDetealWindow.unitWindowControoler.buttonColor[0];
        }
        else
        {
            icon.color = unitDetealWindow.unitWindowControoler.buttonColor[1];
            skillNumLabel.color = unitDetealWindow.unitWindowControoler.buttonColor[1];
            GetComponent<UIButton>().defaultColor = unitDetealWindow.unitWindowControoler.buttonColor[1];
        }
    }

    public void Button()
    {
        // WindowOpenFlg3 allows one skill panel at a time and is cleared by
        // SkillDetealWindow.CloseSkillDetealWindow. The level passed on is the one read in
        // ShowSkillIcon.
        if (!GlobalParam.WindowOpenFlg3)
        {
            unitDetealWindow.soundControoler.SoundPlay(0);
            GlobalParam.WindowOpenFlg3 = true;
            unitDetealWindow.skillDetealWindow.gameObject.SetActive(true);
            unitDetealWindow.skillDetealWindow.ShowWindow(ID, maxSkillLevel, activeFlg, unitIndex, skillFlg,level , rankLevel);
        }
    }

}
