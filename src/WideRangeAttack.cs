/*
 * Runs an area-attack hitbox whose timing and targets come from the ItemData.ShotAttackDatas row
 * for shotID. Start picks the collider (a capsule for shot 3, otherwise a sphere), sets the
 * physics layer and schedules either a single hit lasting 0.1 s or a combo window in which a
 * coroutine switches the collider on and off until DestroyObj runs. Each trigger entry that passes
 * HitCheck and CheckHit is passed to ShotMaster.ShotEffectDo with koukaNum.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WideRangeAttack : MonoBehaviour {

	public bool	playerFlg;
	public double SPWeaponATK;
	public CharacterControoler charaControoler;
	public int shotID;
	public double koukaNum;

	//2013/07/19
	bool trigerEnableFlg = false;
	bool frstHitFlg = false;
	SphereCollider Scollider;
	CapsuleCollider CapsulScollider;
	bool comboHitFlg = false;

	public bool trailObjFlg;

	//効果を撃沈したかにかかわらずオブジェクトを消します
	void Start () {
	
		//本当は倉庫番がいいけど、buttleから貰うのがめんどくなていたので、itemData.csからデータを貰います
		if(shotID == 3){
			CapsulScollider = gameObject.GetComponent<CapsuleCollider>();
			Invoke( "StopConboHitCollider", ItemData.ShotAttackDatas[shotID,9]/100f - 0.1f);
		}else{
			Scollider = gameObject.GetComponent<SphereCollider>();
		}

		if(SPWeaponATK > 0){
			koukaNum = SPWeaponATK;	//クールタイムからの特殊武器攻撃
		}
		// A positive column 7 means combo mode, and the object is destroyed after column 9 divided
		// by 100 seconds; otherwise the collider is only switched off after 0.1 s.
		if(ItemData.ShotAttackDatas[shotID, 7] > 0  && !frstHitFlg){		//連続攻撃
			trigerEnableFlg = true;
			frstHitFlg = true;
			Invoke("DestroyObj", ItemData.ShotAttackDatas[shotID,9]/100f);
		}else{
			Invoke("HideCollider",0.1f);
		}
		
	
		//ダンジョン内ならすべてにあたるように設定
		if(ItemData.ShotAttackDatas[shotID, 6] == 0){
			if(playerFlg){
				gameObject.layer = 13;
			}else{
				gameObject.layer = 14;
			}
		}else{
			if(playerFlg){
				gameObject.layer = 14;
			}else{
				gameObject.layer = 13;
			}
		}
		if(ItemData.ShotAttackDatas[shotID, 7] > 0){
			StartCoroutine("ConboHitCollider");
			Invoke( "StopConboHitCollider", ItemData.ShotAttackDatas[shotID,9]/100f - 0.2f);
		}
	}
	
	void OnTriggerEnter(Collider other){
		bool hitFlg = HitCheck(other);	//当たる当たらないはpublic bool 名前 

		if(hitFlg){
			ShotMaster.ShotEffectDo(shotID, other, koukaNum, charaControoler); //spの効果攻撃にNOTから攻撃力を，inputshotには→番号を
		}
	}

	
	//誰にあたるのかを確認。--------------------------
	bool HitCheck(Collider other){
		bool returnFlg = false;
		if(ItemData.ShotAttackDatas[shotID, 6] == 0){	//被害 自分・全体
			if(playerFlg){	//キャラのや方向
				if(other.gameObject.tag == "Player"){
					returnFlg = CheckHit(other);
				}
			}else{
				if(other.gameObject.tag == "Enemy"){
					returnFlg = CheckHit(other);
				}
			}
		}else{
			if(playerFlg){
				if(other.gameObject.tag == "Enemy"){
					returnFlg = CheckHit(other);
				}
			
				
			}else{
				if(other.gameObject.tag == "Player"){
					returnFlg = CheckHit(other);
				}
			
			}
			
		}
		return returnFlg;
	}

	bool CheckHit(Collider other){
		bool returnFlg = false;
		// Both flags are read from the CharacterControoler on the collider's parent, so each
		// collider that can be hit needs one; a hit counts only when both flags are false.
		bool baseFlg = other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().baseFlg;
		bool attackBaseFlg = other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().attackBaseFlg;
	
		if(!baseFlg){
			if(!attackBaseFlg){
			returnFlg = true;
			}
		}
		return returnFlg;
	}





	void HideCollider(){
		if(shotID == 3){
			CapsulScollider.enabled = false;
		}else{
			Scollider.enabled = false;
		}
		

		// The cannon level is reset only on the single-hit path, because only that path runs
		// HideCollider.
		GlobalParam.cannonLevel = 0;	
	}

	IEnumerator ConboHitCollider(){
		while(true){
			float time = ItemData.ShotAttackDatas[shotID,7]/100f;
			// The first pass disables the collider because comboHitFlg starts false. With column 7
			// at 25, the collider is off for 0.25 s, then on for 0.25 s, and so on.
			if(!comboHitFlg){
				if(shotID == 3){
					CapsulScollider.enabled = false;
				}else{
				Scollider.enabled = false;
				}
				comboHitFlg = true;
			}else{
				if(shotID == 3){
					CapsulScollider.enabled = true;
				}else{
				Scollider.enabled = true;
				}
				
				comboHitFlg = false;
			}
			yield return new WaitForSeconds(time);
		}
	}
	void StopConboHitCollider(){
		StopCoroutine("ConboHitCollider");
	}
	void DestroyObj(){
		if(!trailObjFlg){
			//アニメーションがない場合はすぐに削除
			Destroy(gameObject);
		}else{
			//アニメーションがいるものはストップさせつつ，もうちょっとしたら削除
			ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
			for(int i=0; i<pss.Length; i++){
				pss[i].enableEmission = false;
			}
			Destroy(gameObject, 1.0f);
		}
	}

	
}
