/*
 * Grants bonus rewards. GetNormalBunas gives gold directly; the ad path first rolls a reward type
 * in ShowAdBunas and shows its localized text, ShowAdMoviewButton loads the rewarded video, and
 * CallGetAdBunas grants the rolled reward. adBunasType, adGold and adMedalNum carry the roll to
 * the grant, while AdMovieShowFlg blocks a second load until the grant or a new roll clears it.
 * Gold grants raise GlobalParam.haveGold, play a short burst of coin sounds from a coroutine,
 * spawn a coin effect and show a message.
 */
using UnityEngine;
using System.Collections;

public class YouseiWindow : MonoBehaviour
{
    public GameObject youseiWindow;
    
    public SoundController soundController;
    
    public GameControoler gameControoler;
    
    public UILabel text;

    /// <summary>
    /// Reward amounts fixed by the last ShowAdBunas roll and paid out by GetAdBunas.
    /// </summary>
    private double adGold;
    private double adMedalNum;

    /// <summary>
    /// Reward kind rolled by ShowAdBunas: 0 gold, 1 medals, 2 diamonds.
    /// </summary>
    private int adBunasType;

    public bool AdMovieShowFlg;

    public GameObject[] adLoadObj;
    
    public BattleView battleView;

    public ParkWindowControoler parkWindowControoler;

    /// <summary>
    /// Coin sounds to play and sounds played so far, both shared with GetGoldSoundPlay.
    /// </summary>
    private int goldCount = 0;

    private int count = 0;
    
    private string[] TextJP = new string[]
        {
            "[ffee88]勲章[-]が[00ffde]3個[-]もらえます！"
        };

    public void GetNormalBunas()
    {
        // Fifteen times the area's base enemy gold; the ad gold reward uses forty-five times,
        // three times as much.
        double getGold = GetState.GetEnemyGold(GlobalParam.areaID, 0) * 15;

        GetGold(getGold);

        soundController.SoundPlay(23);

        // Every granted bonus, plain or ad, advances this mission counter by one.
        PlayerPrefs.SetInt("GiftMissonProgress7", PlayerPrefs.GetInt("GiftMissonProgress7") + 1);
    }

    public void ShowAdBunas()
    {
        AdMovieShowFlg = false;

        // Range(0, 100) gives 0 to 99, so gold is chosen 65% of the time, medals 10% (65 to 74)
        // and diamonds 25% (75 to 99).
        int rand = Random.Range(0, 100);

        string str = string.Empty;

        if (rand < 65)
        {
            adBunasType = 0;

            adGold = GetState.GetEnemyGold(GlobalParam.areaID, 0) * 45;

            if (GlobalParam.langage == 0)
            {
                // Display floors the amount, while GetGold adds the unfloored value to haveGold.
                str = "[ffee88]" + GlobalParam.NumChangeString(System.Math.Floor(adGold)) + "ゴールド[-]";
            }
            else
            {
                str = "[ffee88]" + GlobalParam.NumChangeString(System.Math.Floor(adGold)) + " Gold[-]";
            }
        }
        else if (rand < 75)
        {
            adBunasType = 1;

            // Twice the skill points for the stored mission progress, with a floor of 10, e.g. 3
            // points give 6, raised to 10.
            adMedalNum = GetState.GetSkillPoint(PlayerPrefs.GetInt("GiftMissonProgress8")) * 2;

            if (adMedalNum < 10)
            {
                adMedalNum = 10;
            }

            if (GlobalParam.langage == 0)
            {
                str = "[ffee88]勲章が" + adMedalNum + "個[-]";
            }
            else
            {
                str = "[ffee88]" + adMedalNum + " medals[-]";
            }
        }
        else
        {
            adBunasType = 2;

            if (GlobalParam.langage == 0)
            {
                str = "[ffee88]奇跡のダイヤが30個[-]";
            }
            else
            {
                str = "[ffee88]30 Miracle diamonds[-]";
            }
        }

        // langage 0 selects the Japanese text, any other value the English text.
        if (GlobalParam.langage == 0)
        {
            text.text = "今動画を見ると\n\n" + str + "\n\nもらえます!";
        }
        else
        {
            text.text = "If you watch the video ad now, you can get " + str + "!";
        }
    }

