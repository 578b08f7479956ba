/*
 * Runs the party unit window. Opening it clones each occupied slot's character and weapon under a
 * character camera and fills one plate per slot. A radio choice of 1, 10, 100 or 1000 levels,
 * saved in PlayerPrefs, sets how many levels a bulk level-up tries to buy for the whole party, in
 * one batch or, for 1000, ten timed batches. A detail window swaps the party clones for one unit's
 * clone. GlobalParam.WindowOpenFlg2 works as a shared lock: level-up and the detail window set it,
 * radio changes and new requests wait on it, and EndLevelUp or closing the detail window clears
 * it.
 */
using UnityEngine;

public class UnitWindowController : MonoBehaviour
{
    public GameObject menberListWindow;
    public GameObject unitListWindow;
    public Color[] tabColor;
    public GameObject[] Grid;

    public UILabel[] sortText;
    public Color[] buttonColor;

    public SoundController soundControoler;

    public UILabel goldLabel;
    private bool instanceFlg;
    private bool tabActiveFlg;
    
    //メンバー変更獲得
    public int SetMembar = 0;
    public int choseUnitIndex = -1;
    public int choseUnitID = -1;
    
    public bool JoinFlg = false;//加入済みの場合はtrue

    public UILabel titleText;

    public GameObject generatePlate;
    public GameObject detealWindow;
    public GameObject[] startPlate;
    private Vector3[] defaltVec = new Vector3[2];


    public UILabel windowTitle;

    public float margin;

    private int type;

    private int instancePlateCount;

    private int[] instanceCount = new int[2];

    public JugeButtonController jugeControoler;


    private int[] tubNum = new int[3];
    private int[] tubType = new int[3];

    public GameObject unitDetealUnitObj;

    private GameObject unitDetealInstanceUnitObj;

    public GameObject[] unitPlate;
    public GameObject arratWindow;

    public GameObject characterCamera;
    public GameObject[] characterPos;
    public UnitGenerate unitGenerate;
    /// <summary>
    /// Preview clones by party slot, created by ShowUnitWindowCamera and destroyed by
    /// HideUnitWindowCamera; entries for empty slots are not written.
    /// </summary>
    public GameObject[] instanceCharaObj;

    public UIButton[] rajioBox;
    /// <summary>
    /// Index into rajioBox of the selected level step, also saved under the "rajioButton" key.
    /// </summary>
    private int nuwRajioBoxNum;

    /// <summary>
    /// Levels one AllLevelUpButton press tries to buy for every party member.
    /// </summary>
    public int levelUpNum = 1;

    public GameObject[] levelUpObj;

    /// <summary>
    /// Whether the whole party could afford the level currently being tried in AllLevelUpDo.
    /// </summary>
    private bool LevelUpDoFlg = false;

    /// <summary>
    /// Batches still to run in the current level-up, and levels attempted per batch; both are set
    /// by AllLevelUpButton and consumed by AllLevelUpDo.
    /// </summary>
    private int batchCount = 0;
    private int levelsPerBatch;


    void Start()
    {
        tubNum[0] = -1;
        tubNum[1] = -1;
        tubNum[2] = -1;

        // GetInt returns 0 when the key is absent, so a first run starts on the first radio button
        // and a step of 1.
        nuwRajioBoxNum = PlayerPrefs.GetInt("rajioButton");

        rajioBox[nuwRajioBoxNum].normalSprite = "radio_on";

        // Same index-to-step mapping as RadioButton0 to RadioButton3, so the saved choice restores
        // the step.
        switch (nuwRajioBoxNum)
        {
            case 0:
                levelUpNum = 1;

                break;

            case 1:
                levelUpNum = 10;

                break;

            case 2:
                levelUpNum = 100;

                break;

            case 3:
                levelUpNum = 1000;
                break;
        }
    }


    public void OpenUnitWindow()
    {
        ShowUnitWindowCamera();

        goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGold);

