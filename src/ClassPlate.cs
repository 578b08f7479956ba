/*
 * Shows one unit's class emblem and decides whether pressing it may start a class-up.
 * ShowClassIcon must run first: it stores the unit, slot and rank, then picks one of five states
 * (locked by area progress, title needed, skills needed, already active, or available) and colours
 * the icon, button and label to match. Only the available state sets ButtonFlg. Button checks that
 * flag and a shared window flag, then asks jugeButtonControoler for a confirmation carrying the
 * cost from NeedClassUpPoint.
 */
using UnityEngine;

public class ClassPlate : MonoBehaviour {
	int unitID;
	int maxClassLevel;
	public UILabel classNumLabel;
	public UISprite icon;
	public bool activeFlg;
	public UnitDetealWindow unitDetealWindow;
	public int unLockLevel;
	int unitIndex;
	public UILabel unLockLabel;
	public Color classUpColor;
	public Color defaltColor;
	/// <summary>
	/// True only in the "Title Available" state; Button ignores presses otherwise.
	/// </summary>
	bool ButtonFlg;
	int classRank;

	public void ShowClassIcon(int _unitID,int _unLockLevel,int _unitIndex,int _classRank,bool activeFlg,bool abrtyOkFlg){
		classRank=_classRank;
		this.unitID=_unitID;
		this.unLockLevel=_unLockLevel;
		this.unitIndex=_unitIndex;

		icon.spriteName="emblem_"+unitID;

		// Saved area progress gates everything: with a stored 3 and unLockLevel 4, the final else
		// shows the locked message.
		if(PlayerPrefs.GetInt("GiftMissonProgress8")>=unLockLevel){
			this.gameObject.GetComponent<UIButton>().defaultColor
				=unitDetealWindow.unitWindowControoler.buttonColor[0];
			unLockLabel.gameObject.SetActive(false);
			unLockLabel.color=defaltColor;

			// unitID is 1-based here, hence unitID-1 for startMemberID and the name arrays; a
			// ranked, inactive unit not in this slot needs the title first.
			if(unitDetealWindow.unitWindowControoler.unitGenerate.startMemberID[unitIndex]!=unitID-1
				&&classRank>0&&!activeFlg){

				if(GlobalParam.langage==0){
					unLockLabel.text=UnitData.UnitNameJp[unitID-1]+"\nの称号が必要";
				}else{
					unLockLabel.text="The "+UnitData.UnitNameEn[unitID-1]+" title is required";

				}
				icon.color=unitDetealWindow.unitWindowControoler.buttonColor[1];
				this.gameObject.GetComponent<UIButton>().defaultColor
					=unitDetealWindow.unitWindowControoler.buttonColor[1];
				unLockLabel.gameObject.SetActive(true);
				ButtonFlg=false;

			}else if(!abrtyOkFlg){

				// Reached once the title check passes but abrtyOkFlg is false.
				if(GlobalParam.langage==0){
					unLockLabel.text=UnitData.UnitNameJp[unitID-1]+"\nのスキル取得必須";
				}else{
					unLockLabel.text="All "+UnitData.UnitNameEn[unitID-1]+" skills must be learned";
					
				}
				icon.color=unitDetealWindow.unitWindowControoler.buttonColor[1];
				this.gameObject.GetComponent<UIButton>().defaultColor
					=unitDetealWindow.unitWindowControoler.buttonColor[1];
				unLockLabel.gameObject.SetActive(true);
				ButtonFlg=false;

			}else if(activeFlg){
				// An active class is drawn in the normal colour but cannot be pressed again.
				icon.color=unitDetealWindow.unitWindowControoler.buttonColor[0];
				unLockLabel.gameObject.SetActive(false);
				ButtonFlg=false;
			}else{
				// The only state that makes the emblem pressable.
				icon.color=unitDetealWindow.unitWindowControoler.buttonColor[1];
				unLockLabel.gameObject.SetActive(true);

				if(GlobalParam.langage==0){
					unLockLabel.text="称号獲得\n可能";
				}else{
					unLockLabel.text="Title Available";
				}
				unLockLabel.color=classUpColor;

				ButtonFlg=true;
			}
		}else{
			// Area not yet cleared: dimmed, with the required area number in the label.
			icon.color=unitDetealWindow.unitWindowControoler.buttonColor[1];
			this.gameObject.GetComponent<UIButton>().defaultColor
				=unitDetealWindow.unitWindowControoler.buttonColor[1];
			unLockLabel.gameObject.SetActive(true);
			if(GlobalParam.langage==0){
				unLockLabel.text="エリア"+unLockLevel+"\nクリアで解放";
			}else{
				unLockLabel.text="Unlocked after completing Area "+unLockLevel;
			}
			ButtonFlg=false;
		}
	}

	/// <summary>
	/// Integer halves of fixed totals, e.g. rank 2 gives 3000/2 = 1500; any rank other than 1 to 3
	/// costs 0.
	/// </summary>
	double NeedClassUpPoint(){
		double Point=0;
		switch(classRank){
		case 1:
			Point=1000/2;
			break;
		case 2:
			Point=3000/2;
			break;
		case 3:
			Point=6000/2;
			break;
		}
		return Point;
	}

	public void Button(){
		// Setting WindowOpenFlg3 before opening blocks a second confirmation while one is shown.
		if(!GlobalParam.WindowOpenFlg3&&ButtonFlg){
			GlobalParam.WindowOpenFlg3=true;
			unitDetealWindow.jugeButtonControoler.InstanceJugeButton(1,unitID,unitIndex,NeedClassUpPoint());
		}
	}
}