    public void ShowAdMoviewButton()
    {
        // The flag makes repeated presses load only one ad; GetAdBunas or a new roll clears it.
        if (!AdMovieShowFlg)
        {
            GoogleMobileAd.LoadRewardedVideo();
            adLoadObj[0].SetActive(true);
            adLoadObj[1].SetActive(true);
            youseiWindow.SetActive(false);
            AdMovieShowFlg = true;
        }

    }

    public void CallGetAdBunas()
    {
        // The grant runs 0.5 seconds after the call rather than at once.
        Invoke("GetAdBunas", 0.5f);
    }

    private void GetAdBunas()
    {
        string str = string.Empty;

        switch (adBunasType)
        {
            case 0:
                GetGold(adGold);
                break;

            case 1:
                GetMedal();
                break;

            case 2:
                // Diamonds are stored as ParkPoint in PlayerPrefs.
                PlayerPrefs.SetInt("ParkPoint", PlayerPrefs.GetInt("ParkPoint") + 30);

                if (GlobalParam.langage == 0)
                {
                    str = "[ffcc00]奇跡のダイヤを 30個[-] 獲得";
                }
                else
                {
                    str = "Receive [ffcc00]30 Miracle diamonds[-]";
                }

                battleView.ShowFreeText(str, 1);
                break;

            case 3:
                PlayerPrefs.SetInt("HaveTorejyar", PlayerPrefs.GetInt("HaveTorejyar") + 2);

                if (GlobalParam.langage == 0)
                {
                    str = "トレジャーボックス 2個 獲得";
                }
                else
                {
                    str = "Receive 2 Treasure Boxes";
                }

                break;
        }

        soundController.SoundPlay(23);

        gameControoler.CallShowYouseiButton();

        PlayerPrefs.SetInt("GiftMissonProgress7", PlayerPrefs.GetInt("GiftMissonProgress7") + 1);

        AdMovieShowFlg = false;
    }

    private void GetMedal()
    {
        // The new medal total is saved to PlayerPrefs as a string.
        GlobalParam.haveSkillPoint += adMedalNum;

        PlayerPrefs.SetString("HaveSkillPoint", GlobalParam.haveSkillPoint.ToString());

        string str = string.Empty;

        if (GlobalParam.langage == 0)
        {
            str = "[ffcc00]勲章を " + adMedalNum + "個[-] 獲得";
        }
        else
        {
            str = "Receive [ffcc00]" + adMedalNum + " medals[-]";
        }

        battleView.ShowFreeText(str, 1);
    }

    private void GetGold(double gold)
    {
        // Resetting both counters before starting gives five coin sounds per gold grant.
        goldCount = 5;
        count = 0;

        GlobalParam.haveGold += gold;

        // Started by name so GetGoldSoundPlay can stop itself by the same name.
        StartCoroutine("GetGoldSoundPlay");

        string str = string.Empty;

        if (GlobalParam.langage == 0)
        {
            str = "[ffcc00]" + GlobalParam.NumChangeString(System.Math.Floor(gold)) + "ゴールド[-] 獲得";
        }
        else
        {
            str = "Receive [ffcc00]" + GlobalParam.NumChangeString(System.Math.Floor(gold)) + " Gold[-]";
        }


        GameObject goldInstance = (GameObject)Instantiate(parkWindowControoler.goldObj,
                                                                    parkWindowControoler.goldObj.transform.position,
                                                                    parkWindowControoler.goldObj.transform.rotation);

        // The coin effect removes itself after 2 seconds.
        Destroy(goldInstance, 2);

        battleView.ShowFreeText(str,1);
    }

    private IEnumerator GetGoldSoundPlay()
    {
        while (true)
        {
            // One coin sound every 0.1 seconds until count reaches goldCount, then the coroutine
            // stops itself.
            if (count < goldCount)
            {
                soundController.SoundPlay(15);
                count++;
            }
            else
            {
                StopCoroutine("GetGoldSoundPlay");
            }

            yield return new WaitForSeconds(0.1f);
        }
    }


    private void GetMP()
    {
        string str = string.Empty;

        if (GlobalParam.langage == 0)
        {
            str = "MP 25 回復";
        }
        else
        {
            str = "Refill 25 Magic Power";
        }
    }
}
