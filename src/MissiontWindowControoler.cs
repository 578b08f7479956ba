using UnityEngine;

/// <summary>
/// Gift missions: row i of MissionData.GiftMissionDatas holds 5 tiers of (target, reward) and
/// GiftMissonClear{i} counts the tiers claimed. A claim is open once GiftMissonProgress{i} reaches
/// the current tier's target.
/// </summary>
public class MissiontWindowControoler : MonoBehaviour {

	public MenuControoler menuControoler;
	public UILabel[] progressLabel;
	public UILabel[] rewardLabel;
	public UIButton[] claimButton;

	public void InstanceSkillList()
	{
		for(int i = 0; i < MissionData.GiftMissionDatas.GetLength(0); i++)
		{
			int clear = PlayerPrefs.GetInt("GiftMissonClear" + i);
			if( clear < 5 )
			{
				long target = MissionData.GiftMissionDatas[i, clear * 2];
				progressLabel[i].text = GetProgress(i) + "/" + target;
				rewardLabel[i].text = "x" + MissionData.GiftMissionDatas[i, clear * 2 + 1];
				claimButton[i].enabled = GetProgress(i) >= target;
			}
			else
			{
				progressLabel[i].text = GlobalParam.langage == 0 ? "達成" : "Complete";
				rewardLabel[i].text = string.Empty;
				claimButton[i].enabled = false;
			}
		}
	}

	// Read as MenuControoler.CheckMissionBages reads it: column 10 == 1 keeps progress as a string.
	private long GetProgress(int i)
	{
		if( MissionData.GiftMissionDatas[i, 10] == 1 )
		{
			return long.Parse(PlayerPrefs.GetString("GiftMissonProgress" + i));
		}
		return PlayerPrefs.GetInt("GiftMissonProgress" + i);
	}

	public void ClaimButton(int row)
	{
		int clear = PlayerPrefs.GetInt("GiftMissonClear" + row);
		menuControoler.soundControoler.SoundPlay(23);
		PlayerPrefs.SetInt("ParkPoint", PlayerPrefs.GetInt("ParkPoint") + MissionData.GiftMissionDatas[row, clear * 2 + 1]);
		PlayerPrefs.SetInt("GiftMissonClear" + row, clear + 1);
		InstanceSkillList();
		menuControoler.CheckMissionBages();
	}
}
