/*
 * Drives the battle HUD: it fills in the boss name, area and cost labels, animates the cost
 * counter toward GlobalParam.nowCost, and shows timed banner texts and an item plate.
 * ShowBattleView sets the starting labels and syncs shownCost, after which Update steps shownCost
 * toward the real cost once per frame while the step is BATTLE. Banners restart a TweenScale on
 * GameText and schedule HideText with Invoke, which in turn schedules GameTetPlateOff. Item and
 * free-text notices are passed to the GetItemPlate component on getItemShowPlate.
 */
using UnityEngine;

public class BattleView : MonoBehaviour {

	public UILabel costLavel;
	public UILabel gameTimeLavel;

	public MeshRenderer[] BGRendarer;
	public MeshRenderer[] GrandRendarer;
	private int tmpAttackMember;
	/// <summary>
	/// Value currently written on costLavel; it trails GlobalParam.nowCost and is moved toward it
	/// by GetCostCounter.
	/// </summary>
	private int shownCost;
	
	public UISprite charaIcon;
	
	public UILabel charaName;
	public UILabel nowUnitLabel;
	public Color[] unitNumColor;
	public UILabel areaLabel;

	public BattleControoler battleControoler;

	private int tmpUnitNum;

	public GameObject GameText;
	public Color[] textColor;
	public float[] gametextDurationTime;

	public GameObject gameTextPlate;

	public GameObject getItemShowPlate;
	
	public SoundController soundControoler;

	public void ShowBattleView () {

		Material material = Resources.Load("Material/BG_0") as Material;

		// A langage of 0 selects the Japanese strings; any other value selects English.
		if(GlobalParam.langage == 0){
			charaName.text = EnemyData.enemyNameJP[battleControoler.unitGenerate.bossEnemyID];
			areaLabel.text = "エリア"+GlobalParam.areaID;
		}else{
			charaName.text = EnemyData.enemyNameEn[battleControoler.unitGenerate.bossEnemyID];
			areaLabel.text = "AREA "+GlobalParam.areaID;
		}

		costLavel.text = GlobalParam.nowCost.ToString();
		// Syncing shownCost here makes the label start at the real cost, with no counting
		// animation on entry.
		shownCost = GlobalParam.nowCost;
	}

	void Update(){
		if(GlobalParam.nowStep == GlobalParam.STEP.BATTLE){			
			// The label is only stepped during the BATTLE step, and only while the shown value
			// differs, so it stops changing once it catches up.
			if(GlobalParam.nowCost != shownCost){
				GetCostCounter();
			}
		}
	}

	public void GameTextShow(int gameTextNum){
		
		// Each case then runs PlayForward, ResetToBeginning and PlayForward, so the scale tween
		// restarts from its from value even if a previous banner's tween was still playing.
		GameText.GetComponent<TweenScale>().ResetToBeginning();		
		// A new banner cancels the previous banner's pending hide, so only its own timer hides it.
		CancelInvoke("HideText");
		// A number outside 0 to 4 matches no case, so only the reset and cancel above take effect
		// and nothing is shown.
		switch(gameTextNum){
		case 0:
			GameText.SetActive(true);
			gameTextPlate.SetActive(true);
			GameText.GetComponent<TweenScale>().duration = gametextDurationTime[0];
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<TweenScale>().ResetToBeginning();		
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<UILabel>().gradientTop = textColor[0];
			GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
			
			if(GlobalParam.langage == 0){
				GameText.GetComponent<UILabel>().text = "エリア "+GlobalParam.areaID;
			}else{
				GameText.GetComponent<UILabel>().text = "AREA "+GlobalParam.areaID;
			}
			Invoke("HideText",2f);
			break;
		case 1:
			GameText.SetActive(true);
			gameTextPlate.SetActive(true);
			GameText.GetComponent<TweenScale>().duration = gametextDurationTime[0];
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<TweenScale>().ResetToBeginning();		
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<UILabel>().gradientTop = textColor[0];
			GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
			
			if(GlobalParam.langage == 0){
				GameText.GetComponentInChildren<UILabel>().text = "強敵バトル";
				
			}else{
				GameText.GetComponentInChildren<UILabel>().text = "Boss Battle";
				
			}
			Invoke("HideText",2f);
			break;
		// The from and to values set here stay on the tween, because no other case or method
		// assigns them. Unlike cases 0, 1 and 4, this case and case 3 do not activate
		// gameTextPlate.
		case 2:
			GameText.SetActive(true);			
			GameText.GetComponent<TweenScale>().duration = gametextDurationTime[1];
			GameText.GetComponent<TweenScale>().from = new Vector3(3,3,3);
			GameText.GetComponent<TweenScale>().to = new Vector3(1,1,1);

			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<TweenScale>().ResetToBeginning();
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<UILabel>().gradientTop = textColor[0];
			GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
			GameText.GetComponentInChildren<UILabel>().text = "FINISH";
			Invoke("HideText",3f);
			break;
		case 3:
			GameText.SetActive(true);
			GameText.GetComponent<TweenScale>().duration = gametextDurationTime[0];
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<TweenScale>().ResetToBeginning();		
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<UILabel>().gradientTop = textColor[2];
			GameText.GetComponent<UILabel>().gradientBottom = textColor[3];
			if(GlobalParam.langage == 0){
				GameText.GetComponentInChildren<UILabel>().text = "時間切れ";
			}else{
				GameText.GetComponentInChildren<UILabel>().text = "TIME OVER";
			}
			Invoke("HideText",1.7f);
			break;
		case 4:
			GameText.SetActive(true);
			gameTextPlate.SetActive(true);
			GameText.GetComponent<TweenScale>().duration = gametextDurationTime[0];
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<TweenScale>().ResetToBeginning();		
			GameText.GetComponent<TweenScale>().PlayForward();
			GameText.GetComponent<UILabel>().gradientTop = textColor[0];
			GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
			if(GlobalParam.langage == 0){
				GameText.GetComponentInChildren<UILabel>().text = "転生完了";
			}else{
				GameText.GetComponentInChildren<UILabel>().text = "Prestige Complete!";
			}
			Invoke("HideText",2f);
			break;
		}

	}

