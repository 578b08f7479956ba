/*
 * Shows a two-level help screen: a list of topic titles and a paged text window for one topic, in
 * Japanese when GlobalParam.langage is 0 and in English otherwise. Each help row pairs a text with
 * its topic number, stored as a string. ShowTextList finds a topic's first row, and ShowText pages
 * through neighbouring rows, showing back and next only while the adjacent row belongs to the same
 * topic. Paging state lives in nowID and nowTextNum, and both languages are read by the same row
 * index.
 */
using UnityEngine;

public class HelpControoler : MonoBehaviour {
	
	public UILabel TitleLabel;

	public UILabel TextLabel;

	 public GameObject textWindow;

	 public GameObject helpListWindow;

	public GameObject nextButton;

	public GameObject backButton;

	/// <summary>
	/// Holds one label per topic. ShowHelpList indexes both title arrays with it, so it must not
	/// hold more entries than there are titles.
	/// </summary>
	public UILabel[] titleLabel;


	private string[] HelpTitleJP = {"精霊魔法について","精霊大魔法について","精霊の祝福について","強敵バトルについて","勲章について","転生について","精霊の星について","称号について"};

	private string[] HelpTitleEn = {"About a spirit spell","About a spirit ability","About a spirit blessing","About boss battle","About Medals","About prestige","About Spirit Stars","About titles"};


	/// <summary>
	/// Rows of one topic must stay contiguous and in the same order as in HelpTextEn. Navigation
	/// reads topic numbers only from this table, and the English text is fetched by the same row
	/// index.
	/// </summary>
	private string[,] HelpTextJP = { 
		{"地面をタップすると\nその場所に精霊魔法を\n使用することができます",   "0"},
		{"精霊魔法を使うには魔力が必要です",   "0"},
		{"魔力は時間とともに回復します",   "0"},
		{"魔力ゲージがいっぱいになると\n精霊魔法のレベルが上がり\nより強力な魔法攻撃が\n発動できるようになります",   "0"},
		{"精霊魔法で与えるダメージは\nパーティーの平均攻撃力が\nベースとなります",   "0"},

		{"精霊大魔法は右下にある\n大魔法アイコンをタップすることで\n発動できます", "1"},
		{"精霊大魔法は以下の3つがあります", "1"},
		{"[ffcc00][精霊ビームキャノン][-]\n\n極太のビームキャノンで\n敵を焼き尽くします", "1"},
		{"[ffcc00][ゴールドラッシュ][-]\n\n一定時間、敵を攻撃するだけで\nゴールドを獲得できます\n\nまた、敵を倒した時の\nゴールドも増えます", "1"},
		{"[ffcc00][マジックバースト][-]\n\n一定時間、精霊魔法の\nチャージ速度が\n恐ろしいほど早くなる", "1"},
		{"精霊大魔法は一度使用すると\n一定時間使用できなくなります", "1"},


		{"画面下の\nユニットアイコンをタップすると\nそのユニットに精霊の祝福を\n与えることができます", "2"},
		{"精霊の祝福を受けたユニットのHPは\n自動で回復します", "2"},
		{"また\n移動速度や復活速度も上昇します", "2"},
		{"精霊の祝福中に回復するHPの量は\nパーティーのHPの平均値が\nベースとなります", "2"},


		{"一定エリア毎に強敵が出現します", "3"},
		{"強敵との戦いには制限時間があり\n制限時間内に倒すことができなければ敗北となってしまいます", "3"},
		{"勲章は\nユニットがスキルを習得するのに\n使用します", "4"},

		{"勲章はエリアをクリアするか\n転生することで\n獲得することができます", "4"},
		{"エリア50までクリアすると\n転生ができるようになります", "5"},
		{"転生すると25エリア後退しますが、勲章をたくさん獲得できます", "5"},
		{"ただし、転生は一度行うと12時間は転生できなくなるので注意してください", "5"},


		{"精霊の星は\n精霊の力を習得するのに使用します", "6"},
		{"精霊の星は強敵を倒すたびに獲得できます", "6"},
		{"転生で後退したエリアで\n倒した強敵からは\n精霊の星は獲得できませんので\nご注意ください", "6"},

		{"各ユニットは\nそれぞれ4つの称号を持っています", "7"},
		{"新たな称号をアンロックすると\nユニットの能力が大幅に上がるほか\n新しいスキルが\n習得できるようになります", "7"},
		{"称号をアンロックするには\n一定以上のエリアをクリアしており\nかつ現在の称号のスキルを\n全てグレード1以上にする\n必要があります", "7"},




		

	};

	
	private string[,] HelpTextEn = { 
		{"You can tap a spot on the ground to cast a spirit spell there.",   "0"},
		{"Magic power is required in order to use spirit magic.",   "0"},
		{"The magic gauge fills up over time.",   "0"},
		{"If the magic gauge fills all the way up, the level of the spirit magic will increase and you will cast a stronger spell.",   "0"},
		{"Spirit magic does damage based on the average attack power of your party.",   "0"},

		
		{"You can use a spirit ability by tapping one of the spirit ability icons in the power right.", "1"},
		{"There are three spirit abilities.", "1"},
		{"[Spirit Beam Cannon]: Fries enemies with a giant beam cannon", "1"},
		{"[Gold Rush]: For a limited time, you gain gold just by attacking enemies, and you also gain extra gold when you defeat them", "1"},
		{"[Magic Burst]: For a limited time, your spirit magic gauge charges extremely fast", "1"},
		{"After you use a spirit ability, you can't use another one for a little while.", "1"},


		{"You can cast a spirit blessing on a hero by tapping one of the unit icons on the bottom of the screen.", "2"},
		{"The HP of a member with a blessing will recover gradually over time.", "2"},
		{"Their movement and revival speed will also increase.", "2"},
		{"Your spirit blessing restores HP based on the average HP of your party.", "2"},


		{"A boss will appear in each area.", "3"},
		{"If you don't defeat the boss within the time limit, you will lose the battle.", "3"},
		{"Medals are used to teach your heroes new skills.", "4"},

		{"Medals can be gained by completing an area and by using the prestige system.", "4"},
		{"After you have completed Area 50, you will be able to use the prestige system.", "5"},
		{"When you prestige you go back 25 areas, but you gain rewards according to how many areas you have completed", "5"},
		{"However, you can only prestige once every 12 hours, so be careful", "5"},


		{"Spirit Stars are used for upgrading your spirit powers.", "6"},
		{"You can gain Spirit Stars each time you defeat the Boss.", "6"},
		{"In the area retreated by prestage\nFrom the defeated the Boss\nYou can not gain Spirit Stars.", "6"},

		{"Each unit has four titles.", "7"},
		{"In addition to making units much stronger, unlocking new titles also allows them to learn new skills.", "7"},
		{"To unlock a new title, a certain number of areas must be cleared and all of the hero's current skills must be raised to Grade 1.", "7"},





	
	};

