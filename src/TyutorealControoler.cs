/*
 * Runs in-game tutorial messages grouped by ID. The text tables hold rows of text, each with the
 * ID of the group it belongs to, in the same order for Japanese and English. CallShowText opens a
 * group: it saves the current step, switches the next step to the tutorial step, raises the global
 * menu and window flags, and shows the group's first row. NextButton and BackButton move one row
 * at a time until they reach a row outside the group, which closes it. Closing restores the step,
 * clears the flags, counts the viewing in PlayerPrefs and, for some groups, shows a pointing hand
 * or schedules the next group.
 */
using UnityEngine;

public class TyutorealControoler : MonoBehaviour {

	/// <summary>
	/// Receives each row's text in the current language.
	/// </summary>
	public UILabel TextLabel;
	/// <summary>
	/// textWindow is shown while a group is open and hidden on close. menuWindow's active state
	/// decides whether the menu flag is cleared a second time shortly after closing.
	/// </summary>
	public GameObject textWindow, menuWindow;
	/// <summary>
	/// Pointing hands shown or hidden per group. Hand 0 appears after group 1 closes and hides when
	/// group 2 opens. Hand 1 appears after group 3 closes and hides when group 4 opens. Hand 3
	/// appears with group 5, hand 4 with group 6 and hand 2 with group 11.
	/// </summary>
	public GameObject[] tyutorealHand;

	/// <summary>
	/// The step that was active before the tutorial opened, put back into nowStep on close.
	/// </summary>
	private GlobalParam.STEP savedStep;

	/// <summary>
	/// True while a group is on screen; further CallShowText calls are ignored until
	/// CloseTyutorealList clears it.
	/// </summary>
	private bool tyutorealFlg;

	public SoundController soundController;

	public MagicIcon[] magicIcon;

	/// <summary>
	/// Set false whenever a group opens and set true 0.2 s after the first row is shown.
	/// </summary>
	private bool clickActive;


	/// <summary>
	/// Invoked 0.1 s after a close when the menu window is inactive, clearing the menu flag once
	/// more after the close switch has already cleared it.
	/// </summary>
	private void Off()
	{
		GlobalParam.menuOpenFlg = false;
	}



