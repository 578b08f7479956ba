/*
 * Runs a yes/no confirmation dialog whose behaviour depends on an event number. InstanceJugeButton
 * stores the event and three parameters, shows the dialog and sets the message text for events 1
 * and 2. YesButton and NoButton hide the dialog and branch on the same stored event, so
 * InstanceJugeButton must run first. For event 1, a confirmed purchase deducts skill points, saves
 * them and starts a flash effect. About two seconds later EndSkillEff refreshes the unit views and
 * calls CloseWindow. While effFlg is set, both buttons ignore event 1.
 */
using UnityEngine;

public class JugeButtonController : MonoBehaviour {
	//Descision Button.
	public UILabel yesButtonLabel;
	public UILabel noButtonLabel;
	public UILabel messegeTextLabel;
	public SoundController soundControoler;
	public GameObject	arratWindow;
	
	/// <summary>
	/// Selects the branch in InstanceJugeButton, YesButton, NoButton and CloseWindow, and only
	/// InstanceJugeButton assigns it.
	/// </summary>
	private int	nowEvent;			//	Deklare Event Number.
	
	public GameObject[]	button;
	/// <summary>
	/// param1 indexes unit data (UnitNameJp, UnitDatas) and param2 indexes the party slot
	/// (playerCharacterControoler, unitSprite, startMemberID).
	/// </summary>
	private int				param1;
	private int				param2;
	/// <summary>
	/// Cost compared against and subtracted from GlobalParam.haveSkillPoint for event 1.
	/// </summary>
	private double			param3;
	public UnitDetealWindow unitDetealWindow;
	public GameObject	itemWindowBackSeet;
	public UnitPlate unitPlate;
	public PreStageWindow	preStageWindow;
	private bool			NoHideJugeFlg;
	public GameObject	flashEff;
	/// <summary>
	/// True from SkillPowerUpEff until EndSkillEff runs, so repeated clicks cannot buy twice or
	/// close the window mid-effect.
	/// </summary>
	private bool	effFlg;

	//Setting Judge Window UI..
	public void InstanceJugeButton(int eventNum,int _param1,int _param2,double _param3){	//	INSTANTE' JUGE BUTTON.
		soundControoler.SoundPlay (0);
		param1 = _param1;
		param2 = _param2;
		param3 = _param3;
		button[0].SetActive(true);
		button[1].SetActive(true);
		gameObject.SetActive(true);
		nowEvent = eventNum;
		yesButtonLabel.text = " YES";
		noButtonLabel.text = "NO";
		
		switch(nowEvent){
		case 00:
			break;
		case 01:
			// The [ffcc00]…[-] pairs are NGUI colour tags around the cost and the unit name.
			if(GlobalParam.langage == 0) messegeTextLabel.text = "勲章を[ffcc00]" + param3 + "[-]個使って[ffcc00]" + UnitData.UnitNameJp[param1] + "[-]の称号を獲得しますか？";
			else messegeTextLabel.text =  "Use [ffcc00]" + param3 + "[-] medals to get the [ffcc00]" + UnitData.UnitNameEn[param1] + "[-] title?";
			break;
		case 02:
			// The restart area is shown as areaID - 25; for example, areaID 40 displays area 15.
			if(GlobalParam.langage == 0) messegeTextLabel.text = "本当に転生しますか？\n\n[ff0000]※レベルはそのままで\nエリア" + (GlobalParam.areaID - 25) + "から再スタートになります";
			else messegeTextLabel.text = "Are you sure you want to prestige this hero? \n\n[ff0000]* You will go back to area " + (GlobalParam.areaID - 25) + ".[-]";
			break;
		case 03:
			break;
		case 07:
			break;
		case 08:
			break;
		}
	}
	
