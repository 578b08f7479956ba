using UnityEngine;

/// <summary>
/// Prestige: from area 51 on, once every 12 hours, the player goes back 25 areas with the levels
/// kept and gets medals and spirit stars by the areas completed. The time of the last prestige is
/// kept in ticks under PreStageTime.
/// </summary>
public class PreStageWindow : MonoBehaviour {

	public UILabel areaLabel;
	public UILabel backAreaLabel;
	public UILabel skillPointLabel;
	public UILabel prestagePointLabel;
	public UILabel timeLabel;
	public UIButton button;
	public Color[] buttonColor;
	public JugeButtonController jugeButtonController;
	public ArratWindow arratWindow;

	//	Fills the labels; the button is enabled only past prestageArea and 12 hours after the last prestige.
	public void ShowWindow(){
		if(GlobalParam.langage == 0){
			areaLabel.text = "エリア" + GlobalParam.areaID;
			backAreaLabel.text = "エリア" + (GlobalParam.areaID - 25);
		}else{
			areaLabel.text = "AREA " + GlobalParam.areaID;
			backAreaLabel.text = "AREA " + (GlobalParam.areaID - 25);
		}
		skillPointLabel.text = "x" + GlobalParam.NumChangeString(GetSkillPoint(GlobalParam.areaID));
		prestagePointLabel.text = "x" + GetPrestagePoint(GlobalParam.areaID);
		timeLabel.text = "";

		long waitTime = GetWaitTime();
		if(GlobalParam.areaID <= GlobalParam.prestageArea){
			arratWindow.gameObject.SetActive(true);
			arratWindow.ShowText(3);
		}else if(waitTime > 0){
			string time = (waitTime / 60).ToString("D2") + ":" + (waitTime % 60).ToString("D2");
			if(GlobalParam.langage == 0) timeLabel.text = "次の転生まで " + time;
			else timeLabel.text = "Next prestige in " + time;
		}

		if(GlobalParam.areaID > GlobalParam.prestageArea && waitTime <= 0){
			button.enabled = true;
			button.defaultColor = buttonColor[0];
		}else{
			button.enabled = false;
			button.defaultColor = buttonColor[1];
		}
	}

	//	Button: asks through the confirm window; YES calls DoPreStage, NO clears WindowOpenFlg2.
	public void PreStageButton(){
		GlobalParam.WindowOpenFlg2 = true;
		jugeButtonController.InstanceJugeButton(2, 0, 0, 0);
	}

	public void DoPreStage(){
		GlobalParam.haveSkillPoint += GetSkillPoint(GlobalParam.areaID);
		PlayerPrefs.SetString("HaveSkillPoint", GlobalParam.haveSkillPoint.ToString());
		PlayerPrefs.SetInt("PrestagePoint", PlayerPrefs.GetInt("PrestagePoint") + GetPrestagePoint(GlobalParam.areaID));
		PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());

		//	Areas up to here are replays from now on.
		PlayerPrefs.SetInt("PreStageNum", GlobalParam.areaID);
		PlayerPrefs.SetInt("GiftMissonProgress9", PlayerPrefs.GetInt("GiftMissonProgress9") + 1);
		PlayerPrefs.SetString("PreStageTime", System.DateTime.Now.Ticks.ToString());

		GlobalParam.areaID -= 25;
		PlayerPrefs.SetInt("ClearArea", GlobalParam.areaID);

		//	The keys the boss win resets, and LoseBattleFlg, which the boss win leaves as it is.
		PlayerPrefs.SetInt("EnemyDataGetFlg0", 0);
		PlayerPrefs.SetInt("EnemyDataGetFlg1", 0);
		PlayerPrefs.SetInt("EnemyDataGetFlg2", 0);
		PlayerPrefs.SetInt("EnemyDataGetFlg3", 0);
		PlayerPrefs.SetInt("TmpBackObjID", PlayerPrefs.GetInt("BackObjID"));
		PlayerPrefs.SetInt("BackObjID", -1);
		PlayerPrefs.SetInt("LoseBattleFlg", 0);

		GlobalParam.prestageFlg = true;
		GlobalParam.WindowOpenFlg = false;
		GlobalParam.WindowOpenFlg2 = false;
		Application.LoadLevel("Battle");
	}

	/// <summary>
	/// Medals for a boss area and for a prestige: the medals of every area completed before area,
	/// added up (a boss win passes the next area, so its own area counts).
	/// </summary>
	public double GetSkillPoint(int area){
		double point = 0;
		for(int i = 1; i < area; i++){
			point += GetState.GetSkillPoint(i);
		}
		return point;
	}

	//	Spirit stars for a prestige: one per boss area completed before area.
	int GetPrestagePoint(int area){
		return (area - 1) / GlobalParam.DragonBattleNum;
	}

	//	Minutes left before the next prestige; 0 or less when it is open.
	long GetWaitTime(){
		if(!PlayerPrefs.HasKey("PreStageTime"))return 0;
		long startTime = System.Convert.ToInt64(PlayerPrefs.GetString("PreStageTime"));
		return 720 - (System.DateTime.Now.Ticks - startTime) / 10000000 / 60;
	}
}