	/// <summary>
	/// Each row is {text, group ID}. A group's rows must be contiguous, and this table must keep
	/// the same row order as TyutorealTextEN, because one row index reads both tables. Bracketed
	/// hex codes followed by [-] colour part of the text.
	/// </summary>
	string[,] TyutorealTextJP = new string[,]{
		{"それでは\n魔王に向かって\n進撃を開始しましょう!","0"},
		{"大精霊であるあなたは\n好き勝手に戦う勇者たちを\n時には見守り\n時には手助けをしながら\n勝利へと導いてください","0"},
		{"まずは少しだけ\n戦う勇者の姿を見てみましょう","0"},

		{"なんだか\n少し頼りないですね","1"},
		{"[ffcc00]精霊魔法[-]で\n勇者を助けてあげましょう","1"},
		{"精霊魔法は[ffcc00]地面をタップ[-]するとその場所に使うことができます","1"},
		{"試しに使ってみましょう","1"},


		{"精霊魔法は右下の\n[ffcc00]魔力ゲージ[-]がたまっていないと\n使うことはできません","2"},
		{"魔力ゲージは\n時間で増えていきます","2"},
		{"魔力ゲージが\nいっぱいまでたまると\n[ffcc00]精霊魔法のレベル[-]が上がり\nより強力な魔法が発動します","2"},
		{"むやみに精霊魔法を使うよりも\n精霊魔法のレベルを上げてから使う方が効果は大きいでしょう","2"},
		{"ちなみに\n精霊魔法で与えるダメージは\n[ffcc00]パーティーの平均攻撃力[-]が\nベースになります","2"},

		{"今度は\n[ffcc00]精霊の祝福[-]\nを使って見ましょう","3"},
		{"画面下の勇者のアイコンを\nタップして見てください","3"},

		{"精霊の祝福は\nパーティーメンバーの\n誰か一人に\nかけることができます","4"},
		{"精霊の祝福が\nかかったメンバーは\n[ffcc00]HPが徐々に回復[-]します","4"},
		{"さらに[ffcc00]移動速度や復活速度も\n早める[-]ことができるので\n状況に応じて必要なメンバーに\nかけてあげましょう","4"},
		{"ただし\n精霊の祝福を誰かにかけている間は\n[ffcc00]魔力ゲージのたまりが\n遅くなってしまう[-]ので\n注意してください","4"},
		{"精霊の祝福を解除するには\n祝福中のメンバーのアイコンを\nもう一度タップしてください","4"},
		{"ちなみに\n精霊の祝福に回復するHP量は\n[ffcc00]パーティーの平均HP[-]が\nベースになります","4"},

		{"ゴールドが溜まったら\n勇者のレベルを\n上げてみましょう","5"},
		{"勇者のレベルは\n[ffcc00]ユニット強化画面[-]から\n上げることができます","5"},

		{"最後に\n[ffcc00]精霊の大魔法[-]を\n使って見ましょう","6"},
		{"精霊の大魔法は3つあり\nどれも非常に強力です","6"},
		{"[ffcc00][精霊ビームキャノン][-]\n\n極太のビームキャノンで\n敵を焼き尽くします","6"},
		{"[ffcc00][ゴールドラッシュ][-]\n\n一定時間、敵を攻撃するだけで\nゴールドを獲得できます\n\nまた、敵を倒した時の\nゴールドも増えます","6"},
		{"[ffcc00][マジックバースト][-]\n\n一定時間、精霊魔法の\nチャージ速度が\n恐ろしいほど早くなります","6"},
		{"精霊の大魔法は\n一度使うとしばらくの間\n使えなくなるので\nご利用は計画的に","6"},

		{"あらあら\n\n勇者がやられてしまった\nようですね","7"},
		{"でも大丈夫です","7"},
		{"放っておけば\n彼は勝手に復活します","7"},
		{"なんせ彼は\n勇者なのですから","7"},

		{"強敵との\nバトルになりました","8"},
		{"強敵とのバトルには\n[ffcc00]制限時間[-]があります","8"},
		{"制限時間内に\n強敵を倒せなければ\n敗北になってしまうので\n気をつけてください","8"},

		{"勲章が集まったようです","9"},
		{"勲章は\n[ffcc00]勇者たちのスキルを覚える[-]のに使います","9"},
		{"早速、勇者のスキルを\n何か覚えてみてはどうですか？","9"},
		{"スキルは\n[ffcc00]ユニット強化 → 装備変更[-]\nから覚えられます","9"},

		{"[ffcc00]ブーストボタン[-]が\n使えるようになりました","10"},
		{"ブーストを実行すると\nゲームの進行速度が\n速くなります","10"},
		{"ブーストは最高到達エリアまで\n[ffcc00]無制限[-]に使用できます","10"},
		{"最高到達エリア以降は\n[ffcc00]ブーストタイムを消費[-]して\nブーストします","10"},
		{"消費したブーストタイムは\n[ffcc00]時間で回復[-]します","10"},


		{"あなたが\nアプリで遊んでいない時も\n勇者たちはモンスターと\n戦い続けます","11"},
		{"あなたは\n勇者たちが倒した\nモンスターの分だけ\nゴールドを獲得することが\nできます","11"},

		{"転生できるようになりました","12"},
		{"転生すると\n[ffcc00]25エリア後退[-]してしまいますが勲章をたくさん獲得できます","12"},
		{"エリアがなかなか\nクリアできなくなってきたら\n一度転生すると良いでしょう","12"},
		{"ただし、転生は一度行うと\n[ffcc00]12時間は転生できなくなる[-]ので注意してください","12"},


		{"[ffcc00]エリアスキップ機能[-]が\n解放されました","13"},
		{"エリアスキップ機能は\nアプリを起動していないときでも\n放置時間に応じて\n勇者たちが[ffcc00]勝手にエリアを\nクリアしてくれる[-]機能です","13"},
		{"今の強さでは倒せない\nボスがいるエリアは\nスキップされませんので\nご注意ください","13"}
	};


