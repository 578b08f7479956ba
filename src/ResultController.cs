/*
 * Shows the end-of-battle result screen and then leaves the scene. On a win, or when
 * interSticalFlg is set, GlobalParam.floorBetween picks a timed sequence that turns on victoryObj
 * entries, plays sounds and shows skill or prestage rewards; otherwise a language-specific lose
 * sequence runs. Each sequence is scheduled with Invoke using method names as strings, so renaming
 * those methods silently breaks the timing chain. Each sequence ends in ChangeSean, which fades
 * out and then loads the Event or Battle scene.
 */
using UnityEngine;

public class ResultController : MonoBehaviour
{
	//インスペクターで変更箇所
	public SoundController soundControoler;//SE用
	
	public UILabel hintText;
	private string[] hintTextJP = new string[]{
		"勝てないときはまずは兵士たちのレベルを上げてみましょう",
		"主力の兵士にはいいアイテムを装備させよう",
		"すぐ出撃上限に達してしまう時はもっとグレードの高い兵士を入れてみよう",
		"出撃上限に達しそうな時は弱い兵士から出撃停止にしよう",
		"援軍要請ではSP消費の少ない兵士から出撃させてチェイン数を稼ごう",
		"援軍は小出しにせず一気にたくさん出すようにしよう",
		"グレードの高い兵士は強いが出撃までに時間がかかるので注意しよう",
	};
	private string[] hintTextEn = new string[]{
		"When you find that you can't win, first try leveling up your soldiers.",
		"Equip your main soldiers with good items.",
		"When you reach your Deployment Limit too quickly, try selecting some high-grade soldiers.",
		"When it looks like you're about to reach your Deployment Limit, start making your weakest soldiers Stop Deploying.",
		"When calling for reinforcements, increase your Chain by deploying the soldiers with the lowest SP consumption first.",
		"Try to send out lots of reinforcements at once, rather than little by little.",
		"Be careful — higher-grade soldiers are strong, but they take longer to deploy.",
	};
	
	public GameObject[] victoryObj;
	public GameObject[] loseObj;
	
	public bool getSkillPointFlg;
	public GameObject feddSprite;
	public UILabel getSkillLabel;
	public GameObject getSkillObj;
	public PreStageWindow preStageWindow;
	public UILabel getPrestageLabel;
	
	/// <summary>
	/// リザルトを表示
	/// </summary>
	public void ShowResult(){
		
		if(GlobalParam.nowStep==GlobalParam.STEP.BATTLEWIN
	    	|| GlobalParam.interSticalFlg
	    	){
			// The flag is cleared here so that a later call with a losing step is not also treated
			// as a win.
			GlobalParam.interSticalFlg = false;
			
			// Only the values 1, 2 and 3 have a sequence; any other value shows nothing and never
			// reaches ChangeSean.
			switch(GlobalParam.floorBetween){
					case 1:
						victoryObj[0].SetActive(true);
						victoryObj[1].SetActive(true);
						soundControoler.SoundPlay(7);
						// With the flag set, the reward appears at 0.5s and the fade starts at
						// 1.5s, so the scene loads at 2.5s instead of 2s.
						if(getSkillPointFlg){
							Invoke("ShowGetSkillPoint",0.5f);
							Invoke("ChangeSean",1.5f);
						}else{
							Invoke("ChangeSean",1f);
						}
						
					break;
					
					case 2:
						victoryObj[0].SetActive(true);
						victoryObj[1].SetActive(true);
						
						// A stored LoseBattleFlg of 1 skips the text, sound and rewards and only
						// shows victoryObj 0 and 1 before leaving.
						if(PlayerPrefs.GetInt("LoseBattleFlg") == 1){
							Invoke("ChangeSean",1f);
						}else{
							soundControoler.SoundPlay(26);
							// Language 0 reveals victoryObj 2 to 5 at 0.15s steps, and other
							// languages reveal 6 and 7. HideVictoryText at 1.4s turns off all of 2
							// to 7 either way.
							if(GlobalParam.langage == 0)
							{
								Invoke("ShowVictoryText2",0.15f);
								Invoke("ShowVictoryText3",0.3f);
								Invoke("ShowVictoryText4",0.45f);
								Invoke("ShowVictoryText5",0.6f);
							}
							else
							{
								Invoke("ShowVictoryText6",0.15f);
								Invoke("ShowVictoryText7",0.45f);
							}
							Invoke("HideVictoryText",1.4f);
							Invoke("ShowGetSkillPoint",1.5f);
							//前哨戦が出ていない場合
							if(PlayerPrefs.GetInt("GiftMissonProgress8")-1<GlobalParam.areaID){
								Invoke("ShowGetPrestagePoint",2f);
								Invoke("ChangeSean",3.5f);
							}else{
								Invoke("ChangeSean",3f);
							}
						}
					break;
					
					case 3:
					   	// Unlike cases 1 and 2, this case turns on neither victoryObj 0 nor 1 and
					   	// plays no sound.
					   	Invoke("ShowVictoryText2",2f);
						Invoke("ShowVictoryText3",2.5f);
						Invoke("ShowVictoryText4",3f);
						Invoke("ShowVictoryText5",3.5f);
						Invoke("ChangeSean",5f);
					break;
				}
		}else{
			// Language 0 uses loseObj 0 then 1, and other languages use loseObj 2 then 3; the
			// second object of each pair appears 0.6s after the first.
			soundControoler.SoundPlay(8);
			if(GlobalParam.langage == 0)
			{
				loseObj[0].SetActive(true);
				Invoke("LoseText1",0.6f);
			}
			else
			{
				loseObj[2].SetActive(true);
				Invoke("LoseText3",0.6f);
			}
			Invoke("ChangeSean",1.5f);
		}
		
	}
	
