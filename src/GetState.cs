using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Save and rule logic: first-run seeding, loading, unit and enemy formulas, the item store and the
/// party. Each item is one key "ItemData"+id holding its 16-int record, comma separated; ids run
/// 0..GlobalParam.maxItemDataNum-1. Stats grow 7% a level; an enemy's level is its area number.
/// </summary>
public static class GetState {

	//装備していないアイテム
	public static List<HaveItemDataList> haveItemDataList = new List<HaveItemDataList>();

	//初回起動：後で確認なしに読まれるキーを作る
	public static void GameDataInstance(){
		PlayerPrefs.SetString("unitLevel0", "1");
		PlayerPrefs.SetString("SleepBunasGold", "0");
		PlayerPrefs.SetString("SleepBunasTime", System.DateTime.Now.Ticks.ToString());
		PlayerPrefs.SetString("GetLoginBunasTime", System.DateTime.Now.Ticks.ToString());
		PlayerPrefs.SetString("HaveGold", "0");
		PlayerPrefs.SetString("HaveSkillPoint", "0");
		PlayerPrefs.SetInt("BackObjID", -1);
		for(int i = 0; i < 12; i++){
			PlayerPrefs.SetInt("UnitItem" + i / 2 + "_" + i % 2, -1);
		}
		SetAdventureMenber(new int[]{UnitData.ClassData[0, 0], -1, -1, -1, -1, -1});
		SetUnitQuietItem(SetGetItemData(new int[]{0,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,0,1,0}, -1), 0, 0);
		SetUnitQuietItem(SetGetItemData(new int[]{60,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,0,1,0}, -1), 1, 0);
		GetPlayerStatsu();
	}

	//ロード
	public static void GetPlayerStatsu(){
		GlobalParam.haveGold = GlobalParam.ChangeStringNum("HaveGold");
		GlobalParam.haveSkillPoint = GlobalParam.ChangeStringNum("HaveSkillPoint");
		GlobalParam.developPoint = PlayerPrefs.GetInt("HaveDeveropPoint");
		GlobalParam.audioFlg = true;
		GetPrestageAbirty();
		int[] member = GetStartMember(GlobalParam.maxPartyNum);
		for(int i = 0; i < member.Length; i++){
			if(member[i] != -1){
				GetUnitStatsu(true, member[i], i);
			}
		}
	}

	// prestageAbrty[type] = value of every unlocked power; formation 5's magic charge is folded in
	// here, its spell power in GetSPWeaponATK.
	public static void GetPrestageAbirty(){
		System.Array.Clear(GlobalParam.prestageAbrty, 0, GlobalParam.prestageAbrty.Length);
		for(int i = 0; i < UnitData.PrestagePowerData.GetLength(0); i++){
			if(PlayerPrefs.HasKey("PrestagePower" + i)){
				GlobalParam.prestageAbrty[UnitData.PrestagePowerData[i, 4]] += GetPrestageAbirtyNum(i, PlayerPrefs.GetInt("PrestagePower" + i));
			}
		}
		GlobalParam.prestageAbrty[43] += GlobalParam.formationAbirty[43];
	}

	public static int GetPrestageAbirtyNum(int id, int level){
		if(System.Enum.IsDefined(typeof(EFFECT_TYPE), UnitData.PrestagePowerData[id, 4])){
			return UnitData.PrestagePowerData[id, 5] + UnitData.PrestagePowerData[id, 6] * level;
		}
		return UnitData.PrestagePowerData[id, 5] + UnitData.PrestagePowerData[id, 6] * (level - 1);
	}

	//称号アビリティの効果値
	public static float GetKoukaNum(int abirtyID, int level){
		return UnitData.ClassAbirtyDetealData[abirtyID, 1] + UnitData.ClassAbirtyDetealData[abirtyID, 2] * (level - 1);
	}