	/// <summary>
	/// Only column 0 is read from this table, at the index found in the Japanese table, so both
	/// tables need the same rows in the same order.
	/// </summary>
	string[,] TyutorealTextEN = new string[,]{
		{"Ready?\n\nLet's begin our fight against the enemy!","0"},
		{"As the guiding spirit,\nyou must watch over your heroes, who fight by themselves, and guide them to victory.","0"},
		{"First,\n let's take a quick look as your heroes fight.","0"},

		{"Looks like they're not doing too well.","1"},
		{"Let's cast a spirit spell to help out.","1"},
		{"You can tap a spot on the ground to cast a spirit spell there.","1"},
		{"Go ahead and give it a try.","1"},


		{"You can only use spirit magic when you have power left in the magic gauge in the lower-right.","2"},
		{"The magic gauge fills up over time.","2"},
		{"If the magic gauge fills all the way up, the level of the spirit magic will increase and you will cast a stronger spell.","2"},
		{"Rather than casting spells all the time, it's usually more effective to wait for the magic to level up before you cast.","2"},
		{"Spirit magic does damage based on the average attack power of your party.","2"},

		{"Now, let's try using a spirit blessing.","3"},
		{"Tap one of the hero icons on the bottom of the screen.","3"},

		{"A spirit blessing can be cast on one member of your party.","4"},
		{"The HP of a member with a blessing will recover gradually over time.","4"},
		{"Their movement and revival speed will also increase,\nso be sure to use it on your party member who needs it most.","4"},
		{"Be careful though! \n\nWhile a spirit blessing is in effect, the magic gauge will recharge more slowly.","4"},
		{"To remove the spirit blessing,\ntap again on the icon of the hero you blessed.","4"},
		{"Your spirit blessing restores HP based on the average HP of your party.","4"},

		{"After you've earned some gold, try raising the levels of your heroes.","5"},
		{"You can raise a hero's level from the Units screen.","5"},

		{"Finally, let's try using a spirit ability.","6"},
		{"There are three spirit abilities, all extremely powerful.","6"},
		{"[Spirit Beam Cannon]\n\nFries enemies with a giant beam cannon","6"},
		{"[Gold Rush]\n\nFor a limited time, you gain gold just by attacking enemies, and you also gain extra gold when you defeat them","6"},
		{"[Magic Burst]\n\nFor a limited time, your spirit magic gauge charges extremely fast","6"},
		{"After you use a spirit ability, you can't use another one for a little while, so be sure to use them carefully.","6"},

		{"Uh-oh!\n\n Looks like your hero has been defeated.","7"},
		{"Don't worry, though.","7"},
		{"If you leave him alone for a little bit, he will recover.","7"},
		{"After all, he is a hero!","7"},

		{"This is a battle with an enemy boss.","8"},
		{"Boss battles have a time limit.","8"},
		{"Be careful!\n\nIf you don't defeat the boss within the time limit, you will lose the battle.","8"},

		{"It looks like you have collected a medal.","9"},
		{"Medals are used to teach your heroes new skills.","9"},
		{"How about teaching your hero something right now?","9"},
		{"New skills can be learned from the [ffcc00]Units[-] → [ffcc00]Equipment[-] screen.","9"},

		{"Now you can use the Boost button.","10"},
		{"Using Boost makes the game run faster.","10"},
		{"You can use Boost as much as you like up until the last area you have reached.","10"},
		{"Starting with the last area you have reached, using Boost costs Boost Time.","10"},
		{"Your Boost Time recharges over time.","10"},


		{"Your heroes will continue fighting monsters even while you are not playing.","11"},
		{"You will still receive the gold from the monsters they defeat.","11"},

		{"You can now use the prestige system.","12"},
		{"When you prestige you go back 25 areas, but you gain rewards according to how many areas you have completed","12"},
		{"If you are having a hard time getting through a certain area, try prestiging.","12"},
		{"However, you can only prestige once every 12 hours, so be careful","12"},


		{"Area Skip functionality has been unlocked.","13"},
		{"Area Skip is an option that allows the heroes to clear through areas depending on the amount of time the app is left alone without being open.","13"},
		{"However, be aware that you will not be able to use Area Skip to clear areas where you cannot defeat the boss at your current level.","13"}
	};