	int startNum;
	int nowID;
	int nowTextNum;

	public SoundController soundController;




	public void ShowHelpList(){

		helpListWindow.SetActive(true);

		for(int i=0;i<titleLabel.Length;i++){
			if(GlobalParam.langage == 0){
				titleLabel [i].text = HelpTitleJP [i];
			}else{
				titleLabel [i].text = HelpTitleEn [i];
			}

		}

	}

	public void CloseHelpWindow(){

		
		soundController.SoundPlay(2);

		// Returns from a topic's text to the topic list rather than closing the help screen.
		helpListWindow.SetActive(true);
		textWindow.SetActive(false);

	}

	void InstanceText(int ID){
		startNum = 0;
		nowID = ID;

		helpListWindow.SetActive(false);
		textWindow.SetActive(true);

		if(GlobalParam.langage == 0)
		{
			TitleLabel.text = HelpTitleJP[ID];
		}else
		{
			TitleLabel.text = HelpTitleEn[ID];
		}


		// Worked case: for ID 1, the first five rows belong to topic 0, so the scan stops at row
		// 5. For an ID with no rows, the text window opens with the title, but the text and
		// buttons stay as they were.
		for (int i = 0; i<HelpTextJP.GetLength(0); i++) {
			Debug.Log(ID + " + " + int.Parse(HelpTextJP[i, 1]));
			if(int.Parse(HelpTextJP[i, 1]) == ID){
				startNum = i;

				ShowText(i);
				Debug.Log(ID);
				break;
			}
		}

	}

	void ShowText(int row){


		soundController.SoundPlay(0);

		nowTextNum = row;

		if(GlobalParam.langage == 0)
		{
			TextLabel.text = HelpTextJP[row, 0];			
		}else
		{
			TextLabel.text = HelpTextEn[row, 0];			
		}



		//backボタンの表示コントロール
		if (row != 0) {
			// For row 5 of topic 1, row 4 belongs to topic 0, so back is hidden on a topic's first
			// page.
			if(int.Parse(HelpTextJP[row - 1, 1]) != nowID){
				backButton.SetActive(false);				
			}else{
				backButton.SetActive(true);
			}
		}else{
			backButton.SetActive(false);
		}



		//nextボタンの表示コントロール
		if(row < HelpTextJP.GetLength(0) - 1){
			// The bounds check above keeps row + 1 inside the table. On row 10 the next row is
			// topic 2, so next is hidden on topic 1's last page. On the final row, 27, the bounds
			// check hides it.
			if(int.Parse(HelpTextJP[row + 1, 1]) == nowID){
				nextButton.SetActive(true);		
			}else{
				nextButton.SetActive(false);
			}
		}else{
			nextButton.SetActive(false);
		}

	}

	/// <summary>
	/// NextButton and BackButton step one row from nowTextNum. They stay inside the topic only
	/// because ShowText hides the button at a topic's edge.
	/// </summary>
	public void NextButton(){
		ShowText (nowTextNum + 1);
	}

	public void BackButton(){
		ShowText (nowTextNum - 1);
	}

	public void ShowTextList(int id){
		InstanceText (id);
	}

	public void PrivacyPolicyJump(){
		var url ="http://privacy-policy.example/home/privacy-policy";
		Application.OpenURL(url);
	}



}