	/// <summary>
	/// [0] HP, [1] Atk, [2] damage cut %, [3] move speed, [4] attack interval (1/10 s), [5] respawn.
	/// A party member (unitIndex >= 0) adds its equipment (changeFlg: newItemIndex in itemPos instead),
	/// title abilities and prestige powers, and unless previewing stores its abilities in unitAbrty.
	/// HP/Atk bonuses are summed in 1/100 %. statsFlg is always true.
	/// </summary>
	public static double[] GetUnitParam(bool changeFlg, int itemPos, int newItemIndex, double level, bool statsFlg, int unitID, int unitIndex){
		int[] abirty = new int[30];
		double hp = 0;
		double atk = 0;
		if(unitIndex >= 0){
			for(int i = 0; i < 2; i++){
				int[] item = ItemIndexData(changeFlg && i == itemPos ? newItemIndex : PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + i));
				if(item[0] != -1){
					//武器の効果アップ
					double kouka = i == 0 ? 1 + GlobalParam.prestageAbrty[45] / 100d : 1;
					hp += item[1] * kouka;
					atk += item[2] * kouka;
					abirty[2] += item[3];
					for(int j = 6; j < 12; j += 2){
						if(item[j] != -1){
							abirty[item[j]] += item[j + 1];
						}
					}
				}
			}
			//持っている称号のアビリティ
			for(int i = unitID / 4 * 4; i <= unitID; i++){
				for(int j = 2; j < 8; j += 2){
					int id = UnitData.ClassSkillData[i, j];
					int abirtyLevel = PlayerPrefs.GetInt("UnitAbirtyLevel" + id);
					if(abirtyLevel > 0){
						abirty[UnitData.ClassAbirtyDetealData[id, 0]] += (int)GetKoukaNum(id, abirtyLevel);
					}
				}
			}
			abirty[2] += GlobalParam.prestageAbrty[2];
			abirty[14] += GlobalParam.prestageAbrty[14];
			hp += abirty[0] + GlobalParam.prestageAbrty[0] + GlobalParam.prestageAbrty[52] + GlobalParam.prestageAbrty[31 + unitIndex] * 100;
			atk += abirty[1] + GlobalParam.prestageAbrty[1] + GlobalParam.prestageAbrty[52] + GlobalParam.prestageAbrty[31 + unitIndex] * 100;
			if(!changeFlg){
				for(int i = 0; i < abirty.Length; i++){
					GlobalParam.unitAbrty[unitIndex, i] = abirty[i];
				}
			}
		}
		double grow = System.Math.Pow(1.07, level - 1);
		double[] param = new double[6];
		param[0] = UnitData.UnitDatas[unitID, 1] * grow * (1 + hp / 10000);
		param[1] = UnitData.UnitDatas[unitID, 2] * grow * (1 + atk / 10000);
		param[2] = abirty[2];
		param[3] = UnitData.UnitDatas[unitID, 3] * (1 + abirty[3] / 100d);
		param[4] = UnitData.UnitDatas[unitID, 4] / (1 + abirty[4] / 100d);
		param[5] = UnitData.UnitDatas[unitID, 11];
		return param;
	}

	//セーブされたレベルでのパラメータ
	public static double[] GetUnitStatsu(bool statsFlg, int unitID, int unitIndex){
		return GetUnitParam(false, -1, -1, GlobalParam.ChangeStringNum("unitLevel" + unitIndex), statsFlg, unitID, unitIndex);
	}

	public static double GetUnitHP(double level, int unitID, int unitIndex){
		return GetUnitParam(false, -1, -1, level, true, unitID, unitIndex)[0];
	}

	public static double GetEnemyLevel(int area){
		return area;
	}

	//敵一体のゴールド（kindは常に0）
	public static double GetEnemyGold(int area, int kind){
		return 5 * System.Math.Pow(1.08, area - 1);
	}

	//ボスが5秒毎に回復するHP
	public static double GetEnemyHPRecover(){
		return GetUnitHP(GetEnemyLevel(GlobalParam.areaID), 0, -1) * 0.01;
	}

	//エリアクリアの勲章
	public static double GetSkillPoint(int area){
		return 1 + area / 2;
	}

	//精霊魔法の威力：パーティーの平均攻撃力
	public static double GetSPWeaponATK(int[] startMemberID){
		return GetPartyAverage(startMemberID, 1) * (1 + GlobalParam.formationAbirty[42] / 100d);
	}

	//精霊の祝福で0.1秒毎に回復するHP：パーティーの平均HPの0.2%
	public static double GetAutoHealPoint(int[] startMemberID){
		return GetPartyAverage(startMemberID, 0) * 0.002 * (1 + GlobalParam.unitAbrty[GlobalParam.choiceUnit, 14] / 100d);
	}

	static double GetPartyAverage(int[] startMemberID, int param){
		double total = 0;
		int memberNum = 0;
		for(int i = 0; i < startMemberID.Length; i++){
			if(startMemberID[i] != -1){
				total += GetUnitStatsu(true, startMemberID[i], i)[param];
				memberNum++;
			}
		}
		return total / memberNum;
	}

	//次のレベルまでのゴールド
	// The party level-up passes the party's average level too; the price is the same.
	public static double GetLevelUpNeedGold(double level, int unitID, bool flg, double averageLevel = 0){
		return System.Math.Floor(10 * System.Math.Pow(1.09, level - 1));
	}

	//パーティー（スロット毎のユニットID、-1は空き）
	public static int[] GetStartMember(int num){
		return LoadInts("StartMemberID", num);
	}

	public static void SetAdventureMenber(int[] member){
		SaveInts("StartMemberID", member);
	}

	//アイテムのレコード：無い時は[0]が-1
	public static int[] ItemIndexData(int itemIndex){
		if(PlayerPrefs.HasKey("ItemData" + itemIndex)){
			return LoadInts("ItemData" + itemIndex, 16);
		}
		int[] itemData = new int[16];
		itemData[0] = -1;
		return itemData;
	}

	//アイテムを保存、-1なら空いているIDに新しく入れる
	public static int SetGetItemData(int[] itemData, int itemIndex){
		if(itemIndex == -1){
			itemIndex = 0;
			while(PlayerPrefs.HasKey("ItemData" + itemIndex)){
				itemIndex++;
			}
			haveItemDataList.Add(new HaveItemDataList(itemIndex));
		}
		SaveInts("ItemData" + itemIndex, itemData);
		return itemIndex;
	}

	// Puts a stored item among the held ones unless a slot wears it (flag is always 1): an unequipped
	// item, or the number typed on the debug panel, which with no item stored under it gets a new
	// item of that item-table row, made as a chest makes one.
	public static void SetItemData(int itemIndex, int flag){
		if(!PlayerPrefs.HasKey("ItemData" + itemIndex)){
			ItemDataGenerate.ItemGenerate(itemIndex, GetDoropItem.DropItemData[itemIndex, 3], PlayerPrefs.GetInt("GiftMissonProgress8"));
		}
		GetItemData(-1, true, -1);
	}

	// Rebuilds haveItemDataList and itemHaveNum from the store: every item no slot has equipped.
	// Every caller passes (-1, true, -1).
	public static void GetItemData(int a, bool b, int c){
		List<int> quietItem = new List<int>();
		for(int i = 0; i < 12; i++){
			if(PlayerPrefs.HasKey("UnitItem" + i / 2 + "_" + i % 2)){
				quietItem.Add(PlayerPrefs.GetInt("UnitItem" + i / 2 + "_" + i % 2));
			}
		}
		haveItemDataList.Clear();
		for(int i = 0; i < GlobalParam.maxItemDataNum; i++){
			if(PlayerPrefs.HasKey("ItemData" + i) && !quietItem.Contains(i)){
				haveItemDataList.Add(new HaveItemDataList(i));
			}
		}
		GlobalParam.itemHaveNum = haveItemDataList.Count;
	}

	//装備中アイテムのレコード
	public static int[] GetUnitQuietItem(int unitIndex, int itemPos){
		return ItemIndexData(PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos));
	}

	//装備（-1で外す）
	public static void SetUnitQuietItem(int itemIndex, int itemPos, int unitIndex){
		PlayerPrefs.SetInt("UnitItem" + unitIndex + "_" + itemPos, itemIndex);
		GetItemData(-1, true, -1);
	}

	//int配列をカンマ区切りの文字列で保存する
	static void SaveInts(string key, int[] data){
		string text = data[0].ToString();
		for(int i = 1; i < data.Length; i++){
			text += "," + data[i];
		}
		PlayerPrefs.SetString(key, text);
	}

	static int[] LoadInts(string key, int num){
		string[] values = PlayerPrefs.GetString(key).Split(',');
		int[] data = new int[num];
		for(int i = 0; i < num; i++){
			data[i] = int.Parse(values[i]);
		}
		return data;
	}
}
