/*
 * Turns numeric IDs and values into coloured, localized description strings for abilities and
 * skills. BuildAbirtyText formats a value the caller passes in. BuildSkillText reads its base
 * numbers from the static SkillData.SkillDatas and ItemData.ShotAttackDatas tables and scales them
 * by level. Both pick Japanese when GlobalParam.langage is 0 and English for any other value. Both
 * wrap each number in [ffee88]...[-], NGUI colour markup that tints the number and then restores
 * the previous colour. Neither method keeps state, so they can be called in any order.
 */
using UnityEngine;

/// <summary>
/// Holds only static methods, and none of them touch the component instance, so they can be called
/// without one in the scene.
/// </summary>
public class AbirtyText : MonoBehaviour {


	/// <summary>
	/// Returns the text for ability ID with value koukaNum, scaled per case. IDs 0, 1 and 52 divide
	/// by 100, ID 9 divides by 10, and most others show the value as is. An ID outside 0 to 53
	/// matches no case and returns an empty string.
	/// </summary>
	public static string BuildAbirtyText(int ID, float koukaNum){
		string abirtyText = string.Empty;

		// Any nonzero langage selects the English switch below. A case added to only one switch
		// leaves the other language returning an empty string for that ID.
		if(GlobalParam.langage == 0){
			switch(ID){
			case 0://ＨＰ上昇
				// The value is in hundredths of a percent: 1550 shows as 15.5%, since koukaNum is
				// a float and the division keeps the fraction.
				abirtyText = "HP [ffee88]+"+(koukaNum/100)+"%[-]";
				break;
			case 1://攻撃力上昇
				abirtyText = "攻撃力 [ffee88]+"+(koukaNum/100)+"%[-]";
				break;
			case 2://ダメージカット率
				// From here the value is already a percentage and is printed unchanged, so 12
				// shows as +12%.
				abirtyText = "ダメージカット率 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 3://移動速度
				abirtyText = "移動速度 [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 4://攻撃速度
				abirtyText = "攻撃速度 [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 5://復活速度
				abirtyText = "復活速度 [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 6://能力発動確率上昇
				abirtyText = "スキル発動率 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 7://能力クールタイム短縮
				// The minus sign is written into the text before the number, so a value of 15
				// reads -15%.
				abirtyText = "スキルリキャストタイム [ffee88]-"+(koukaNum)+"%[-]";
				break;
			case 8://能力強化
				abirtyText = "スキル威力 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 9://クリティカル攻撃発生率上昇
				// The value is in tenths of a percent: 25 shows as 2.5%.
				abirtyText = "クリティカル発生率 [ffee88]+"+(koukaNum/10)+"%[-]";
				break;
			case 10://HPが回復し続ける(2秒に１回)
				abirtyText = "２秒毎にHP[ffee88]"+(koukaNum)+"%[-]回復";
				break;
			case 11://デバフ系状態異常無効
				abirtyText = "[ffee88]"+(koukaNum)+"%[-]の確率で状態異常・デバフ効果を無効化する";
				break;
			case 12://祝福ダメージカット率上昇
				abirtyText = "精霊の祝福中、ダメージカット率 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 13://祝福攻撃力上昇
				abirtyText = "精霊の祝福中、攻撃力 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 14://祝福回復量増加
				abirtyText = "精霊の祝福の回復量 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 15://祝福スキルリキャスト短縮
				abirtyText = "精霊の祝福中、スキルリキャスト速度 [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 16://祝福攻撃速度増加
				abirtyText = "精霊の祝福中、攻撃速度 [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 17://祝福スキル威力増加
				abirtyText = "精霊の祝福中、スキル威力 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 18://X回攻撃する単体範囲の剣撃
				// The stored value counts down from 10, so the shown attack count is 10 minus it:
				// 3 becomes every 7 attacks. koukaNum is a by-value parameter, so overwriting it
				// does not reach the caller.
				koukaNum = 10 - koukaNum;
				// The multiplier ignores koukaNum and comes from column 4 of a fixed
				// ShotAttackDatas row: 106 here, and 107 to 111 in the next five cases. It is a
				// bonus over 100, so a stored 150 gives (100 + 150) / 100 = 2.5x normal attack.
				float AttackKoka = (100f + ItemData.ShotAttackDatas[106,4]) / 100;
				// The multiplier prints in the float's default format, so 2.5 reads 2.5 and 2.0
				// reads 2.
				abirtyText = "[ffee88]"+koukaNum+"[-]回攻撃するたびに、通常攻撃の[ffee88]"+AttackKoka+"[-]倍のダメージを複数回与える剣撃を放つ";
				break;
			case 19://X回攻撃する全体範囲魔法攻撃
				koukaNum = 10 - koukaNum;
				float AttackKoka2 = (100f + ItemData.ShotAttackDatas[107,4]) / 100;
				abirtyText = "[ffee88]"+koukaNum+"[-]回攻撃するたびに、通常攻撃の[ffee88]"+AttackKoka2+"[-]倍のダメージを複数回与える範囲攻撃を放つ";
				break;
			case 20://X回攻撃する対象単体攻撃
				koukaNum = 10 - koukaNum;
				float AttackKoka3 = (100f + ItemData.ShotAttackDatas[108,4]) / 100;
				abirtyText = "[ffee88]"+koukaNum+"[-]回攻撃するたびに、敵単体に通常攻撃の[ffee88]"+AttackKoka3+"[-]倍のダメージを与える攻撃を放つ";
				break;
			case 21://X回攻撃する全体範囲爆発攻撃
				koukaNum = 10 - koukaNum;
				float AttackKoka4 = (100f + ItemData.ShotAttackDatas[109,4]) / 100;
				abirtyText = "[ffee88]"+koukaNum+"[-]回攻撃するたびに、通常攻撃の[ffee88]"+AttackKoka4+"[-]倍のダメージを複数回与える攻撃を放つ";
				break;
			case 22://X回攻撃する周囲範囲の剣撃
				koukaNum = 10 - koukaNum;
				float AttackKoka5 = (100f + ItemData.ShotAttackDatas[110,4]) / 100;
				abirtyText = "[ffee88]"+koukaNum+"[-]回攻撃するたびに、自分の周りの敵に通常攻撃の[ffee88]"+AttackKoka5+"[-]倍のダメージを複数回与える攻撃を放つ";
				break;
			case 23://X回攻撃する全体範囲の魔法攻撃
				koukaNum = 10 - koukaNum;
				float AttackKoka6 = (100f + ItemData.ShotAttackDatas[111,4]) / 100;
				abirtyText = "[ffee88]"+koukaNum+"[-]回攻撃するたびに、通常攻撃の[ffee88]"+AttackKoka6+"[-]倍のダメージを複数回与える範囲攻撃を放つ";
				break;
			case 24://確率でダメージを半減・邪悪特性に効果大
				abirtyText = "[ffee88]"+(koukaNum)+"%[-]の確率で敵の攻撃を半減する";
				break;
			case 25://確率でゴールド回収・金に執着する特性に効果大
				abirtyText = "敵攻撃時、[ffee88]"+(koukaNum)+"%[-]の確率でゴールドを奪う";
				break;
			case 26:
				abirtyText = "戦闘不能になった時、[ffee88]"+(koukaNum)+"%[-]の確率でその場で復活する";
				break;
			case 27://確率で即死・暗殺者特性に効果大
				abirtyText = "敵攻撃時、[ffee88]"+(koukaNum)+"%[-]の確率でその敵を即死させる";
				break;
			case 28://確率で敵の通常攻撃の回避率上昇・盗賊特性に効果大
				abirtyText = "[ffee88]"+(koukaNum)+"%[-]の確率で敵の攻撃を回避する";
				break;
			case 29://確率でスキルクールタイムを回復・魔導師特性に効果大
				abirtyText = "スキル発動時、[ffee88]"+(koukaNum)+"%[-]の確率でそのスキルをリキャストする";
				break;
			case 30://ブースト時間が伸びる・覚醒したライナー　特性に効果大
				// The unit here is seconds, not percent.
				abirtyText = "ブースト時間 [ffee88]+"+(koukaNum)+"[-]秒";
				break;
			case 31://アレックス能力アップ
				abirtyText = "アレックスのHPと攻撃力を[ffee88]"+(koukaNum)+"%[-]UPする";
				break;
			case 32://レイチェル能力アップ
				abirtyText = "レイチェルのHPと攻撃力を[ffee88]"+(koukaNum)+"%[-]UPする";
				break;
			case 33://カイン能力アップ
				abirtyText = "カインのHPと攻撃力を[ffee88]"+(koukaNum)+"%[-]UPする";
				break;
			case 34://アルミリア能力アップ
				abirtyText = "アルミリアのHPと攻撃力を[ffee88]"+(koukaNum)+"%[-]UPする";
				break;
			case 35://アヤメ能力アップ
				abirtyText = "アヤメのHPと攻撃力を[ffee88]"+(koukaNum)+"%[-]UPする";
				break;
			case 36://ヴェイル能力アップ
				abirtyText = "ヴェイルのHPと攻撃力を[ffee88]"+(koukaNum)+"%[-]UPする";
				break;
			case 37://拘束時間があがり、複数獲得
				abirtyText = "アプリ非起動時の獲得ゴールド [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 38://確率でドロップ金額アップ
				// The tenfold factor is fixed text; only the chance comes from koukaNum.
				abirtyText = "敵を倒した時、[ffee88]"+(koukaNum)+"%[-]の確率で獲得ゴールドが10倍になる";
				break;
			case 39://確率で勲章獲得可能
				abirtyText = "獲得ゴールド [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 40://複数獲得の効果獲得
				abirtyText = "獲得する勲章の数が[ffee88]"+(koukaNum)+"%[-]増える";
				break;
			case 41://レベルアップ金額引き下げ
				abirtyText = "ユニットのレベルアップにかかるゴールドが [ffee88]"+(koukaNum)+"%[-]減る";
				break;
			case 42://魔法威力アップ
				abirtyText = "精霊魔法の威力 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 43://魔法チャージ速度アップ
				abirtyText = "魔力チャージ速度 [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 44://大魔法の魔力ボーナスアップ
				abirtyText = "精霊の大魔法の効果 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 45://勲章、武器の効果アップ
				abirtyText = "武器の効果 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 46://勲章、防具の効果アップ
				abirtyText = "防具の効果 [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 47://エリア移動時、ダメージを与える
				// koukaNum is the share of the party's average attack dealt to every enemy, so 50
				// reads 50%.
				abirtyText = "エリア開始時にパーティメンバーの平均攻撃力の[ffee88]"+(koukaNum)+"%[-]のダメージを敵全体に与える";
				break;
			case 48://雑魚モンスター減少
				// The unit here is a count of monsters, printed as N体 inside the colour tag.
				abirtyText = "最高到達エリアまで出現する雑魚モンスターの数が[ffee88]"+(koukaNum)+"体[-]減る";
				break;
			case 49://雑魚モンスター復活速度減少
				abirtyText = "雑魚モンスターの復活速度 [ffee88]-"+(koukaNum)+"%[-]";
				break;
			case 50://ボスモンスターのＨＰ減少
				abirtyText = "ボスモンスターのHP [ffee88]-"+(koukaNum)+"%[-]";
				break;
			case 51://強敵バトルの制限時間アップ
				// The unit is seconds, placed inside the colour tag.
				abirtyText = "強敵バトルの制限時間 [ffee88]+"+(koukaNum)+"秒[-]";
				break;
			case 52://複数の勲章効果UP
				// Same hundredths scale as IDs 0 and 1: 2000 shows as 20%.
				abirtyText = "HPと攻撃力 [ffee88]+"+(koukaNum / 100)+"%[-]";
				break;
			case 53://魔法ファイアストーム習得
				// Fixed text; koukaNum is not used.
				abirtyText = "精霊魔法でLv4の[ffee88]ファイアストーム[-]が使えるようになる";
				break;
			}
		} else {
			// The English texts mirror the Japanese switch case by case with the same value
			// scaling, so a change to a scale in one has to be repeated in the other.
			switch(ID){
			case 0://ＨＰ上昇　// TRANSE ALREADY
				abirtyText = "Increases HP by [ffee88]"+(koukaNum/100)+"%[-]";
				break;
			case 1://攻撃力上昇 // TRANSE ALREADY
				abirtyText = "Increases ATK by [ffee88]"+(koukaNum/100)+"%[-]";
				break;
			case 2://ダメージカット率 // TRANSE ALREADY
				abirtyText = "Reduces damage taken by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 3://移動速度 // TRANSE ALREADY
				abirtyText = "Move Speed [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 4://攻撃速度 // TRANSE ALREADY
				abirtyText = "Attack Speed [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 5://復活速度
				abirtyText = "Resurrection speed [ffee88]"+(koukaNum)+"%[-]UP";
				break;
			case 6://能力発動確率上昇
				abirtyText = "Skill activation rate [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 7://能力クールタイム短縮 // TRANSE ALREADY
				abirtyText = "Reduces skill recast time by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 8://能力強化 // TRANSE ALREADY
				abirtyText = "Increases skill strength by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 9://クリティカル攻撃発生率上昇 // TRANSE ALREADY
				// Tenths again: 25 shows as 2.5%.
				abirtyText = "Increases critical hit rate by [ffee88]"+(koukaNum/10)+"%[-]";
				break;
			case 10://HPが回復し続ける(2秒に１回) // TRANSE ALREADY
				// The 2-second interval is fixed text; only the percentage is the value.
				abirtyText = "Recovers [ffee88]"+(koukaNum)+"%[-] of HP every 2 seconds";
				break;
			case 11://デバフ系状態異常無効 // TRANSE ALREADY
				abirtyText = "Evades status ailments and debuffs [ffee88]"+(koukaNum)+"%[-] of the time";
				break;
			case 12://祝福ダメージカット率上昇 // TRANSE ALREADY
				abirtyText = "Spirit blessing reduces damage taken by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 13://祝福攻撃力上昇 // TRANSE ALREADY
				abirtyText = "Spirit blessing increases attack power by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 14://祝福回復量増加 // TRANSE ALREADY
				abirtyText = "Spirit blessing restores [ffee88]"+(koukaNum)+"%[-] more HP";
				break;
			case 15://祝福スキルリキャスト短縮 // TRANSE ALREADY
				abirtyText = "Spirit blessing reduces skill recast time by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 16://祝福攻撃速度増加 // TRANSE ALREADY
				abirtyText = "Spirit blessing increases attack speed by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 17://祝福スキル威力増加 // TRANSE ALREADY
				abirtyText = "Spirit blessing Increases skill strength by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 18://X回攻撃する単体範囲の剣撃 // TRANSE ALREADY
				// Same countdown as the Japanese branch: 4 becomes Every 6 attacks.
				koukaNum = 10 - koukaNum;
				// Reads the same fixed row as Japanese case 18, so both languages show the same
				// multiplier.
				float AttackKoka = (100f + ItemData.ShotAttackDatas[106,4]) / 100;
				abirtyText = "Every [ffee88]"+koukaNum+"[-] attacks, makes an area attack that hits multiple times for [ffee88]"+AttackKoka+"x[-] normal damage";
				break;
			case 19://X回攻撃する全体範囲魔法攻撃 // TRANSE ALREADY
				koukaNum = 10 - koukaNum;
				float AttackKoka2 = (100f + ItemData.ShotAttackDatas[107,4]) / 100;
				abirtyText = "Every [ffee88]"+koukaNum+"[-] attacks, makes an area attack that hits multiple times for [ffee88]"+AttackKoka2+"x[-] normal damage";
				break;
			case 20://X回攻撃する対象単体攻撃 // TRANSE ALREADY
				koukaNum = 10 - koukaNum;
				float AttackKoka3 = (100f + ItemData.ShotAttackDatas[108,4]) / 100;
				abirtyText = "Every [ffee88]"+koukaNum+"[-] attacks, makes a normal attack for [ffee88]"+AttackKoka3+"x[-] normal damage on one enemy";
				break;
			case 21://X回攻撃する全体範囲爆発攻撃 // TRANSE ALREADY
				koukaNum = 10 - koukaNum;
				float AttackKoka4 = (100f + ItemData.ShotAttackDatas[109,4]) / 100;
				abirtyText = "Every [ffee88]"+koukaNum+"[-] attacks, makes an area attack that hits multiple times for [ffee88]"+AttackKoka4+"x[-] normal damage";
				break;
			case 22://X回攻撃する周囲範囲の剣撃 // TRANSE ALREADY
				koukaNum = 10 - koukaNum;
				float AttackKoka5 = (100f + ItemData.ShotAttackDatas[110,4]) / 100;
				abirtyText = "Every [ffee88]"+koukaNum+"[-] attacks, makes an area attack that hits multiple times for [ffee88]"+AttackKoka5+"x[-] normal damage";
				break;
			case 23://X回攻撃する全体範囲の魔法攻撃 // TRANSE ALREADY
				koukaNum = 10 - koukaNum;
				float AttackKoka6 = (100f + ItemData.ShotAttackDatas[111,4]) / 100;
				abirtyText = "Every [ffee88]"+koukaNum+"[-] attacks, makes an area attack that hits multiple times for [ffee88]"+AttackKoka6+"x[-] normal damage";
				break;
			case 24://確率でダメージを半減・邪悪特性に効果大 // TRANSE ALREADY
				abirtyText = "Reduces damage taken by half [ffee88]"+(koukaNum)+"%[-] of the time";
				break;
			case 25://確率でゴールド回収・金に執着する特性に効果大 // TRANSE ALREADY
				abirtyText = "Steals gold [ffee88]"+(koukaNum)+"%[-] of the time when attacking an enemy";
				break;
			case 26:// TRANSE ALREADY
				abirtyText = "Revives instantly when defeated [ffee88]"+(koukaNum)+"%[-] of the time";
				break;
			case 27://確率で即死・暗殺者特性に効果大 // TRANSE ALREADY
				abirtyText = "Kills an enemy instantly with an attack [ffee88]"+(koukaNum)+"%[-] of the time";
				break;
			case 28://確率で敵の通常攻撃の回避率上昇・盗賊特性に効果大 // TRANSE ALREADY
				abirtyText = "Evades enemy attacks [ffee88]"+(koukaNum)+"%[-] of the time";
				break;
			case 29://確率でスキルクールタイムを回復・魔導師特性に効果大 // TRANSE ALREADY
				abirtyText = "Skills recast instantly upon use [ffee88]"+(koukaNum)+"%[-] of the time";
				break;
			case 30://ブースト時間が伸びる・覚醒したライナー　特性に効果大 // TRANSE ALREADY
				abirtyText = "Boost time [ffee88]+"+(koukaNum)+"[-] sec.";
				break;
			case 31://アレックス能力アップ // TRANSE ALREADY
				abirtyText = "Raises Alex's HP and ATK by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 32://レイチェル能力アップ // TRANSE ALREADY
				abirtyText = "Raises Rachel's HP and ATK by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 33://カイン能力アップ // TRANSE ALREADY
				abirtyText = "Raises Cain's HP and ATK by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 34://アルミリア能力アップ // TRANSE ALREADY
				abirtyText = "Raises Milia's HP and ATK by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 35://アヤメ能力アップ // TRANSE ALREADY
				abirtyText = "Raises Ayame's HP and ATK by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 36://ヴェイル能力アップ // TRANSE ALREADY
				abirtyText = "Raises Johan's HP and ATK by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 37://拘束時間があがり、複数獲得 // TRANSE ALREADY
				abirtyText = "[ffee88]+"+(koukaNum)+"%[-] to the amount of gold earned when the app is not open";
				break;
			case 38://確率でドロップ金額アップ // TRANSE ALREADY
				abirtyText = "[ffee88]"+(koukaNum)+"%[-] chance to increase gold earned by 10 fold";
				break;
			case 39://確率で勲章獲得可能 // TRANSE ALREADY
				abirtyText = "Increases the number of gold collected by [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 40://複数獲得の効果獲得 // TRANSE ALREADY
				abirtyText = "Increases the number of medals collected by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 41://レベルアップ金額引き下げ // TRANSE ALREADY
				abirtyText = "Reduces gold required for unit level up by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 42://魔法威力アップ // TRANSE ALREADY
				abirtyText = "Raises spirit spell strength by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 43://魔法チャージ速度アップ // TRANSE ALREADY
				abirtyText = "Increases magic charge speed by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 44://大魔法の魔力ボーナスアップ // TRANSE ALREADY
				abirtyText = "Increases spirit ability effectiveness by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 45://勲章、武器の効果アップ // TRANSE ALREADY
				abirtyText = "Increases effect of weapons by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 46://勲章、防具の効果アップ // TRANSE ALREADY
				abirtyText = "Increases effect of Armor by  [ffee88]+"+(koukaNum)+"%[-]";
				break;
			case 47://エリア移動時、ダメージを与える // TRANSE ALREADY
				abirtyText = "When starting an area, all enemies take damage equal to [ffee88]"+(koukaNum)+"%[-] of the party's average attack power";
				break;
			case 48://雑魚モンスター減少 // TRANSE ALREADY
				// This is a count, not a percent, so no % is printed.
				abirtyText = "[ffee88]"+(koukaNum)+"[-] fewer weak enemies will appear in all areas up to the last one you have reached";
				break;
			case 49://雑魚モンスター復活速度減少 // TRANSE ALREADY
				abirtyText = "Decreases weak enemy revive speed by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 50://ボスモンスターのＨＰ減少 // TRANSE ALREADY
				abirtyText = "Decreases boss's HP by [ffee88]"+(koukaNum)+"%[-]";
				break;
			case 51://強敵バトルの制限時間アップ // TRANSE ALREADY
				abirtyText = "Increases boss battle time limit by [ffee88]"+(koukaNum)+" sec.[-]";
				break;
			case 52://複数の勲章効果UP // TRANSE ALREADY
				abirtyText = "Increases HP and ATK by [ffee88]"+(koukaNum / 100)+"%[-]";
				break;
			case 53://魔法ファイアストーム習得 // TRANSE ALREADY
				// Fixed text; koukaNum is not used.
				abirtyText = "Allows you to cast [Lv. 4 Firestorm] spirit magic";
				break;
			}
		}
		return abirtyText;
	}

