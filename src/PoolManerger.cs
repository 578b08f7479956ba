/*
 * Keeps six object pools, each pairing a prefab with a GameObject array whose length, set in the
 * inspector, caps how many instances are kept for reuse. A request fills the first empty slot with
 * a new instance or reactivates the first inactive one. When every slot holds an active object, a
 * fresh untracked instance is made. Release deactivates objects found in the pool and destroys the
 * rest. Each instance's PoolObjDell later calls back through battleControoler.poolManerger, so the
 * prefabs need that component.
 */
using UnityEngine;


public class PoolManerger : MonoBehaviour {

	//ダメージエフェクト
	public GameObject instanceObj1;

	//ビームキャノン
	public GameObject instanceObj2;

	//攻撃エフェクト
	public GameObject instanceObj3;

	//黄金エフェクト
	public GameObject instanceObj4;

	//恩恵エフェクト
	public GameObject instanceObj5;

	//大魔法エフェクト
	public GameObject instanceObj6;



	/// <summary>
	/// A slot may be null (never filled), hold an active object in use, or hold an inactive object
	/// ready for reuse.
	/// </summary>
	public GameObject[] poolObj1;
	public GameObject[] poolObj2;
	public GameObject[] poolObj3;
	public GameObject[] poolObj4;
	public GameObject[] poolObj5;
	public GameObject[] poolObj6;


	public UnitGenerate unitGenerate;
	public BattleControoler battleControoler ;


	/// <summary>
	/// vec and rotate are used only when a new instance is created; a reused label keeps its
	/// transform and just gets a new target and text.
	/// </summary>
	public GameObject InstangeObj1(Vector3 vec, Quaternion rotate, Transform target ,double num , int type , int sideNum){
		
		bool pooledFlg = false;

		float dellTime;

		// How long the label stays: 1 second for type 1, 0.5 seconds for types 0 and 15 to 18, and
		// 0.8 seconds for any other type. type is also passed to TextLavel.ShowText.
		switch(type){

		case 0:
			dellTime = 0.5f;
			break;


		case 1:
			dellTime = 1f;
			break;

		case 15:
			dellTime = 0.5f;
			break;

		case 16:
			dellTime = 0.5f;
			break;

		case 17:
			dellTime = 0.5f;
			break;

		case 18:
			dellTime = 0.5f;
			break;


		default:
			dellTime = 0.8f;
			break;


		}

		


		// The scan stops at the first slot that is either empty or inactive, whichever comes
		// first. So a null slot can be filled while inactive objects sit further along.
		for(int i = 0; i < poolObj1.Length ; i++){
			if(poolObj1[i] == null){
				
				GameObject textObj = Instantiate(instanceObj1 , vec , rotate)as GameObject;
				textObj.transform.parent = unitGenerate.TextPanel.transform;

				// localScale is reset after parenting to the text panel, so the label's scale is
				// relative to the panel.
				textObj.transform.localScale = new Vector3(1f,1f,1f);
				textObj.GetComponent<UnitHUD>().target=target;
				textObj.GetComponent<TextLavel>().ShowText(num , type);
				textObj.GetComponent<PoolObjDell>().battleControoler = battleControoler;

				textObj.GetComponent<PoolObjDell>().dellTime = dellTime;
				textObj.GetComponent<PoolObjDell>().StartShow();
				battleControoler.CallTextCountDown(sideNum);
				pooledFlg = true;
				poolObj1[i] = textObj;
				return poolObj1[i];
				
			}else if(!poolObj1[i].activeSelf){
				poolObj1[i].SetActive(true);
				pooledFlg = true;
				// The font size is reset to 20 and the label re-enabled before reuse, so values
				// left from the previous display do not carry over.
				poolObj1[i].GetComponent<UILabel>().fontSize = 20;
				poolObj1[i].GetComponent<UILabel>().enabled = true;
				poolObj1[i].GetComponent<UnitHUD>().target=target;
				poolObj1[i].GetComponent<TextLavel>().ShowText(num , type);
				battleControoler.CallTextCountDown(sideNum);
				
				
				poolObj1[i].GetComponent<PoolObjDell>().dellTime = dellTime;
				poolObj1[i].GetComponent<PoolObjDell>().StartShow();
				
				return poolObj1[i];
			}
		}
		
		
		// Reached only when every slot holds an active object. This instance is not stored, so
		// ObjDestroy1 will destroy it instead of pooling it.
		if(!pooledFlg){
			
			GameObject textObj = Instantiate(instanceObj1 , vec , rotate)as GameObject;

			textObj.transform.parent = unitGenerate.TextPanel.transform;
			textObj.transform.localScale = new Vector3(1f,1f,1f);
			
			textObj.GetComponent<UnitHUD>().target=target;
			textObj.GetComponent<TextLavel>().ShowText(num , type);
			
			textObj.GetComponent<PoolObjDell>().battleControoler = battleControoler;
			battleControoler.CallTextCountDown(sideNum);
			
			textObj.GetComponent<PoolObjDell>().dellTime = dellTime;
			textObj.GetComponent<PoolObjDell>().StartShow();
			
			
			return textObj;
			
		}
		
		
		
		
		return null;
		
		
		
	}

