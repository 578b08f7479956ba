/*
 * Turns a left click on the ground during battle into a player SP attack. The click is accepted
 * only while nowStep is BATTLE and TrainingTyutorealFlg1 is nonzero. Each frame a ray is cast from
 * the main camera for up to 100 units against layerMask. A hit tagged Ground with nowCost above 0
 * spawns the prefab chosen by the cost, sets up its ShotAttacks and spends the whole cost.
 */
using UnityEngine;

public class SPAttackControoler : MonoBehaviour {
	
	//インスペクターで変更箇所
	public GameObject[] bom;//範囲本体のプレハブ
	public GameObject bom2;
	public LayerMask layerMask;//障害物のレイヤー
	
	
	public BattleControoler battleControoler;//バトルコントローラーへの参照
	
	void Update () {
		
		//クリックしたら
		if( Input.GetMouseButtonDown(0)
		 	&& GlobalParam.nowStep == GlobalParam.STEP.BATTLE
		 	&& PlayerPrefs.GetInt("TrainingTyutorealFlg1")!=0
		 	)
		{
			
			// 交差判定
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast (ray, out hit, 100, layerMask)) {//レイヤマスクで指定した”layerMask”オブジェクトとの接触を確認
				if (hit.collider.gameObject != null) {
					//地面をクリックしてるなら
					if (hit.collider.tag == "Ground"
					    && GlobalParam.nowCost>0
					   ) {
						// Counts each cast SP attack.
						PlayerPrefs.SetInt("GiftMissonProgress0",PlayerPrefs.GetInt("GiftMissonProgress0")+1);
						// The cost picks the prefab: cost 1 uses bom[0], so nowCost must not
						// exceed the length of bom.
						GameObject bomIns = Instantiate(bom[GlobalParam.nowCost-1],new Vector3(hit.point.x,hit.point.y,hit.point.z),bom[GlobalParam.nowCost-1].transform.rotation) as GameObject;
						bomIns.GetComponent<ShotAttacks>().playerFlg = true;
						// shotID is cost minus 1, so cost 3 gives 2, except cost 4, which gives
						// 114.
						if(GlobalParam.nowCost==4){
							bomIns.GetComponent<ShotAttacks>().shotID = 114;
						}else{
							bomIns.GetComponent<ShotAttacks>().shotID = GlobalParam.nowCost-1;
						}
						bomIns.GetComponent<ShotAttacks>().SPWeaponATK = GetState.GetSPWeaponATK(battleControoler.unitGenerate.startMemberID);
						bomIns.GetComponent<ShotAttacks>().InstanceData();
						
						// With the cost back at 0, further clicks spawn nothing until it rises
						// again.
						GlobalParam.nowCost = 0;
						GlobalParam.addCostTime = 0f;
						battleControoler.magicIcon.spriteName = "none";
						
					    // The second tutorial text shows one second after the cast, and only while
					    // its flag is still 0.
					    if (PlayerPrefs.GetInt("TrainingTyutorealFlg2") == 0) {
							Invoke ("CallTyutoreal2", 1f);
						}

					}
				}
			}
		}
	}
		
	/// <summary>
	/// チュートリアル2番目コール
	/// </summary>
	private void CallTyutoreal2(){
		
		battleControoler.tyutorealControoler.CallShowText(2);
	}
	
}
