/*
 * Applies a chosen formation: shows its name and text, rebuilds the shared bonus array, stores the
 * choice in PlayerPrefs and highlights its button. Each button handler passes a fixed index to
 * ShowFormation and plays sound 0; formationFlg stays set until CloseFormation clears it.
 */
using UnityEngine;

public class FormationControoler : MonoBehaviour {

	public LayerMask layerMask;
	public SoundController soundController;
	public GameObject parentObj;
	public UILabel[] formationWindowLabel;
	public UILabel[] buttonLabel;
	public UIButton[] button;
	/// <summary>
	/// Index 0 colors unselected buttons and labels, index 1 the selected one.
	/// </summary>
	public Color[] color;

	private GameObject[] instanceObj = new GameObject[6];
	private Vector3[] setPotion = new Vector3[6];
	private int ID;
	
	//陣営表示
	public void ShowFormation(int formationID){
		GlobalParam.formationFlg = true;
		ID = formationID;
		// A langage of 0 selects the arrays without the En suffix; any other value selects the En
		// arrays.
		if(GlobalParam.langage == 0){
			formationWindowLabel[0].text = UnitData.FormerTionName[ID];
			formationWindowLabel[1].text = UnitData.FormerTionText[ID];
		}else{
			formationWindowLabel[0].text = UnitData.FormerTionNameEn[ID];
			formationWindowLabel[1].text = UnitData.FormerTionTextEn[ID];
		}
		SetFromationAbirty(ID);

		PlayerPrefs.SetInt("FromationID",ID);
		// The loop length comes from buttonLabel, so button and both name arrays need at least as
		// many entries.
		for(int i = 0;i < buttonLabel.Length;i++){
			if(GlobalParam.langage == 0){
				buttonLabel[i].text = UnitData.FormerTionName[i];
			}else{
				buttonLabel[i].text = UnitData.FormerTionNameEn[i];
			}
			if(i == ID){
				buttonLabel[i].color = color[1];
				button[i].defaultColor = color[1];
			}else{
				buttonLabel[i].color = color[0];
				button[i].defaultColor = color[0];
			}
		}
	}


	//陣営修正値設定
	public void SetFromationAbirty(int id){
		// Clearing every entry first stops bonuses from an earlier formation carrying over.
		for(int i = 0;i < GlobalParam.formationAbirty.Length;i++){
			GlobalParam.formationAbirty[i] = 0;
		}
		// For example, id 3 leaves entries 3 and 5 at 25 and all others at 0. Ids outside 0–5
		// leave every entry at 0, and case 5 needs at least 44 entries.
		switch(id){
		case 0:
			GlobalParam.formationAbirty[1] = 5;
			GlobalParam.formationAbirty[2] = 5;
			break;
		case 1:
			GlobalParam.formationAbirty[1] = 15;
			GlobalParam.formationAbirty[2] = 0;
			break;
		case 2:
			GlobalParam.formationAbirty[1] = 0;
			GlobalParam.formationAbirty[2] = 10;
			break;
		case 3:
			GlobalParam.formationAbirty[3] = 25;
			GlobalParam.formationAbirty[5] = 25;
			break;
		case 4:
			GlobalParam.formationAbirty[7] = 20;
			GlobalParam.formationAbirty[8] = 0;
			break;
		case 5:
			GlobalParam.formationAbirty[42] = 10;
			GlobalParam.formationAbirty[43] = 10;
			break;
		}
		GetState.GetPrestageAbirty();
	}

	public void CloseFormation(){
		GlobalParam.formationFlg = false;
	}

	public void FormationButton0(){
		ShowFormation(0);
		soundController.SoundPlay(0);
	}

	public void FormationButton1(){
		ShowFormation(1);
		soundController.SoundPlay(0);
	}

	public void FormationButton2(){
		ShowFormation(2);
		soundController.SoundPlay(0);
	}

	public void FormationButton3(){
		ShowFormation(3);
		soundController.SoundPlay(0);
	}

	public void FormationButton4(){
		ShowFormation(4);
		soundController.SoundPlay(0);
	}

	public void FormationButton5(){
		ShowFormation(5);
		soundController.SoundPlay(0);
	}
}
