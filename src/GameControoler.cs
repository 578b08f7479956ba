/*
 * Runs the battle screen's timers and bonuses on a MonoBehaviour. At startup it applies one-time
 * PlayerPrefs migrations and starts a 3-second gold save. It drives a boost toggle that doubles
 * Time.timeScale while a stored counter lasts and refills that counter one unit per 20 seconds. It
 * also times a randomly appearing bonus object, a login bonus every 720 minutes, an idle gold
 * reward, and an area skip that advances areaID for time spent away. Elapsed time is measured from
 * DateTime ticks saved as strings in PlayerPrefs, and state is shared through static GlobalParam
 * fields such as menuOpenFlg, nowStep/nextStep, gameSpeed, burstTime and areaID.
 */
using System.Collections;
using System;
using UnityEngine;

public class GameControoler : MonoBehaviour
{

    public UILabel BurstButtonLabel;
    public UIButton burstButtonObj;
    /// <summary>
    /// Index 0 is shown while boost is off and index 1 while it is on; every path here toggles the
    /// two together.
    /// </summary>
    public GameObject[] burstButtonIcon;
    public SoundController soundController;
    /// <summary>
    /// Index 0 colours the idle button, 1 the disabled button when no boost time is left, and 2 the
    /// button while boost runs.
    /// </summary>
    public Color[] buttonColor;
    /// <summary>
    /// Static, so the boost on/off state outlives this component when the scene is reloaded;
    /// CheckBurstButton reads it to resume an active boost.
    /// </summary>
    static bool BurstFlg;
    /// <summary>
    /// Whole 20-second periods elapsed since BurstRetyageTime, computed in CheckBurstButton and
    /// added to the saved boost time.
    /// </summary>
    long burstTime;
    public TyutorealControoler tyutorealControoler;
    public GameObject youseiObj;

    /// <summary>
    /// Static count of consecutive bonus taps that did not open the ad window; each miss raises the
    /// next chance by 25 points.
    /// </summary>
    static int ADMoviewViewCount;
    public YouseiWindow youseiWindow;

    public GameObject loginBunasButton;
    public GameObject loginBunasWindow;
    /// <summary>
    /// Set once the interstitial has been requested for a pending login bonus, so later checks
    /// during this component's lifetime do not request it again.
    /// </summary>
    bool checkLoginBunas;
    public BattleControoler battleControoler;
    public GameObject SleepBunasButton;
    public UnitGenerate unitGenerate;
    public GameObject goldEff;
    public GameObject AreaSkipWindow;
    public UILabel[] areaSkipReword;
    /// <summary>
    /// Holds nowStep at the moment the area skip window opens.
    /// </summary>
    GlobalParam.STEP savedStep;
    public ResultController resultController;

    /// <summary>
    /// Latched on the first AreaSkipButton press, so ChangeSean is called at most once per
    /// component.
    /// </summary>
    bool skipButtonFlg;

    //放置報酬の上限時間
    int limitSleepGold = 720;

