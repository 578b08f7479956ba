/*
 * Hosts the prestige power grid and opens the detail panel for a clicked icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestagePowerWindow : MonoBehaviour {

    public UnitGenerate unitGenerate;

    public SoundController soundController;
    public UILabel skillPoint;
    public GameObject prestagePowerDetealWindow;

    public void ShowPlayerSkillWindow()
    {
        PrestagePowerIcon[] icons = GetComponentsInChildren<PrestagePowerIcon>();

        foreach (PrestagePowerIcon icon in icons)
        {
            // Each icon reads unitGenerate through this reference inside ShowIcon, so the
            // reference is set first.
            icon.prestagePowerWindow = this;

            icon.ShowIcon();
        }

        skillPoint.text = PlayerPrefs.GetInt("PrestagePoint").ToString();
    }

    public void SkillOpenButton(int id)
    {
        // WindowOpenFlg2 allows only one detail panel open at a time; PrestagePowerDetealWindow
        // clears it on close.
        if (!GlobalParam.WindowOpenFlg2)
        {
            soundController.SoundPlay(0);
            GlobalParam.WindowOpenFlg2 = true;
            prestagePowerDetealWindow.SetActive(true);
            prestagePowerDetealWindow.GetComponent<PrestagePowerDetealWindow>().ShowWindow(id);
        }
    }
}