	/// <summary>
	/// ID of the open group; also the suffix of the PlayerPrefs counter key written on close.
	/// </summary>
	private int nowID;


	/// <summary>
	/// If no row carries groupID, the window still opens and the flag stays set, but the label
	/// keeps whatever text it had.
	/// </summary>
	public void CallShowText(int groupID)
	{
		if (tyutorealFlg == false)
		{
			clickActive = false;

			tyutorealFlg = true;
			nowID = groupID;
			// Every case saves the step, sets nextStep to the tutorial step and raises the four
			// flags before showing text. The cases differ only in which pointing hand they show or
			// hide afterwards.
			switch (nowID)
			{
                case 0:
                    // nowStep is only read here; nextStep is what changes, and CloseTyutorealList
                    // later writes the saved value back into nowStep.
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    // All four flags stay true until CloseTyutorealList resets them.
                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

					InstanceText();
                    break;
                case 1:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();
                    break;
                case 2:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

					InstanceText();

					// Hand 0, shown when group 1 closed, is hidden as group 2 begins.
					tyutorealHand[0].SetActive(false);
                    break;
                case 3:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();
                    break;
                case 4:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();

                    tyutorealHand[1].SetActive(false);
                    break;
                case 5:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();

					// Hand 3 is shown with group 5's text, and no shown close path hides it.
					tyutorealHand[3].SetActive(true);
					             
                    break;
                case 6:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();

					tyutorealHand[4].SetActive(true);

                    break;
                // Group 11 shows hand 2 while its text is up; its close case leaves the hand as it
                // is.
                case 11:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();

					tyutorealHand[2].SetActive(true);
                    break;
			// Groups 7 to 10, 12 and 13, and any other ID, take this path without any hand change.
			default:
                    savedStep = GlobalParam.nowStep;

                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;

                    InstanceText();
                    break;
                }
		}
	}

	/// <summary>
	/// Reached from ShowText when a step leaves the group, or called directly. The open flag is
	/// cleared first, so a scheduled follow-up group is able to open.
	/// </summary>
	public void CloseTyutorealList()
	{
		soundController.SoundPlay (0);

		tyutorealFlg = false;

		// Adds one to the key TrainingTyutorealFlg plus the group ID, for example
		// TrainingTyutorealFlg4. A missing key reads as 0, so the first close stores 1.
		PlayerPrefs.SetInt("TrainingTyutorealFlg"+nowID, PlayerPrefs.GetInt("TrainingTyutorealFlg"+nowID)+1);

		// Every case restores nowStep and clears the menu and window flags; the cases differ only
		// in their follow-up. Group 5 has no case of its own and falls to the default.
		switch (nowID) {
            case 0:
                GlobalParam.nowStep = savedStep;

                // When the menu window is hidden, the menu flag is cleared again 0.1 s later;
                // menuOpenFlg is also cleared immediately below either way.
                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }
	            
                    GlobalParam.menuOpenFlg = false;
	                

                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;

				// Group 0 chains to group 1 ten seconds later through CallTyutoreal1.
				Invoke ("CallTyutoreal1", 10);
                break;
		    case 1:
                GlobalParam.nowStep = savedStep;

                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }

                    GlobalParam.menuOpenFlg = false;
		                

                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;


