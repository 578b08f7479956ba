using System;
using UnityEngine;

/// <summary>
/// The miracle diamond shop. ParkPoint buys kind 0, a special treasure chest, or kind 1, an hour
/// of attack x1.2 (DamageBurstTime, dropped by GameControoler after 60 minutes).
/// </summary>
public class ParkWindowControoler : MonoBehaviour {

	public BattleControoler battleControoler;
	public MenuControoler menuControoler;
	public GameObject goldObj;

	public UILabel parkPointLabel;
	public int[] parkPrice = { 100, 50 };
	public UILabel[] priceLabel;
	public UIButton[] buyButton;

	public void InstanceSkillList()
	{
		parkPointLabel.text = PlayerPrefs.GetInt("ParkPoint").ToString();
		for(int i = 0; i < buyButton.Length; i++)
		{
			priceLabel[i].text = "x" + parkPrice[i];
			buyButton[i].enabled = PlayerPrefs.GetInt("ParkPoint") >= parkPrice[i];
		}
	}

	public void BuyButton(int kind)
	{
		menuControoler.soundControoler.SoundPlay(1);
		PlayerPrefs.SetInt("ParkPoint", PlayerPrefs.GetInt("ParkPoint") - parkPrice[kind]);
		if( kind == 0 )
		{
			PlayerPrefs.SetInt("SpecialTorejyar", GlobalParam.areaID);
			battleControoler.GetSpesialTorejyar();
			menuControoler.CloseParkWindow();
			menuControoler.CloseMenuWindow();
			GlobalParam.itemHaveNum++;
		}
		else
		{
			PlayerPrefs.SetString("DamageBurstTime", DateTime.Now.Ticks.ToString());
			InstanceSkillList();
		}
	}
}
