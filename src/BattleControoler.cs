/*
 * Runs one battle scene as a step machine kept in GlobalParam. When nextStep is set, Update runs
 * that step's one-time entry work and then makes it nowStep; otherwise it runs nowStep's per-frame
 * work. Awake either hands off to the Event scene for a pending story event, or resets the shared
 * battle globals, places the first wave, builds the background and starts a coroutine that charges
 * unit spawns for each party slot every 0.05 s. A won wave that is not the boss wave raises
 * waveNum and scrolls the camera, and GameReady then places the next wave. A boss win saves
 * progress and skill points to PlayerPrefs before the result window opens; a loss or timeout also
 * opens it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleControoler : MonoBehaviour
{
	public UnitGenerate unitGenerate;
	public BattleView battleView;
	/// <summary>
	/// Seconds the first wave waits in BATTLESTANDY before BATTLE begins; gameStartAddTime counts
	/// toward it and is zeroed once it passes.
	/// </summary>
	float gameStartTime = 1.0f;
	float gameStartAddTime;
	/// <summary>
	/// addCostTime must exceed this before nowCost rises by one; it is also the divisor that turns
	/// addCostTime into the 0..1 fill of bomBar.
	/// </summary>
	float costRecoverTime = 2.0f;
	public Color[] unitButtonBarColor;
	public GameObject resultWindow;
	public GameObject blackSeet;
	/// <summary>
	/// X bounds for enemy spawns, set in GameReady to 2 units behind and 1 unit past the enemy
	/// boss, then copied into unitGenerate.XPosLimit.
	/// </summary>
	float[] defaltEnemySpornPos = new float[2];
	public float[] battlePoint = new float[2];
	public float[] wavePos;
	/// <summary>
	/// Index into wavePos, advanced by CheckBattleFeald as the player front line reaches each
	/// entry.
	/// </summary>
	int waveCount = 0;
	public GameObject[] baseObj;
	public GameObject[] safeBaseObj;
	float cannonTime = 20.0f;
	float addCannonTime = 0;
	public UISlider enemyHPBar;
	public SoundController soundControoler;
	public GameObject cameraObj;
	/// <summary>
	/// Camera X that WINMOVE scrolls toward before GameReady places the next wave; set on WINMOVE
	/// entry.
	/// </summary>
	float nextCameraPos;
	public GameObject slpashDamageObj;
	public PoolManerger poolManerger;
	
	public GameObject[] backObj;
	public float backObjMargin;
	/// <summary>
	/// Spawn position of a background; dragon backgrounds are shifted along X by backObjMargin for
	/// each wave.
	/// </summary>
	Vector3 defaltBackObjPos = new Vector3(0, -0.1f, 0);
	/// <summary>
	/// Last playerFlontPos seen by CheckBattleFeald; its start value differs from the -100 that
	/// DataReset writes, so the first check always runs.
	/// </summary>
	float tmpBattleFealdPoint = -10000;
	float grandObjMargin = 1f;
	public Light light;
	public GameObject playerGrandObj;
	
	public PreStageWindow preStageWindow;
	public GameControoler gameControoler;
	public FormationControoler formationControoler;

	public UISlider bomBar;
	public UISprite magicIcon;
	public GameObject SPtorejarBox;
	public GameObject addMemberWindow;
	
	/// <summary>
	/// Seconds counted during BATTLE against gameTime; it is not reset between waves, so the
	/// countdown covers the whole fight.
	/// </summary>
	float nowtime;
	
	public GameObject reBattleButton;
	/// <summary>
	/// Serves both as the coroutine tick period and as the base charge added to a slot each tick.
	/// </summary>
	float addUnitTimeAdd = 0.05f;
	
	/// <summary>
	/// Set once a boss win awards skill points, and handed to ResultController when the result
	/// window opens.
	/// </summary>
	bool getSkillPointFlg;
	public GameObject reviewWindow;

	void Awake()
	{
		// A missing key reads as 0, so a fresh save, or any value below 1, starts at area 1.
		GlobalParam.areaID = PlayerPrefs.GetInt("ClearArea");
		if (GlobalParam.areaID < 1)GlobalParam.areaID = 1;

		bool eventCall = false;
		// The length check keeps the row index in range; the row at EndEventID must name this area
		// in column 2 and hold 0 in column 1.
		if(PlayerPrefs.GetInt("EndEventID") < EventData.eventCntorrolData.GetLength(0) && GlobalParam.areaID == EventData.eventCntorrolData[PlayerPrefs.GetInt("EndEventID"),2] && EventData.eventCntorrolData[PlayerPrefs.GetInt("EndEventID"), 1] == 0)
		{
			GlobalParam.storyMissonID = PlayerPrefs.GetInt("EndEventID");
			// EndEventID is advanced before the scene change, so the same row cannot match again
			// when this scene next wakes.
			PlayerPrefs.SetInt("EndEventID", PlayerPrefs.GetInt("EndEventID") + 1);
			// Only language 0, or story mission 0, loads the Event scene; otherwise the event ID
			// is used up and the battle starts here.
			if(GlobalParam.langage == 0 || GlobalParam.storyMissonID == 0)
			{
				Application.LoadLevel("Event");
				eventCall = true;
			}
		}
		
		if(!eventCall)
		{
			// DataReset must run first, because GameReady and BuildBackObj read waveNum and
			// floorBetween, which it sets.
			DataReset();
			GameReady();
			BuildBackObj();
			StartCoroutine("AddUnitTime");
			if (PlayerPrefs.GetString("SleepBunasGold") != "0")
			{
				gameControoler.SleepBunasButton.SetActive(true);	
			}
			
			GlobalParam.menuOpenFlg = false;
		}
	}
	
	/// <summary>
	/// Places the current wave and sets nextStep to BATTLESTANDY, so when called from WINMOVE the
	/// next frame runs the standby entry work. The enemy boss moves enemyObjMargin further per
	/// wave: with default x 10, margin 8 and wave 2, the boss sits at 26, EnemyEndPosX is 24.5 and
	/// spawns are limited to 24..27.
	/// </summary>
	void GameReady()
	{
		enemyHPBar.value = 1;
		GlobalParam.nextStep = GlobalParam.STEP.BATTLESTANDY;
		blackSeet.SetActive(true);
		
		GlobalParam.EnemyBossPos = new Vector3(GlobalParam.EnemyBossDefaltPos.x + GlobalParam.enemyObjMargin * GlobalParam.waveNum, GlobalParam.EnemyBossDefaltPos.y, GlobalParam.EnemyBossDefaltPos.z);
		GlobalParam.EnemyEndPosX = GlobalParam.EnemyBossPos.x - 1.5f;
		
		defaltEnemySpornPos[0] = GlobalParam.EnemyBossPos.x - 2;
		defaltEnemySpornPos[1] = GlobalParam.EnemyBossPos.x + 1f;
		
		unitGenerate.XPosLimit[0] = defaltEnemySpornPos[0];
		unitGenerate.XPosLimit[1] = defaltEnemySpornPos[1];
		
		// The player-side battle point uses the same per-wave offset, measured from PlayerBossPos.
		battlePoint[0] = GlobalParam.PlayerBossPos.x + GlobalParam.enemyObjMargin * GlobalParam.waveNum; 

		// The last wave is the boss wave: with floorBetween 1 that is wave 0, with floorBetween 2
		// it is wave 1.
		if(GlobalParam.waveNum == GlobalParam.floorBetween - 1)GlobalParam.BossFlg = true;
		else GlobalParam.BossFlg = false;
		// The sprite name carries the current cost, e.g. cost 1 gives "magic1".
		magicIcon.spriteName = "magic" + GlobalParam.nowCost; 
		
		GetState.GetItemData(-1, true, -1);
	}
	
	/// <summary>
	/// Clears the per-battle globals and reallocates the per-slot charge arrays to playerPartyNum
	/// entries; new arrays start at zero, so no slot is charging until unitRecoverTime is set
	/// elsewhere.
	/// </summary>
	void DataReset()
	{
		GlobalParam.torejyarNewFlg = false;
		GlobalParam.choiceUnit = 0;
		
		GlobalParam.torejyarNewFlg = false;
		GlobalParam.playerFlontPos = -100;
		GlobalParam.killCount = 0;
		GlobalParam.rank = 0;
		GlobalParam.cannonLevel = 0;
		
		GlobalParam.nowUnitNum = 0;
		GlobalParam.nowEnemyTotalCost = 0;
		// The earlier 0 is overwritten; -1 means no unit is selected, which gives the faster cost
		// charge in Update.
		GlobalParam.choiceUnit = -1;
		GlobalParam.bomCount = 0;
		GlobalParam.waveNum = 0;
		GlobalParam.instanceTextCount[0] = 0;
		GlobalParam.instanceTextCount[1] = 0;
		
		GlobalParam.addUnitRecoverTime = new float[GlobalParam.playerPartyNum];
		GlobalParam.unitRecoverTime = new float[GlobalParam.playerPartyNum];
		GlobalParam.instanceUnitNum = new int[GlobalParam.playerPartyNum];
		for (int i = 0; i < GlobalParam.playerPartyNum; i++)
		{
			GlobalParam.addUnitRecoverTime[i] = 0;
			GlobalParam.instanceUnitNum[i] = 0;
		}
		
        // A positive PrestagePower22 raises the cost cap from 3 to 4.
        if (PlayerPrefs.GetInt("PrestagePower22") > 0)
        {
            GlobalParam.maxCost = 4;
        }
        else
        {
            GlobalParam.maxCost = 3;
        }
        
		GlobalParam.nowCost = 1;
		GlobalParam.maxUnitNum = GlobalParam.baseUnitNum;
		
		battlePoint[0] = GlobalParam.PlayerBossPos.x + GlobalParam.enemyObjMargin * GlobalParam.waveNum; 
		
		GetDoropItem.BuildList(GlobalParam.areaID);
		
		// Every DragonBattleNum-th area is fought as a timed two-wave boss area, unless the last
		// battle was lost; in that case it falls back to the untimed single-wave form, where
		// gameTime 0 turns the timer off in Update.
		if (GlobalParam.areaID % GlobalParam.DragonBattleNum == 0 && PlayerPrefs.GetInt("LoseBattleFlg") != 1)
		{
			//ボスエリア
			GlobalParam.gameTime = 160 + GlobalParam.prestageAbrty[51];
			GlobalParam.floorBetween = 2;
			battleView.gameTimeLavel.gameObject.SetActive(true);
		}
		else
		{
			//それ以外
			GlobalParam.gameTime = 0;
			GlobalParam.floorBetween = 1;			
			battleView.gameTimeLavel.gameObject.SetActive(false);
		}
		
		formationControoler.SetFromationAbirty(PlayerPrefs.GetInt("FromationID"));
	}
	
	/// <summary>
	/// A step chosen in the per-frame half only takes effect on the next frame, when the other half
	/// runs its entry work and promotes it.
	/// </summary>
	void Update()
	{
		if (GlobalParam.nextStep == GlobalParam.STEP.NONE)
		{
			switch(GlobalParam.nowStep)
			{
			
			case GlobalParam.STEP.BATTLESTANDY:

				if(!GlobalParam.tyutorealFlg)
				{
					// The tutorial flag holds the battle in standby. Later waves go straight to
					// BATTLE, and only wave 0 waits gameStartTime.
					if(GlobalParam.waveNum != 0)GlobalParam.nextStep = GlobalParam.STEP.BATTLE;
					else
					{
						gameStartAddTime += Time.deltaTime;
						if (gameStartAddTime > gameStartTime)
						{
							GlobalParam.nextStep = GlobalParam.STEP.BATTLE;
							gameStartAddTime = 0; 
						}
					}
				}
				break;

			case GlobalParam.STEP.BATTLE:
				
				if (GlobalParam.nowCost < GlobalParam.maxCost)
				{
					// Charge per second is 1 / (1 + 2 × nowCost), scaled by the prestageAbrty[43]
					// percent, and 1.75 times faster with no unit selected. Example, with no bonus
					// and nothing selected: at cost 1 the rate is 1.75 / 3 ≈ 0.58, so the 2-second
					// threshold takes about 3.4 s; at cost 2 it takes about 5.7 s.
					if(GlobalParam.choiceUnit == -1) GlobalParam.addCostTime += Time.deltaTime / (1 + GlobalParam.nowCost * 2) * 1.75f * (1f + GlobalParam.prestageAbrty[43] / 100f); //立ち止まりのコストブースト
					else GlobalParam.addCostTime += Time.deltaTime / (1 + GlobalParam.nowCost * 2) * (1f + GlobalParam.prestageAbrty[43] / 100f);
					
					//爆弾フィーバー中はコスト回復速度がアップする
					if(GlobalParam.bomFextivalTime > 0)
					{
						// During bomb fever, a flat 5 per second is added on top of the normal
						// rate.
						GlobalParam.addCostTime += Time.deltaTime * 5;
					}
					
					bomBar.value = GlobalParam.addCostTime / costRecoverTime;
					// On overflow the charge is zeroed, so any excess over costRecoverTime is
					// lost.
					if(GlobalParam.addCostTime > costRecoverTime)
					{
						GlobalParam.nowCost++;
						bomBar.value = 0;
						GlobalParam.addCostTime = 0;
						magicIcon.spriteName = "magic" + GlobalParam.nowCost; 
						soundControoler.SoundPlay(29);
					}					
				}
				
				// A gameTime of 0 marks an untimed battle, with no countdown and no TIMEOVER.
				if(GlobalParam.gameTime != 0)
				{
					nowtime += Time.deltaTime;
					
					if(GlobalParam.langage == 0)
					{
						battleView.gameTimeLavel.text = "残り時間:" + ((int)(GlobalParam.gameTime - nowtime)).ToString("D2") + "秒";
					}
					else
					{
						battleView.gameTimeLavel.text = "Remaining time : " + ((int)(GlobalParam.gameTime - nowtime)).ToString("D2") + " sec.";
					}

					// The int cast truncates, so 0.9 seconds left already counts as 0 and ends the
					// battle.
					if( (int)(GlobalParam.gameTime - nowtime) <= 0)
					{
						if(GlobalParam.langage == 0)
						{
							battleView.gameTimeLavel.text = "残り時間:0秒";
						}
						else
						{
							battleView.gameTimeLavel.text = "Remaining time : 0 sec.";
						}
						GlobalParam.nextStep = GlobalParam.STEP.TIMEOVER;
					}
				}
				
				break;

			case GlobalParam.STEP.BATTLEWIN:
				// Only non-boss waves move on to WINMOVE; after a boss win the step stays here
				// while the result window is pending.
				if(!GlobalParam.BossFlg)GlobalParam.nextStep = GlobalParam.STEP.WINMOVE;
				break;
				
			case GlobalParam.STEP.WINMOVE:
				// The camera moves 0.2 units per frame, so the scroll speed depends on frame rate;
				// reaching nextCameraPos calls GameReady, which leaves WINMOVE.
				cameraObj.transform.position = new Vector3(cameraObj.transform.position.x + 0.2f,cameraObj.transform.position.y,cameraObj.transform.position.z); 
				if (cameraObj.transform.position.x >= nextCameraPos)
				{
					GameReady();
					Destroy(tmpBackObj);
				}
				break;
			}
		}
		else
		{
			switch(GlobalParam.nextStep)
			{
			case GlobalParam.STEP.BATTLESTANDY:	
				if(GlobalParam.langage == 0)
				{
					// The label shows the full time limit before the countdown starts; D2 pads to
					// two digits, e.g. 5 becomes "05".
					battleView.gameTimeLavel.text = "残り時間:" + GlobalParam.gameTime.ToString("D2") + "秒";
				}
				else
				{
					battleView.gameTimeLavel.text = "Remaining time : " + GlobalParam.gameTime.ToString("D2") + " sec.";
				}

				BossInstance();
				battleView.ShowBattleView();
				// The prestage text is shown once and its flag is cleared; otherwise only wave 0
				// gets an opening text, 0 for normal areas and retries and 1 for boss areas.
				if(GlobalParam.prestageFlg)
				{
					battleView.GameTextShow(4);
					GlobalParam.prestageFlg = false; 
				}
				else if(GlobalParam.waveNum == 0)
				{
					if(GlobalParam.floorBetween == 1 || PlayerPrefs.GetInt("LoseBattleFlg") == 1)battleView.GameTextShow(0);
					else battleView.GameTextShow(1);
				}
				
				if(GlobalParam.prestageAbrty[47] > 0 && GlobalParam.waveNum == 0)
				{
					Invoke("PlayPlayerAnimation", 0.1f);
				}
				
				// The retry button shows only while the last battle is marked as lost.
				if(PlayerPrefs.GetInt("LoseBattleFlg") == 1)
				{
					reBattleButton.SetActive(true);
				}
				else
				{
					reBattleButton.SetActive(false);
				}
				
				break;

			case GlobalParam.STEP.BATTLE:
				
				//スキルアビリティ
				if(GlobalParam.prestageAbrty[47] > 0 && GlobalParam.waveNum == 0 && !gameControoler.CheckAreaSkip())
				{
					GameObject splashObj = (GameObject)Instantiate(slpashDamageObj, GlobalParam.EnemyBossPos, slpashDamageObj.transform.rotation);
					splashObj.GetComponent<WideRangeAttack>().playerFlg = true;
					splashObj.GetComponent<WideRangeAttack>().shotID = 112;
					splashObj.GetComponent<WideRangeAttack>().SPWeaponATK = GetState.GetSPWeaponATK(unitGenerate.startMemberID) * GlobalParam.prestageAbrty[47] / 100d;
					Destroy(splashObj,2.0f);					
				}

				//説明
				if(!GlobalParam.addMemberFlg)
				{
					//訓練１
					if(PlayerPrefs.GetInt("TrainingTyutorealFlg0") == 0)Invoke("CallTyutoreal0", 1.0f);
					//訓練２
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg0") != 0 && PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 0)Invoke("CallTyutoreal1", 1.0f);
					//訓練３
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg2") != 0 && PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 0)Invoke("CallTyutoreal3", 1.0f);
					//訓練４
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg4") != 0 && PlayerPrefs.GetInt("TrainingTyutorealFlg5") == 0)Invoke("CallTyutoreal5", 1.0f);
					//訓練５
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg5") != 0 && PlayerPrefs.GetInt("TrainingTyutorealFlg6") == 0 && GlobalParam.areaID > 5)Invoke("CallTyutoreal6", 1.0f);
					//スキルﾎﾟｲﾝﾄ
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg8") == 0 && GlobalParam.areaID == 25)Invoke("CallTyutoreal8", 1.0f);
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg9") == 0 && GlobalParam.haveSkillPoint >= 5)Invoke("CallTyutoreal9", 1.0f);
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg10") == 0 && GlobalParam.areaID >= 26)Invoke("CallTyutoreal10", 1.0f);
					//召喚解説
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg12") == 0 && GlobalParam.areaID >= 51)Invoke("CallTyutoreal12", 1.0f);
					else if(PlayerPrefs.GetInt("TrainingTyutorealFlg13") == 0 && PlayerPrefs.GetInt("GiftMissonProgress9") >= 1)Invoke("CallTyutoreal13", 1.0f);
				}

				// The add-member window takes priority over the review window, which is shown once
				// and then blocked by SocialWindowFlg.
				if(GlobalParam.addMemberFlg)
				{					
					addMemberWindow.SetActive(true);
					addMemberWindow.SendMessage("ShowText");
				}
				else if(GlobalParam.areaID >= 45 && PlayerPrefs.GetInt("SocialWindowFlg") == 0)
				{
					
					reviewWindow.SetActive(true);
					reviewWindow.GetComponent<ScialWindow>().ShowReviewWindow();
					PlayerPrefs.SetInt("SocialWindowFlg", 1);
				}				
				
				if(GlobalParam.areaID > 4)
				{
					Invoke("CallLoginBunas", 0.1f);
				}
				break;

			case GlobalParam.STEP.BATTLEWIN:
				// A boss win outside a retry ends the area: results open after 0.25 s, and the
				// area ID is advanced and saved as ClearArea.
				if(GlobalParam.BossFlg && PlayerPrefs.GetInt("LoseBattleFlg") != 1)
				{
					soundControoler.CallBGMStop();	
					Invoke("ShowResut", 0.25f);
					GlobalParam.areaID++;
					PlayerPrefs.SetInt("ClearArea", GlobalParam.areaID);
					
					PlayerPrefs.SetInt("EnemyDataGetFlg0", 0);
					PlayerPrefs.SetInt("EnemyDataGetFlg1", 0);
					PlayerPrefs.SetInt("EnemyDataGetFlg2", 0);
					PlayerPrefs.SetInt("EnemyDataGetFlg3", 0);
					
					// The background just used is kept in TmpBackObjID and BackObjID is set to -1,
					// so BuildBackObj picks a new and different one for the next area.
					PlayerPrefs.SetInt("TmpBackObjID", PlayerPrefs.GetInt("BackObjID"));
					PlayerPrefs.SetInt("BackObjID", -1);
					
					if (GlobalParam.floorBetween == 2)
					{
						// areaID has already been advanced, so both skill point lookups use the
						// next area's ID. GiftMissonProgress8 holds the highest area cleared, so
						// the extra PrestagePoint is given only on a first clear.
						GlobalParam.haveSkillPoint = GlobalParam.haveSkillPoint + preStageWindow.GetSkillPoint(GlobalParam.areaID);
						if (PlayerPrefs.GetInt("GiftMissonProgress8") < GlobalParam.areaID)
						{
							PlayerPrefs.SetInt ("PrestagePoint", (PlayerPrefs.GetInt("PrestagePoint") + 1));
						}
					}
					else
					{
						GlobalParam.haveSkillPoint = GlobalParam.haveSkillPoint + GetState.GetSkillPoint(GlobalParam.areaID);
					}

					PlayerPrefs.SetString("HaveSkillPoint", GlobalParam.haveSkillPoint.ToString());
					getSkillPointFlg = true;
					
					// Must come after the check above; updating GiftMissonProgress8 first would
					// stop the PrestagePoint award.
					if (PlayerPrefs.GetInt("GiftMissonProgress8") < GlobalParam.areaID)
					{
						PlayerPrefs.SetInt("GiftMissonProgress8", GlobalParam.areaID);					
						PlayerPrefs.SetInt("WinCount", (PlayerPrefs.GetInt("WinCount") + 1));
					}
					// AddMember reads EndEventID, so it must run before EndEventID is advanced
					// below. With language 0 the member is added with no window, and storyMissonID
					// is set instead.
					if(PlayerPrefs.GetInt("EndEventID") < EventData.eventCntorrolData.GetLength(0) && GlobalParam.areaID == EventData.eventCntorrolData[PlayerPrefs.GetInt("EndEventID"),2])
					{
						if(EventData.eventCntorrolData[PlayerPrefs.GetInt("EndEventID"), 1] == 1 && PlayerPrefs.GetInt("EndEventID") <= 5)
						{
 							//仲間追加(DLをしていない場合のみ得られるキャラクター)
							AddMember();
	
							if(GlobalParam.langage != 0)
							{
								GlobalParam.addMemberFlg = true;
							}
						}
						
						if(GlobalParam.langage == 0)
						{
							//始めて勝ったエリアにイベントが存在していてサブシナリオでもない場合					
							GlobalParam.storyMissonID = PlayerPrefs.GetInt("EndEventID");			
						}
						
						PlayerPrefs.SetInt("EndEventID", PlayerPrefs.GetInt("EndEventID") + 1);
					}
				}
				else if(PlayerPrefs.GetInt("LoseBattleFlg") == 1)
				{
					// A retried boss fight, marked by LoseBattleFlg, records no progress and only
					// shows results.
					Invoke("ShowResut", 0.25f);
				}
				else
				{
					// GameReady later uses this raised waveNum to place the next wave.
					GlobalParam.waveNum++;
				}
				break;

			case GlobalParam.STEP.WINMOVE:
				
				// The camera scrolls one wave spacing plus 3 units past where it stands.
				nextCameraPos = cameraObj.transform.position.x + GlobalParam.enemyObjMargin + 3.0f;	
				break;
				
			case GlobalParam.STEP.BATTLELOSE:

				soundControoler.CallBGMStop();
				battleView.GameTextShow(2);
				Invoke("ShowResut", 2.0f);
				break;
			
			case GlobalParam.STEP.TIMEOVER:
				
				soundControoler.CallBGMStop();
				battleView.GameTextShow(3);
				Invoke("ShowResut", 1.7f);
				
				// Marking the loss makes the next DataReset treat a boss area as an untimed
				// single-wave fight and show the retry button.
				PlayerPrefs.SetInt("LoseBattleFlg", 1);
				break;
			}
			// Promoting the step here means each step's entry work runs once, on a single frame.
			GlobalParam.nowStep = GlobalParam.nextStep;
			GlobalParam.nextStep = GlobalParam.STEP.NONE;
		}
	}
	
	void CallLoginBunas()
	{
		gameControoler.CheckRoginBunas();
	}
	
	void PlayPlayerAnimation()
	{
		// Clears MoveFlg so the first player character plays "Skill" on the spot; it is queued 0.1
		// s after wave-0 standby when prestageAbrty[47] is positive.
		unitGenerate.playerCharacterControoler[0].GetComponent<Animator>().SetBool("MoveFlg", false);
		unitGenerate.playerCharacterControoler[0].GetComponent<Animator>().Play("Skill");
	}
	
	GameObject tmpBackObj;
	/// <summary>
	/// Normal areas reuse the background ID saved in BackObjID. When it is -1, IDs are drawn until
	/// one differs from TmpBackObjID, and the result is saved, so reloading the same area keeps its
	/// background.
	/// </summary>
	void BuildBackObj()
	{
		GameObject newBackObj = null;
		
		if(GlobalParam.floorBetween == 1)
		{
			//通常背景
			int backObjID;
			if(PlayerPrefs.GetInt("BackObjID") == -1)
			{
				do
				{
					backObjID = GetObjID();
					
				}while(PlayerPrefs.GetInt("TmpBackObjID") == backObjID);
				
				PlayerPrefs.SetInt("BackObjID", backObjID);
			}
			else
			{
				//保存されてある場合はそのままの値を使う
				backObjID = PlayerPrefs.GetInt("BackObjID");
			}
			newBackObj = (GameObject)Instantiate(backObj[backObjID], defaltBackObjPos, backObj[backObjID].transform.rotation);  
			tmpBackObj = newBackObj;
			
			//宇宙雲背景用にライトを落とす
			if(backObjID >= 23 && backObjID < 33)light.intensity = 0.9f;
		}
		else
		{
			//ドラゴン背景
			int dragonNum = GlobalParam.areaID / GlobalParam.DragonBattleNum; //番号を得る
			// Boss areas pick a dragon background from areaID / DragonBattleNum mod 4, with 0
			// mapped to 4, giving backObj[43..46]. Example with DragonBattleNum 10: area 40 gives
			// 4 mod 4 = 0, so backObj[46]; area 30 gives 3, so backObj[45] with the light dimmed.
			dragonNum = dragonNum % 4;
			
			if(dragonNum % 4 == 0)
			{
				dragonNum = 4;
			}

			if(dragonNum == 3)
			{
				light.intensity = 0.9f;
			}
			tmpBackObj = newBackObj;
			newBackObj = (GameObject)Instantiate(backObj[42 + dragonNum], new Vector3(defaltBackObjPos.x + backObjMargin * GlobalParam.waveNum ,defaltBackObjPos.y,defaltBackObjPos.z), backObj[42 + dragonNum].transform.rotation);
		}
	}
	
	/// <summary>
	/// Picks the background group from (areaID − 1) / DragonBattleNum mod 4, so a boss area groups
	/// with the areas before it. Random.Range on ints excludes its maximum, so group 0 draws 0..12,
	/// 1 draws 13..22, 2 draws 23..32 and 3 draws 33..42; for example, DragonBattleNum 10 and area
	/// 25 give 24 / 10 = 2, so 23..32.
	/// </summary>
	int GetObjID()
	{
		int backObjGroup = (GlobalParam.areaID - 1) / GlobalParam.DragonBattleNum; //番号を得る
		backObjGroup = backObjGroup % 4;
		
		int backObjID = Random.Range(0, 13);
		if(PlayerPrefs.GetInt("BackObjID") == -1)
		{
			switch(backObjGroup)
			{
			case 1:
				backObjID = Random.Range(13, 23);
				break;
			case 2:
				backObjID = Random.Range(23, 33);
				break;
			case 3:
				backObjID = Random.Range(33, 43);
				break;
			}
		}
		
		return backObjID;
	}
	
	void ShowResut()
	{
		// Game speed is restored to normal before the result window opens.
		Time.timeScale = 1.0f; 
		resultWindow.SetActive(true);
		resultWindow.GetComponent<ResultController>().getSkillPointFlg = getSkillPointFlg;
		resultWindow.GetComponent<ResultController>().ShowResult();
	}
	
	
	void BossInstance()
	{
		// Wave 1 first builds the enemy data with EnemyDataBuilder, then spawns the boss; other
		// waves only spawn the boss at the position set by GameReady.
		if(GlobalParam.waveNum == 1)
		{
			EnemyDataBuilder.InstanceEnemyData();
			unitGenerate.UnitObjGenerate(0, false, GlobalParam.EnemyBossPos, 0);
		}
		else
		{
			unitGenerate.UnitObjGenerate(0, false, GlobalParam.EnemyBossPos, 0);
		}
	}
	
	bool BlackSeetShowFlg;
	/// <summary>
	/// One-shot: after the first call, the flag keeps the black sheet from being hidden again.
	/// </summary>
	public void HideBlackSeet()
	{
		if(!BlackSeetShowFlg)
		{
			blackSeet.SetActive(false);
			BlackSeetShowFlg = true;
		}
	}
		
	void CheckBattleFeald()
	{
		// Only acts when the front line moved, and advances at most one wave per change, once the
		// front is within 2 units of the next wave position, e.g. wavePos 20 and front 18.
		if(tmpBattleFealdPoint != GlobalParam.playerFlontPos)
		{
			tmpBattleFealdPoint = GlobalParam.playerFlontPos;
			if(waveCount < wavePos.Length)
			{
				if(GlobalParam.playerFlontPos >= wavePos[waveCount] - 2)waveCount++;
			}
		}
	}
	
	public void CallTextCountDown(int sideNum)
	{
		// The method name is built from sideNum, so only 0 and 1 have a target; the counter drops one
		// second later.
		Invoke("TextCountDown" + sideNum, 1.0f);
	}
	
	void TextCountDown0()
	{
		GlobalParam.instanceTextCount[0]--;
	}
	
	void TextCountDown1()
	{
		GlobalParam.instanceTextCount[1]--;
	}
	
	/// <summary>
	/// Every 0.05 s during BATTLE, each slot with a recovery target gets 0.05 × (1 +
	/// formationAbirty[5] / 100), plus 0.05 more if it is selected. Example: a target of 3 with a
	/// bonus of 20 gives 0.06 per tick, so 50 ticks (2.5 s); selected, it gives 0.11 per tick, so
	/// 28 ticks.
	/// </summary>
	IEnumerator AddUnitTime()
	{				
		while(true)
		{
			if(GlobalParam.nowStep == GlobalParam.STEP.BATTLE)
			{
				for (int i = 0; i < GlobalParam.instanceUnitNum.GetLength(0); i++)
				{
					if(GlobalParam.unitRecoverTime[i] > 0)
					{
						GlobalParam.addUnitRecoverTime[i] += addUnitTimeAdd + addUnitTimeAdd * GlobalParam.formationAbirty[5] / 100;
						
						//選択中は追加でチャージ
						if(GlobalParam.choiceUnit == i)
						{
							GlobalParam.addUnitRecoverTime[i] += addUnitTimeAdd;	
						}
						
						if(GlobalParam.addUnitRecoverTime[i] >= GlobalParam.unitRecoverTime[i])
						{
							// A full slot spawns only if it is not stopped and the unit cap has
							// room; otherwise its charge stays full and it retries on every tick.
							if(!unitGenerate.addUnitStopFlg[i] && GlobalParam.nowUnitNum < GlobalParam.maxUnitNum)
							{
								unitGenerate.PlayerUnitGenerate(i);
								GlobalParam.addUnitRecoverTime[i] = 0;
								GlobalParam.unitRecoverTime[i] = 0;
							}	
						}
						else unitGenerate.unitChargeBar[i].value = GlobalParam.addUnitRecoverTime[i] / GlobalParam.unitRecoverTime[i];
					}
				}
			}
			yield return new WaitForSeconds(addUnitTimeAdd);
		}
	}
	
	public GameObject normalBox;
	public TyutorealControoler tyutorealControoler;
	public void GetSpesialTorejyar()
	{
		// A nonzero SpecialTorejyar spawns a box at (-10, 0, 4): a normal box when the login bonus
		// flag is set, else the SP box. It gets the mission ID, sound and view before
		// InstanceTrejyrBox runs.
		if(PlayerPrefs.GetInt("SpecialTorejyar") != 0)
		{
			GameObject torejyarBox;
			if(GlobalParam.loginBunasFlg)torejyarBox = (GameObject)Instantiate(normalBox, new Vector3(-10, 0, 4), unitGenerate.torejarBox.transform.rotation);
			else torejyarBox = (GameObject)Instantiate(SPtorejarBox, new Vector3(-10, 0, 4), unitGenerate.torejarBox.transform.rotation);

			torejyarBox.GetComponent<TorejyarBox>().StartMissionID = PlayerPrefs.GetInt("SpecialTorejyar");
			torejyarBox.GetComponent<TorejyarBox>().soundControoler = unitGenerate.battlecontrooler.soundControoler;
			torejyarBox.GetComponent<TorejyarBox>().battleVier = unitGenerate.battlecontrooler.battleView;
			
			torejyarBox.GetComponent<TorejyarBox>().InstanceTrejyrBox(true, false);
		}
	}
	
	
	/// <summary>
	/// The CallTyutoreal methods are called by name through Invoke in Update, so renaming one
	/// breaks its call; each passes its own number to CallShowText.
	/// </summary>
	void CallTyutoreal0()
	{	
		tyutorealControoler.CallShowText(0);	
	}
	void CallTyutoreal1()
	{
		tyutorealControoler.CallShowText(1);
	}
	void CallTyutoreal3()
	{
		tyutorealControoler.CallShowText(3);		
	}
	void CallTyutoreal5()
	{
		tyutorealControoler.CallShowText(5);		
	}
	void CallTyutoreal6()
	{
		tyutorealControoler.CallShowText(6);		
	}
	void CallTyutoreal8()
	{
		tyutorealControoler.CallShowText(8);		
	}
	void CallTyutoreal9()
	{
		tyutorealControoler.CallShowText(9);		
	}
	void CallTyutoreal10()
	{
		tyutorealControoler.CallShowText(10);		
	}
	void CallTyutoreal12()
	{
		tyutorealControoler.CallShowText(12);
	}
	void CallTyutoreal13()
	{
		tyutorealControoler.CallShowText(13);
	}
	
	
	void AddMember()
	{
		int memberID = 0;
		int unitNum = 0;
		
		// EndEventID 1..5 maps to member 4, 8, 12, 16 or 20 in slot 1..5; any other value leaves
		// both at 0, which no case below handles.
		switch(PlayerPrefs.GetInt("EndEventID"))
		{
		case 1:
			memberID = 4;
			unitNum = 1;
			break;
			
		case 2:
			memberID = 8;
			unitNum = 2;
			break;
			
		case 3:
			memberID = 12;
			unitNum = 3;
			break;
			
		case 4:
			memberID = 16;
			unitNum = 4;
			break;
			
		case 5:
			memberID = 20;
			unitNum = 5;
			break;
		}
		
		
		// Starting items are created only when the slot has never had a level saved; their IDs are
		// saved under UnitItem<slot>_0 and _1.
		if(!PlayerPrefs.HasKey("unitLevel" + unitNum))
		{
			switch(unitNum)
			{
			case 1:
				int[] tmpItemData0 = new int[]{10,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,1,1,00};
				int itemID0 = GetState.SetGetItemData(tmpItemData0, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_0", itemID0);
			
				int[] tmpItemData1 = new int[]{70,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0,1,1, 00};
				int itemID1 = GetState.SetGetItemData(tmpItemData1, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_1", itemID1);
				break;
		
			case 2:
				int[] tmpItemData2 = new int[]{20,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,2,1,00};
				int itemID2 = GetState.SetGetItemData(tmpItemData2, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_0", itemID2);
			
				int[] tmpItemData3 = new int[]{60,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0, 0,1, 00};
				int itemID3 = GetState.SetGetItemData(tmpItemData3, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_1", itemID3);
				break;
		
			case 3:
				int[] tmpItemData4 = new int[]{30,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0,3,1,00};
				int itemID4 = GetState.SetGetItemData(tmpItemData4, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_0", itemID4);
			
				int[] tmpItemData5 = new int[]{80,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0, 2,1, 00};
				int itemID5 = GetState.SetGetItemData(tmpItemData5, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_1", itemID5);
				break;
		
			case 4:
				int[] tmpItemData6 = new int[]{40,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0, 4,1, 00};
				int itemID6 = GetState.SetGetItemData(tmpItemData6, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_0", itemID6);
			
				int[] tmpItemData7 = new int[]{70,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0, 1,1, 00};
				int itemID7 = GetState.SetGetItemData(tmpItemData7, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_1", itemID7);
				break;
	
			case 5:
				int[] tmpItemData8 = new int[]{50,0,200,0,0,0,-1,-1,-1,-1,-1,-1,0, 5,1, 00};
				int itemID8 = GetState.SetGetItemData(tmpItemData8, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_0", itemID8);
			
				int[] tmpItemData9 = new int[]{80,200,0,0,0,0,-1,-1,-1,-1,-1,-1,0, 2,1, 00};
				int itemID9 = GetState.SetGetItemData(tmpItemData9, -1);
				PlayerPrefs.SetInt("UnitItem" + unitNum + "_1", itemID9);
				break;
			}
		}
		
		// The level is set to "1" even if the key already existed, before member and weapon data
		// are refreshed.
		PlayerPrefs.SetString("unitLevel" + unitNum,"1");
		
		unitGenerate.UnitMemberUpData(unitNum, memberID);
		
		unitGenerate.UnitWeaponUpData(unitNum);
	}
}
