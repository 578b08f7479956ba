/*
 * Keeps game-wide state in static fields on a MonoBehaviour, so every script reads and writes one
 * shared copy without holding an instance, and the values last across scene loads while the app
 * runs. Some fields get defaults here, and arrays declared without an initializer stay null until
 * something assigns them. Three helpers sit beside the state: one turns a gold amount into display
 * text, one reads a saved number from PlayerPrefs, and one computes an average from a level.
 */
using UnityEngine;



public class GlobalParam : MonoBehaviour {

	/// <summary>
	/// Game states held in nowStep and nextStep; NONE is -1, so it lies outside the run of real
	/// states that starts at TITLE = 0.
	/// </summary>
	public enum STEP
	{
		NONE=-1,
		TITLE=0,
		BATTLELOSE,
		BATTLEWIN,
		GAMESTART,
		MOVE,
		BATTLE,
		BATTLESTANDY,
		BATTLEEND,
		STOP,
		TIMEOVER,
		QUESTCLEAR,
		JUGEWAIT,
		WINMOVE,
		MENUE,
		TURTREAL,
		/// <summary>
		/// NUM is 15, the count of states from TITLE to TURTREAL, so it can size a per-state array
		/// rather than serve as a state.
		/// </summary>
		NUM,
	}



	//初期化
	//スキルの攻撃力
	public static int[] skillPowerBunas;
	//現在の状態
	public static STEP nowStep;
	//次の状態
	public static STEP nextStep;
	//言語
	public static int langage;
	//サウンドフラグ
	public static bool audioFlg;
	//広告リワードフラグ
	public static bool adTorejyarFlg;
	//持っているゴールド
	public static double haveGold;
	public static double haveSkillPoint;
	//振れるポイント
	public static int developPoint;
	public static bool WindowOpenFlg;
	public static bool WindowOpenFlg2;
	public static bool WindowOpenFlg3;
	public static bool WindowOpenFlg4;
	//そろえるポイントがいくつあるか
	public static int allSellGold;
	//ゴールドのプラス値
	public static int goldPlus;
	//演出開始フラグ
	public static bool showEffectFlg;
	//マップウィンドウが開いているかどうかのフラグ
	public static bool mapWindowFlg;
	//ダンジョンをクリアした値
	public static int dansionBunasNum;
	//エリアＩＤ
	public static int areaID;
	//ホームに戻ってくるか
	public static bool RetrunHomeFlg;
	//ドラゴン座標
	public static Vector3 EnemyBossPos;
	//登録しているか
	public static bool singInFlg;
	//カントリーレベル
	public static int countryLevel;
	//EXPボーナス
	public static float EXPBunas;
	//味方の攻撃位置
	public static int playerPartyNum=6;
	//敵の攻撃位置
	public static float EnemyEndPosX=5;
	//自軍が移動できる範囲
	public static float PlayerEndPosX=-14;
	//ストーリーミッションIDを記録用
	public static int storyMissonID;
	//プレイヤーのドラゴン座標
	public static Vector3 PlayerBossPos=new Vector3(-15.5f,0,3.8f);
	//敵のドラゴン座標
	public static Vector3 EnemyBossDefaltPos=new Vector3(-3,0,3.8f);
	//静止モードの最終エリアの値
	public static int prestageArea=50;
	//所持金のフロアが進むこと
	public static int floorBetween=1;
	//ユニットの能力
	public static int[,] unitAbrty=new int[6,30];
	//静止モードの能力
	public static int[] prestageAbrty=new int[54];
	//組み合わせの能力
	public static int[] formationAbirty=new int[52];
	//基本のユニット数
	public static int baseUnitNum=8;
	//魔法（ここから下）が復活する時間
	public static double[] magicRetyageTime=new double[3];
	//チュートリアルのフラグ
	public static bool tyutorealFlg;
	//チュートリアルのＩＤ
	public static int tyutorealID;
	public static int assalutNunitBetween=5; 
	public static int DragonBattleNum=25;
	public static float enemyObjMargin=6.5f;
	//ボスフラグ
	public static bool BossFlg;
	//演出フラグ
	public static bool prestageFlg;
	//メニューが開いているかどうかのフラグ
	public static bool menuOpenFlg;
	public static float addHPHealTime=0;
	public static float HPHealTime=0.1f;
	public static bool arratWindowOopenFlg;
	//ゴールドの時間
	public static float goldRasuTime;
	//花火の時間
	public static float bomFextivalTime;
	//花火の撃つまでの回数
	public static int bomCount;
	//遠距離を倒した数
	public static int waveNum;
	public static float gameSpeed=1;
	//組み合わせの演出フラグ
	public static bool formationFlg;
	//コストの早くする用の時間格納
	public static float addCostTime;
	//スプラッシュのダメージ
	public static double splashDamage;
	//バーストの時間
	public static float burstTime;
	//装備中の武器のレベルを入れる
	public static int tmpItemLevel;
	//フェード演出中？
	public static bool adShowFlg;
	//メンバーを追加するかの確認
	public static bool addMemberFlg;
	//インターステシャルフラグ
	public static bool interSticalFlg;
	//ログインボーナス
	public static bool loginBunasFlg;
	public static bool StartEventFlg;
	public static bool overItemFlg;
	//新着の処理
	public static bool torejyarNewFlg;
	//演出が流れている間のみ移動停止
	public static int[] instanceTextCount=new int[2];
	//現在のコスト
	public static int nowCost;
	//限界のコスト
	public static int maxCost;
	//選択しているキャラ
	public static int choiceUnit;
	//召喚されているユニットの数
	public static int[] instanceUnitNum;
	//プレイヤー、敵側のベースの状態
	public static int[] baseState;
	public static int killCount;
	//メダルをとった回数
	public static int rank;
	//砲台レベル
	public static int cannonLevel;
	//召喚を復活させる時間
	public static float[] unitRecoverTime;
	//4それぞれの回復時間に入れる時間
	public static float[] addUnitRecoverTime;
	public static float playerFlontPos=-100;
	public static int dopParUP;
	public static int nowUnitNum;
	public static int maxUnitNum;
	/// <summary>
	/// Both elements start as zero vectors until assigned.
	/// </summary>
	public static Vector3[] defaltGrandPos=new Vector3[2];
	//能力開放
	public static int maxPartyNum=6;
	//徐々に強くするがわのフラグ
	public static bool CallUnitModeFlg;
	public static int gameTime=400;
	public static int nowEnemyTotalCost;
	public static int maxEnemyTotalCost;
	public static int maxHaveItemNum=50;
	public static int maxItemDataNum=65;
	public static int itemHaveNum;
	public static int youseiTime;
	//ゴールドの取得数を返す
	public static string NumChangeString(double value){
		// Flooring first stops the "0" format below from rounding up, so 1234.9 becomes "1234"
		// rather than "1235".
		value=System.Math.Floor(value);//小数点切り捨てる
		// The "0" custom format writes every integer digit with no exponent, so large amounts
		// reach BigNumberUtil as a plain digit string.
		string numText = BigNumberUtil.ToBigNumber(value.ToString("0"));
		return numText;
	}
	
	//string文字をdobleにして返す
	public static double  ChangeStringNum(string dataName){
		// PlayerPrefs.GetString returns an empty string for a missing key, and the check below
		// turns that into 0.
		string  numTex = PlayerPrefs.GetString(dataName);
		double value=0;
		if(numTex!=string.Empty){
			// double.Parse uses the current culture and throws on text that is not a number, so
			// the saved string must be in a parsable form.
			value = double.Parse(numTex);
		}
		return value;
	}
	
	
	//平均ダメージを返す
	public static float getAvarageNum(float min,float addNum,int level){
		// Divides by 2 before multiplying by level, all in float; for min 10, addNum 2 and level 3
		// this gives (10 + 2*2) / 2 * 3 = 21.
		float avarageNum = (min+addNum*(level-1))/2*level;
		// Level 1 is forced to 0 after the formula, which would otherwise give min / 2.
		if(level==1){
			avarageNum=0;
		}
		return avarageNum;
	}

	
	
}
