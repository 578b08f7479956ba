/*
 * Developer shortcuts, each making one direct change: toggling a debug panel, wiping or editing
 * PlayerPrefs keys, changing GlobalParam gold, skill points and items, adjusting unit levels, and
 * switching the time scale.
 */
using UnityEngine;

// デバック用プログラム
public class DebugProgram : MonoBehaviour
{
	public GameObject debugObj;
	/// <summary>
	/// Starts false, so the first ShowDebug call hides debugObj; after each call the flag is true
	/// exactly when the panel is hidden.
	/// </summary>
	bool showFlg;

	public UIInput input;
	public GameObject sleepButton;

	public GameObject gameControoler;

	public ParkWindowControoler parkWindowControoler;
	
	public void ShowDebug()
	{
		if(showFlg)
		{
			debugObj.SetActive(true);
			showFlg = false;
		}
		else
		{
			debugObj.SetActive(false);
			showFlg = true;
		}
	}

	public void DetaReset()
	{
		PlayerPrefs.DeleteAll();
		Application.LoadLevel("Battle");
	}

	public void ItemGet()
	{
		// Empty text is skipped; other text must parse as an integer item ID, which is given one
		// unit, and non-numeric text makes Convert.ToInt32 throw.
		if(input.value != string.Empty)
			GetState.SetItemData(System.Convert.ToInt32(input.value), 1);
	}

	public void GoldAdd()
	{
		GlobalParam.haveGold = GlobalParam.haveGold + 400000000000;
	}

	public void GoldPrestagePoint()
	{
		PlayerPrefs.SetInt("PrestagePoint" , 0);
	}

	public void GetParkPoint()
	{
		PlayerPrefs.SetInt("ParkPoint" , 100000);
	}

	public void GoldSkillPoint()
	{
		GlobalParam.haveSkillPoint = GlobalParam.haveSkillPoint - 100;
		PlayerPrefs.SetString("HaveSkillPoint" , GlobalParam.haveSkillPoint.ToString());
	}

	public void LevelUp()
	{
		// Levels are stored as strings under unitLevel0 to unitLevel5; only keys that already
		// exist change, so a stored "7" becomes "8".
		for(int i = 0; i < 6; i++)
		{
			if(PlayerPrefs.HasKey("unitLevel" + i))
				PlayerPrefs.SetString("unitLevel" + i , (GlobalParam.ChangeStringNum("unitLevel" + i) + 1).ToString());
		}
	}

	public void LevelDown()
	{
		for(int i = 0; i < 6; i++)
		{
			if(PlayerPrefs.HasKey("unitLevel" + i))
				PlayerPrefs.SetString("unitLevel" + i , (GlobalParam.ChangeStringNum("unitLevel" + i) - 1).ToString());
		}
	}

	public void GetSleepBunas()
	{
		gameControoler.SendMessage("ChackSleepBunas");
		sleepButton.SetActive(true);
	}

	public void GoldReset()
	{
		GlobalParam.haveGold = 0;
	}

	public void changeGameSpeed()
	{
		// Toggles between 1 and 3; any other current scale is set back to 1.
		if(Time.timeScale == 1)
			Time.timeScale = 3;
		else
			Time.timeScale = 1;
	}

	public void GetTorejar()
	{
		PlayerPrefs.SetInt("SpecialTorejyar" , GlobalParam.areaID);
		parkWindowControoler.battleControoler.GetSpesialTorejyar();
		parkWindowControoler.menuControoler.CloseParkWindow();
		parkWindowControoler.menuControoler.CloseMenuWindow();
		GlobalParam.itemHaveNum++;
	}



	// Use this for initialization
	void Start ()
	{
		
	}
}
