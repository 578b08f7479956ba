/*
 * Chooses the boss, the area minions and the front-line enemies for the current wave, loads their
 * prefabs into unitGenerate and saves every pick in PlayerPrefs under keys that end in the wave
 * number. InstanceEnemyData is the entry point. It first rolls a tier for each slot through
 * GetGreadList. It then either generates a wave once, guarded by the EnemyDataGetFlg key, or
 * rebuilds the same wave from the saved keys. Every random pick follows one pattern: fill the
 * shared enemyDataList from a table while each row's column 2 is at most areaID, total the weights
 * in maxEncountPar, then walk the running sum until it exceeds a roll.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDataBuilder : MonoBehaviour {

	/// <summary>
	/// Must be assigned before InstanceEnemyData runs; every result of this class is written into
	/// its fields.
	/// </summary>
	public static UnitGenerate unitGenerate;
	
	/// <summary>
	/// Scratch candidate list, cleared and refilled before each weighted roll, so afterwards it
	/// holds only the candidates of the last roll.
	/// </summary>
	public static List <EnemyDataList> enemyDataList = new List <EnemyDataList>();
	
	/// <summary>
	/// Tier 0, 1 or 2 for each front-line slot, filled by GetGreadList and used as the table index
	/// when front-line enemies are chosen; it has six entries, so front slots above index 5 cannot
	/// read it.
	/// </summary>
	static int[] greadData = new int[6];
	/// <summary>
	/// Total weight of the candidates in enemyDataList, and the exclusive upper bound of each roll.
	/// </summary>
	static int maxEncountPar = 0;
	
	static int mimicID = 0;
	static int enemyID = 0;

	static bool questAreaFlg;
	static int questID;

	/// <summary>
	/// Reads GlobalParam.waveNum and areaID. Wave 1 gets a boss derived from the area, with no
	/// minion or front-line picks. Later waves are generated on the first call and replayed from
	/// PlayerPrefs on later calls, so a reload shows the same enemies.
	/// </summary>
	public static void InstanceEnemyData () {
		//gearの取得
		maxEncountPar = 0;
		GetGreadList();
		
		enemyDataList.Clear();
		
		//エリア戦闘データのクリア
		for ( int i = 0; i < unitGenerate.enemyEncountData.Length; i ++ ) {
			// -1 marks an empty slot; any slot not refilled below stays empty.
			unitGenerate.enemyEncountData[i] = -1;
		}
		
		
		if ( GlobalParam.waveNum == 1 ) {
			// The boss changes once every DragonBattleNum areas. A quotient divisible by 4 gives
			// 156, any other gives 69 to 71; for example, a quotient of 6 gives 6 % 4 + 68 = 70.
			int bossNum = GlobalParam.areaID / GlobalParam.DragonBattleNum;
			
			if ( bossNum % 4 == 0 ) {
				bossNum = 156;	//竜
			} else {
				bossNum = bossNum % 4 + 68;	//無属性スタチュー
			}
			
			// The prefab name is "ch" plus column 0 of UnitDatas padded to three digits, so 7
			// loads "ch007"; the as-cast yields null if the resource is missing or is not a
			// GameObject.
			unitGenerate.bossObj = Resources.Load("ch" + UnitData.UnitDatas[bossNum,0].ToString ("D3")) as GameObject;
			PlayerPrefs.SetInt("BossEnemyID" + GlobalParam.waveNum,bossNum);
			unitGenerate.bossEnemyID = bossNum;
		
		} else {
		
			// GetInt returns 0 for a missing key, so the first visit to a wave generates it; the
			// flag is set at once, so every later call takes the replay branch.
			if ( PlayerPrefs.GetInt( "EnemyDataGetFlg" + GlobalParam.waveNum ) == 0 ) {

				//ボスの選定
				
				int addPar = 0;
				
				PlayerPrefs.SetInt( "EnemyDataGetFlg" + GlobalParam.waveNum, 1 );
				
					//ボス固定ゾーン
				for ( int i = 0; i < EnemyData.BossMonsterEncountData.GetLength(0); i ++ ) {
					// The loop stops at the first row above areaID, so rows must be sorted by
					// column 2 in ascending order; rows after that one are never checked.
					if ( EnemyData.BossMonsterEncountData[i, 2] <= GlobalParam.areaID ) {

						int bossID = EnemyData.BossMonsterEncountData[i, 0];
						int par = 100;
						
						if ( par <= 0 ) {
							par = 1;
						}
						enemyDataList.Add ( new EnemyDataList( bossID, par, UnitData.UnitDatas[bossID, 16] ) );
					
						maxEncountPar += par;
					
					} else {
						break;
					}
				}

			// With three candidates at 100 each the total is 300. A roll of 150 passes 100, then
			// 200 > 150, so the second candidate wins. Equal weights make the pick uniform. If no
			// row qualified, the list is empty and the boss fields keep their old values.
			int r = UnityEngine.Random.Range(0,maxEncountPar);
			
			for ( int i = 0; i < enemyDataList.Count; i ++ ) {
				addPar += enemyDataList[i].par;
				if ( addPar > r ) {
					unitGenerate.bossObj = Resources.Load("ch" + UnitData.UnitDatas[enemyDataList[i].ID,0].ToString ("D3")) as GameObject;
					
					PlayerPrefs.SetInt("BossEnemyID" + GlobalParam.waveNum, enemyDataList[i].ID);
					unitGenerate.bossEnemyID = enemyDataList[i].ID;
					break;
				}
			}

		
			//雑魚の選定
			
			//ボス面を除く
			
			int areaNum = (GlobalParam.areaID - 1) % GlobalParam.assalutNunitBetween + 1;
			
			int[,] encounttDataTmp = new int[2,2];
			
			// Next free minion slot; it advances only on a successful pick, so chosen minions are
			// packed at the front of the arrays.
			int enemyArrayNum = 0;
			
			addPar = 0;

			//雑魚の数だけ回る
			
			int mimicNum = 0;


			// Rolls one minion per slot. areaNum is (areaID - 1) % assalutNunitBetween + 1, from 1
			// to assalutNunitBetween; with 5 it gives 2 for areaID 7 and 5 for areaID 10.
			for ( int i = 0; i < areaNum; i ++ ) {
				
					//雑魚の選定
					int encountAreaNum = Random.Range(0,2);
					
					
					int monsterTribeNum = 0;
				
					
					// Random.Range with int bounds excludes the maximum, so encountAreaNum is 0 or
					// 1 here.
					switch ( encountAreaNum ) {
					case 0:
						switch ( monsterTribeNum ) {
						case 0:
							// This assigns a reference to the shared static table; the table
							// itself is never copied or changed.
							encounttDataTmp = EnemyData.MonstarEncountData1_0;
							break;
						case 1:
							encounttDataTmp = EnemyData.MonstarEncountData1_1;
							break;
						case 2:
							encounttDataTmp = EnemyData.MonstarEncountData1_2;
							break;
						}
					
						break;
					case 1:
						switch ( monsterTribeNum ) {
						case 0:
							encounttDataTmp = EnemyData.MonstarEncountData2_0;
							break;
						case 1:
							encounttDataTmp = EnemyData.MonstarEncountData2_1;
							break;
						case 2:
							encounttDataTmp = EnemyData.MonstarEncountData2_2;
							break;
						}
					
						break;
					case 2:
						switch ( monsterTribeNum ) {
						case 0:
							encounttDataTmp = EnemyData.MonstarEncountData3_0;
							break;
						case 1:
							encounttDataTmp = EnemyData.MonstarEncountData3_1;
							break;
						case 2:
							encounttDataTmp = EnemyData.MonstarEncountData3_2;
							break;
						}
					
						break;
					}

					maxEncountPar = 0;
					
					// The candidate list is rebuilt for every slot because each slot may read a
					// different table.
					enemyDataList.Clear();
					
					for ( int j = 0; j < encounttDataTmp.GetLength(0); j ++ ) {
						if ( encounttDataTmp[j,2] <= GlobalParam.areaID ) {
							int eID = encounttDataTmp[j, 0];
							int par = 100;
							
							if ( par <= 0 ) {
								par = 1;
							}
					
							enemyDataList.Add ( new EnemyDataList( eID, par, UnitData.UnitDatas[eID, 16] ) );
						
							maxEncountPar += par;
						
						} else {
							break;
						}
					}
				
					addPar = 0;
					
					r = UnityEngine.Random.Range(0,maxEncountPar);
					
					for ( int j = 0; j < enemyDataList.Count; j ++ ) {
						addPar += enemyDataList[j].par;
						if ( addPar > r ) {
							
							// The pick goes both to unitGenerate and to the key "AreaEnemyID" +
							// slot + "_" + wave, such as "AreaEnemyID2_3" for slot 2 of wave 3,
							// which the replay branch reads back.
							unitGenerate.enemyObj[enemyArrayNum] = Resources.Load("ch" + UnitData.UnitDatas[enemyDataList[j].ID,0].ToString ("D3")) as GameObject;
							
							unitGenerate.enemyEncountData[enemyArrayNum] = enemyDataList[j].ID;
					
							PlayerPrefs.SetInt("AreaEnemyID" + enemyArrayNum + "_" + GlobalParam.waveNum,enemyDataList[j].ID);
							
							enemyArrayNum ++;
							mimicNum ++;
						
							break;
						}
					}
					
				
			}
			// Slots whose roll found no candidate are saved as -1, so a reload leaves them empty.
			for ( int i = enemyArrayNum; i < areaNum; i ++ ) {
				PlayerPrefs.SetInt("AreaEnemyID" + i + "_" + GlobalParam.waveNum, -1);
			}
			
			//陣形
		
			int[,] encountData = new int[2,2];
			
			// The formation is a uniformly random row of FarstEnemyPosData; its key has no wave
			// suffix, so each newly generated wave overwrites it.
			int formertionID = GetFrmationID();

			PlayerPrefs.SetInt("formertionID",formertionID);
			unitGenerate.formertionID = formertionID;
			
			for ( int i = 0; i < unitGenerate.farstEnemyID.GetLength (0); i ++ ) {
				// Column i * 2 of the formation row holds either the table group 0 to 2 for front
				// slot i or -1 for no slot, so the row needs at least 2 * farstEnemyID.Length
				// columns.
				if ( EnemyData.FarstEnemyPosData [formertionID,  i * 2] != -1 ) {
				
					// The slot's tier from GetGreadList picks which of the three tables in the
					// group is used.
					int monsterTribeNum = greadData[i];
					
					int encountAreaNum = EnemyData.FarstEnemyPosData[formertionID, i * 2];

					switch ( encountAreaNum ) {
					case 0:
						switch ( monsterTribeNum ) {
						case 0:
							encountData = EnemyData.MonstarEncountData1_0;
							break;
						case 1:
							encountData = EnemyData.MonstarEncountData1_1;
							break;
						case 2:
							encountData = EnemyData.MonstarEncountData1_2;
							break;
						}
						break;
					case 1:
						switch ( monsterTribeNum ) {
						case 0:
							encountData = EnemyData.MonstarEncountData2_0;
							break;
						case 1:
							encountData = EnemyData.MonstarEncountData2_1;
							break;
						case 2:
							encountData = EnemyData.MonstarEncountData2_2;
							break;
						}
						break;
					case 2:
						switch ( monsterTribeNum ) {
						case 0:
							encountData = EnemyData.MonstarEncountData3_0;
							break;
						case 1:
							encountData = EnemyData.MonstarEncountData3_1;
							break;
						case 2:
							encountData = EnemyData.MonstarEncountData3_2;
							break;
						}
						break;
					}
					maxEncountPar = 0;
					
					enemyDataList.Clear();
					
					for ( int j = 0; j < encountData.GetLength(0); j ++ ) {
						if ( encountData[j,2] <= GlobalParam.areaID ) {
							int eID = encountData[j, 0];
							int par = 100;
							
							if ( par <= 0 ) {
								par = 1;
							}
					
							enemyDataList.Add ( new EnemyDataList( eID, par, UnitData.UnitDatas[eID, 16] ) );
						
							maxEncountPar += par;
						
						} else {
							break;
						}
					}
				
					addPar = 0;
					
					r = UnityEngine.Random.Range(0,maxEncountPar);
					
					for ( int j = 0; j < enemyDataList.Count; j ++ ) {
						addPar += enemyDataList[j].par;
						if ( addPar > r ) {
							// If no candidate qualified, nothing is assigned or saved for this
							// slot.
							unitGenerate.farstEnemyID[i] = enemyDataList[j].ID;
							
							PlayerPrefs.SetInt("FarstEnemyID" + i + "_" + GlobalParam.waveNum, enemyDataList[j].ID);
							break;
						}
					}
				
				} else {
					//最前衛ポジション無し
					unitGenerate.farstEnemyID[i] = -1;
					PlayerPrefs.SetInt("FarstEnemyID" + i + "_" + GlobalParam.waveNum, -1);
				}
			}

		} else {
			
				// Replay branch: rebuilds the wave from the keys written above, with no rolls.
				unitGenerate.bossObj = Resources.Load("ch" + UnitData.UnitDatas[PlayerPrefs.GetInt("BossEnemyID" + GlobalParam.waveNum),0].ToString ("D3")) as GameObject;
				
				unitGenerate.bossEnemyID = PlayerPrefs.GetInt("BossEnemyID" + GlobalParam.waveNum);
				
				unitGenerate.formertionID = PlayerPrefs.GetInt("formertionID");
				
				
				
				int areaNum = (GlobalParam.areaID - 1) % GlobalParam.assalutNunitBetween + 1;
				
				for ( int i = 0; i < areaNum; i ++ ) {
					// A slot saved as -1 loads no prefab and stays empty.
					if ( PlayerPrefs.GetInt("AreaEnemyID" + i + "_" + GlobalParam.waveNum) != -1 ) {
						
						
						unitGenerate.enemyObj[i] = Resources.Load("ch" + UnitData.UnitDatas[PlayerPrefs.GetInt("AreaEnemyID" + i + "_" + GlobalParam.waveNum),0].ToString ("D3")) as GameObject;
						
						unitGenerate.enemyEncountData[i] = PlayerPrefs.GetInt("AreaEnemyID" + i + "_" + GlobalParam.waveNum);
						
					} else {
						unitGenerate.enemyEncountData[i] = -1;
					}
				}
				
				for ( int i = 0; i < unitGenerate.farstEnemyID.GetLength (0); i ++ ) {
					// Saved -1 values come back as -1, so empty front positions survive a reload.
					unitGenerate.farstEnemyID[i] = PlayerPrefs.GetInt("FarstEnemyID" + i + "_" + GlobalParam.waveNum);
				}
		
		}

		}

	}
	
	static int GetFrmationID () {
		return UnityEngine.Random.Range(0, EnemyData.FarstEnemyPosData.GetLength(0));
	}
	
	/// <summary>
	/// Army size by area: areaID up to 2 gives 1, 3 to 6 gives 2, 7 to 10 gives 3, 11 to 20 gives
	/// 4, and above 20 gives 5.
	/// </summary>
	public static int GetEnemyNum () {
		int armyNum = 1;
		
		if ( GlobalParam.areaID > 20 ) {
			armyNum = 5;
		} else if ( GlobalParam.areaID > 10 ) {
			armyNum = 4;
		} else if ( GlobalParam.areaID > 6 ) {
			armyNum = 3;
		} else if ( GlobalParam.areaID > 2 ) {
			armyNum = 2;
		}
		
		
		return armyNum;
	
	}
	
	/// <summary>
	/// Caps how many front slots may be tier 2 and tier 1. Above 120 both caps are 2; from 71 to
	/// 120 tier 2 gets 1 and tier 1 gets 2; from 36 to 70 each gets 1; from 16 to 35 only tier 1
	/// gets 1; at 15 or below both caps are 0.
	/// </summary>
	static void GetGreadList() {
		
		int[] maxGreadMonstarNum = new int[3];
		int[] nowGreadMonstarNum = new int[3];

		//ソフト
		if ( GlobalParam.areaID > 120 ) {
			maxGreadMonstarNum[2] = 2;	//ヘビー
			
			maxGreadMonstarNum[1] = 2;	//ノーマル
		} else if ( GlobalParam.areaID > 70 ) {
			maxGreadMonstarNum[2] = 1;
			
			maxGreadMonstarNum[1] = 2;
		} else if ( GlobalParam.areaID > 35 ) {
			maxGreadMonstarNum[2] = 1;
			
			maxGreadMonstarNum[1] = 1;
		} else if ( GlobalParam.areaID > 15 ) {
			maxGreadMonstarNum[2] = 0;
			
			maxGreadMonstarNum[1] = 1;
		}
		
		
		for ( int i = 0; i < greadData.Length; i ++ ) {
			// Each slot rolls 0 to 99. Below 20 gives tier 2 while its cap lasts, below 50 gives
			// tier 1 while its cap lasts, and anything else gives tier 0. Once tier 2 is used up,
			// rolls under 20 fall through to the tier-1 check. At areaID 80 a roll of 10 gives
			// tier 2 the first time and tier 1 the second.
			int r = UnityEngine.Random.Range(0,100);
			
			if ( r < 20 && maxGreadMonstarNum[2] > nowGreadMonstarNum[2] ) {
				greadData[i] = 2;	//ヘビー
				nowGreadMonstarNum[2] ++;
			} else if ( r < 50 && maxGreadMonstarNum[1] > nowGreadMonstarNum[1] ) {
				greadData[i] = 1;	//ノーマル
				nowGreadMonstarNum[1] ++;
			} else {
				greadData[i] = 0;
			}
			
		}
		
	}
	
}