    void Awake()
    {

        // One-time migration guarded by the checkTyutorealFlg key: tutorial flags 10 and 12 are
        // marked done if progress 8 is past 26 or 51, and flag 13 is marked done if progress 9 is
        // at least 1.
        if (!PlayerPrefs.HasKey("checkTyutorealFlg")) {
            PlayerPrefs.SetInt("checkTyutorealFlg", 1);
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg10") == 0 && PlayerPrefs.GetInt("GiftMissonProgress8") > 26) {
                PlayerPrefs.SetInt("TrainingTyutorealFlg10", 1);
            }
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg12") == 0 && PlayerPrefs.GetInt("GiftMissonProgress8") > 51) {
                PlayerPrefs.SetInt("TrainingTyutorealFlg12", 1);
            }
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg13") == 0 && PlayerPrefs.GetInt("GiftMissonProgress9") >= 1) {
                PlayerPrefs.SetInt("TrainingTyutorealFlg13", 1);
            }

        }

        // One-time grant of one PrestagePoint per 25 of progress 8; for example, progress 60 adds
        // 60 / 25 = 2 points through integer division.
        if (!PlayerPrefs.HasKey("prestagePointAddFlg")) {
            PlayerPrefs.SetInt("prestagePointAddFlg", 1);
            int addPoint = PlayerPrefs.GetInt("GiftMissonProgress8") / 25;
            PlayerPrefs.SetInt("PrestagePoint", addPoint + PlayerPrefs.GetInt("PrestagePoint"));
            Debug.Log("精霊スター " + addPoint);
        }

        // EndWinCount becomes 1 on every path of CallWincountAdd, so this catch-up runs only once;
        // the 0.1 s delay moves the call out of Awake.
        if (PlayerPrefs.GetInt("EndWinCount") == 0) {
            Invoke("CallWincountAdd", 0.1f);
        }

        // Resets any speed-up left from a previous scene; CheckBurstButton sets the speed again
        // 0.1 s later.
        Time.timeScale = 1.0f;

        // Any system language other than Japanese switches langage to 1, which selects the English
        // branch of every label built in this class.
        if (Application.systemLanguage.ToString() != "Japanese") {
            GlobalParam.langage = 1;
        }

        //スリープタイマー
        if (PlayerPrefs.GetInt("AppSleepMode") == 1) {
            // AppSleepMode 1 keeps the screen awake; any other value returns to the device
            // setting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        } else {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

        // The first launch creates fresh game data and does not start the Save loop; later
        // launches load stats and begin saving every 3 seconds.
        if (!PlayerPrefs.HasKey("OpningEvenEndFlg")) {
            GetState.GameDataInstance();
            PlayerPrefs.SetInt("OpningEvenEndFlg", 1);
        } else {
            GetState.GetPlayerStatsu();
            Invoke("Save", 3);
        }

        //フレーム
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 30;

        // Deferred start-up: the bonus object check after 1 s, the boost button setup after 0.1 s,
        // and the once-per-second bonus countdown immediately.
        Invoke("CallShowYouseiButton", 1);
        Invoke("CheckBurstButton", 0.1f);
        StartCoroutine("YouseiTimeCount");
    }

    void CallWincountAdd()
    {

        // Only players past area 25 get credit: each area from ClearArea upward that the lead unit
        // could win adds one WinCount, stopping at the first failure or after 100 areas.
        if (PlayerPrefs.GetInt("ClearArea") > 25) {
            for (int i = 0; i < 100; i++) {
                // Power is six times the start member's weapon attack, compared with enemy HP for
                // the area's level; power 600 against HP 1000 gives 0.6 and counts, while HP 1200
                // gives 0.5 and stops. The cap at 4 does not affect the 0.525 test.
                double power = GetState.GetSPWeaponATK(unitGenerate.startMemberID) * 6;
                double needPower = GetState.GetUnitHP(GetState.GetEnemyLevel(PlayerPrefs.GetInt("ClearArea") + i), 0, -1);
                double per = power / needPower;
                if (per > 4) { per = 4; }
                if (per >= 0.525f) {
                    PlayerPrefs.SetInt("WinCount", PlayerPrefs.GetInt("WinCount") + 1);
                } else {
                    PlayerPrefs.SetInt("EndWinCount", 1);
                    break;
                }
            }
            PlayerPrefs.SetInt("EndWinCount", 1);
        } else {
            PlayerPrefs.SetInt("EndWinCount", 1);
        }

    }

    void Save()
    {
        // Nothing runs while prestageFlg is set, and the 3-second chain ends, because the Invoke
        // that reschedules Save sits inside this branch.
        if (!GlobalParam.prestageFlg) {
            PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
            Invoke("Save", 3);

            // Ticks are 100 ns, so dividing by 10,000,000 and then by 60 yields whole minutes;
            // DamageBurstTime is dropped once it is more than 60 minutes old.
            if (PlayerPrefs.HasKey("DamageBurstTime")) {
                string burstGetTime = PlayerPrefs.GetString("DamageBurstTime");
                long startTime = System.Convert.ToInt64(burstGetTime);
                long serveTime = (DateTime.Now.Ticks - startTime) / 10000000 / 60;
                if (serveTime > 60) {
                    PlayerPrefs.DeleteKey("DamageBurstTime");
                }
            }

            //バトル中の場合終了時間を記録
            if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE && GlobalParam.nextStep == GlobalParam.STEP.NONE) {
                // ChackAreaSkip must run before AreaSkipTime is stamped, since it measures the gap
                // since the previous stamp. During play that gap is about 3 seconds and rounds to
                // zero minutes, while after a pause it covers the time away.
                if (PlayerPrefs.GetInt("AreaSkipFlg") == 0) {
                    ChackAreaSkip();
                }
                PlayerPrefs.SetString("AreaSkipTime", System.DateTime.Now.Ticks.ToString());
            }
        }
    }


    void OnApplicationPause(bool pauseStatus)
    {
        // Only resuming matters: 0.1 s after the app returns, the login and idle rewards are
        // rechecked against the clock.
        if (pauseStatus) {
        } else {
            Invoke("CallSleepBunasCheck", 0.1f);
        }
    }

    void CallSleepBunasCheck()
    {
        CheckRoginBunas();
        ChackSleepBunas();
    }



    public void CheckBurstButton()
    {

        // The boost button exists only once progress 8 passes 25; before that it stays hidden.
        if (PlayerPrefs.GetInt("GiftMissonProgress8") > 25) {
            // A missing timestamp is seeded with 0, so the first elapsed count is enormous and the
            // cap below fills the boost to its maximum.
            if (!PlayerPrefs.HasKey("BurstRetyageTime")) {
                PlayerPrefs.SetString("BurstRetyageTime", "0");
            }

            burstButtonObj.gameObject.SetActive(true);
            string burstGetTime = PlayerPrefs.GetString("BurstRetyageTime");
            long startTime = System.Convert.ToInt64(burstGetTime);
            // Offline refill runs at one unit per 20 seconds: 10 minutes away gives 600 / 20 = 30
            // units added to the saved BurstTime.
            burstTime = (DateTime.Now.Ticks - startTime) / 10000000 / 20;
            GlobalParam.burstTime = PlayerPrefs.GetFloat("BurstTime");
            GlobalParam.burstTime += burstTime;
            // The upper bound is 120 plus prestageAbrty[30]; BurstRechageCount keeps the same cap.
            if (GlobalParam.burstTime > 120 + GlobalParam.prestageAbrty[30]) {
                GlobalParam.burstTime = 120 + GlobalParam.prestageAbrty[30];
            }
            // With gameSpeed 5 neither branch runs, leaving the speed, label and icons unchanged.
            if (GlobalParam.gameSpeed != 5) {
                // With BurstFlg false, the game stays at normal speed and schedules the 20-second
                // refill loop. With BurstFlg true, carried over statically from before a reload,
                // boost resumes at speed 2 and the countdown restarts.
                if (!BurstFlg) {

                    Invoke("StartBurstRetyage", 20);
                    GlobalParam.gameSpeed = 1;
                    Time.timeScale = GlobalParam.gameSpeed;
                    BurstFlg = false;
                    if (GlobalParam.langage == 0) {
                        // The label shows burstTime as minutes and seconds, so 75 becomes 01:15.
                        BurstButtonLabel.text = "ブースト\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    } else {
                        BurstButtonLabel.text = "Boost\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    }
                    burstButtonIcon[0].SetActive(true);
                    burstButtonIcon[1].SetActive(false);
                } else {

                    GlobalParam.gameSpeed = 2;
                    Time.timeScale = GlobalParam.gameSpeed;
                    StartCoroutine("BurstCount");
                    BurstFlg = true;
                    if (GlobalParam.langage == 0) {
                        BurstButtonLabel.text = "ブースト中\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    } else {
                        BurstButtonLabel.text = "Boost ON\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    }
                    burstButtonIcon[1].SetActive(true);
                    burstButtonIcon[0].SetActive(false);
                    burstButtonObj.GetComponent<UIButton>().defaultColor = buttonColor[2];
                }
            }

            // An empty boost disables and greys the button; BurstRechageCount enables it again
            // when it adds the first unit.
            if (GlobalParam.burstTime <= 0) {
                burstButtonObj.enabled = false;
                burstButtonObj.defaultColor = buttonColor[1];
                burstButtonObj.GetComponentInChildren<UILabel>().color = buttonColor[1];
                burstButtonObj.GetComponent<UIButton>().defaultColor = buttonColor[1];
            }
        } else {
            burstButtonObj.gameObject.SetActive(false);
        }
    }


    public void BurstButton()
    {

        // Ignored while a menu is open. Turning boost off stops the countdown and restarts the
        // refill delay; turning it on stops any refill, so the counter moves in only one direction
        // at a time.
        if (!GlobalParam.menuOpenFlg) {
            if (BurstFlg) {
                soundController.SoundPlay(1);
                StopCoroutine("BurstCount");
                // CancelInvoke before Invoke keeps at most one pending StartBurstRetyage from this
                // path.
                CancelInvoke("StartBurstRetyage");
                Invoke("StartBurstRetyage", 20);
                GlobalParam.gameSpeed = 1;
                Time.timeScale = GlobalParam.gameSpeed;
                BurstFlg = false;
                if (GlobalParam.langage == 0) {
                    BurstButtonLabel.text = "ブースト\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                } else {
                    BurstButtonLabel.text = "Boost\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                }

                burstButtonObj.GetComponent<UIButton>().defaultColor = buttonColor[0];
                burstButtonIcon[0].SetActive(true);
                burstButtonIcon[1].SetActive(false);
            } else {
                soundController.SoundPlay(2);
                GlobalParam.gameSpeed = 2;
                Time.timeScale = GlobalParam.gameSpeed;
                StartCoroutine("BurstCount");
                // StopCoroutine by name only stops coroutines started by name, which matches how
                // StartBurstRetyage starts BurstRechageCount.
                StopCoroutine("BurstRechageCount");
                CancelInvoke("StartBurstRetyage");
                BurstFlg = true;
                if (GlobalParam.langage == 0) {
                    BurstButtonLabel.text = "ブースト中\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                } else {
                    BurstButtonLabel.text = "Boost ON\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                }
                burstButtonIcon[1].SetActive(true);
                burstButtonIcon[0].SetActive(false);
                burstButtonObj.GetComponent<UIButton>().defaultColor = buttonColor[2];
            }
        }
    }

    IEnumerator BurstCount()
    {
        while (true) {
            // Waiting gameSpeed seconds of scaled time while Time.timeScale equals gameSpeed makes
            // each pass last about one real second, so burstTime counts down in real seconds.
            float time = GlobalParam.gameSpeed;

            // While a menu is open, the counter is neither reduced nor saved; the loop just waits.
            if (!GlobalParam.menuOpenFlg) {
                //プレステージ終了後はカウントを減らさない
                if (PlayerPrefs.GetInt("PreStageNum") < GlobalParam.areaID) {
                    GlobalParam.burstTime--;
                }
                // Saving the value and stamping BurstRetyageTime on every pass means a later
                // CheckBurstButton only adds refill for time after the last tick.
                PlayerPrefs.SetFloat("BurstTime", GlobalParam.burstTime);
                PlayerPrefs.SetString("BurstRetyageTime", System.DateTime.Now.Ticks.ToString());

                // On reaching zero the loop stops itself, drops to normal speed and schedules the
                // refill 20 seconds later.
                if (GlobalParam.burstTime <= 0) {
                    burstButtonObj.enabled = false;
                    burstButtonObj.defaultColor = buttonColor[1];
                    burstButtonObj.GetComponentInChildren<UILabel>().color = buttonColor[1];
                    StopCoroutine("BurstCount");
                    GlobalParam.gameSpeed = 1;
                    Time.timeScale = GlobalParam.gameSpeed;
                    Invoke("StartBurstRetyage", 20);
                    BurstFlg = false;
                    if (GlobalParam.langage == 0) {
                        BurstButtonLabel.text = "ブースト\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    } else {
                        BurstButtonLabel.text = "Boost\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    }

                    burstButtonObj.GetComponent<UIButton>().defaultColor = buttonColor[0];
                    burstButtonIcon[0].SetActive(true);
                    burstButtonIcon[1].SetActive(false);
                } else {
                    if (GlobalParam.langage == 0) {
                        BurstButtonLabel.text = "ブースト中\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    } else {
                        BurstButtonLabel.text = "Boost ON\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                    }
                    burstButtonIcon[1].SetActive(true);
                    burstButtonIcon[0].SetActive(false);
                }
            }
            yield return new WaitForSeconds(time);
        }
    }

    void StartBurstRetyage()
    {
        StartCoroutine("BurstRechageCount");
    }

    IEnumerator BurstRechageCount()
    {
        while (true) {
            // Refill happens only while boost is off; with boost on, the loop idles.
            if (!BurstFlg) {
                // The exact-zero check re-enables the button that BurstCount or CheckBurstButton
                // disabled, before the first unit is added.
                if (GlobalParam.burstTime == 0) {
                    burstButtonObj.enabled = true;
                    burstButtonObj.defaultColor = buttonColor[0];
                    burstButtonObj.GetComponentInChildren<UILabel>().color = buttonColor[0];

                }
                // Adds one unit per 20 scaled seconds, matching the offline rate in
                // CheckBurstButton, up to the same cap.
                GlobalParam.burstTime++;
                if (GlobalParam.burstTime > 120 + GlobalParam.prestageAbrty[30]) {
                    GlobalParam.burstTime = 120 + GlobalParam.prestageAbrty[30];
                }
                PlayerPrefs.SetFloat("BurstTime", GlobalParam.burstTime);
                PlayerPrefs.SetString("BurstRetyageTime", System.DateTime.Now.Ticks.ToString());
                if (GlobalParam.langage == 0) {
                    BurstButtonLabel.text = "ブースト\n残り\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                } else {
                    BurstButtonLabel.text = "Boost\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
                }
                burstButtonIcon[0].SetActive(true);
                burstButtonIcon[1].SetActive(false);
            }
            yield return new WaitForSeconds(20);
        }
    }



    //精霊ボーナス処理
    void ShowYouseiBunas()
    {
        // Shows the bonus object, cancels any pending call to this method, and hides the object
        // again after 40 seconds unless it is tapped; adShowFlg records that it is visible.
        soundController.SoundPlay(22);
        youseiObj.SetActive(true);
        CancelInvoke("ShowYouseiBunas");
        Invoke("HideYouseiObj", 40.0f);
        youseiObj.GetComponent<TweenScale>().PlayForward();
        GlobalParam.adShowFlg = true;
    }
    void HideYouseiObj()
    {
        // adShowFlg must be cleared before CallShowYouseiButton; otherwise that call would show
        // the object again at once instead of starting a new random countdown.
        CancelInvoke("HideYouseiObj");
        GlobalParam.adShowFlg = false;
        CallShowYouseiButton();
        youseiObj.SetActive(false);
    }

    public void CallShowYouseiButton()
    {
        // Nothing happens up to area 5. A leftover visible flag shows the object now; otherwise a
        // new delay of 70 to 139 seconds starts, unless one is already counting.
        if (GlobalParam.areaID > 5) {
            if (GlobalParam.adShowFlg) {
                ShowYouseiBunas();

            } else {
                if (GlobalParam.youseiTime == 0) {
                    GlobalParam.youseiTime = UnityEngine.Random.Range(70, 140);
                }
            }
        }
    }

    IEnumerator YouseiTimeCount()
    {
        while (true) {
            // Counts down once per scaled second, so it runs twice as fast in real time while
            // boost doubles timeScale. Reaching zero shows the object and leaves youseiTime at 0
            // until the next CallShowYouseiButton.
            if (GlobalParam.youseiTime > 0) {
                GlobalParam.youseiTime--;
                if (GlobalParam.youseiTime == 0) {
                    ShowYouseiBunas();
                }
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    void HideYouseiButton()
    {
        youseiObj.SetActive(false);
        GlobalParam.adShowFlg = false;
    }

    public void OpenYouseiButton()
    {
        if (
            !GlobalParam.menuOpenFlg &&
            GlobalParam.nowStep == GlobalParam.STEP.BATTLE &&
            GlobalParam.nextStep == GlobalParam.STEP.NONE
        ) {
            // The chance of the ad window is 25% plus 25 per earlier miss: 25, 50, 75, then 100
            // after three misses, because Random.Range(0, 100) returns 0 to 99.
            int per = 25 + ADMoviewViewCount * 25;

            // Hiding first also restarts the appearance countdown through CallShowYouseiButton.
            HideYouseiObj();
            if (UnityEngine.Random.Range(0, 100) < per) {
                ADMoviewViewCount = 0;
                youseiWindow.youseiWindow.SetActive(true);
                youseiWindow.ShowAdBunas();
                GlobalParam.menuOpenFlg = true;
                GlobalParam.nextStep = GlobalParam.STEP.MENUE;

            } else {
                ADMoviewViewCount++;
                youseiWindow.GetNormalBunas();
            }
        }
    }
    public void CloseYouseiButton()
    {
        // Sets nowStep rather than nextStep, so the battle step applies at once; clearing
        // adShowFlg keeps CallShowYouseiButton from showing the object again.
        youseiWindow.youseiWindow.SetActive(false);
        GlobalParam.menuOpenFlg = false;
        GlobalParam.nowStep = GlobalParam.STEP.BATTLE;
        GlobalParam.adShowFlg = false;
    }


    //ログインボーナス
    public void CheckRoginBunas()
    {
        // The button is hidden first, so it reappears only when every check below passes: no menu
        // open, in battle with no step pending, and at least 720 minutes since GetLoginBunasTime.
        loginBunasButton.SetActive(false);

        if (
            !GlobalParam.menuOpenFlg &&
            GlobalParam.nowStep == GlobalParam.STEP.BATTLE &&
            GlobalParam.nextStep == GlobalParam.STEP.NONE
        ) {

            string bunusGetTime = PlayerPrefs.GetString("GetLoginBunasTime");
            long startTime = System.Convert.ToInt64(bunusGetTime);
            long serveTime = (DateTime.Now.Ticks - startTime) / 10000000 / 60;
            if (serveTime >= 720) {

                loginBunasButton.SetActive(true);

                // The interstitial is preloaded once, ahead of LoginBunasGetButton, which shows it
                // if it is ready.
                if (!checkLoginBunas) {

                    if (!GoogleMobileAd.IsInterstitialReady) {
                        GoogleMobileAd.LoadInterstitialAd();
                    }
                    checkLoginBunas = true;
                }
            }
        }
    }

    public void LoginBunasWindowButton()
    {
        if (!GlobalParam.menuOpenFlg) {
            loginBunasWindow.SetActive(true);
            GlobalParam.menuOpenFlg = true;
            GlobalParam.nextStep = GlobalParam.STEP.MENUE;
        }
    }

    public void LoginBunasGetButton()
    {
        GlobalParam.loginBunasFlg = true;
        soundController.SoundPlay(0);
        loginBunasWindow.SetActive(false);
        loginBunasButton.SetActive(false);
        // Claiming adds 25 ParkPoint and stamps the claim time, which restarts the 720-minute wait
        // in CheckRoginBunas.
        PlayerPrefs.SetInt("ParkPoint", PlayerPrefs.GetInt("ParkPoint") + 25);
        long ticks = System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("GetLoginBunasTime", ticks.ToString());
        GlobalParam.menuOpenFlg = false;
        GlobalParam.nowStep = GlobalParam.STEP.BATTLE;

        // If an interstitial is ready, it is shown and adTorejyarFlg is set. Otherwise
        // SpecialTorejyar is set to the current areaID, battleControoler.GetSpesialTorejyar is
        // called, and itemHaveNum rises by one.
        if (GoogleMobileAd.IsInterstitialReady) {
            GoogleMobileAd.ShowInterstitialAd();
            GlobalParam.adTorejyarFlg = true;
        } else {
            PlayerPrefs.SetInt("SpecialTorejyar", GlobalParam.areaID);
            battleControoler.GetSpesialTorejyar();
            GlobalParam.itemHaveNum++;
        }
    }


    //放置報酬
    void ChackSleepBunas()
    {

        // Idle gold starts once progress 8 reaches 2.
        if (PlayerPrefs.GetInt("GiftMissonProgress8") >= 2) {

            string bunusGetTime = PlayerPrefs.GetString("SleepBunasTime");
            long startTime = System.Convert.ToInt64(bunusGetTime);
            long serveTime = (DateTime.Now.Ticks - startTime) / 10000000 / 60;
            // Elapsed minutes are capped at 6000, and minutes past limitSleepGold count at a
            // tenth: 1000 minutes give 720 + 280 / 10 = 748, and 7000 give 720 + 5280 / 10 = 1248.
            if (serveTime > 0) {
                if (serveTime > 6000) {
                    serveTime = 6000;
                }
                if (serveTime > limitSleepGold) {
                    serveTime = limitSleepGold + (serveTime - limitSleepGold) / 10;
                }

                // The amount is the power ratio capped at 6, times effective minutes, times the
                // area's enemy gold, then raised by prestageAbrty[37] percent.
                double power = GetState.GetSPWeaponATK(unitGenerate.startMemberID) * 6;
                double needPower = GetState.GetUnitHP(GetState.GetEnemyLevel(GlobalParam.areaID), 0, -1);
                double per = power / needPower;
                if (per > 6) { per = 6; }
                double sleepGold = per * serveTime * GetState.GetEnemyGold(GlobalParam.areaID, 0);
                sleepGold += sleepGold * GlobalParam.prestageAbrty[37] / 100;
                //既にゴールドが残っている場合加算する
                if (PlayerPrefs.GetString("SleepBunasGold") != "0") {
                    // Unclaimed gold from earlier checks is added to the new amount rather than
                    // replaced by it.
                    sleepGold += double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
                }
                // Only amounts above 1 are stored and reset the timestamp; otherwise the elapsed
                // minutes keep accumulating for the next check.
                if (sleepGold > 1) {
                    PlayerPrefs.SetString("SleepBunasGold", sleepGold.ToString());
                    SleepBunasButton.SetActive(true);
                    startTime = System.DateTime.Now.Ticks;
                    PlayerPrefs.SetString("SleepBunasTime", startTime.ToString());

                    // The first idle reward also triggers tutorial text 11 one second later.
                    if (PlayerPrefs.GetInt("TrainingTyutorealFlg11") == 0) {
                        Invoke("CallTyutoreal11", 1.0f);
                    }
                }
            } else {
                // Under a minute since the last stamp, the button simply reflects whatever gold is
                // still stored.
                if (double.Parse(PlayerPrefs.GetString("SleepBunasGold")) > 1) {
                    SleepBunasButton.SetActive(true);
                } else {
                    SleepBunasButton.SetActive(false);
                }
            }
        }
    }

    public void GetSleepBunas()
    {
        // Blocked while a menu is open; tutorial hand 2 is also hidden if it is active.
        if (!GlobalParam.menuOpenFlg) {
            SleepBunasButton.SetActive(false);
            soundController.SoundPlay(1);
            ShowSleepBunas();

            if (unitGenerate.battlecontrooler.tyutorealControoler.tyutorealHand[2].activeSelf) {
                unitGenerate.battlecontrooler.tyutorealControoler.tyutorealHand[2].SetActive(false);
            }
        }
    }


    public void ShowSleepBunas()
    {

        // The label shows the amount rounded down, but the full fractional amount goes to
        // haveGold. The stored value is then reset to the string "0", which ChackSleepBunas treats
        // as nothing pending.
        double sleepGold = double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
        string bunasText = string.Empty; ;
        if (GlobalParam.langage == 0) {
            // The bracketed hex code and [-] mark a coloured span around the amount in the label.
            bunasText = "[ffcc00]" + GlobalParam.NumChangeString(System.Math.Floor(sleepGold)) + "ゴールド[-] 獲得";
        } else {
            bunasText = "Receive [ffcc00]" + GlobalParam.NumChangeString(System.Math.Floor(sleepGold)) + " Gold[-]";
        }
        GlobalParam.haveGold += sleepGold;
        PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
        PlayerPrefs.SetString("SleepBunasGold", "0");
        unitGenerate.battlecontrooler.battleView.ShowFreeText(bunasText, 0);
        // The gold effect spawns at a fixed world position and is destroyed after 2 seconds.
        GameObject goldEffObj = (GameObject)Instantiate(goldEff, new Vector3(-14.7f, 2.2f, 6.0f), goldEff.transform.rotation);
        Destroy(goldEffObj, 2.0f);


    }
    void CallTyutoreal11()
    {
        unitGenerate.battlecontrooler.tyutorealControoler.CallShowText(11);
    }

    //エリアスキップ
    void ChackAreaSkip()
    {
        // Area skip requires progress 9 of at least 1 and progress 8 beyond the current area; a
        // missing AreaSkipTime is seeded with now, which gives zero elapsed minutes.
        if (PlayerPrefs.GetInt("GiftMissonProgress9") >= 1 && PlayerPrefs.GetInt("GiftMissonProgress8") > GlobalParam.areaID) {
            if (!PlayerPrefs.HasKey("AreaSkipTime")) {
                PlayerPrefs.SetString("AreaSkipTime", System.DateTime.Now.Ticks.ToString());
            }
            string bunusGetTime = PlayerPrefs.GetString("AreaSkipTime");
            long startTime = System.Convert.ToInt64(bunusGetTime);
            // Minutes come from integer division before the double conversion, so they are whole;
            // the 6000 cap and the tenth-rate beyond limitSleepGold match ChackSleepBunas.
            double serveTime = (DateTime.Now.Ticks - startTime) / 10000000 / 60;
            if (serveTime > 0) {
                if (serveTime > 6000) {
                    serveTime = 6000;
                }
                if (serveTime > limitSleepGold) {
                    serveTime = (long)(limitSleepGold + (serveTime - limitSleepGold) / 10);
                }

                double power = GetState.GetSPWeaponATK(unitGenerate.startMemberID) * 6;
                int skipCount = 0;
                double addGP = 0;
                double addGold = 0;
                int addPrestagePoint = 0;
                // Each pass re-evaluates the ratio for the current areaID, spends 5.25 / per
                // minutes to clear it, and advances one area. At the cap of 4 an area costs about
                // 1.31 minutes; at 0.525 it costs 10.
                for (int i = 0; i < 10000; i++) {
                    double needPower = GetState.GetUnitHP(GetState.GetEnemyLevel(GlobalParam.areaID), 0, -1);
                    double per = power / needPower;
                    // The prestageAbrty[48] bonus needs progress 8 above the area; once the area
                    // catches up, the loop ends.
                    if (PlayerPrefs.GetInt("GiftMissonProgress8") > GlobalParam.areaID) {
                        per += per * GlobalParam.prestageAbrty[48] / 15;
                    } else {
                        break;
                    }
                    per += per * GlobalParam.prestageAbrty[50] / 150;
                    if (per > 4) { per = 4; }
                    double time = 5.2499998f / per;

                    serveTime -= time;
                    Debug.Log(per + " + " + PlayerPrefs.GetInt("GiftMissonProgress8") + " ------------ キターーン");
                    // Stops at the first area the ratio cannot win, when the remaining minutes run
                    // out, or when CheckStory reports an event at the next area.
                    if (per >= 0.525f && serveTime > 0 && !CheckStory()) {
                        // Each skipped area gives its skill points and ten times its enemy gold.
                        addGP += GetState.GetSkillPoint(GlobalParam.areaID);
                        addGold += GetState.GetEnemyGold(GlobalParam.areaID, 0) * 10;
                        GlobalParam.areaID++;

                        skipCount++;
                    } else {
                        break;
                    }
                }
                // At least one skipped area opens the skip window, saves the new ClearArea and
                // totals, and sets the three window flags that AreaSkipButton clears.
                if (skipCount > 0) {
                    AreaSkipWindow.SetActive(true);
                    PlayerPrefs.SetInt("ClearArea", GlobalParam.areaID);
                    // Skill points are rebuilt from the saved string plus the gain.
                    GlobalParam.haveSkillPoint = double.Parse(PlayerPrefs.GetString("HaveSkillPoint")) + addGP;
                    PlayerPrefs.SetString("HaveSkillPoint", GlobalParam.haveSkillPoint.ToString());
                    GlobalParam.haveGold += addGold;
                    PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
                    PlayerPrefs.SetInt("PrestagePoint", PlayerPrefs.GetInt("PrestagePoint") + addPrestagePoint);

                    if (GlobalParam.langage == 0) {
                        areaSkipReword[0].text = "あなたがいない間に勇者たちが\n[ffcc00]エリア" + GlobalParam.areaID + "[-]まで\n冒険を進めました！";
                    } else {
                        areaSkipReword[0].text = "While you were gone, the party advanced to [ffcc00]area " + GlobalParam.areaID + "[-]!";
                    }
                    areaSkipReword[1].text = "x " + GlobalParam.NumChangeString(addGP);
                    areaSkipReword[2].text = "x " + GlobalParam.NumChangeString(addGold);
                    savedStep = GlobalParam.nowStep;
                    GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
                    GlobalParam.menuOpenFlg = true;
                    GlobalParam.WindowOpenFlg = true;
                    GlobalParam.WindowOpenFlg2 = true;
                    GlobalParam.WindowOpenFlg3 = true;
                }
            }
        }
    }

    public void AreaSkipButton()
    {
        if (!skipButtonFlg) {
            skipButtonFlg = true;
            resultController.ChangeSean();
            GlobalParam.WindowOpenFlg = false;
            GlobalParam.WindowOpenFlg2 = false;
            GlobalParam.WindowOpenFlg3 = false;
            AreaSkipWindow.SetActive(false);
        }
    }

    bool CheckStory()
    {

        bool areaskipendFlg = false;

        // EndEventID must be within the event table's rows. Column 2 of that row is compared with
        // the next area, so with areaID 9 and a value of 10, skipping stops before area 10.
        if (PlayerPrefs.GetInt("EndEventID") < EventData.eventCntorrolData.GetLength(0)) {
            if (GlobalParam.areaID + 1 == EventData.eventCntorrolData[PlayerPrefs.GetInt("EndEventID"), 2]) {
                areaskipendFlg = true;
            }
        }

        return areaskipendFlg;
    }

    //次にスキップたいすつかを確認
    public bool CheckAreaSkip()
    {
        // Single-step form of the ChackAreaSkip loop: returns true when at least one area could be
        // skipped now, and changes nothing except seeding AreaSkipTime. Unlike the loop, progress
        // 8 not exceeding the area only removes the [48] bonus instead of ending the check, and
        // progress 9 is not checked.
        bool skipendFlg = false;

        if (!PlayerPrefs.HasKey("AreaSkipTime")) {
            PlayerPrefs.SetString("AreaSkipTime", System.DateTime.Now.Ticks.ToString());
        }
        string bunusGetTime = PlayerPrefs.GetString("AreaSkipTime");
        long startTime = System.Convert.ToInt64(bunusGetTime);
        double serveTime = (DateTime.Now.Ticks - startTime) / 10000000 / 60;
        if (serveTime > 0) {
            if (serveTime > 6000) {
                serveTime = 6000;
            }
            if (serveTime > limitSleepGold) {
                serveTime = (long)(limitSleepGold + (serveTime - limitSleepGold) / 10);
            }

            double power = GetState.GetSPWeaponATK(unitGenerate.startMemberID) * 6;
            double needPower = GetState.GetUnitHP(GetState.GetEnemyLevel(GlobalParam.areaID), 0, -1);
            double per = power / needPower;
            if (PlayerPrefs.GetInt("GiftMissonProgress8") > GlobalParam.areaID) {
                per += per * GlobalParam.prestageAbrty[48] / 15;
            }
            per += per * GlobalParam.prestageAbrty[50] / 150;
            if (per > 4) { per = 4; }
            double time = 5.2499998f / per;

            serveTime -= time;
            if (per >= 0.525f && serveTime > 0 && !CheckStory()) {
                skipendFlg = true;
            }
        }
        return skipendFlg;
    }
}