	public void ObjDestroy1(GameObject obj){
		bool pooledFlg = false;

		for(int i = 0 ; i < poolObj1.Length ; i++){

				
				if(poolObj1[i] != null ){
				// Matching is by instance ID. Resetting UnitHUD's YPos and viewCount here lets the
				// next reuse start from zero.
				if(obj.GetInstanceID() == poolObj1[i].GetInstanceID()){
					obj.SetActive(false);
					
					obj.GetComponent<UnitHUD>().YPos = 0f;
					obj.GetComponent<UnitHUD>().viewCount = 0;
					
					pooledFlg = true;
					break;
				}
			}
		}

		if(!pooledFlg){

			GameObject.Destroy(obj);

		}
		
	}

	//ビームキャノン
	public GameObject InstangeObj2(Vector3 vec, Quaternion rotate){
		
		
		return InstanceEffObj (instanceObj2 , poolObj2 , vec , rotate);
		
		
		
	}
	
	public void ObjDestroy2(GameObject obj){
		

		HideEff (obj , poolObj2);
		
		
	}
	
//	攻撃エフェクト
	public GameObject InstangeObj3(Vector3 vec, Quaternion rotate){
		
		
		return InstanceEffObj (instanceObj3 , poolObj3 , vec , rotate);

	}

	public void ObjDestroy3(GameObject obj){
		
		HideEff (obj , poolObj3);
		
		
	}

	
	//黄金エフェクト
	public GameObject InstangeObj4(Vector3 vec, Quaternion rotate){
		
		
		
		return InstanceEffObj (instanceObj4 , poolObj4 , vec , rotate);
		
		
	}

	public void ObjDestroy4(GameObject obj){
		
		HideEff (obj , poolObj4);
		
		
	}

	
	//恩恵エフェクト
	public GameObject InstangeObj5(Vector3 vec, Quaternion rotate){
		
		
		return InstanceEffObj (instanceObj5 , poolObj5 , vec , rotate);
		
		
	}
	
	public void ObjDestroy5(GameObject obj){
		
		
		
		HideEff (obj , poolObj5);
		
		
	}

	
	//大魔法エフェクト
	public GameObject InstangeObj6(Vector3 vec, Quaternion rotate){
		
		
		
		return InstanceEffObj (instanceObj6 , poolObj6 , vec , rotate);
		
		
	}
	
	public void ObjDestroy6(GameObject obj){
		
		HideEff (obj , poolObj6);
		
		
	}



	/// <summary>
	/// エフェクトオブジェクトを生成する（内部メソッド）
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="instanceObj">Instance object.</param>
	/// <param name="objGroop">Object groop.</param>
	/// <param name="vec">Vec.</param>
	/// <param name="rotate">Rotate.</param>
	GameObject InstanceEffObj(GameObject instanceObj , GameObject[] objGroop , Vector3 vec, Quaternion rotate){
		bool pooledFlg = false;



		// Follows the same slot rule as InstangeObj1, but effect objects are not parented and are
		// moved on reuse. battleControoler is set only on new instances, which keep it while
		// pooled.
		for(int i = 0; i < objGroop.Length ; i++){
			if(objGroop[i] == null){
				
				GameObject effObj = Instantiate(instanceObj);
				pooledFlg = true;
				objGroop[i] = effObj;
				objGroop[i].transform.position = vec;
				objGroop[i].transform.rotation = rotate;
				objGroop[i].GetComponent<PoolObjDell>().battleControoler = battleControoler;
				objGroop[i].GetComponent<PoolObjDell>().StartShow();
				
				return objGroop[i];
				
			}else if(!objGroop[i].activeSelf){
				objGroop[i].SetActive(true);
				pooledFlg = true;
				objGroop[i].transform.position = vec;
				objGroop[i].transform.rotation = rotate;
				
				objGroop[i].GetComponent<PoolObjDell>().StartShow();
				
				return objGroop[i];
			}
		}
		
		
		if(!pooledFlg){
			
			GameObject effObj = Instantiate(instanceObj);
			
			effObj.transform.position = vec;
			effObj.transform.rotation = rotate;
			
			
			effObj.GetComponent<PoolObjDell>().battleControoler = battleControoler;
			effObj.GetComponent<PoolObjDell>().StartShow();
			
			return effObj;
			
		}
		
		return null;
	}
	
	
	/// <summary>
	/// エフェクトオブジェクトを非表示にする（内部メソッド）
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="objGroop">Object groop.</param>
	void HideEff(GameObject obj , GameObject[] objGroop){
		
		bool pooledFlg = false;
		
		for(int i = 0 ; i < objGroop.Length ; i++){
			
			
			if(objGroop[i] != null ){
				// Matches by object equality here, where ObjDestroy1 uses instance IDs. Either
				// way, an object not in this group is destroyed.
				if(obj == objGroop[i]){
					obj.SetActive(false);
					
					pooledFlg = true;
					break;
				}
			}
		}

		if(!pooledFlg){
			
			GameObject.Destroy(obj);
			
		}
		
	}

}
