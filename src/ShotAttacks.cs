/*
 * A projectile driven by its row in ItemData.ShotAttackDatas. InstanceData must run once after the
 * public fields are set: it reads speed and range, aims the shot, computes koukaNum, picks the
 * physics layer and may start the collider-toggling coroutine. Update then moves the shot until
 * the distance it has travelled reaches maxDistance. OnTriggerEnter filters contacts through
 * HitCheck and, depending on column 0, passes koukaNum to ShotMaster.ShotEffectDo or spawns a
 * WideRangeAttack effect. DestroyObj ends every path by freezing the shot, fading its particles
 * and removing it after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShotAttacks : MonoBehaviour {
	float moveSpeed;
	float maxDistance;

	public bool playerFlg;
	public CharacterControoler charaControoler;
	public double SPWeaponATK;///HISSATU

	public GameObject marker;
	/// <summary>
	/// Direction multiplier for X movement when there is no target: -1 for enemy shots, switched to
	/// 1 for player shots in InstanceData.
	/// </summary>
	int side = -1;
	public int shotID;
	public GameObject hitEff;
	/// <summary>
	/// Path length travelled so far, compared with maxDistance each frame.
	/// </summary>
	float distance = 0f;
	/// <summary>
	/// Effect value worked out in InstanceData and handed on unchanged to ShotEffectDo or
	/// WideRangeAttack.
	/// </summary>
	double koukaNum;
	int hitCount;		//貫通カウント
	public GameObject targetObj;	//XV終了時のターゲットObj
	Vector3 targetVec;				//はじめだけ方向を決める
	bool targetFlg;
	public bool GrandPosFlg;
	public float comboAttackNum;

	SphereCollider Scollider;
	CapsuleCollider CapsulScollider;
	public int skillID = -1;	//技の場合のプレショット以外のベースには ID　が入っている
	public double skillATK;	//技の攻撃力
	public int skillKoukati;//技の効果値

	float downSpeed;
	bool stopFlg;



	Vector3 lastPos;
	bool attackFlg;
	bool baseFlg;

	ParticleSystem[] particle;//	単体エフェクト22

	bool comboHitFlg;

	public void InstanceData(){
		///ベースのショットのステータスを読み込む
		moveSpeed = ItemData.ShotAttackDatas[shotID,2];
		// Column 3 is stored at ten times the range, so 50 gives 5 units, or 7.5 for a boss.
		maxDistance = ItemData.ShotAttackDatas[shotID,3]/10f;
		if(charaControoler != null && charaControoler.bossFlg){
			maxDistance *= 1.5f;
		}

		particle = GetComponentsInChildren<ParticleSystem>();
		// Shot 3 is the only one using a capsule collider; DestroyObj and ConboHitCollider make
		// the same split.
		if(shotID != 3){
			Scollider = GetComponent<SphereCollider>();
		}else{
			CapsulScollider = GetComponent<CapsuleCollider>();
		}
		if(!GrandPosFlg){
			// Lifts the shot 0.5 to body height. The target point below is lifted by the same
			// amount, so LookAt aims level.
			gameObject.transform.position = new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z);
		}

		// The direction is fixed once here; targetFlg makes Update fly along forward instead of
		// sliding along local X.
		if(targetObj != null){
			if(GrandPosFlg){
				targetVec = new Vector3(targetObj.transform.position.x,targetObj.transform.position.y,targetObj.transform.position.z);
			}else{
				targetVec = new Vector3(targetObj.transform.position.x,targetObj.transform.position.y+0.5f,targetObj.transform.position.z);
			}
			targetFlg = true;
			transform.LookAt(targetVec);
		}

		if(playerFlg){
			side = 1;
		}

		double atk = 0;
		// Special weapon path, e.g. 100 with column 4 at 20 gives 120, then prestageAbrty[42] at
		// 10 raises it to 132.
		if(SPWeaponATK > 0){
			koukaNum = SPWeaponATK + SPWeaponATK*ItemData.ShotAttackDatas[shotID,4]/100f;
			koukaNum += koukaNum*GlobalParam.prestageAbrty[42]/100;
		}else{
			// Column 1 chooses the formula: the listed cases scale the attacker's attack, the
			// default uses a flat value from column 4 or skillKoukati.
			switch((int)ItemData.ShotAttackDatas[shotID,1]){
			case 0:	//通常攻撃のダメージ計算
				if(skillATK == 0){
					atk = charaControoler.GetAtk();
					koukaNum = atk + atk*ItemData.ShotAttackDatas[shotID,4]/100f;
				}else{
					koukaNum = skillATK;
				}
				if(charaControoler != null && playerFlg){
					if(skillID != -1){
					// Level 1 adds nothing and each further level adds 10%, e.g. 100 at level 3
					// becomes 120; unit ability 8 then adds its percent, and ability 17 applies
					// only to the chosen unit.
					koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}

					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
					if(GlobalParam.choiceUnit == charaControoler.unitIndex){
						koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
					}
				}
				break;
			case 9:	//ヒーリング
				if(skillATK == 0){
					atk = charaControoler.GetAtk();
					koukaNum = atk + atk*ItemData.ShotAttackDatas[shotID,4]/100f;
				}else{
					koukaNum = skillATK;
				}
				if(charaControoler != null && playerFlg){
					if(skillID != -1){
						koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}
				koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
				if(GlobalParam.choiceUnit == charaControoler.unitIndex){
					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
				}
				}
				break;
			case 11:	//分身
				if(skillATK == 0){
					atk = charaControoler.GetAtk();
					koukaNum = atk + atk*ItemData.ShotAttackDatas[shotID,4]/100f;
				}else{
					koukaNum = skillATK;
				}
				if(charaControoler != null && playerFlg){
					if(skillID != -1){
						koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}
				koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
				if(GlobalParam.choiceUnit == charaControoler.unitIndex){
					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
				}
				}
				break;
			case 12:	//加速
				if(skillATK == 0){
					atk = charaControoler.GetAtk();
					koukaNum = atk + atk*ItemData.ShotAttackDatas[shotID,4]/100f;
				}else{
					koukaNum = skillATK;
				}
				if(charaControoler != null && playerFlg){
					if(skillID != -1){
						koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}
				koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
				if(GlobalParam.choiceUnit == charaControoler.unitIndex){
					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
				}
				}
				break;
			case 13:	//風船割り
				if(skillATK == 0){
					atk = charaControoler.GetAtk();
					koukaNum = atk + atk*ItemData.ShotAttackDatas[shotID,4]/100f;
				}else{
					koukaNum = skillATK;
				}
				if(charaControoler != null && playerFlg){
					if(skillID != -1){
						koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}
				koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
				if(GlobalParam.choiceUnit == charaControoler.unitIndex){
					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
				}
				}
				break;
			case 14:	//空間破壊
				if(skillATK == 0){
					atk = charaControoler.GetAtk();
					koukaNum = atk + atk*ItemData.ShotAttackDatas[shotID,4]/100f;
				}else{
					koukaNum = skillATK;
				}
				if(charaControoler != null && playerFlg){
					if(skillID != -1){
						koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}
				koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
				if(GlobalParam.choiceUnit == charaControoler.unitIndex){
					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
				}
				}

				break;
			default:	//状態緩和ダメージ計算
					if(skillKoukati == 0){
						koukaNum = ItemData.ShotAttackDatas[shotID,4];
					}else{
						koukaNum = skillKoukati;
					}
					if(charaControoler != null && playerFlg){
						if(skillID != -1){
						koukaNum += koukaNum * (PlayerPrefs.GetInt("SkillLevel"+skillID)-1)/10;
					}					koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,8]/100;
						if(GlobalParam.choiceUnit == charaControoler.unitIndex){
							koukaNum += koukaNum*GlobalParam.unitAbrty[charaControoler.unitIndex,17]/100;
						}
					}
				break;
			}
		}

		// Column 6 at zero puts a player shot on layer 13 and an enemy shot on 14; a nonzero value
		// swaps them, matching the tag choice in HitCheck.
		if(ItemData.ShotAttackDatas[shotID,6]==0){
			if(playerFlg){
				gameObject.layer= 13;
			}else{
				gameObject.layer= 14;
			}
		}else{
			if(playerFlg){
				gameObject.layer= 14;
			}else{
				gameObject.layer= 13;
			}
		}

		// Only piercing shots with a column 7 interval get the toggling collider, so they can
		// strike the same target repeatedly.
		if(ItemData.ShotAttackDatas[shotID,0]==1 && ItemData.ShotAttackDatas[shotID,7]>0){
			StartCoroutine("ConboHitCollider");
		}
		lastPos = gameObject.transform.position;



	}

	// Update is called once per frame
	void Update () {
		// stopFlg is set by DestroyObj, so a spent shot stays still during its removal delay.
		if(!GlobalParam.menuOpenFlg && !stopFlg){
		if(distance < maxDistance){
			//移動処理
			if(targetFlg){
				transform.position += transform.forward * moveSpeed * Time.deltaTime;
			}else{
				gameObject.transform.Translate(moveSpeed*side*Time.deltaTime,0f,0f);
			}

			// Measured from real displacement, so both movement modes count alike; the shot may
			// overshoot by up to one frame.
			distance += Vector3.Distance(gameObject.transform.position,lastPos);
			lastPos = gameObject.transform.position;
		}else{
			// Area shots burst at the end of their range as well as on contact.
			if(ItemData.ShotAttackDatas[shotID,0] == 2){
				instanceEff();
			}
			DestroyObj();
		}
		}
	}

	void OnTriggerEnter(Collider other){
		// attackFlg blocks further hits once a shot has been used up and is waiting to be removed.
		if(GlobalParam.nowStep == GlobalParam.STEP.BATTLE && !attackFlg){
			if(HitCheck(other)){
				// Column 0: 0 hits once, 1 keeps flying through every target, 2 bursts into an
				// area effect.
				switch((int)ItemData.ShotAttackDatas[shotID,0]){
				case 0:
					if(charaControoler != null){
					ShotMaster.ShotEffectDo(shotID, other,koukaNum,charaControoler);
					}else{
						ShotMaster.ShotEffectDo(shotID, other,koukaNum);
					}
					// A single-hit shot with a combo interval in column 7 stays alive after
					// hitting.
					if(ItemData.ShotAttackDatas[shotID,7]==0){
						attackFlg = true;
						DestroyObj();
					}
					break;
				case 1:
					if(charaControoler != null){
					ShotMaster.ShotEffectDo(shotID, other,koukaNum,charaControoler);
					}else{
						ShotMaster.ShotEffectDo(shotID, other,koukaNum);
					}
					break;
				case 2:
					attackFlg = true;
					instanceEff();
					DestroyObj();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Area effects are placed at ground height (y 0) below the shot; other effects appear exactly
	/// where the shot is.
	/// </summary>
	void instanceEff(){
		if(hitEff != null){
			Vector3 effPos = Vector3.zero;
				if(ItemData.ShotAttackDatas[shotID,0] == 2 ){
					effPos = new Vector3(gameObject.transform.position.x,0,gameObject.transform.position.z);
				}else{
					effPos = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z);
				}
			GameObject eff =  Instantiate(hitEff,effPos,hitEff.transform.rotation)as GameObject;
			if(ItemData.ShotAttackDatas[shotID,0] == 2 ){
				eff.GetComponent<WideRangeAttack>().shotID = shotID;
				eff.GetComponent<WideRangeAttack>().playerFlg = playerFlg;
				eff.GetComponent<WideRangeAttack>().charaControoler = charaControoler;
				// koukaNum here already includes the special weapon scaling and is passed as the
				// effect's SPWeaponATK.
				if(SPWeaponATK > 0){
				eff.GetComponent<WideRangeAttack>().SPWeaponATK = koukaNum;
				}else{
					eff.GetComponent<WideRangeAttack>().koukaNum = koukaNum;
					eff.GetComponent<WideRangeAttack>().charaControoler = charaControoler;
				}
			}
			// Area effects with a combo interval are left alive; every other effect is removed
			// after two seconds.
			if(!(ItemData.ShotAttackDatas[shotID,7]>0 && ItemData.ShotAttackDatas[shotID,0] == 2 )){
					Destroy(eff,2f);
			}
		}
	}

	/// <summary>
	/// Returns whether this collider should receive the effect; it does not apply anything itself.
	/// </summary>
	bool HitCheck(Collider other){
		bool hitFlg = false;
		//スキルは当たり判定が違うのでここで処理
		if((ItemData.ShotAttackDatas[shotID,1]==1 || ItemData.ShotAttackDatas[shotID,1]==2) && ItemData.ShotAttackDatas[shotID,0] != 1 ||
			(ItemData.ShotAttackDatas[shotID,1]>=3 && ItemData.ShotAttackDatas[shotID,1] <=8 && ItemData.ShotAttackDatas[shotID,4]>0 && ItemData.ShotAttackDatas[shotID,0] == 2)){
				// Targeted skill shots affect only targetObj, matched through the collider's
				// parent object.
				if(other.transform.parent.gameObject == targetObj){
					hitFlg = true;
				}
		}else{
			//敵が撃つのか自キャラが撃つかで分岐
			if(ItemData.ShotAttackDatas[shotID,6]==0){
				if(playerFlg){
					if(other.gameObject.tag == "Player"){
						hitFlg = true;
					}
				}else{
					if(other.gameObject.tag == "Enemy"){
						hitFlg = true;
					}
				}
			}else{
				if(playerFlg){
					if(other.gameObject.tag == "Enemy"){
						hitFlg = true;
					}
				}else{
					if(other.gameObject.tag == "Player"){
						hitFlg = true;
					}
				}
			}
		}
		return hitFlg;
	}

	/// <summary>
	/// The coroutine is stopped first so it cannot switch the collider back on after it is
	/// disabled.
	/// </summary>
	void DestroyObj(){
		StopCoroutine("ConboHitCollider");

		if(shotID != 3){
			Scollider.enabled = false;
		}else{
			CapsulScollider.enabled = false;
		}
		stopFlg = true;
		for(int i=0;i<particle.Length;i++){
			// Stopping emission lets the existing particles fade out during the one-second delay
			// before removal.
			particle[i].enableEmission = false;
		}
		Destroy(gameObject,1f);
		if(marker != null){
		// The marker is removed at once, not after the delay.
		Destroy(marker);
		}	
	}

	/// <summary>
	/// Turns the collider off and on, one step per column 7 / 100 seconds, starting with off, so a
	/// target still inside it can trigger OnTriggerEnter again.
	/// </summary>
	IEnumerator ConboHitCollider(){
		while(true){
			if(!comboHitFlg){
				if(shotID != 3){
					Scollider.enabled = false;
				}else{
					CapsulScollider.enabled = false;
				}
				comboHitFlg = true;
			}else{
				if(shotID != 3){
					Scollider.enabled = true;
				}else{
					CapsulScollider.enabled = true;
				}
				comboHitFlg = false;
			}
			yield return new WaitForSeconds(ItemData.ShotAttackDatas[shotID,7]/100);
		}
	}
}
