/*
 * Schedules a pooled object's return to PoolManerger after a delay chosen by poolObjID. dellTime
 * and battleControoler must be set before StartShow, and IDs other than 1, 2, 3 and 5 schedule
 * nothing.
 */
using UnityEngine;

public class PoolObjDell : MonoBehaviour {


	public int poolObjID;
	public BattleControoler battleControoler;

	public float dellTime;


	public void StartShow(){


		switch(poolObjID){
		case 1:

			Invoke ("ObjDestroy1", dellTime);

			
			break;
		case 2:
			Invoke ("ObjDestroy2", 1);
			break;
		case 3:
			Invoke ("ObjDestroy3", 1);
			break;
		case 5:
			Invoke ("ObjDestroy5", 1.5f);
			break;
		}


	}



	void ObjDestroy1(){
		battleControoler.poolManerger.ObjDestroy1 (gameObject);
	}

	void ObjDestroy2(){
		battleControoler.poolManerger.ObjDestroy2 (gameObject);
	}
	
	void ObjDestroy3(){
		battleControoler.poolManerger.ObjDestroy3 (gameObject);

	}



	void ObjDestroy5(){
		battleControoler.poolManerger.ObjDestroy4 (gameObject);

	}



}
