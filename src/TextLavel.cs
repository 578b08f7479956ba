/*
 * Configures a floating combat label on its own GameObject, showing a formatted number or a fixed
 * word for a hit, buff, status or outcome. ShowText is the only entry point. It writes to the
 * UILabel, UnitHUD and TweenScale components on the same object, so all three must be attached.
 * The type argument picks the case, and num supplies either the shown number or the sign that
 * decides UP versus DOWN. Each case sets a mode, and a color is chosen from it at the end.
 */
using UnityEngine;


public class TextLavel : MonoBehaviour {

	/// <summary>
	/// Indexed by mode, which reaches 10 in the shown cases, so this array needs at least 11
	/// entries or the final color lookup throws.
	/// </summary>
	public Color[] color;

	/// <summary>
	/// A type with no matching case leaves the text and motion unchanged and falls through to
	/// color[0].
	/// </summary>
	public void ShowText (double num, int type) {
		// Selects the color slot. Several cases share a slot: mode 2 is used for both buffs and
		// critical hits.
		int mode = 0;
		// Font-size multiplier; only the critical case changes it from 1.
		float mag = 1.0f;

		switch(type){

		//ダメージ表示
		//--------MISSの時------------
		case -1:GetComponent<UILabel>().text = "MISS";
			GetComponent<UnitHUD>().moveType = 3;
			// Only the MISS case schedules this object's own destruction, 0.8 seconds later.
			Destroy(gameObject,0.8f);

						mode = 8;
			break;

			//-------通常ダメージ--------
		case 0:
			GetComponent<UILabel>().text = GlobalParam.NumChangeString(num);
			GetComponent<UILabel>().fontSize = GetComponent<UILabel>().fontSize;
			GetComponent<TweenScale>().PlayForward();
			GetComponent<UnitHUD>().moveType = 1;
			break;

			//-----攻撃時の回復------
		case 1:
			GetComponent<UILabel>().text = GlobalParam.NumChangeString(num);
			GetComponent<UILabel>().fontSize = GetComponent<UILabel>().fontSize;
			GetComponent<TweenScale>().PlayForward();
			GetComponent<UnitHUD>().moveType = 2;
			mode = 1;
			break;

			//バステ、バフ
		//攻撃数値UP DOWNの時---------
		case 3:
			// Any value that is not strictly positive counts as a decrease. For example, num 0
			// shows "ATK DOWN" with moveType 3 and mode 3.
			if(num > 0){
				GetComponent<UILabel>().text = "ATK UP";
				GetComponent<UnitHUD>().moveType = 2;
				mode = 2;
			}else{
				GetComponent<UILabel>().text = "ATK DOWN";
				GetComponent<UnitHUD>().moveType = 3;
				mode = 3;
			}
			break;

			
			//防御数値UP DOWNの時---------
		case 4:
			if(num > 0){
				GetComponent<UILabel>().text = "DEF UP";
				GetComponent<UnitHUD>().moveType = 2;
				mode = 2;
			}else{
				GetComponent<UILabel>().text = "DEF DOWN";
				GetComponent<UnitHUD>().moveType = 3;
				mode = 3;
			}
			break;
			
			
			//速度数値UP DOWNの時---------
		case 5:
			if(num > 0){
				GetComponent<UILabel>().text = "SPEED UP";
				GetComponent<UnitHUD>().moveType = 2;
				mode = 2;
			}else{
				GetComponent<UILabel>().text = "SPEED DOWN";
				GetComponent<UnitHUD>().moveType = 3;
				mode = 3;
			}
			break;

			//攻撃速度数値UP DOWNの時
		case 6:
			if(num > 0){
				GetComponent<UILabel>().text = "ATTACK\nSPEED UP";
				GetComponent<UnitHUD>().moveType = 2;
				mode = 2;
			}else{
				GetComponent<UILabel>().text = "ATTACK\nSPEED DOWN";
				GetComponent<UnitHUD>().moveType = 3;
				mode = 3;
			}
			break;
			
			
			//攻撃＆防御UP DOWNの時
		case 7:
			if(num > 0){
				GetComponent<UILabel>().text = "ATK & DEF\nUP";
				GetComponent<UnitHUD>().moveType = 2;
				mode = 2;
			}else{
				GetComponent<UILabel>().text = "ATK & DEF\nDOWN";
				GetComponent<UnitHUD>().moveType = 3;
				mode = 3;
			}
			break;
			
			
			//攻撃＆行動速度UP DOWNの時
		case 8:
			if(num > 0){
				GetComponent<UILabel>().text = "ATTACK & MOVE\nSPEED UP";
				GetComponent<UnitHUD>().moveType = 2;
				mode = 2;
			}else{
				GetComponent<UILabel>().text = "ATTACK & MOVE\nSPEED DOWN";
				GetComponent<UnitHUD>().moveType = 3;
				mode = 3;
			}
			break;
			
			//状態異常 マヒ毒　混乱　封印
			//マヒ
		case 11:
			// A langage value of 0 selects the Japanese text; any other value selects the English
			// text. The same check is repeated in the later status and outcome cases.
			if(GlobalParam.langage == 0){
 				GetComponent<UILabel>().text = "マヒ";
 			}else{
				GetComponent<UILabel>().text = "Paralysis";
			}
			GetComponent<UnitHUD>().moveType = 3;
			mode = 4;
			break;

			//混乱
		case 12:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "混乱";
			}else{
				GetComponent<UILabel>().text = "confusion";
			}
			GetComponent<UnitHUD>().moveType = 3;
			mode = 5;
			break;

			//封印
		case 13:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "封印";
			}else{
				GetComponent<UILabel>().text = "sealed";
			}
			GetComponent<UnitHUD>().moveType = 3;
			mode = 6;
			break;

