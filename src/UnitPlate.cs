/*
 * Drives one row ("plate") of the unit window: it shows a slot's name, stats, level and level-up
 * price, or placeholders when the slot's startMemberID is -1. The same button does two things. On
 * a filled slot, LevelUpDo sets GlobalParam.WindowOpenFlg2 as a lock, picks a batch size, and
 * starts LevelUpDoDoDo, which spends gold, saves to PlayerPrefs, redraws every plate and
 * reschedules itself with Invoke. On an empty slot, LevelUpDoDoDo instead buys the unit at level
 * 1. EndLevelUp or HideLevelUP releases the lock afterwards.
 */
using UnityEngine;

public class UnitPlate : MonoBehaviour {

	public UILabel nameText;
	public UILabel[] paramText;
	public UILabel LevelText;
	public UnitWindowController unitWindowControoler;
	private int unitID;
	private int listIndex;
	public bool choiceFlg;
	public UILabel[] buttonText;
	public GameObject button;
	private Vector3 defaltPos;
	private int unitDetealType;

	public GameObject infoButton;
	public GameObject levelUpObj;
	public GameObject getDevelopPointEff;

	/// <summary>
	/// Shared between LevelUpDo and the Invoke chain of LevelUpDoDoDo: batches still to run, and
	/// the most levels bought in each batch.
	/// </summary>
	int batchCount;
	int levelsPerBatch;

	/// <summary>
	/// Stores the slot index and unit ID that every other method here reads, so this must run
	/// before the plate's buttons are used.
	/// </summary>
	public void InstancePlate (int _listIndex,int _unitID) {
		listIndex = _listIndex;
		unitID = _unitID;
		if(unitWindowControoler.unitGenerate.startMemberID[listIndex] != -1){
			double[] unitParams = GetState.GetUnitStatsu(true,unitID,listIndex);
			// Level is kept as a string under "unitLevel" plus the slot index and parsed as a
			// double; the unlock path writes "1" before any plate for that slot is filled.
			double level = double.Parse(PlayerPrefs.GetString("unitLevel" + listIndex));
			if(GlobalParam.langage == 0){
				nameText.text = UnitData.PlayerNameJp[listIndex];
			}else{
				nameText.text = UnitData.PlayerNameEn[listIndex];
			}
			buttonText[1].text = "Level Up";
			paramText[0].text = GlobalParam.NumChangeString(unitParams[0]);
			paramText[1].text = GlobalParam.NumChangeString(unitParams[1]);
			LevelText.text = level.ToString();
			infoButton.SetActive(true);
			buttonText[0].text = GlobalParam.NumChangeString(GetState.GetLevelUpNeedGold(level,unitID,false));
			if(GlobalParam.langage == 0){
				// The raw value is in tenths of a second; for example, 15 becomes "1.50" followed
				// by the seconds unit.
				paramText[3].text = (unitParams[4] / 10f).ToString("F2") + "秒";
				infoButton.GetComponentInChildren<UILabel>().text = "装備変更";
			}else{
				paramText[3].text = (unitParams[4] / 10f).ToString("F2") + " sec.";
				infoButton.GetComponentInChildren<UILabel>().text = "Equipment";
			}
			// The button is enabled and drawn in buttonColor[0] only when the next level is
			// affordable; otherwise it uses buttonColor[1] and is disabled.
			if(GlobalParam.haveGold >= GetState.GetLevelUpNeedGold(level,unitID,false)){
				button.GetComponent<UIButton>().enabled = true;
				button.GetComponent<UIButton>().defaultColor = unitWindowControoler.buttonColor[0];
				buttonText[0].color = unitWindowControoler.buttonColor[0];
				buttonText[1].color = unitWindowControoler.buttonColor[0];
			}else{
				button.GetComponent<UIButton>().enabled = false;
				button.GetComponent<UIButton>().defaultColor = unitWindowControoler.buttonColor[1];
				buttonText[0].color = unitWindowControoler.buttonColor[1];
				buttonText[1].color = unitWindowControoler.buttonColor[1];
			}
		}else{
			// Empty slot: every shown field gets a dash and the button is greyed out; paramText[2]
			// is left untouched in both branches.
			nameText.text = "????";
			LevelText.text = "-";
			paramText[0].text = "-";
			paramText[1].text = "-";
			paramText[3].text = "-";
			button.GetComponent<UIButton>().enabled = false;
			button.GetComponent<UIButton>().defaultColor = unitWindowControoler.buttonColor[1];
			buttonText[0].color = unitWindowControoler.buttonColor[1];
			buttonText[1].color = unitWindowControoler.buttonColor[1];
			if(GlobalParam.langage == 0){
				buttonText[1].text = "-";
			}else{
				buttonText[1].text = "-";
			}
			buttonText[0].text = "-";
			infoButton.SetActive(false);
		}
	}

