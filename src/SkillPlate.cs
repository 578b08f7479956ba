/*
 * Fills one class-rank panel of the unit detail view. It picks this rank's ID from
 * UnitData.ClassData and decides whether the unit has reached it and whether the needed skills are
 * learned. It then passes both results to the class icon and up to four skill icons.
 */
using UnityEngine;

public class SkillPlate : MonoBehaviour
{
    public UnitDetealWindow unitDetealWindow;
    public ClassPlate classPlate;
    /// <summary>
    /// Selects this panel's column pair in ClassData: rank r reads the ID at column 2r and a second
    /// value at 2r+1, so rank 2 uses columns 4 and 5.
    /// </summary>
    public int classRank;
    public SkillIcon[] skillIcon;
    public UILabel className;
    public UISprite[] line;
    public Color[] color;

    public void ShowPlate(int unitIndex)
    {
        int unitID = UnitData.ClassData[unitIndex, classRank * 2];
        bool classJugeFlg = false;
        bool skillJugeFlg = true;
        // The class counts as reached when the unit's current member ID is at or above this ID.
        // Both connector lines take color[0] when reached and color[1] otherwise.
        if (unitDetealWindow.unitWindowControoler.unitGenerate.startMemberID[unitIndex] >= unitID)
        {
            classJugeFlg = true;
            line[0].color = color[0];
            line[1].color = color[0];
        }
        else
        {
            line[0].color = color[1];
            line[1].color = color[1];
        }
        // Rank 0 skips the check, so skillJugeFlg stays true. Higher ranks test the skill row one
        // below this ID (unitID-1).
        if (classRank > 0)
        {
            for (int i = 0; i < 4; i++)
            { 
                // Slot 0 is read from the "SkillLevel" key and slots 1 to 3 from
                // "UnitAbirtyLevel"; an empty slot (-1) is skipped, and the first level of 0
                // clears the flag and stops the loop.
                if (UnitData.ClassSkillData[unitID-1, i * 2] == -1)
                {
                    continue;
                }
                if (i == 0)
                {
                    if (PlayerPrefs.GetInt("SkillLevel" + UnitData.ClassSkillData[unitID-1, i * 2]) == 0)
                    {
                        skillJugeFlg = false;
                        break;
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("UnitAbirtyLevel" + UnitData.ClassSkillData[unitID-1, i * 2]) == 0)
                    {
                        skillJugeFlg = false;
                        break;
                    }
                }
            }
        }
        classPlate.unitDetealWindow = unitDetealWindow;
        classPlate.ShowClassIcon(unitID, UnitData.ClassData[unitIndex, classRank * 2 + 1], unitIndex, classRank, classJugeFlg,skillJugeFlg);
        if (GlobalParam.langage == 0)
        {
            className.text = UnitData.UnitNameJp[unitID];
        }
        else
        {
            className.text = UnitData.UnitNameEn[unitID];
        }
        // Icons use this ID's own skill row, with an ID and a value per slot in columns 2i and
        // 2i+1. Only slot 0 gets skillFlg set, and a -1 ID hides that icon.
        for (int i = 0; i < 4; i++)
        {
            if (UnitData.ClassSkillData[unitID, i * 2] != -1)
            {
                skillIcon[i].gameObject.SetActive(true);
                skillIcon[i].unitDetealWindow = unitDetealWindow;
                skillIcon[i].activeFlg = classJugeFlg;
                bool skillFlg = false;
                if (i == 0)
                {
                    skillFlg = true;
                }
                skillIcon[i].ShowSkillIcon(UnitData.ClassSkillData[unitID, i * 2], UnitData.ClassSkillData[unitID, i * 2 + 1], unitIndex,skillFlg,classRank);
            }
            else
            {
                skillIcon[i].gameObject.SetActive(false);
            }
        }
    }
}