			//毒
		case 14:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "毒";
			}else{
				GetComponent<UILabel>().text = "Poison";
			}
			GetComponent<UnitHUD>().moveType = 3;
			mode = 7;
			break;

			//クリティカル　
		case 15:

			GetComponent<UILabel>().text = GlobalParam.NumChangeString(num);
			mag = 2.0f;
			mode = 2;
			// This multiplies the label's current size, so a 24 becomes 48. Calling ShowText with
			// type 15 again on the same label would double it again.
			GetComponent<UILabel>().fontSize = (int)(GetComponent<UILabel>().fontSize * mag);
			GetComponent<TweenScale>().PlayForward();
			GetComponent<UnitHUD>().moveType = 1;

			break;


			//行動後の処理表示
		case 16:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "レジスト";
			}else{
				GetComponent<UILabel>().text = "RESIST";
			}
			GetComponent<UnitHUD>().moveType = 1;
			mode = 9;
			break;

		case 17:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "ガード";
			}else{
				GetComponent<UILabel>().text = "GUARD";
			}
			GetComponent<UnitHUD>().moveType = 1;
			mode = 9;
			break;

		case 18:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "回避";
			}else{
				GetComponent<UILabel>().text = "AVOID";
			}
			GetComponent<UnitHUD>().moveType = 1;
			mode = 9;
			break;

		case 19:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "復活";
			}else{
				GetComponent<UILabel>().text = "RESURRECT";
			}
			GetComponent<UnitHUD>().moveType = 2;
			mode = 1;
			break;

		case 20:
			if(GlobalParam.langage == 0){
				GetComponent<UILabel>().text = "デス";
			}else{
				GetComponent<UILabel>().text = "DEATH";
			}
			GetComponent<UnitHUD>().moveType = 3;
			mode = 10;
			break;



		}
		// The color is applied after the switch so that every case, including one with no match,
		// gets its color from the same lookup.
		GetComponent<UILabel>().color = color[mode];
	}
}