	/// <summary>
	/// Shows "GO!" using the second duration entry and hides it after 1.25 seconds. Unlike
	/// GameTextShow, it does not cancel a pending HideText.
	/// </summary>
	void ChangeText(){

		GameText.SetActive(true);
		GameText.GetComponent<TweenScale>().duration = gametextDurationTime[1];
		GameText.GetComponent<TweenScale>().PlayForward();
		GameText.GetComponent<TweenScale>().ResetToBeginning();		
		GameText.GetComponent<TweenScale>().PlayForward();
		GameText.GetComponent<UILabel>().gradientTop = textColor[0];
		GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
		GameText.GetComponentInChildren<UILabel>().text = "GO!";
		Invoke("HideText",1.25f);
	}

	void ChangeText2(){
		
		GameText.SetActive(true);
		GameText.GetComponent<TweenScale>().duration = gametextDurationTime[1];
		GameText.GetComponent<TweenScale>().PlayForward();
		GameText.GetComponent<TweenScale>().ResetToBeginning();		
		GameText.GetComponent<TweenScale>().PlayForward();
		GameText.GetComponent<UILabel>().gradientTop = textColor[0];
		GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
		GameText.GetComponentInChildren<UILabel>().text = "開始!";
		Invoke("HideText",1.25f);
	}

	/// <summary>
	/// The text disappears at once, while the plate's scale tween plays backward. The plate is only
	/// deactivated 0.5 seconds later, giving the reverse tween time to run.
	/// </summary>
	void HideText(){		
		GameText.SetActive(false);
		gameTextPlate.GetComponent<TweenScale>().PlayReverse();
		Invoke("GameTetPlateOff",0.5f);
	}

	void GameTetPlateOff(){
		gameTextPlate.SetActive(false);
	}

	/// <summary>
	/// Each call moves shownCost by a step that depends on the size of the gap. For example, with
	/// nowCost 250 and shownCost 0, the value goes up by 50 per frame to 200, then by 5 per frame
	/// to 250. A step never exceeds the gap, so the count cannot overshoot.
	/// </summary>
	void GetCostCounter(){
		int costGap = GlobalParam.nowCost - shownCost;

		if(costGap > 0){

			if(costGap < 10){
				shownCost = shownCost+1;
			}else if(costGap < 100){
				shownCost = shownCost+5;
			}else if(costGap < 1000){
				shownCost = shownCost+50;
			}else if(costGap < 10000){
				shownCost = shownCost+500;
			}else{
				shownCost = shownCost+5000;
			}


		}else if(costGap < 0){

			// Negative gaps mirror the positive bands. For example, a gap of -120 steps by -50,
			// and a gap of -7 steps by -1.
			if(costGap > -10){
				shownCost = shownCost-1;
			}else if(costGap > -100){
				shownCost = shownCost-5;
			}else if(costGap > -1000){
				shownCost = shownCost-50;
			}else if(costGap > -10000){
				shownCost = shownCost-500;
			}else{
				shownCost = shownCost-5000;
			}
		}

		// The label is rewritten on every call, even when the gap was zero.
		costLavel.text = shownCost.ToString();

	}

	public void ShowGetItem(int itemID,int rearty,int level){
		// The plate is activated before GetItemShow is called, so the component runs on an active
		// object.
		getItemShowPlate.SetActive(true);
		getItemShowPlate.GetComponent<GetItemPlate>().GetItemShow(itemID, rearty, level);
	}

	public void ShowFreeText(string str,int type){
		getItemShowPlate.SetActive(true);
		getItemShowPlate.GetComponent<GetItemPlate>().FreeTextShow(str,type);
	}
}