	/// <summary>
	/// Builds the description of skill ID at the given level, followed by a second line with the
	/// recast time. Most damage skills show a multiplier of normal attack. Buffs, heals and debuffs
	/// reset koukaNum to a plain percentage without the 100 offset.
	/// </summary>
	public static string BuildSkillText(int ID, int level){
		string skillText = string.Empty;
		float koukaNum = 0;
		// This is read before the switch for every ID, so ID has to be a valid row of
		// SkillData.SkillDatas even when no case matches. An unmatched ID yields only the recast
		// line.
		int recastTime = SkillData.SkillDatas[ID,3];
		// The default damage multiplier in percent: 100 plus column 4 of the ShotAttackDatas row
		// that column 0 of the skill row points to.
		koukaNum = 100f + ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
		// Level 1 and below keep the base value; each level above 1 adds column 8 of the skill
		// row. For example, base 50, step 10 and level 3 give 100 + 50 + 2 × 10 = 170, shown as
		// 1.7x.
		if(level > 0){
			koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
		}
		
		if(GlobalParam.langage == 0){
			switch(ID){
			case 0://敵単体通常スキル
				skillText = "敵単体に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与える";
				break;
			case 1://自分のhp回復
				// Heal and buff cases recompute koukaNum from the same column 4 without the 100
				// offset but with the same per-level step, so the value reads as a plain
				// percentage: base 20, step 5, level 2 gives 25%.
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "自分のHPを[ffee88]"+koukaNum+"%[-]回復する";
				break;
			case 2://自分＋周囲の攻撃力アップ
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "自分と周囲にいる味方の攻撃力が[ffee88]"+koukaNum+"%[-]上昇する";
				break;
			case 3://前方単体範囲スキル
				skillText = "大地を切り裂く剣撃で、前方の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与える";
				break;
			case 4://対象単体全弾命中スキル
				// Uses column 5 instead of column 4 and no 100 offset, then still divides by 100
				// for the multiplier, so a stored 80 at level 1 reads 0.8x.
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],5];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				// The arrow count of 3 is fixed text and does not come from the tables.
				skillText = "通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与える弓矢を3本連続で放つ";
				break;
			case 5://単体麻痺スキル
				skillText = "通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与え、確率で敵を麻痺させる矢を放つ";
				break;
			case 6://貫通スキル
				skillText = "竜巻をまとった矢を放ち、前方の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを複数回与える";
				break;
			case 7://範囲デバフ防御
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				// Two numbers come from one row. The damage multiplier is 100 plus column 5, the
				// same at every level. The slow percentage is column 4 plus the level step
				// computed above.
				skillText = "範囲内の敵に通常攻撃の[ffee88]"+(100+ItemData.ShotAttackDatas[ SkillData.SkillDatas[ID,0],5]) / 100+"[-]倍のダメージを与え、確率で攻撃速度を[ffee88]"+koukaNum+"%[-]遅くする";
				break;
			case 8://防御バフ
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "自分のダメージカット率が[ffee88]"+koukaNum+"%[-]増加する";
				break;
			case 9://自分によりそっている予測攻撃
				skillText = "自分の周囲の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを複数回与える";
				break;
			case 10://範囲デバフ２
				// Negates both the base and the per-level step before display: a stored -20 with
				// step -5 at level 3 reads 20 + 10 = 30%.
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4] * -1;
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8] * -1;
				}
				skillText = "自分の周囲の敵の攻撃力を[ffee88]"+koukaNum+"%[-]下げる";
				break;
			case 11://範囲麻痺デバフ
				skillText = "自分の周囲の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与え、確率で麻痺させる";
				break;
			case 12://単体回復
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "一人のHPを[ffee88]"+koukaNum+"%[-]回復する";
				break;
			case 13://範囲回復
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "一定範囲内の味方のHPを[ffee88]"+koukaNum+"%[-]回復し、状態異常を治す";
				break;
			case 14://味方防御アップ
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "一定範囲内の味方のダメージカット率を[ffee88]"+koukaNum+"%[-]増加する";
				break;
			case 15://範囲味方継続回復
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				// The 5-second duration is fixed text; only the percentage comes from the tables.
				skillText = "5秒間、一定範囲内の味方のHPを[ffee88]"+koukaNum+"%[-]回復し続ける";
				break;
			case 16://味方攻撃力アップ
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				// The single value is printed twice, once for the attack rise and once for the
				// damage-cut rise.
				skillText = "自分の攻撃力が[ffee88]"+koukaNum+"%[-]上昇し、ダメージカット率が[ffee88]"+koukaNum+"%[-]増加する";
				break;
			case 17://前方範囲貫通スキル
				skillText = "前方の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを複数回与える";
				break;
			case 18://ＨＰ吸収スキル
				// The drain share comes from column 5 and is cast to int, dropping any fraction,
				// and it does not scale with level. It is printed outside the colour tags, unlike
				// the multiplier.
				int ryou = (int)ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],5];
				skillText = "敵単体に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与え、与えたダメージの" + ryou + "%分、自分のHPを回復する";
				break;
			case 19://前方範囲貫通ＨＰ吸収スキル
				// Same int cast and level-independent share as case 18.
				int ryou2 = (int)ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],5];
				skillText = "前方の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを複数回与え、与えたダメージの" + ryou2 + "%分、自分のHPを回復する";
				break;
			case 20://前方範囲単体
				skillText = "前方の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与える";
				break;
			case 21://範囲封印スキル
				skillText = "一定範囲内の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与え、確率でスキルを封印する";
				break;
			case 22://範囲貫通スキル
				skillText = "一定範囲内の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを複数回与える";
				break;
			case 23://範囲混乱スキル
				skillText = "一定範囲内の敵に通常攻撃の[ffee88]"+koukaNum/100+"[-]倍のダメージを与え、確率で混乱させる";
				break;
			}
			// Appended after the switch for every ID, matched or not. The \n starts a new line,
			// and [adffff] colours the recast time, which comes from column 3 of the skill row, in
			// seconds.
			skillText = skillText + "\n[adffff]リキャストタイム:" + recastTime + "秒[-]";
		}else{// ENG
			// Same cases and value formulas as the Japanese switch, so a formula changed there has
			// to be changed here too.
			switch(ID){
			case 0://敵単体通常スキル // ENG
				skillText = "Does [ffee88]"+koukaNum/100+"x[-] normal damage to a single enemy";
				break;
			case 1://自分のhp回復 // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Restores [ffee88]"+koukaNum+"%[-] of the hero's own HP";
				break;
			case 2://自分＋周囲の攻撃力アップ // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Raises the attack power of the hero and all nearby allies by [ffee88]"+koukaNum+"%[-]";
				break;
			case 3://前方単体範囲スキル // ENG
				skillText = "Does [ffee88]"+koukaNum/100+"x[-] normal damage to enemies in front with an earth-rending sword attack";
				break;
			case 4://対象単体全弾命中スキル // ENG
				// Column 5 with no offset, as in Japanese case 4.
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],5];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Shoots 3 consecutive arrows that do [ffee88]"+koukaNum/100+"x[-] normal damage";
				break;
			case 5://単体麻痺スキル // ENG
				skillText = "Shoots an arrow that does [ffee88]"+koukaNum/100+"x[-] normal damage and has a chance of paralyzing an enemy";
				break;
			case 6://貫通スキル // ENG
				skillText = "Shoots a tornado arrow that hits enemies in front multiple times for [ffee88]"+koukaNum/100+"x[-] normal damage";
				break;
			case 7://範囲デバフ防御 // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				// As in Japanese case 7, the multiplier comes from column 5 without level scaling
				// and the slow percentage from column 4 with it.
				skillText = "Does [ffee88]"+(100+ItemData.ShotAttackDatas[ SkillData.SkillDatas[ID,0],5]) / 100+"x[-] normal damage to enemies in an area and has a chance of slowing their attack speed by [ffee88]"+koukaNum+"%[-]";
				break;
			case 8://防御バフ // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Reduces damage taken by [ffee88]"+koukaNum+"%[-]";
				break;
			case 9://自分によりそっている予測攻撃 // ENG
				skillText = "Hits nearby enemies multiple times for [ffee88]"+koukaNum/100+"x[-] normal damage";
				break;
			case 10://範囲デバフ２ // ENG
				// Same sign flip as Japanese case 10: a stored -20 reads 20 at level 1.
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4] * -1;
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8] * -1;
				}
				skillText = "Reduces the attack power of nearby enemies by [ffee88]"+koukaNum+"%[-]";
				break;
			case 11://範囲麻痺デバフ // ENG
				skillText = "Does [ffee88]"+koukaNum/100+"x[-] normal damage to nearby enemies and has a chance of paralyzing them";
				break;
			case 12://単体回復 // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Restore one hero's HP by [ffee88]"+koukaNum+"%[-]";
				break;
			case 13://範囲回復 // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Restores [ffee88]"+koukaNum+"%[-] of the HP of allies in an area and cures their status ailments";
				break;
			case 14://味方防御アップ // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Reduces the damage taken by allies in an area by [ffee88]"+koukaNum+"%[-]";
				break;
			case 15://範囲味方継続回復 // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Continuously restores the HP of allies in an area in [ffee88]"+koukaNum+"%[-] increments for 5 seconds";
				break;
			case 16://味方攻撃力アップ // ENG
				koukaNum = ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],4];
				if(level > 0){
					koukaNum += (level - 1) * SkillData.SkillDatas[ID,8];
				}
				skillText = "Increases the hero's attack power by [ffee88]"+koukaNum+"%[-] and reduces damage taken by [ffee88]"+koukaNum+"%[-]";
				break;
			case 17://前方範囲貫通スキル // ENG
				skillText = "Hits enemies in front multiple times for [ffee88]"+koukaNum/100+"x[-] normal damage";
				break;
			case 18://ＨＰ吸収スキル // ENG
				// Truncated to int and independent of level, as in the Japanese text.
				int ryou = (int)ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],5];
				skillText = "Hits a single enemy for [ffee88]"+koukaNum/100+"x[-] normal damage and restores " + ryou + "% of damage done to the caster as HP";
				break;
			case 19://前方範囲貫通ＨＰ吸収スキル // ENG
				int ryou2 = (int)ItemData.ShotAttackDatas[SkillData.SkillDatas[ID,0],5];
				skillText = "Hits enemies in front multiple times for [ffee88]"+koukaNum/100+"x[-] normal damage and restores " + ryou2 + "% of damage done to the caster as HP";
				break;
			case 20://前方範囲単体 // ENG
				skillText = "Hits a single enemy in front for [ffee88]"+koukaNum/100+"x[-] normal damage";
				break;
			case 21://範囲封印スキル // ENG
				skillText = "Does [ffee88]"+koukaNum/100+"x[-] normal damage in an area and has a chance of disabling their skills";
				break;
			case 22://範囲貫通スキル // ENG
				skillText = "Hits enemies in front multiple times for [ffee88]"+koukaNum/100+"x[-] normal damage";
				break;
			case 23://範囲混乱スキル // ENG
				skillText = "Does [ffee88]"+koukaNum/100+"x[-] normal damage in an area and has a chance of confusing them";
				break;
			}

			// The English recast line is appended the same way.
			skillText = skillText + "\n[adffff]Recast time : " + recastTime + " sec.[-]";
		}
		
		
		
		// For an unmatched ID the result starts with the newline, since skillText was still empty
		// when the recast line was added.
		return skillText;
	}

	
}