	private void LoseText1()
	{
		loseObj[1].SetActive(true);	
	}
	private void LoseText3()
	{
		loseObj[3].SetActive(true);	
	}
	
	private void ShowVictoryText1()
	{
		victoryObj[1].SetActive(true);	
	}
	private void ShowVictoryText2()
	{
		victoryObj[2].SetActive(true);	
	}
	private void ShowVictoryText3()
	{
		victoryObj[3].SetActive(true);	
	}
	private void ShowVictoryText4()
	{
		victoryObj[4].SetActive(true);	
	}
	private void ShowVictoryText5()
	{
		victoryObj[5].SetActive(true);	
	}
	private void ShowVictoryText6()
	{
		victoryObj[6].SetActive(true);	
	}
	private void ShowVictoryText7()
	{
		victoryObj[7].SetActive(true);	
	}
	private void HideVictoryText()
	{
		victoryObj[2].SetActive(false);	
		victoryObj[3].SetActive(false);	
		victoryObj[4].SetActive(false);	
		victoryObj[5].SetActive(false);	
		victoryObj[6].SetActive(false);	
		victoryObj[7].SetActive(false);	
	}
	
	/// <summary>
	/// The fade sprite is turned on one second before the load, so the scene switch happens behind
	/// it.
	/// </summary>
	public void ChangeSean(){
		feddSprite.SetActive(true);
		Invoke("ChangeSeanDo",1f);
	}
	
	private void ChangeSeanDo(){
		bool changeFlg = false; 
		// The gold is written to PlayerPrefs before any scene load.
		PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());
		// The Event scene is used only for a story mission in language 0; every other case loads
		// Battle.
		if(GlobalParam.storyMissonID>0 && GlobalParam.langage == 0)
		{
			Application.LoadLevel("Event");
			changeFlg = true;
		}
		if(!changeFlg)
		{
			Application.LoadLevel("Battle");
		}
	}
	
	
	private void ShowGetSkillPoint(){
		getSkillObj.SetActive(true);
		// floorBetween 2 shows the formatted amount from preStageWindow, and other values show the
		// raw GetState number.
		if(GlobalParam.floorBetween == 2){
			getSkillLabel.text = "x"+GlobalParam.NumChangeString(preStageWindow.GetSkillPoint(GlobalParam.areaID));
		}else{
			getSkillLabel.text = "x"+GetState.GetSkillPoint(GlobalParam.areaID).ToString();
		}
		
		soundControoler.SoundPlay(30);
	}
	private void ShowGetPrestagePoint(){
		getPrestageLabel.gameObject.SetActive(true);
		soundControoler.SoundPlay(30);
	}
	
	//リザルトでのリバトルボタン
	public void ReBattleButton(){
		// The scene loads about 2s after the press: 1s until ChangeSean, then 1s of fade.
		GlobalParam.nowStep = GlobalParam.STEP.MENUE;
		GlobalParam.menuOpenFlg = true;
		Invoke("ChangeSean",1f);
		// Clearing the flag lets the next case-2 win play its full sequence again.
		PlayerPrefs.SetInt("LoseBattleFlg",0);			
	}
	
	
}