				// Hand 0 appears once group 1 closes and stays up until group 2 opens.
				tyutorealHand[0].SetActive(true);
                break;
            case 2:
                GlobalParam.nowStep = savedStep;

                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }

                    GlobalParam.menuOpenFlg = false;
		                

                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;

                break;
            case 3:
                GlobalParam.nowStep = savedStep;

                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }

                    GlobalParam.menuOpenFlg = false;
		                

                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;


				// Hand 1 appears once group 3 closes and hides again when group 4 opens.
				tyutorealHand[1].SetActive(true);
                break;
            case 4:
                GlobalParam.nowStep = savedStep;

                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }

                GlobalParam.menuOpenFlg = false;


                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;

                // Group 4 chains to group 5 ten seconds later through CallTyutoreal5.
                Invoke("CallTyutoreal5", 10);
            break;
            case 6:
                GlobalParam.nowStep = savedStep;

                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }

                GlobalParam.menuOpenFlg = false;


                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;



                // After group 6, each of the three magic icons re-runs its CheckMagicDo.
                magicIcon[0].CheckMagicDo();
                magicIcon[1].CheckMagicDo();
                magicIcon[2].CheckMagicDo();
            break;
		    case 11:
                GlobalParam.nowStep = savedStep;

                if (menuWindow.activeSelf == false)
                {
                    Invoke("Off", 0.1f);
                }

                    GlobalParam.menuOpenFlg = false;
		                

                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;


				break;
			default:
           	     GlobalParam.nowStep = savedStep;

	                if (menuWindow.activeSelf == false)
	                {
	                    Invoke("Off", 0.1f);
	                }

	                    GlobalParam.menuOpenFlg = false;
	                

                GlobalParam.WindowOpenFlg = false;
                GlobalParam.WindowOpenFlg2 = false;
                GlobalParam.WindowOpenFlg3 = false;


				break;
		}

        // The window is hidden last; a chained group opened later by Invoke shows it again in
        // InstanceText.
        textWindow.SetActive(false);
	}


    /// <summary>
    /// Invoked by name 0.2 s after a group's first row is shown.
    /// </summary>
    private void ClickActiveFlgOn()
    {
        clickActive = true;
    }


	/// <summary>
	/// Shows the window, then displays the first row whose group column equals nowID. Later rows of
	/// the group are reached with NextButton, which is why a group's rows must be contiguous.
	/// </summary>
	void InstanceText()
	{
		textWindow.SetActive (true);
		for (int i = 0; i < TyutorealTextJP.GetLength (0); i++) {
			// Column 1 is parsed on each pass. For group 2 the first match is index 7, after group
			// 0's three rows and group 1's four.
			if (int.Parse(TyutorealTextJP [i, 1]) == nowID) {
				clickActive = false;

				Invoke("ClickActiveFlgOn",0.2f);
				ShowText (i);
				break;
			}
		}
	}

	/// <summary>
	/// Index of the row on screen; NextButton and BackButton move it by one.
	/// </summary>
	private int nowTextNum;


	/// <summary>
	/// An index out of range, or a row from another group, closes the group instead of showing
	/// text. In group 0 (rows 0 to 2), Next from row 2 reaches row 3, which belongs to group 1, so
	/// the group closes. Back from a group's first row closes it the same way.
	/// </summary>
	void ShowText(int textNum)
	{		
		nowTextNum = textNum;
		if (textNum >= 0 && textNum < TyutorealTextJP.GetLength (0)) {
			if (int.Parse(TyutorealTextJP [textNum, 1]) != nowID) {
				CloseTyutorealList ();
			} else {
                // langage 0 reads the Japanese table; any other value reads the English table at
                // the same index.
                if (GlobalParam.langage == 0)
                {
                    TextLabel.text = TyutorealTextJP[textNum, 0];
                }
                else
                {
                    TextLabel.text = TyutorealTextEN[textNum, 0];
                }

			}	
		} else {
			CloseTyutorealList ();
		}
	}



	/// <summary>
	/// The sound plays after the text step, so a step that closes the group plays sound 0 twice:
	/// once in CloseTyutorealList and once here.
	/// </summary>
	public void NextButton()
	{
		ShowText (nowTextNum + 1);
		soundController.SoundPlay (0);
	}

	public void BackButton()
	{
		ShowText (nowTextNum - 1);
		soundController.SoundPlay (0);
	}



	public void TyutorealTextFinish()
	{
		
	}


	/// <summary>
	/// Invoke targets called by name from CloseTyutorealList, so renaming them silently breaks the
	/// chained groups.
	/// </summary>
	private void CallTyutoreal1()
	{
		CallShowText (1);
	}

	private void CallTyutoreal3()
	{
		CallShowText (3);
	}

	private void CallTyutoreal5()
	{
		CallShowText (5);
	}

}