	public void OpenDetealWindow(){
		// While WindowOpenFlg2 is set by a running level-up, detail clicks are ignored.
		if(GlobalParam.WindowOpenFlg2 == false){
			unitWindowControoler.UnitDetealWindowOpen(listIndex,unitID);
			unitWindowControoler.soundControoler.SoundPlay(0);
		}
	}

	public void LevelUpDo(){
		if(GlobalParam.WindowOpenFlg2 == false){
			GlobalParam.WindowOpenFlg2 = true;
			batchCount = 1;
			// A levelUpNum of 1000 is split into 10 batches of 100, so the display updates in
			// steps 0.25 s apart; any other value runs as a single batch of that size.
			if(unitWindowControoler.levelUpNum == 1000){
				batchCount = 10;
				levelsPerBatch = 100;
			}else{
				batchCount = 1;
				levelsPerBatch = unitWindowControoler.levelUpNum;
			}
			LevelUpDoDoDo();
		}
	}

	/// <summary>
	/// Runs one batch: buys up to levelsPerBatch levels while gold lasts, then reschedules itself every
	/// 0.25 s until batchCount reaches zero, or unlocks the unit when the slot is empty
	/// (startMemberID is -1).
	/// </summary>
	void LevelUpDoDoDo(){
		if(unitWindowControoler.unitGenerate.startMemberID[listIndex] != -1){
			int boughtLevels = 0;
			double level = double.Parse(PlayerPrefs.GetString("unitLevel" + listIndex));
			// Each pass charges the price for the current level before incrementing it. For
			// example, with 250 gold and prices of 100 then 120, two levels are bought, 30 gold is
			// left, and the loop stops at the first price it cannot pay.
			for(int i = 0;i < levelsPerBatch;i++){
				if(GlobalParam.haveGold >= GetState.GetLevelUpNeedGold(level ,unitID,false)){
					GlobalParam.haveGold -= GetState.GetLevelUpNeedGold(level,unitID,false);
					level++;
					boughtLevels++;
				}else{
					break;
				}
			}
			// Nothing is saved or redrawn when no level was affordable; the lock is simply
			// released after 0.35 s.
			if(boughtLevels > 0){
				levelUpObj.SetActive(true);
				levelUpObj.GetComponent<TweenScale>().ResetToBeginning();
				levelUpObj.GetComponent<TweenScale>().PlayForward();
				unitWindowControoler.soundControoler.SoundPlay(5);
				// Cancelling first restarts the popup timer, so repeated batches show one popup
				// that hides 0.65 s after the last batch.
				CancelInvoke("HideLevelUP");
				Invoke("HideLevelUP",0.65f);
				PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());
				PlayerPrefs.SetString("unitLevel" + listIndex,level.ToString());
				PlayerPrefs.SetInt("GiftMissonProgress4",PlayerPrefs.GetInt("GiftMissonProgress4") + boughtLevels);
				if(unitWindowControoler.unitGenerate.playerCharacterControoler[listIndex] != null){//キャラモデル状態を更新
					unitWindowControoler.unitGenerate.playerCharacterControoler[listIndex].UnitDataUpData();
				}

				// Redraws every plate; empty slots get ClassData[i,0] as their unit ID, which the
				// unlock branch later uses as unitID.
				for(int i = 0;i < unitWindowControoler.unitGenerate.startMemberID.Length;i++){
					if(unitWindowControoler.unitGenerate.startMemberID[i] != -1){
						unitWindowControoler.InstansePlate(i,unitWindowControoler.unitGenerate.startMemberID[i]);
					}else{
						unitWindowControoler.InstansePlate(i,UnitData.ClassData[i,0]);
					}
				}
				unitWindowControoler.goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGold);
				// The last batch releases the lock through EndLevelUp, and any earlier batch
				// schedules the next one.
				batchCount--;
				if(batchCount == 0){
					Invoke("EndLevelUp",0.35f);
				}else{
					Invoke("LevelUpDoDoDo",0.25f);
				}
			}else{
				Invoke("EndLevelUp",0.35f);
			}
		}else{

			// Unlock path: charges the slot's price from NeedGetUnitGold and saves the new
			// balance.
			GlobalParam.haveGold -= NeedGetUnitGold();

			PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());
			unitWindowControoler.soundControoler.SoundPlay(5);
			// Starting items are created only when this slot's level key has never been written,
			// so a slot that already had a level gets none. Slots 1 to 5 each get two items, whose
			// indices are stored under "UnitItem" plus the slot index and "_0" or "_1".
			if(!PlayerPrefs.HasKey("unitLevel" + listIndex)){
				switch(listIndex){
				case 1:
					int[] itemData0 = new int[]{10,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,1,1,0};
					int itemIndex0 = GetState.SetGetItemData(itemData0,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_0",itemIndex0);
					int[] itemData1 = new int[]{70,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,1,1,0};
					int itemIndex1 = GetState.SetGetItemData(itemData1,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_1",itemIndex1);
					break;
				case 2:
					int[] item2Data0 = new int[]{20,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,2,1,0};
					int item2Index0 = GetState.SetGetItemData(item2Data0,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_0",item2Index0);
					int[] item2Data1 = new int[]{60,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,0,1,0};
					int item2Index1 = GetState.SetGetItemData(item2Data1,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_1",item2Index1);
					break;
				case 3:
					int[] item3Data0 = new int[]{30,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,3,1,0};
					int item3Index0 = GetState.SetGetItemData(item3Data0,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_0",item3Index0);
					int[] item3Data1 = new int[]{80,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,2,1,0};
					int item3Index1 = GetState.SetGetItemData(item3Data1,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_1",item3Index1);
					break;
				case 4:
					int[] item4Data0 = new int[]{40,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,4,1,0};
					int item4Index0 = GetState.SetGetItemData(item4Data0,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_0",item4Index0);
					int[] item4Data1 = new int[]{70,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,1,1,0};
					int item4Index1 = GetState.SetGetItemData(item4Data1,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_1",item4Index1);
					break;
				case 5:
					int[] item5Data0 = new int[]{50,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,5,1,0};
					int item5Index0 = GetState.SetGetItemData(item5Data0,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_0",item5Index0);
					int[] item5Data1 = new int[]{80,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,2,1,0};
					int item5Index1 = GetState.SetGetItemData(item5Data1,-1);
					PlayerPrefs.SetInt("UnitItem" + listIndex + "_1",item5Index1);
					break;
				}
			}
			// Written after the HasKey check above, which must run first.
			PlayerPrefs.SetString("unitLevel" + listIndex,"1");

			unitWindowControoler.unitGenerate.UnitMemberUpData(listIndex,unitID);
			unitWindowControoler.unitGenerate.UnitWeaponUpData(listIndex);
			// Hiding and reopening the unit window redraws the plates with the new member in
			// place.
			unitWindowControoler.HideUnitWindowCamera();
			unitWindowControoler.OpenUnitWindow ();
			unitWindowControoler.unitGenerate.unitSprite[listIndex].spriteName = "Unit_" + UnitData.UnitDatas[unitID,0];
			// The recover time is the unit's column-11 value divided by 10; for example, 30 gives
			// 3.
			GlobalParam.unitRecoverTime[listIndex] = UnitData.UnitDatas[unitID,11] / 10f;
			unitWindowControoler.unitGenerate.unitButton[listIndex].enabled = true;
			unitWindowControoler.unitGenerate.unitButton[listIndex].defaultColor = unitWindowControoler.unitGenerate.buttonColor[0];
			unitWindowControoler.unitGenerate.unitSprite[listIndex].color = unitWindowControoler.unitGenerate.buttonColor[0];
			unitWindowControoler.unitGenerate.unitSprite[listIndex].enabled = true;
			unitWindowControoler.unitGenerate.unitChargeBar[listIndex].gameObject.SetActive(true);
			Invoke("EndLevelUp",0.5f);
		}
	}

	/// <summary>
	/// Only releases the lock taken in LevelUpDo.
	/// </summary>
	void EndLevelUp(){
		GlobalParam.WindowOpenFlg2 = false;
	}


	/// <summary>
	/// Releases the lock, hides the popup and redraws this plate with the saved level and gold.
	/// </summary>
	void HideLevelUP(){
		GlobalParam.WindowOpenFlg2 = false;
		levelUpObj.SetActive(false);
		InstancePlate(listIndex,unitID);
	}

	void HideDevelopEff(){

	}

	/// <summary>
	/// Unlock price by slot index: slot 3 costs 1200, for example, and slot 0 or any index outside
	/// 1 to 5 costs 100.
	/// </summary>
	int NeedGetUnitGold(){
		int needGold = 100;
		switch(listIndex){
		case 1:
			needGold = 50;
			break;
		case 2:
			needGold = 250;
			break;
		case 3:
			needGold = 1200;
			break;
		case 4:
			needGold = 5000;
			break;
		case 5:
			needGold = 25000;
			break;
		}
		return needGold;
	}

	int NeedGetUnitArea(){
		return UnitData.ClassData[listIndex,1];
	}
}
