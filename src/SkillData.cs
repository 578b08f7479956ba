using UnityEngine;

// Skill and great-magic tables.
public class SkillData : MonoBehaviour {

	// Row = skill id (= the player unit id that learns it; every monster uses 0). 0 shot (ShotAttackDatas row),
	// 1 0 fires the unit's skill shot / 1 acts on itself / 2 hits the current target, 2 0 while attacking / 1 while
	// moving / 2 both, 3 recast s, 4 target search radius x10 (0 none), 5 0 skill motion / else attack motion,
	// 6 search offset x10, 7 use chance %, 8 power per level above 1.
	public static int[,] SkillDatas = new int[,] {
		{4, 2, 0, 8, 0, 1, 0, 40, 10},	//Power Strike
		{5, 1, 2, 20, 0, 0, 0, 50, 5},	//First Aid
		{6, 0, 2, 25, 40, 0, 0, 40, 5},	//Rally
		{7, 0, 0, 12, 30, 1, 0, 40, 10},	//Earth Slash
		{8, 1, 0, 10, 0, 1, 0, 50, 10},	//Triple Shot
		{9, 0, 0, 15, 60, 1, 0, 40, 10},	//Paralyze Arrow
		{10, 0, 0, 15, 60, 1, 0, 40, 10},	//Tornado Arrow
		{11, 0, 0, 20, 60, 1, 0, 30, -5},	//Slow Rain
		{12, 1, 2, 20, 0, 0, 0, 40, 5},	//Iron Wall
		{13, 0, 0, 12, 20, 0, 0, 40, 10},	//Cross Slash
		{14, 0, 0, 20, 20, 0, 0, 30, -5},	//War Cry
		{15, 0, 0, 18, 20, 0, 0, 30, 10},	//Shock Wave
		{16, 0, 2, 10, 40, 0, 0, 60, 5},	//Heal
		{17, 0, 2, 20, 40, 0, 0, 50, 5},	//Holy Light
		{18, 0, 2, 25, 40, 0, 0, 40, 5},	//Protect
		{19, 0, 2, 25, 40, 0, 0, 40, 1},	//Sanctuary
		{20, 1, 2, 20, 0, 0, 0, 40, 5},	//Shadow Stance
		{21, 0, 0, 12, 30, 1, 0, 40, 10},	//Blade Storm
		{22, 2, 0, 10, 0, 1, 0, 40, 10},	//Life Steal
		{23, 0, 0, 15, 30, 1, 0, 40, 10},	//Vampire Edge
		{24, 1, 0, 15, 0, 0, 0, 40, 0},	//Chain Cast
		{25, 0, 0, 18, 60, 0, 0, 30, 10},	//Seal
		{26, 0, 0, 15, 60, 0, 0, 40, 10},	//Thunderstorm
		{27, 0, 0, 20, 60, 0, 0, 30, 10},	//Confusion
	};

	// Row = great magic (0 beam, 1 gold rush, 2 magic burst): col 2 cooldown s; cols 0-1 unread.
	public static int[,] MagicDatas = new int[,] { {0, 0, 180}, {0, 0, 300}, {0, 0, 300} };

	// Skill names by skill id.
	public static string[] SkillNameJp = new string[] {
		"パワーストライク", "ファーストエイド", "鼓舞", "大地斬", "トリプルショット", "パラライズアロー",
		"トルネードアロー", "スロウレイン", "鉄壁", "クロススラッシュ", "ウォークライ", "ショックウェーブ",
		"ヒール", "ホーリーライト", "プロテクト", "サンクチュアリ", "影の構え", "乱れ斬り",
		"吸血斬り", "ヴァンパイアエッジ", "連続詠唱", "封印", "サンダーストーム", "コンフュージョン",
	};
	public static string[] SkillNameEn = new string[] {
		"Power Strike", "First Aid", "Rally", "Earth Slash", "Triple Shot", "Paralyze Arrow",
		"Tornado Arrow", "Slow Rain", "Iron Wall", "Cross Slash", "War Cry", "Shock Wave",
		"Heal", "Holy Light", "Protect", "Sanctuary", "Shadow Stance", "Blade Storm",
		"Life Steal", "Vampire Edge", "Chain Cast", "Seal", "Thunderstorm", "Confusion",
	};
}
