/*
 * Spawns and sets up the battle's player units and enemies, and prices player deployments. Start
 * loads prefabs for the saved party, sizes the first-placement enemy list and picks a treasure-box
 * enemy. On the opening screen it then schedules StartGenerate, which places the party at
 * formation positions and brings first-placement enemies in one at a time. Every unit
 * instantiation goes through UnitObjGenerate, which attaches an HP bar under the matching panel
 * and points the new CharacterControoler back to this component. Respawns run as coroutines
 * started by name, one per enemy slot. Each counts battle time in 0.1 second steps, spawns once
 * when the slot's wait is reached and stops, with the GlobalParam wave, step, unit count and cost
 * fields governing all of it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitGenerate : MonoBehaviour {

	public GameObject[] enemyObj;
    public GameObject[] playerObj;
    public GameObject[] playerWeapon;
    public GameObject TextPanel;
    public GameObject[] HPPanel;
    public GameObject[] HPbar;
    public UISlider[] BossHPBar;
    public GameObject numberText;
    public GameObject SpornEff;
    public GameObject skillText;
    public GameObject skillText2;
    public GameObject hitEff;
    public GameObject criticalHitEff;
    public GameObject buffEff;
    public GameObject debuffEff;
    public GameObject healEff;
    public GameObject torejarBox;
    public GameObject goldEff;
    public GameObject objBreakEff;
    public GameObject deadEff;
    public GameObject playerDeadEff;
    /// <summary>
    /// Each of the three limit arrays holds a minimum at index 0 and a maximum at index 1 for the
    /// random spawn point built by GeneratePos.
    /// </summary>
    public float[] XPosLimit;
    public float[] YPosLimit;
    public float[] ZPosLimit;
    private int keepNum;

    public int[] startMemberID;
	public UISlider[] unitChargeBar;
	public Color[] UnitButtonColor;
	public GameObject[] speedUpLavel;
	public GameObject costLavel;
    public GameObject[] stanbyLabel;
    private int maxPar;
    public Color[] chainTextColor;

    public int bossEnemyID;
    public GameObject skillCollider;
    public GameObject torejyarBoxEnemy;
    private int torejyarEnemyID;

    public int formertionID;

    public GameObject bossObj;
    public BattleControoler battlecontrooler;

    public GameObject magicBarrier;

    /// <summary>
    /// Next index into farstEnemyID used by FarstEnemyGenerate; it only moves forward, one step per
    /// call, so scheduled calls spawn entries in array order.
    /// </summary>
    int farstEnemyCount = 0;

    public UILabel attackMenberLabel;

    public UILabel chainLabel;
    /// <summary>
    /// Chain count read by GetCost; only the first six steps lower the price, and GetCost sets it
    /// back to zero when the party is at capacity.
    /// </summary>
    public int ChainCount = 0;
    /// <summary>
    /// Price reduction per chain step: 0.08 is 8 percent, so the six-step cap gives at most 48
    /// percent off.
    /// </summary>
    private float discountPar = 0.08f;

	public UILabel nowUnitLabel;

    //  敵情報
    public int[] enemyEncountData = new int[6];
	/// <summary>
	/// Unit IDs for the first-placed enemies, indexed like farstEnemyObj and the formation position
	/// table; Start replaces this array with one sized from EnemyDataBuilder, and StartGenerate
	/// skips entries equal to -1.
	/// </summary>
	public int[] farstEnemyID = new int[6];
	/// <summary>
	/// Prefab cache per first-placed slot, filled by FarstEnemyGenerate and reused by
	/// FarstEnemyObjGenerate when a FarstEnemyResporn coroutine brings the same slot back.
	/// </summary>
	public GameObject[] farstEnemyObj = new GameObject[6];

    //  味方情報
    public CharacterControoler[] playerCharacterControoler = new CharacterControoler[6];

    /// <summary>
    /// -1 means no wave override; any other value makes GeneratePos take x from that wave's range
    /// in BattleControoler.wavePos.
    /// </summary>
    private int waveCount = -1;

	private int openCount = 3;

	private int generateCost = 0;
	public Color[] stanbyColor;
	public UIButton[] unitButton;
	public Color[] buttonColor;
	public UISprite[] unitSprite;
	public Color[] costColor;

    //  その部隊のFormetionID取得(敵のみ)
    public FormationControoler formationControoler;

	public bool[] addUnitStopFlg = new bool[GlobalParam.playerPartyNum];

	//	リスポーンを遅くするため係数をかける
	private float respornTimeKeisuu = 0.5f;

	/// <summary>
	/// Seconds of battle time counted toward the next respawn of each enemyEncountData slot; each
	/// EnemyResporn coroutine uses one entry and zeroes it after spawning.
	/// </summary>
	private float[] EnemyRespornTime = new float[6];
	/// <summary>
	/// Same per-slot counters for the FarstEnemyResporn coroutines.
	/// </summary>
	private float[] farstEnemyRespornTime = new float[6];

	/// <summary>
	/// Serves as both the coroutine tick interval and the amount added per tick, so the counters
	/// track elapsed seconds, but only while the step is BATTLE.
	/// </summary>
	private float respornAddTime = 0.1f;

	// Use this for initialization
	void Start () {

		// startMemberID fixes the slot count; playerObj and playerWeapon are sized to match, and
		// unitButton, unitSprite and unitChargeBar need at least that many entries for the loop
		// below.
		startMemberID = GetState.GetStartMember (GlobalParam.maxPartyNum);

		playerObj = new GameObject[startMemberID.Length];
		playerWeapon = new GameObject[startMemberID.Length];

		//	敵予約情報の作成
        if (GlobalParam.areaID <= PlayerPrefs.GetInt("PreStageNum")) {
            // At or below the saved PreStageNum the count drops by prestageAbrty[48] but stays at
            // least one: 5 enemies with a value of 2 gives 3, while 1 enemy with a value of 3
            // gives -2, raised to 1.
            int enemyNum = EnemyDataBuilder.GetEnemyNum() - GlobalParam.prestageAbrty[48];
            if (enemyNum < 1) {
                enemyNum = 1;
            }
            farstEnemyID = new int[enemyNum];
        } else {
            farstEnemyID = new int[EnemyDataBuilder.GetEnemyNum()];
        }

        // Integer Random.Range excludes 100, so rolls 0–59 (60%) pick ID 39, 60–89 (30%) pick 40
        // and 90–99 (10%) pick 41; the result is kept for the whole battle and used by every
        // treasure-box spawn.
        int _torejyarRoll = Random.Range(0, 100);
        if (_torejyarRoll < 60) {
            torejyarEnemyID = 39;
        } else if (_torejyarRoll < 90) {
            torejyarEnemyID = 40;
        } else {
            torejyarEnemyID = 41;
        }
        // Prefab names pad the data value to three digits, so a value of 7 loads "ch007".
        torejyarBoxEnemy = Resources.Load("ch" + UnitData.UnitDatas[torejyarEnemyID, 0].ToString("D3")) as GameObject;

        //	リソースで選択部隊画像呼び出し
        for (int i = 0; i < startMemberID.Length; i++) {
            if (startMemberID[i] != -1) {
                playerObj[i] = Resources.Load("ch" + UnitData.UnitDatas[startMemberID[i], 0].ToString("D3")) as GameObject;
                // The slot's weapon comes from its saved item in position 0; -1 means no item and
                // leaves playerWeapon[i] null.
                int _rightItemID = PlayerPrefs.GetInt("UnitItem" + i.ToString() + "_0");
                if (_rightItemID != -1) {
                    int[] _rightKind = GetState.ItemIndexData(_rightItemID);
                    playerWeapon[i] = Resources.Load("Weapon/" + _rightKind[0]) as GameObject;
                }
                // The button sprite uses the same data value without padding, for example "Unit_7"
                // against the prefab "ch007".
                unitSprite[i].spriteName = "Unit_" + UnitData.UnitDatas[startMemberID[i], 0].ToString();
			} else {
				// Empty slot (-1): the button stops responding and is tinted with buttonColor[1],
				// and its sprite and charge bar are hidden.
				unitButton [i].enabled = false;
				unitButton [i].defaultColor = buttonColor [1];
				unitSprite [i].color = buttonColor [1];
				unitSprite [i].enabled = false;
				unitChargeBar [i].gameObject.SetActive (false);
			}
        }

        // Fixed at six entries to match the six EnemyResporn coroutines and the six-element enemy
        // arrays.
        enemyObj = new GameObject[6];

        //  敵・味方番号渡し
        EnemyDataBuilder.unitGenerate = this;

        //  形式に合わせたデータリストを作成
        EnemyDataBuilder.InstanceEnemyData();

        //  最初の1画面なら敵アイテムNumリセット
        if (GlobalParam.waveNum == 0) {
            //	前戦闘で生成数分だけ実行リスポーン開始
            if (PlayerPrefs.GetInt("PreStageNum") < GlobalParam.areaID && GlobalParam.floorBetween == 1 && GlobalParam.areaID > 1) {
                // Respawn coroutines start here only when entering an area past the saved
                // PreStageNum, with floorBetween equal to 1 and outside area 1. Only slots whose
                // enemyEncountData entry is not -1 get one, named "EnemyResporn" plus the slot
                // index.
                for (int i = 0; i < enemyObj.Length; i++) {
                    if (enemyEncountData[i] != -1) {
                        StartCoroutine("EnemyResporn" + i);
                    }
                }
            }
            // The short delay lets Start return before StartGenerate spawns anything; on any wave
            // other than 0, nothing is spawned from here.
            Invoke("StartGenerate", 0.1f);

        }

    }

    //	パーティが変更された時に編成しなおす
    public void UnitMemberUpData(int unitIndex,int changeUnitID) {

        // Swaps the member, saves the new party through GetState and reloads that slot's prefab,
        // then unloads unreferenced assets so the replaced prefab can be freed. changeUnitID
        // indexes UnitDatas directly, so it must be a real unit ID, not -1. The weapon is left as
        // is; UnitWeaponUpData reloads it.
        startMemberID[unitIndex] = changeUnitID;

        GetState.SetAdventureMenber(startMemberID);

        playerObj[unitIndex] = Resources.Load("ch" + UnitData.UnitDatas[startMemberID[unitIndex], 0].ToString("D3")) as GameObject;

        Resources.UnloadUnusedAssets();


    }

    //  武器が変更されたら武器オブジェクト交換 MemberChangeWindowからコールされる
    public void UnitWeaponUpData(int unitIndex) {
        //Weapon1
        int _rightItemID = PlayerPrefs.GetInt("UnitItem" + unitIndex + "_0");

        // With no item (-1), the unit spawns with no weapon.
        if (_rightItemID != -1) {
            int[] _rightKind = GetState.ItemIndexData(_rightItemID);
            playerWeapon[unitIndex] = Resources.Load("Weapon/" + _rightKind[0]) as GameObject;
        } else {
            playerWeapon[unitIndex] = null;
        }

        // Unloading after the swap lets the previous weapon prefab be freed if nothing else still
        // refers to it.
        Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// Players are spawned at once in this frame. delay grows by 0.1 per filled player slot but is
    /// applied only to enemies, so three players and four enemies give enemy spawns at 0.3, 0.4,
    /// 0.5 and 0.6 seconds.
    /// </summary>
    void StartGenerate() {

        float delay = 0f;

        for (int i = 0; i < startMemberID.Length; i++) {
            if (startMemberID[i] != -1) {
                UnitObjGenerate(i, true, PlayerGeneratePos(i), 0);
                delay += 0.1f;
            }
        }

        for (int i = 0; i < farstEnemyID.Length; i++) {
            if (farstEnemyID[i] != -1) {
                // Invoke cannot pass an argument, so FarstEnemyGenerate takes its slot from
                // farstEnemyCount; one invocation is scheduled per non -1 entry.
                Invoke("FarstEnemyGenerate", delay);
                delay += 0.1f;
            }
        }

    }

    //  新しく1Wave作る時はコールする
    void EnemyWaveGenerate(int _waveCount) {
        // Sets the override that GeneratePos reads and schedules CanselWaveGenerate with zero
        // delay, so only positions generated before that invoke fires use the wave's x range.
        waveCount = _waveCount;
        Invoke("CanselWaveGenerate", 0f);

    }

    void CanselWaveGenerate() {
        waveCount = -1;
    }

    void FarstEnemyGenerate() {
        // Loads and caches the prefab for the current counter slot, spawns it, then advances the
        // counter.
        farstEnemyObj[farstEnemyCount] = Resources.Load("ch" + UnitData.UnitDatas[farstEnemyID[farstEnemyCount], 0].ToString("D3")) as GameObject;
        FarstEnemyObjGenerate(farstEnemyCount);
        farstEnemyCount++;
    }

    void FarstEnemyObjGenerate(int enemyIndex) {

        //  配置リストから配置取得
        int enemyPos = EnemyData.FarstEnemyPosData[formertionID, enemyIndex * 2 + 1];
        // Column enemyIndex*2+1 of the formation row holds the index into EnemyPosData. x is pulled back
        // by waveNum × enemyObjMargin, so wave 2 with a margin of 10 moves the enemy 20 units
        // toward negative x.
        Vector3 _posision = new Vector3(EnemyData.EnemyPosData[enemyPos, 0] - GlobalParam.waveNum * GlobalParam.enemyObjMargin, 0f, EnemyData.EnemyPosData[enemyPos, 1]);

        // enemyType 1 selects the first-placement branch of UnitObjGenerate, which instantiates
        // farstEnemyObj[enemyIndex], so that prefab must already be loaded.
        UnitObjGenerate(enemyIndex, false, _posision, 1);

    }

    Vector3 GeneratePos() {

        // Unity's float Random.Range includes both ends, so the point lies inside or on the
        // configured box.
        float x = Random.Range(XPosLimit[0], XPosLimit[1]);
        float y = Random.Range(YPosLimit[0], YPosLimit[1]);
        float z = Random.Range(ZPosLimit[0], ZPosLimit[1]);

        // While a wave override is set, only x is replaced. It is drawn from a 4-unit span
        // starting at that wave's wavePos entry, read from the BattleControoler on this same
        // GameObject.
        if (waveCount != -1) {
            x = Random.Range(GetComponent<BattleControoler>().wavePos[waveCount], GetComponent<BattleControoler>().wavePos[waveCount] + 4);
        }

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Instantiates one unit and wires it up. objID is a party slot for players and an enemy slot
    /// otherwise. For enemies, enemyType picks the source: 0 is the boss prefab, 1 a
    /// first-placement slot, 2 an enemyEncountData slot.
    /// </summary>
    public void UnitObjGenerate(int objID, bool playerFlg,Vector3 pos,int enemyType) {
			

        //  バッテンフラグ
        bool _activeFlg = true;

        if (_activeFlg) {
            GameObject unitObjct = null;
            GameObject hpbar = null;

            if (playerFlg) {
                unitObjct = Instantiate(playerObj[objID], pos, playerObj[objID].transform.rotation) as GameObject;
                // The count rises before GetCost runs, so GetCost's capacity check includes this
                // unit. With a maximum of 5 and 4 already out, the count becomes 5, ChainCount is
                // zeroed and the 1.2 surcharge applies.
                GlobalParam.nowUnitNum += 1;
                if (GlobalParam.CallUnitModeFlg) {
                    int _chainNum = ChainCount;
                    if (_chainNum > 10) {
                        _chainNum = 10;
                    }
                    generateCost = GetCost(objID);
                    GlobalParam.nowCost -= generateCost;
                }
                // The per-slot spawn tally stops at 10.
                if (GlobalParam.instanceUnitNum[objID] < 10) {
                    GlobalParam.instanceUnitNum[objID] += 1;
                }

                // The controller gets this slot's charge bar, unit ID, slot index and weapon
                // prefab; playerCharacterControoler then keeps the latest controller per slot,
                // replacing any earlier one.
                unitObjct.GetComponent<CharacterControoler>().buttonHPBar = unitChargeBar[objID];
                unitObjct.GetComponent<CharacterControoler>().unitID = startMemberID[objID];
                unitObjct.GetComponent<CharacterControoler>().unitIndex = objID;
                unitObjct.GetComponent<CharacterControoler>().weaponObj = playerWeapon[objID];
                hpbar = Instantiate(HPbar[0]);
                playerCharacterControoler[objID] = unitObjct.GetComponent<CharacterControoler>();


            } else {
                //  敵生成処理

                switch (enemyType) {
                    //  敵ボス
                    case 0:
                        unitObjct = Instantiate(bossObj, pos, bossObj.transform.rotation) as GameObject;
                        unitObjct.GetComponent<CharacterControoler>().unitID = bossEnemyID;
                        unitObjct.GetComponent<CharacterControoler>().unitType = 1;
                        unitObjct.GetComponent<CharacterControoler>().bossFlg = true;
				
                        // Unit 156 as boss is drawn at double size; any other boss is reset to
                        // unit scale.
                        if (bossEnemyID == 156) {
                            unitObjct.transform.localScale = new Vector3(2f, 2f, 2f);
                        } else {
                            unitObjct.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        break;
                    //  前配置
                    case 1:
                        //  エンカウント分生成
				
                        if (Random.Range(0, 100) < 5 && GlobalParam.areaID > 5) {
                            // Rolls 0–4 (5%) past area 5 put the treasure-box enemy in place of
                            // the slot's enemy; either way unitType is 1 and resprnNum records the
                            // slot index.
                            unitObjct = Instantiate(torejyarBoxEnemy, pos, torejyarBoxEnemy.transform.rotation) as GameObject;
                            unitObjct.GetComponent<CharacterControoler>().unitType = 1;
                            unitObjct.GetComponent<CharacterControoler>().resprnNum = objID;
                            unitObjct.GetComponent<CharacterControoler>().unitID = torejyarEnemyID;
                        } else {
                            unitObjct = Instantiate(farstEnemyObj[objID], pos, farstEnemyObj[objID].transform.rotation) as GameObject;
                            unitObjct.GetComponent<CharacterControoler>().unitType = 1;
                            unitObjct.GetComponent<CharacterControoler>().resprnNum = objID;
                            unitObjct.GetComponent<CharacterControoler>().unitID = farstEnemyID[objID];
                        }
                        break;


                    case 2:
                        // Respawned slots also get the 5% treasure-box chance, in any area; these
                        // record freeEnemyIndex instead of resprnNum.
                        if (Random.Range(0, 100) < 5) {
                            unitObjct = Instantiate(torejyarBoxEnemy, pos, torejyarBoxEnemy.transform.rotation) as GameObject;
                            unitObjct.GetComponent<CharacterControoler>().freeEnemyIndex = objID;
                            unitObjct.GetComponent<CharacterControoler>().unitID = torejyarEnemyID;
                        } else {
                            unitObjct = Instantiate(enemyObj[objID], pos, enemyObj[objID].transform.rotation) as GameObject;
                            unitObjct.GetComponent<CharacterControoler>().unitID = enemyEncountData[objID];
                            unitObjct.GetComponent<CharacterControoler>().freeEnemyIndex = objID;
                        }
                        break;
                }

                hpbar = Instantiate(HPbar[1]);
				
			
            }


            //  その他パラメータセット処理
            if (playerFlg) {
                // Assigning transform.parent keeps the bar's world scale, so localScale is set
                // back to one afterwards to fit the panel.
                hpbar.transform.parent = HPPanel[0].transform;
            } else {
                hpbar.transform.parent = HPPanel[1].transform;
            }
		
            hpbar.transform.localScale = Vector3.one;

            hpbar.GetComponent<UnitHUD>().target = unitObjct.transform;

            //	サーチ消し
            unitObjct.GetComponent<CharacterControoler>().HitCollider.SetActive(false);


            // Every unit, player or enemy, gets its HP bar, a reference back to this component,
            // its side, the shared heal effect and the battle controller.
            unitObjct.GetComponent<CharacterControoler>().HPBar = hpbar;
            unitObjct.GetComponent<CharacterControoler>().unitGenerate = this;
            unitObjct.GetComponent<CharacterControoler>().playerFlg = playerFlg;
            unitObjct.GetComponent<CharacterControoler>().healEff = healEff;
            unitObjct.GetComponent<CharacterControoler>().battleControoler = battlecontrooler;
        } else {
            //足りない演出
            if (playerFlg) {
                costLavel.GetComponent<TweenScale>().PlayForward();
            }
        }
    }

	/// <summary>
	/// The tween is rewound before playing, so repeated calls replay the fade from its start.
	/// langage 0 shows Japanese text; any other value shows English.
	/// </summary>
	public void ShowCapastyOverLavel(){

		chainLabel.gameObject.SetActive (true);
		chainLabel.color = chainTextColor [1];

		if (GlobalParam.langage == 0) {
			chainLabel.text = "出撃数上限オーバー";
		} else {
			chainLabel.text = "Over Maximum Deploy Count";
		}

		chainLabel.GetComponent<TweenAlpha> ().ResetToBeginning ();
		chainLabel.GetComponent<TweenAlpha> ().PlayForward ();

	}

	//	使わない
	void HideStanbyLabel(){
		stanbyLabel [openCount].SetActive (false);
		openCount += 1;
	}

    /// <summary>
    /// Price of deploying the member in a slot. Example: base cost (UnitDatas column 6) 100 plus
    /// one item whose column 8 is 4 and column 9 is 20 gives 120. A chain of 3 multiplies that by 1
    /// - 0.24, truncating 91.2 to 91. At capacity the chain is zeroed first, giving 120 × 1.2 =
    /// 144.
    /// </summary>
    int GetCost(int unitIndex) {
        // Zeroing ChainCount here is a side effect: pricing a deployment at capacity ends the
        // current chain.
        if (GlobalParam.nowUnitNum >= GlobalParam.maxUnitNum) {
            ChainCount = 0;
        }

        int _chainNum = ChainCount;
        if (_chainNum > 6) {
            _chainNum = 6;
        }

        // Only items whose column 8 is 4 add a percentage (column 9) to the base cost. Item
        // positions 0 and 1 are both checked and their percentages summed; these keys are built
        // from the member's unit ID.
        int _itemPar = 0;
        if (PlayerPrefs.GetInt("UnitItem" + startMemberID[unitIndex] + "_" + 0) != -1 && ItemData.ItemDatas[PlayerPrefs.GetInt("UnitItem" + startMemberID[unitIndex] + "_" + 0), 8] == 4) {
            _itemPar += ItemData.ItemDatas[PlayerPrefs.GetInt("UnitItem" + startMemberID[unitIndex] + "_" + 0), 9];
        }
        if (PlayerPrefs.GetInt("UnitItem" + startMemberID[unitIndex] + "_" + 1) != -1 && ItemData.ItemDatas[PlayerPrefs.GetInt("UnitItem" + startMemberID[unitIndex] + "_" + 1), 8] == 4) {
            _itemPar += ItemData.ItemDatas[PlayerPrefs.GetInt("UnitItem" + startMemberID[unitIndex] + "_" + 1), 9];
        }

        // Each cast to int drops the fraction, so the item surcharge and the chain discount are
        // each truncated toward zero.
        int cost = UnitData.UnitDatas[startMemberID[unitIndex], 6] + (int)(UnitData.UnitDatas[startMemberID[unitIndex], 6] * _itemPar / 100f);
        cost = (int)(cost * (1 - (_chainNum * discountPar)));

        if (GlobalParam.nowUnitNum >= GlobalParam.maxUnitNum) {
            cost = (int)(cost * 1.2f);
        }

        return cost;
    }

  /// <summary>
  /// Parameterless wrappers so each of the seven buttons can bind a UI callback that reaches
  /// OnUnitButton with its own index.
  /// </summary>
  public void ChangeUnitButton0() {
        OnUnitButton(0);
	}

    public void ChangeUnitButton1() {
        OnUnitButton(1);
    }

    public void ChangeUnitButton2() {
        OnUnitButton(2);
    }

    public void ChangeUnitButton3() {
        OnUnitButton(3);
    }

    public void ChangeUnitButton4() {
        OnUnitButton(4);
    }

    public void ChangeUnitButton5() {
        OnUnitButton(5);
    }

    public void ChangeUnitButton6() {
        OnUnitButton(6);
    }

    /// <summary>
    /// Selection works only once TrainingTyutorealFlg3 is 1 and formation editing is off.
    /// GlobalParam.choiceUnit holds the single selected slot or -1. Pressing a new button raises it
    /// and lowers the previous one; pressing the selected one lowers it and clears the choice.
    /// </summary>
    void OnUnitButton(int unitIndex) {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 1 && !GlobalParam.formationFlg) {
            if (GlobalParam.choiceUnit != unitIndex) {
                unitButton[unitIndex].GetComponent<TweenPosition>().PlayForward();
                speedUpLavel[unitIndex].SetActive(true);

                if (GlobalParam.choiceUnit != -1) {
                    unitButton[GlobalParam.choiceUnit].GetComponent<TweenPosition>().PlayReverse();
                    speedUpLavel[GlobalParam.choiceUnit].SetActive(false);
                }
                GlobalParam.choiceUnit = unitIndex;

                battlecontrooler.soundControoler.SoundPlay(0);

            } else {
                unitButton[unitIndex].GetComponent<TweenPosition>().PlayReverse();
                GlobalParam.choiceUnit = -1;
                speedUpLavel[unitIndex].SetActive(false);

                battlecontrooler.soundControoler.SoundPlay(2);
            }

            // Until TrainingTyutorealFlg4 becomes nonzero, each press schedules tutorial text 4
            // for 0.2 seconds later.
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 0) {
                Invoke("CallTyutoreal4", 0.2f);
            }
        }
    }

    void CallTyutoreal4() {
        battlecontrooler.tyutorealControoler.CallShowText(4);
    }
    //  動的リスポーンキャラ召喚(カード選択時)	
    public void PlayerUnitGenerate(int unitIndex) {
			//  デッキ召喚

			//	すでに人数が最大なら処理を通らない
		if (GlobalParam.nowUnitNum < GlobalParam.maxUnitNum) {
			// Spawns only below capacity; at capacity this call does nothing and shows no message.
			UnitObjGenerate (unitIndex, true, PlayerGeneratePos(unitIndex), 0);

			stanbyLabel [unitIndex].SetActive (true);

			stanbyLabel [unitIndex].GetComponent<UILabel> ().gradientTop = stanbyColor [0];
			stanbyLabel [unitIndex].GetComponent<UILabel> ().gradientBottom = stanbyColor [1];
			stanbyLabel [unitIndex].GetComponent<UILabel> ().effectColor = stanbyColor [2];

			if (GlobalParam.langage == 0) {
					stanbyLabel [unitIndex].GetComponent<UILabel> ().text = "復活!";
			} else {
					stanbyLabel [unitIndex].GetComponent<UILabel> ().text = "RESURRECT";
			}

			stanbyLabel [unitIndex].GetComponent<TweenScale> ().PlayForward ();
			// The method name is built from the slot, reaching HideStanbyLabel0 to
			// HideStanbyLabel5, and runs after twice the scale tween's duration.
			Invoke ("HideStanbyLabel" + unitIndex, stanbyLabel [unitIndex].GetComponent<TweenScale> ().duration * 2);

			//	デスペの場合はチャージがたまってないように(ここで途中送り)
			UISprite[] unitChargeBarMask = unitChargeBar [unitIndex].GetComponentsInChildren<UISprite> ();
			// The bar is set full, and the second UISprite found among its children is recolored
			// with the first unitButtonBarColor.
			unitChargeBar [unitIndex].value = 1;
			unitChargeBarMask [1].color = battlecontrooler.unitButtonBarColor [0];
		}

    }
		
	void HideStanbyLabel0(){
		stanbyLabel [0].SetActive (false);
	}

	void HideStanbyLabel1(){
		stanbyLabel [1].SetActive (false);
	}

	void HideStanbyLabel2(){
		stanbyLabel [2].SetActive (false);
	}

	void HideStanbyLabel3(){
		stanbyLabel [3].SetActive (false);
	}

	void HideStanbyLabel4(){
		stanbyLabel [4].SetActive (false);
	}

	void HideStanbyLabel5(){
		stanbyLabel [5].SetActive (false);
	}


		/// <summary>
		/// Row 0 of FormerTionData maps the slot to a FormerTionPos entry. Players move forward by
		/// waveNum × (enemyObjMargin + 3), opposite to the enemy shift: base x 2, wave 1 and margin
		/// 10 give 2 + 13 = 15. y is always 0.
		/// </summary>
		Vector3 PlayerGeneratePos(int unitIndex){

			float x = UnitData.FormerTionPos [UnitData.FormerTionData [0, unitIndex], 0] + GlobalParam.waveNum * (GlobalParam.enemyObjMargin + 3f);
			float y = 0f;
			float z = UnitData.FormerTionPos [UnitData.FormerTionData [0, unitIndex], 1];

			return new Vector3(x, y, z);

		}

	/// <summary>
	/// Nothing starts during wave 1, and indices outside 0–5 are ignored. Starting by string name
	/// is what allows the coroutine to stop itself with StopCoroutine and the same name.
	/// </summary>
	public void CallEnemyRespornCrutin(int enemyIndex){
		

		if (GlobalParam.waveNum != 1) {

			switch (enemyIndex) {
			case 0:
				
				StartCoroutine ("EnemyResporn0");

				break;
			case 1:

				StartCoroutine ("EnemyResporn1");

				break;
			case 2:

				StartCoroutine ("EnemyResporn2");

				break;
			case 3:

				StartCoroutine ("EnemyResporn3");

				break;
			case 4:

				StartCoroutine ("EnemyResporn4");

				break;
			case 5:

				StartCoroutine ("EnemyResporn5");

				break;

			}
		}

	}

	/// <summary>
	/// Adds one tick per respornAddTime, counting only while the step is BATTLE. The wait is
	/// UnitDatas column 11 times a slot factor (1, 1.5, 2, 2.5, 3, 3.5 for slots 0–5), times 1.4 or
	/// 1.8 when column 16 is 1 or 2, plus prestageAbrty[49] percent. For slot 1: 10 × 1.5 = 15;
	/// column 16 of 2 gives 27; a value of 20 adds 5.4, for 32.4 seconds.
	/// </summary>
	IEnumerator EnemyResporn0() {
		while (true) {
			
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [enemyEncountData [0], 11] * 1f;

					switch (UnitData.UnitDatas [enemyEncountData [0], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					EnemyRespornTime [0] += respornAddTime;

					// The counter is zeroed before stopping, so the next start for this slot waits
					// the full time again and each start gives one respawn.
					if (EnemyRespornTime [0] >= respornWaitTime) {

						UnitObjGenerate (0, false, GeneratePos (), 2);
						EnemyRespornTime [0] = 0f;
						StopCoroutine ("EnemyResporn0");
					}
				}
			} else {
				// Reaching wave 1 ends the coroutine without spawning and leaves the counter at
				// its current value.
				StopCoroutine ("EnemyResporn0");
			}
			// The first pass adds a tick before any wait, so the counter runs one step ahead of
			// real elapsed time.
			yield return new WaitForSeconds(respornAddTime);
			
		}
   }

	/// <summary>
	/// Slot 1 version of EnemyResporn0, with a slot factor of 1.5.
	/// </summary>
	IEnumerator EnemyResporn1() {
		while (true){

			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [enemyEncountData [1], 11] * 1.5f;

					switch (UnitData.UnitDatas [enemyEncountData [1], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}

					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					EnemyRespornTime [1] += respornAddTime;

					if (EnemyRespornTime [1] >= respornWaitTime) {

						UnitObjGenerate (1, false, GeneratePos (), 2);
						EnemyRespornTime [1] = 0f;
						StopCoroutine ("EnemyResporn1");
					}
				}
			}else {
				StopCoroutine ("EnemyResporn1");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 2 version of EnemyResporn0, with a slot factor of 2.
	/// </summary>
	IEnumerator EnemyResporn2() {
		while (true){
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [enemyEncountData [2], 11] * 2f;

					switch (UnitData.UnitDatas [enemyEncountData [2], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					EnemyRespornTime [2] += respornAddTime;

					if (EnemyRespornTime [2] >= respornWaitTime) {

						UnitObjGenerate (2, false, GeneratePos (), 2);
						EnemyRespornTime [2] = 0f;
						StopCoroutine ("EnemyResporn2");
					}
				}
			} else {
				StopCoroutine ("EnemyResporn2");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 3 version of EnemyResporn0, with a slot factor of 2.5.
	/// </summary>
	IEnumerator EnemyResporn3() {
		while (true){

			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [enemyEncountData [3], 11] * 2.5f;

					switch (UnitData.UnitDatas [enemyEncountData [3], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					EnemyRespornTime [3] += respornAddTime;

					if (EnemyRespornTime [3] >= respornWaitTime) {

						UnitObjGenerate (3, false, GeneratePos (), 2);
						EnemyRespornTime [3] = 0f;
						StopCoroutine ("EnemyResporn3");
					}
				}
			} else {
				StopCoroutine ("EnemyResporn3");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 4 version of EnemyResporn0, with a slot factor of 3.
	/// </summary>
	IEnumerator EnemyResporn4() {
		while (true){
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [enemyEncountData [4], 11] * 3f;

                    switch (UnitData.UnitDatas [enemyEncountData [4], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}

					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					EnemyRespornTime [4] += respornAddTime;

					if (EnemyRespornTime [4] >= respornWaitTime) {

						UnitObjGenerate (4, false, GeneratePos (), 2);
						EnemyRespornTime [4] = 0f;
						StopCoroutine ("EnemyResporn4");
					}
				}
			} else {
				StopCoroutine ("EnemyResporn4");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 5 version of EnemyResporn0, with a slot factor of 3.5.
	/// </summary>
	IEnumerator EnemyResporn5() {
		while (true) {
			
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [enemyEncountData [5], 11] * 3.5f;

					switch (UnitData.UnitDatas [enemyEncountData [5], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					EnemyRespornTime [5] += respornAddTime;

					if (EnemyRespornTime [5] >= respornWaitTime) {

						UnitObjGenerate (5, false, GeneratePos (), 2);
						EnemyRespornTime [5] = 0f;
						StopCoroutine ("EnemyResporn5");
					}
				}
			} else {
				StopCoroutine ("EnemyResporn5");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Same dispatch as CallEnemyRespornCrutin, for the first-placement slots; wave 1 and indices
	/// outside 0–5 start nothing.
	/// </summary>
	public void CallFarstEnemyRespornCrutin(int enemyIndex){


		if (GlobalParam.waveNum != 1) {

			switch (enemyIndex) {
			case 0:
				StartCoroutine ("FarstEnemyResporn0");
				break;
			case 1:
				StartCoroutine ("FarstEnemyResporn1");
				break;
			case 2:
				StartCoroutine ("FarstEnemyResporn2");
				break;
			case 3:
				StartCoroutine ("FarstEnemyResporn3");
				break;
			case 4:
				StartCoroutine ("FarstEnemyResporn4");
				break;
			case 5:
				StartCoroutine ("FarstEnemyResporn5");
				break;
			}

		}
	}

	/// <summary>
	/// Same timing loop as EnemyResporn0, but the base wait is column 11 times respornTimeKeisuu
	/// (0.5) for every slot. The spawn re-places the enemy at its formation spot through
	/// FarstEnemyObjGenerate. Example: 10 × 0.5 = 5; column 16 of 1 gives 7; prestageAbrty[49] of 0
	/// leaves 7 seconds.
	/// </summary>
	IEnumerator FarstEnemyResporn0() {
		while (true) {
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [farstEnemyID [0], 11] * respornTimeKeisuu;

					switch (UnitData.UnitDatas [farstEnemyID [0], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					farstEnemyRespornTime [0] += respornAddTime;

					if (farstEnemyRespornTime [0] >= respornWaitTime) {

						FarstEnemyObjGenerate (0);
						farstEnemyRespornTime [0] = 0f;
						StopCoroutine ("FarstEnemyResporn0");
					}
				}
			} else {
				StopCoroutine ("FarstEnemyResporn0");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 1 copy of FarstEnemyResporn0; it instantiates farstEnemyObj[1], so that slot must first
	/// have been spawned by FarstEnemyGenerate.
	/// </summary>
	IEnumerator FarstEnemyResporn1() {
		while (true) {
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [farstEnemyID [1], 11] * respornTimeKeisuu;

					switch (UnitData.UnitDatas [farstEnemyID [1], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					farstEnemyRespornTime [1] += respornAddTime;

					if (farstEnemyRespornTime [1] >= respornWaitTime) {
						
						FarstEnemyObjGenerate (1);
						farstEnemyRespornTime [1] = 0f;
						StopCoroutine ("FarstEnemyResporn1");
					}
				}
			} else {
				StopCoroutine ("FarstEnemyResporn1");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 2 copy of FarstEnemyResporn0, reusing farstEnemyObj[2].
	/// </summary>
	IEnumerator FarstEnemyResporn2() {
		while (true) {
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [farstEnemyID [2], 11] * respornTimeKeisuu;

					switch (UnitData.UnitDatas [farstEnemyID [2], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					farstEnemyRespornTime [2] += respornAddTime;

					if (farstEnemyRespornTime [2] >= respornWaitTime) {

						FarstEnemyObjGenerate (2);
						farstEnemyRespornTime [2] = 0f;
						StopCoroutine ("FarstEnemyResporn2");
					}
				}
			} else {
				StopCoroutine ("FarstEnemyResporn2");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 3 copy of FarstEnemyResporn0, reusing farstEnemyObj[3].
	/// </summary>
	IEnumerator FarstEnemyResporn3() {
		while (true) {
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [farstEnemyID [3], 11] * respornTimeKeisuu;

					switch (UnitData.UnitDatas [farstEnemyID [3], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					farstEnemyRespornTime [3] += respornAddTime;

					if (farstEnemyRespornTime [3] >= respornWaitTime) {

						FarstEnemyObjGenerate (3);
						farstEnemyRespornTime [3] = 0f;
						StopCoroutine ("FarstEnemyResporn3");
					}
				}
			} else {
				StopCoroutine ("FarstEnemyResporn3");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 4 copy of FarstEnemyResporn0, reusing farstEnemyObj[4].
	/// </summary>
	IEnumerator FarstEnemyResporn4() {
		while (true){
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [farstEnemyID [4], 11] * respornTimeKeisuu;

					switch (UnitData.UnitDatas [farstEnemyID [4], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					farstEnemyRespornTime [4] += respornAddTime;

					if (farstEnemyRespornTime [4] >= respornWaitTime) {

						FarstEnemyObjGenerate (4);
						farstEnemyRespornTime [4] = 0f;
						StopCoroutine ("FarstEnemyResporn4");
					}
				}
			} else {
				StopCoroutine ("FarstEnemyResporn4");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

	/// <summary>
	/// Slot 5 copy of FarstEnemyResporn0, reusing farstEnemyObj[5].
	/// </summary>
	IEnumerator FarstEnemyResporn5() {
		while (true){
			if (GlobalParam.waveNum != 1) {
				if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
					float respornWaitTime = UnitData.UnitDatas [farstEnemyID [5], 11] * respornTimeKeisuu;

					switch (UnitData.UnitDatas [farstEnemyID [5], 16]) {
					case 1:
						respornWaitTime *= 1.4f;
						break;
					case 2:
						respornWaitTime *= 1.8f;
						break;
					}
					//	ストーカー時間増加対応
					respornWaitTime += respornWaitTime * GlobalParam.prestageAbrty [49] / 100f;

					farstEnemyRespornTime [5] += respornAddTime;

					if (farstEnemyRespornTime [5] >= respornWaitTime) {

						FarstEnemyObjGenerate (5);
						farstEnemyRespornTime [5] = 0f;
						StopCoroutine ("FarstEnemyResporn5");
					}
				}
			} else {
				StopCoroutine ("FarstEnemyResporn5");
			}
			yield return new WaitForSeconds(respornAddTime);
		}
   }

}