        // A slot holding -1 is empty; its plate is built from that slot's ClassData entry instead
        // of a member ID.
        for (int i = 0; i < unitGenerate.startMemberID.Length; i++)
        {
            if (unitGenerate.startMemberID[i] != -1)
            {
                InstansePlate(i, unitGenerate.startMemberID[i]);
            }else{
                InstansePlate(i, UnitData.ClassData[i, 0]);
            }

        }


    }

    //最初のメンバーでプレートを生成
    public void InstansePlate(int listIndex, int unitID)
    {
        unitPlate[listIndex].SetActive(true);
        // The back-reference is set before InstancePlate so the plate can call back into this
        // window while it builds.
        unitPlate[listIndex].GetComponent<UnitPlate>().unitWindowControoler = this;
        unitPlate[listIndex].GetComponent<UnitPlate>().InstancePlate(listIndex,unitID);
    }

    public void ShowArrartWindow(int num)
    {
        // Sets the first-level window flag, which item icons check before opening anything.
        GlobalParam.WindowOpenFlg = true;

        arratWindow.SetActive(true);

        arratWindow.GetComponent<ArratWindow>().ShowText(num);
    }

    #region カメラ
    private void ShowUnitWindowCamera()
    {
        characterCamera.SetActive(true);

        for (int i = 0; i < unitGenerate.startMemberID.Length; i++)
        {
            if (unitGenerate.startMemberID[i] != -1)
            {
                // Clones slot i's character at its stage position; only occupied slots get a
                // clone.
                instanceCharaObj[i] = (GameObject)Instantiate(unitGenerate.playerObj[i], characterPos[i].transform.position, characterPos[i].transform.rotation);

                // The clone is a display copy, so its controller is disabled to stop it running
                // game logic.
                instanceCharaObj[i].GetComponent<CharacterControoler>().enabled = false;

                //当たり判定をオフ
                SphereCollider[] objCollider = instanceCharaObj[i].GetComponentsInChildren<SphereCollider>();

                for (int j = 0; j < objCollider.Length; j++)
                {
                    objCollider[j].enabled = false;
                }
                
                // Puts the mesh object on the Character layer, the same layer the weapon meshes
                // get below.
                instanceCharaObj[i].GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer
                    = LayerMask.NameToLayer("Character");

                // Parenting to the camera object means deactivating that object also hides every
                // clone.
                instanceCharaObj[i].transform.parent = characterCamera.transform;


                //武器生成
                if (unitGenerate.playerWeapon[i] != null)
                {
                    // The weapon is spawned at the clone's baseWeaponObj position and rotation.
                    GameObject weaponObj = (GameObject)Instantiate(unitGenerate.playerWeapon[i],
                                                                       instanceCharaObj[i].GetComponent<CharacterControoler>().baseWeaponObj.transform.position,
                                                                       instanceCharaObj[i].GetComponent<CharacterControoler>().baseWeaponObj.transform.rotation);

                    MeshRenderer[] MeshArray = weaponObj.GetComponentsInChildren<MeshRenderer>();

                    // Weapons built from MeshRenderers get every renderer moved to the Character
                    // layer; otherwise only the first SkinnedMeshRenderer found, if any, is moved.
                    if (MeshArray.Length > 0)
                    {
                        for (int j = 0; j < MeshArray.Length; j++)
                        {
                            MeshArray[j].gameObject.layer
                                = LayerMask.NameToLayer("Character");
                        }

                    }
                    else if (weaponObj.GetComponentInChildren<SkinnedMeshRenderer>() != null)
                    {
                        weaponObj.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer
                               = LayerMask.NameToLayer("Character");
                    }

                    // Attaches the weapon to baseWeaponObj's parent so it follows the character's
                    // hierarchy.
                    weaponObj.transform.parent = instanceCharaObj[i].GetComponent<CharacterControoler>().baseWeaponObj.transform.parent;

                }




            }
        }
    }

    public void HideUnitWindowCamera()
    {
        characterCamera.SetActive(false);

        for (int i = 0; i < instanceCharaObj.Length; i++)
        {
            if (instanceCharaObj[i] != null)
            {
                // Clones are destroyed but their array slots are not cleared; Unity makes
                // destroyed objects compare equal to null afterwards.
                Destroy(instanceCharaObj[i]);
            }
        }
    }
    #endregion

    #region ラジオボタン
    public void RadioButton0()
    {
        LevelUpNumRajiobox(0,1);
        soundControoler.SoundPlay(0);
    }

    public void RadioButton1()
    {
        LevelUpNumRajiobox(1,10);
        soundControoler.SoundPlay(0);

    }

    public void RadioButton2()
    {
        LevelUpNumRajiobox(2,100);
        soundControoler.SoundPlay(0);

    }

    public void RadioButton3()
    {
        LevelUpNumRajiobox(3,1000);
        soundControoler.SoundPlay(0);

    }


    private void LevelUpNumRajiobox(int rajioBoxNum,int _levelUpNum)
    {
        // Ignored while WindowOpenFlg2 is set, so the step cannot change during a level-up or
        // while the detail window is open.
        if (!GlobalParam.WindowOpenFlg2)
        {
            // Sprites swap and the choice is saved only on a real change; choosing the current
            // button again just reassigns the same values.
            if (nuwRajioBoxNum != rajioBoxNum)
            {
                rajioBox[rajioBoxNum].normalSprite = "radio_on";
                rajioBox[nuwRajioBoxNum].normalSprite = "radio_off";
            
                PlayerPrefs.SetInt("rajioButton", rajioBoxNum);
            }

            nuwRajioBoxNum = rajioBoxNum;
            levelUpNum = _levelUpNum;
        }
    }
    #endregion

    #region レベルアップ

    public void AllLevelUpButton()
    {
        // Takes the WindowOpenFlg2 lock so repeated presses are ignored until EndLevelUp releases
        // it.
        if (!GlobalParam.WindowOpenFlg2)
        {
            GlobalParam.WindowOpenFlg2 = true;
             

            batchCount = 1;


            // A step of 1000 runs as ten batches of 100 levels each, with effects and plate
            // refreshes after every batch; e.g. a step of 10 runs one batch of 10.
            if (levelUpNum == 1000)
            {
                batchCount = 10;
                levelsPerBatch = 100;
            }
            else
            {
                batchCount = 1;
                levelsPerBatch = levelUpNum;
            }


            AllLevelUpDo();
        }
    }

    /// <summary>
    /// One round: adds up to levelsPerBatch levels to every party member, only counting a level if gold
    /// covers the whole party for it. Example: with 3 members needing 10, 12 and 15 gold at the
    /// next level and 40 gold held, one level is bought for 37; a second level is bought only if 3
    /// gold still covers all three.
    /// </summary>
    private void AllLevelUpDo()
    {
        // Gold already committed to levels accepted earlier in this batch.
        double UseGold = 0;//あげる金額の合計

        double AddLevel = 0;

        // Sum of occupied slots' saved levels divided by maxPartyNum, e.g. levels 10 and 20 with
        // maxPartyNum 3 give 10.
        double averageLevel = 0;

        for (int j = 0; j < unitGenerate.startMemberID.Length; j++)
        {
            if (unitGenerate.startMemberID[j] != -1)
            {
                averageLevel += double.Parse(PlayerPrefs.GetString("unitLevel" + j)) / GlobalParam.maxPartyNum;
            }

        }

        // Each pass tries one more level for the whole party, pricing each member at saved level
        // plus AddLevel.
        for (int i = 0; i < levelsPerBatch; i++)
        {
            LevelUpDoFlg = true;

            // Cost of this pass's level across the party; it is kept only if every member can pay.
            double StepGold = 0;
                
            for (int j = 0; j < unitGenerate.startMemberID.Length; j++)
            {
                if (unitGenerate.startMemberID[j] != -1)
                {
                    // Gold left is haveGold minus accepted batch cost minus this pass's running
                    // cost.
                    if (GlobalParam.haveGold - UseGold - StepGold >= GetState.GetLevelUpNeedGold(double.Parse(PlayerPrefs.GetString("unitLevel" + j)) + AddLevel, unitGenerate.startMemberID[j], false, (averageLevel + AddLevel)))
                    {
                        StepGold += GetState.GetLevelUpNeedGold(double.Parse(PlayerPrefs.GetString("unitLevel" + j)) + AddLevel, unitGenerate.startMemberID[j], false, (averageLevel + AddLevel));
                    }
                    else
                    {
                        // One unaffordable member cancels the pass for everyone, so all members
                        // always gain the same number of levels.
                        LevelUpDoFlg = false;
                        break;
                    }
                }
            }

            if (LevelUpDoFlg)
            {
                AddLevel += 1;
                UseGold += StepGold;
            }

            if (!LevelUpDoFlg)
            {
                break;
            }

        }



        // Gold and levels are written only if at least one full pass succeeded.
        if (AddLevel > 0)
        {
            GlobalParam.haveGold -= UseGold;
            PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());

            //SE
            soundControoler.SoundPlay(5);

            for (int i = 0; i < unitGenerate.startMemberID.Length; i++)
            {
                if (unitGenerate.startMemberID[i] != -1)
                {
                    //エフェクト発生
                    levelUpObj[i].SetActive(true);

                    levelUpObj[i].GetComponent<TweenScale>().ResetToBeginning();
                    levelUpObj[i].GetComponent<TweenScale>().PlayForward();

                    // Cancelling first leaves a single pending HideLevelUP, so each batch restarts
                    // the 0.65 second timer.
                    CancelInvoke("HideLevelUP");
                    Invoke("HideLevelUP", 0.65f);

                    //レベルアップ
                    PlayerPrefs.SetString("unitLevel" + i, (double.Parse(PlayerPrefs.GetString("unitLevel" + i)) + AddLevel).ToString());

                    //レベルアップ贈り物ミッション進捗
                    PlayerPrefs.SetInt("GiftMissonProgress4", PlayerPrefs.GetInt("GiftMissonProgress4") + (int)AddLevel);

                    if (unitGenerate.playerCharacterControoler[i] != null)
                    {
                        // Live characters reload their stats from the new saved level.
                        unitGenerate.playerCharacterControoler[i].UnitDataUpData();
                    }

                }
            }


            for (int i = 0; i < unitGenerate.startMemberID.Length; i++)
            {
                if (unitGenerate.startMemberID[i] != -1)
                {
                    InstansePlate(i, unitGenerate.startMemberID[i]);
                }else{
                    InstansePlate(i, UnitData.ClassData[i, 0]);
                }
            }

            goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGold);

            // Re-invokes itself until batchCount reaches 0; WindowOpenFlg2 stays set until
            // EndLevelUp clears it.
            batchCount--;

            // For a 1000 step this re-invokes nine times 0.25 seconds apart, then releases the
            // lock after 0.35 seconds.
            if (batchCount == 0)
            {
                Invoke("EndLevelUp", 0.35f);
            }else{
                Invoke("AllLevelUpDo", 0.25f);
            }
        }
        else
        {
            // No level was affordable, so remaining batches are dropped and the lock is released.
            Invoke("EndLevelUp", 0.35f);
        }
    }


    private void EndLevelUp()
    {
        GlobalParam.WindowOpenFlg2 = false;
    }

    private void HideLevelUP()
    {
        for (int i = 0; i < unitGenerate.startMemberID.Length; i++)
        {
            if (unitGenerate.startMemberID[i] != -1)
            {
                levelUpObj[i].SetActive(false);

                // Rebuilds occupied slots' plates once the level-up effect is hidden.
                unitPlate[i].GetComponent<UnitPlate>().InstancePlate(i, unitGenerate.startMemberID[i]);
            }
        }

    }
    #endregion
    #region 詳細ウィンドウ
    public void UnitDetealWindowOpen(int unitIndex, int unitID)
    {
        // Takes the WindowOpenFlg2 lock, which CloseUnitDetealWindow releases.
        if (!GlobalParam.WindowOpenFlg2)
        {
            GlobalParam.WindowOpenFlg2 = true;

            //表示
            detealWindow.SetActive(true);

            // Arguments go in as unit ID then slot index, the reverse of this method's order.
            detealWindow.GetComponent<UnitDetealWindow>().InstanceDetealPlate(unitID ,unitIndex);

            //SE
            soundControoler.SoundPlay(0);

            //メンバーユニットのカメラを非表示
            for (int i = 0; i < instanceCharaObj.Length; i++)
            {
                // Party clones are only deactivated, not destroyed, so closing the window can show
                // them again.
                if (instanceCharaObj[i] != null)
                {
                    instanceCharaObj[i].SetActive(false);
                }
            }


            //キャラ生成
            ShowUnitDetealUnit(unitIndex);
        }

    }

    public void ShowUnitDetealUnit(int unitIndex)
    {
        // Destroys any earlier detail clone so at most one exists; the public entry lets another
        // slot be shown without closing.
        if (unitDetealInstanceUnitObj != null)
        {
            Destroy(unitDetealInstanceUnitObj);
        }

        // Uses unitIndex as a party slot into playerObj and repeats the same display setup as the
        // party clones.
        unitDetealInstanceUnitObj = (GameObject)Instantiate(unitGenerate.playerObj[unitIndex], unitDetealUnitObj.transform.position, unitDetealUnitObj.transform.rotation);

        unitDetealInstanceUnitObj.GetComponent<CharacterControoler>().enabled = false;

        //当たり判定をオフ
        SphereCollider[] objCollider = unitDetealInstanceUnitObj.GetComponentsInChildren<SphereCollider>();

        for (int j = 0; j < objCollider.Length; j++)
        {
            objCollider[j].enabled = false;
        }

        unitDetealInstanceUnitObj.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer
            = LayerMask.NameToLayer("Character");

        unitDetealInstanceUnitObj.transform.parent = characterCamera.transform;


        //武器生成
        if (unitGenerate.playerWeapon[unitIndex] != null)
        {
            GameObject weaponObj = (GameObject)Instantiate(unitGenerate.playerWeapon[unitIndex],
                                                               unitDetealInstanceUnitObj.GetComponent<CharacterControoler>().baseWeaponObj.transform.position,
                                                               unitDetealInstanceUnitObj.GetComponent<CharacterControoler>().baseWeaponObj.transform.rotation);

            MeshRenderer[] MeshArray = weaponObj.GetComponentsInChildren<MeshRenderer>();

            if (MeshArray.Length > 0)
            {
                for (int j = 0; j < MeshArray.Length; j++)
                {
                    MeshArray[j].gameObject.layer
                        = LayerMask.NameToLayer("Character");
                }

            }
            else if (weaponObj.GetComponentInChildren<SkinnedMeshRenderer>() != null)
            {
                weaponObj.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer
                       = LayerMask.NameToLayer("Character");
            }

            weaponObj.transform.parent = unitDetealInstanceUnitObj.GetComponent<CharacterControoler>().baseWeaponObj.transform.parent;
        }
    }

    public void CloseUnitDetealWindow()
    {

        // Closing is blocked while WindowOpenFlg3 is set.
        if (!GlobalParam.WindowOpenFlg3)
        {
            //メンバーユニットのカメラを表示
            for (int i = 0; i < instanceCharaObj.Length; i++)
            {
                if (instanceCharaObj[i] != null)
                {
                    instanceCharaObj[i].SetActive(true);
                }
            }


            // Destroys the detail clone before the party clones become visible again under the
            // camera.
            Destroy(unitDetealInstanceUnitObj);

            //SE
            soundControoler.SoundPlay(2);

            detealWindow.SetActive(false);



            GlobalParam.WindowOpenFlg2 = false;
        }
    }
    #endregion

}