	public void YesButton(){	// [ YES ] Button Event.
		soundControoler.SoundPlay (1);
		NoHideJugeFlg = false;
		// The dialog is hidden before the switch, whichever event is confirmed.
		gameObject.SetActive(false);

		switch(nowEvent){
		case 00:
			break;
		
		case 01:	//Unit Title Change.
			if(!effFlg){
				// If points are short, nothing is spent and the alert window shows message 2
				// instead.
				if(GlobalParam.haveSkillPoint >= param3){
					unitDetealWindow.unitWindowControoler.unitGenerate.UnitMemberUpData(param2,param1);
					GlobalParam.haveSkillPoint -= param3;
					// Saved as text with ToString rather than as an int or float preference.
					PlayerPrefs.SetString("HaveSkillPoint",GlobalParam.haveSkillPoint.ToString());
					SkillPowerUpEff();
					// CheckMissionBages in MenuControoler reads this counter with GetInt when it
					// counts finished missions.
					PlayerPrefs.SetInt("GiftMissonProgress5",PlayerPrefs.GetInt("GiftMissonProgress5") + 1);
				}else{
					arratWindow.SetActive(true);
					arratWindow.GetComponent<ArratWindow>().ShowText(2);
				}
			}
			break;
		case 02:	//	PRESTAGE.
			preStageWindow.DoPreStage();
			break;
		case 03:
			break;
		case 04:
			break;
		case 05:
			break;
		case 06:
			break;
		case 07:
			break;
		case 09:
			unitPlate.LevelUpDo();
			break;
		}
	}
	
	public void NoButton(){	// [ No ] Button Event..
		NoHideJugeFlg = false;
		soundControoler.SoundPlay (2);
		switch(nowEvent){
		case 00:
			break;
		case 01:
			// During the effect, No does nothing here, because EndSkillEff will call CloseWindow
			// itself.
			if(!effFlg){
				CloseWindow();
			}
			break;
		
		case 02://Prestage Yes/No BUTTON.
			GlobalParam.WindowOpenFlg2 = false;
			break;
		case 04:
			break;
		case 05:
			break;
		case 06:
			break;
		case 09:
			GlobalParam.WindowOpenFlg = false;
			break;
		}
		gameObject.SetActive(false);
	}
	
	private void CloseWindow(){
		NoHideJugeFlg = false;
		switch(nowEvent)	{
		case 01:
			GlobalParam.WindowOpenFlg3 = false;
			gameObject.SetActive(false);
			// Rebuilds the detail plate from the window's own unitID and unitIndex, not from
			// param1 and param2.
			unitDetealWindow.InstanceDetealPlate(unitDetealWindow.unitID,unitDetealWindow.unitIndex);
			break;
		case 03:
			break;
		case 04:
			
			break;
		case 05:
			
			break;
		case 12:
			GlobalParam.WindowOpenFlg = false;
			button[2].SetActive(false);
			break;
		}
	}
	

	private void SkillPowerUpEff(){
		effFlg = true;
		flashEff.SetActive(true);
		flashEff.GetComponent<TweenAlpha>().duration = 1.0f;
		flashEff.GetComponent<TweenAlpha>().PlayForward();
		// Called by name after 2 seconds while the fade tween lasts 1 second, so the flash stays
		// visible for about one more second.
		Invoke("EndSkillEff",2);
		soundControoler.SoundPlay(28);
	}

	private void EndSkillEff(){
		flashEff.SetActive(false);
		effFlg = false;
		// Redraws the detail plate, the slot's character data, its plate and its sprite ("Unit_"
		// plus UnitDatas[param1,0]) for the unit just changed.
		unitDetealWindow.InstanceDetealPlate(param1,param2);
		unitDetealWindow.unitWindowControoler.unitGenerate.playerCharacterControoler[param2].UnitDataUpData();
		unitDetealWindow.unitWindowControoler.InstansePlate(param2,unitDetealWindow.unitWindowControoler.unitGenerate.startMemberID[param2]);
		unitDetealWindow.unitWindowControoler.unitGenerate.unitSprite[param2].spriteName = "Unit_" + UnitData.UnitDatas[param1,0];
		
		// nowEvent is still 1 here, so CloseWindow clears WindowOpenFlg3 and rebuilds the detail
		// plate again.
		CloseWindow();
	}
}
