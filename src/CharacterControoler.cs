/*
 * Runs one battle participant: a player or enemy unit, a boss, a capturable base, or an
 * attack-base object. Start loads stats through GetUnitData, sets the side's tags and layers, and
 * starts the polling coroutines. Update drives a two-field state machine: any value placed in
 * nextStep runs its entry actions once and then becomes nowStep, and while nextStep is NONE the
 * per-frame behaviour of nowStep runs. Targets come from OnTriggerEnter during the short windows
 * that CheckCollider opens. Damage flows through DoAttack or DoSkill to the target's SetDamage,
 * then GetDamageNum, then DeadDo. Invoke-timed calls line hits and motion locks up with the
 * animation clips.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One instance sits on each spawned unit or base; unitGenerate and battleControoler must be
/// assigned before Start runs, because Start and the damage paths read them without null checks.
/// </summary>
public class CharacterControoler : MonoBehaviour
{

	[SerializeField]
	public GameObject[] skillObj;
	[SerializeField]
	public GameObject shotObj;
	[SerializeField]
	public GameObject HitCollider;
	[SerializeField]
	public GameObject AttackCollider;
	/// <summary>
	/// Copied from unitGenerate in Start and instantiated only the first time CheckSkillTarget
	/// needs a probe; the live copy is kept in instanceSkillCollider.
	/// </summary>
	private GameObject skillCollider;
	[SerializeField]
	public SphereCollider sarchCollider;
	[SerializeField]
	private MODE nowStep, nextStep;
	private Animator anime;
	/// <summary>
	/// Stays -1 unless set from outside; on an enemy's death -1 selects
	/// CallEnemyRespornCrutin(freeEnemyIndex), and any other value goes to
	/// CallFarstEnemyRespornCrutin.
	/// </summary>
	public int resprnNum = -1;
	/// <summary>
	/// -2 marks a non-player unit (Start forces it for enemies). SetDamage checks for -2 before it
	/// uses an attacker's index into GlobalParam.unitAbrty.
	/// </summary>
	public int unitIndex=-2;
	[SerializeField]
	private GameObject target;
	private float[] homePosX = { -6f,6f };
	private float[] homePosy = {17f, 21f };
	/// <summary>
	/// Seconds collected toward AtkSpeed while in ATTACK; skills either reset it to 0 or take 0.8
	/// off it, so the next normal swing is delayed.
	/// </summary>
	private float attackAddTime;
	public int unitID;
	public double HP;
	public double MaxHP;
	public double Atk;
	public double Def;
	public float AtkSpeed;
	private int unitChageTime;
	private int[] skillPar;
	private int[] skillID;

	private int[] skillLevel;

	public float moveSpeed;
	public bool deadFlg;
	public bool playerFlg;
	private int side = 1;
	public int unitType;
	private int shotID;
	public int homeGetGoldNum=-1;
	public int homeGetItem=-1;
	private double shownHp;

	public bool bossFlg;
	public enum MODE
	{
		NONE=-1,
		MOVE=0,
		ATTACK=1,
		SKILL=2,
		DEAD=3,
		WAIT=4,
	}
	private Vector3 defoltPos;

	private GameObject shakeObj;
	public enum STATS
	{
		none =0,
		pararaize =1,
		confuze=2,
		sheel=3,
		poison=4,
	}
	private STATS nowStats;
	public UnitGenerate unitGenerate;
	/// <summary>
	/// Period of the StateCheck coroutine, and the amount that poison time gains on each tick.
	/// </summary>
	private float stateUpDateTime = 0.1f;
	public GameObject HPBar;
	public bool baseFlg;
	public int baseIndex;
	public bool attackBaseFlg;

	private float attackDurayTime = 0.4f;
	private float skillDurayTime = 0.8f;
	private float homeMovePos;
	public int attackCount;
	public bool tyutorealInstanceFlg;
	/// <summary>
	/// Placeholder of length 1; GetUnitData allocates it again at maxSkillNum before any coroutine
	/// reads it, because Start calls UnitDataInstance first.
	/// </summary>
	private float[] skillCoolDownTime = new float[1];
	private bool[] skillCoolDownFld;
	/// <summary>
	/// -1 means no skill is in progress. SkillCoolDownCheck pauses cooldowns while it is set, and
	/// DoskillIndexReset clears it 2 seconds after a skill starts.
	/// </summary>
	private int doSkillDataIndex = -1;
	/// <summary>
	/// Tick of SkillCoolDownCheck and also the number of seconds removed from each cooldown per
	/// tick, so with no bonuses a cooldown drains in real time.
	/// </summary>
	private float skillCrutinTime = 1f;
	private int maxSkillNum;
	/// <summary>
	/// OnTriggerEnter sets the attack distances when it picks a chase target: 1.5 times the default
	/// when this unit or the target is a boss, otherwise the default.
	/// </summary>
	private float attackerAttackDistance = 1f;
	private float defenderAttackDistance = 1f;
	private float defaltDefenderAttackDistance = 1f;
	public float comboAttackPower;
	/// <summary>
	/// Interval in seconds between boss self-heals in Update.
	/// </summary>
	private float hpRecoverTime = 5f;
	/// <summary>
	/// Period of ChackHPBar; the heal timers there also advance by this amount on each tick.
	/// </summary>
	private float CheckHPBarTime = 0.05f;
	private float autoHealTime=5f;
	private UISlider haBarSlider;
	public GameObject weaponObj;
	public GameObject baseWeaponObj;
	/// <summary>
	/// When set and there is no moveTarget, a defender (unitType 1) walks back to instancePos; it
	/// is cleared on arrival.
	/// </summary>
	private bool retrunFlg;

	/// <summary>
	/// Spawn point, used as the return post for defenders. For enemy attackers Start moves it 7
	/// units toward -x, and passing that x turns the enemy into a defender.
	/// </summary>
	private Vector3 instancePos;
	/// <summary>
	/// waitTime starts at 0, so the first WAIT ends on its first frame with a positive deltaTime;
	/// after that each WAIT lasts 0.5 s.
	/// </summary>
	private float waitTime,waitAddTime;
	/// <summary>
	/// True while an attack or skill motion plays. It blocks movement, new swings and run/idle
	/// changes until AttackMotionFlgDown clears it.
	/// </summary>
	private bool attackMotionFlg;
	private float addHpRecoverTime;
	private float autoHealAddTime;
	public GameObject healBall;
	/// <summary>
	/// Cleared at the start of each CheckCollider window and set by OnTriggerEnter when an opposing
	/// collider touches AttackCollider during that window.
	/// </summary>
	private bool HitFlg;
	private GameObject moveTarget;
	private GameObject skillTarget;
	public Material[] cassleMaterial;
	public BattleControoler battleControoler;
	private bool breakFgl;
	public int freeEnemyIndex;
	public UISlider buttonHPBar;
	public GameObject healEff;
	private float poisonAddTime;
	/// <summary>
	/// Start depends on UnitDataInstance running first: it sets HP and the skill arrays that the
	/// coroutines started below read at once.
	/// </summary>
	void Start ()
	{
		UnitDataInstance ();
		HitCollider.SetActive (true);
		anime = this.GetComponent<Animator> ();
		// Column 6 of the unit table holds the search radius in hundredths; for example 250 gives
		// a radius of 2.5.
		sarchCollider.radius = UnitData.UnitDatas [unitID, 6]/100f*1f;

		if (playerFlg) {
			sarchCollider.gameObject.layer = 20;
		} else {
			sarchCollider.gameObject.layer = 19;
			unitIndex = -2;
		}
		skillCollider=unitGenerate.skillCollider;
		instancePos = this.gameObject.transform.position;
		// Ordinary units keep their assigned HPBar and run three extra coroutines. Bases and
		// attack bases instead clone the HPBar under their side's panel, take fixed stats from
		// unit 54, get a random z in [1.5, 5), and run none of StateCheck, CheckCollider or
		// ChackHPBar.
		if (!baseFlg && !attackBaseFlg) {
			shakeObj = this.gameObject;
			GameObject spornEff=Instantiate(unitGenerate.SpornEff,transform.position,transform.rotation)as GameObject;
			Destroy (spornEff, 1f);
			haBarSlider = HPBar.GetComponent<UISlider> ();
			haBarSlider.value = 1f;
			StartCoroutine ("StateCheck");
			StartCoroutine ("CheckCollider");	
			StartCoroutine ("ChackHPBar");	
		} else {
			shakeObj = this.gameObject;
			GameObject instanceHPbar = Instantiate (HPBar);
			instanceHPbar.GetComponent<UnitHUD> ().target = this.transform;
			if (playerFlg) {
				instanceHPbar.transform.parent = unitGenerate.HPPanel [0].transform;
			} else {
				instanceHPbar.transform.parent = unitGenerate.HPPanel [1].transform;
			}
			instanceHPbar.transform.localScale=new Vector3(1f,1f,1f);
			HPBar = instanceHPbar;
			haBarSlider = HPBar.GetComponent<UISlider> ();
			haBarSlider.value = 1f;
			// HP at this point was set by GetUnitData; MaxHP and shownHp are reset so the cloned
			// bar starts full.
			MaxHP = HP;
			shownHp = MaxHP;
			float posz = Random.Range(1.5f,5f);
			this.transform.position = new Vector3 (transform.position.x, transform.position.y, posz);
			unitID=54;
			// Attack is the table value plus 1% of it, truncated to an integer; a table value of
			// 250 gives 250 + 2 = 252.
			Atk=UnitData.UnitDatas[unitID,2]+(int)(UnitData.UnitDatas[unitID,2]*0.01f);
			AtkSpeed=3.5f;
			shotID=-1;
			unitChageTime=10;
		}
		if (playerFlg) {
			this.gameObject.tag = "Player";
			HitCollider.tag = "Player";
			HitCollider.layer = LayerMask.NameToLayer ("Player");
			Vector3 lookvec = new Vector3 (this.gameObject.transform.position.x + 1f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			this.transform.LookAt (lookvec);
			if (weaponObj != null) {
				GameObject instanceWeapon = Instantiate (weaponObj, baseWeaponObj.transform.position, baseWeaponObj.transform.rotation) as GameObject;
				instanceWeapon.transform.parent = baseWeaponObj.transform.parent;
			} else {
			}
		} else {
			this.gameObject.tag = "Enemy";
			HitCollider.tag = "Enemy";
			HitCollider.layer = LayerMask.NameToLayer ("Enemy");
			Vector3 lookvec = new Vector3 (this.gameObject.transform.position.x - 1f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			this.transform.LookAt (lookvec);
			side = -1;
			if (unitType == 0) {
				// Enemies walk toward -x, so this post lies 7 units ahead of the spawn point. Once
				// the attacker passes it, Update switches it to defender mode.
				instancePos = new Vector3 (this.gameObject.transform.position.x - 7f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
			}
		}
		// Read again because bases have just replaced HPBar with their clone, whose icons differ
		// from the ones UnitDataInstance cached.
		statsIcon =HPBar.GetComponent<UnitHUD> ().statsIcon;
		// Started for every kind of object, bases included, and it runs for the object's whole
		// life.
		StartCoroutine("SkillCoolDownCheck");
	}
	/// <summary>
	/// Sleep blocks all skills. Ready slots are tried in index order, and the loop stops at the
	/// first slot whose skill actually starts.
	/// </summary>
	private void SkillCheck(){
		if (nowStats != STATS.sheel) {
			for (int i = 0; i < maxSkillNum; i++) {
					if (skillCoolDownFld [i]) {
					if (CheckSkillDo (i)) {
						break;
					}
					}
			}
		}
	}
	/// <summary>
	/// Ticks once per second of scaled game time, and only during battle while no skill is in
	/// progress. Each pending cooldown loses 1 s plus the player's percentage bonuses: with ability
	/// 7 at 20 and formation 7 at 10 it loses 1 + 0.2 + 0.1 = 1.3 s per tick. A slot already at 0
	/// keeps its ready flag, so a skill whose chance roll failed is retried every tick.
	/// </summary>
	IEnumerator SkillCoolDownCheck(){
		while (true) {
			if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE && doSkillDataIndex == -1) {
				bool skillCheck = false;
				for (int i = 0; i < maxSkillNum; i++) {
					if (skillCoolDownTime [i] > 0f) {
						skillCoolDownFld [i] = false;
						skillCoolDownTime [i] -= skillCrutinTime;
						if (playerFlg) {
							skillCoolDownTime [i] -= skillCrutinTime * GlobalParam.unitAbrty [unitIndex, 7] / 100f;
							skillCoolDownTime [i] -= skillCrutinTime * GlobalParam.formationAbirty [7] / 100f;
							if (GlobalParam.choiceUnit == unitIndex) {
								skillCoolDownTime [i] -= skillCrutinTime * GlobalParam.unitAbrty [unitIndex, 15] / 100f;
							}
						}
						if (skillCoolDownTime [i] <= 0f) {
							skillCoolDownTime [i] = 0f;
							skillCoolDownFld[i]=true;
							skillCheck=true;
						}
					} else {
						skillCheck=true;
					}
				}
				if(skillCheck){
					SkillCheck();
				}
			}
			yield return new WaitForSeconds (skillCrutinTime);
		}
	}

	/// <summary>
	/// Fills combat stats and skill slots from the save data (players) or the area level (enemies).
	/// Both Start and UnitDataUpData depend on the arrays sized here.
	/// </summary>
	private void GetUnitData(){
		double[] unitParam;
		if (playerFlg) {
			double level = GlobalParam.ChangeStringNum ("unitLevel" + unitIndex);
			unitParam = GetState.GetUnitParam (false, -1, -1, level, true, unitID, unitIndex);
			maxSkillNum = PlayerPrefs.GetInt ("unitSkillMaxNum"+unitIndex);
			// A special shot fires after this many counted normal attacks; an ability value of 3
			// gives 10 - 3 = 7.
			spAttackMaxcount=10-GlobalParam.unitAbrty[unitIndex,18+unitIndex];
		} else {
			double level = GetState.GetEnemyLevel (GlobalParam.areaID);
			unitParam = GetState.GetUnitParam (false, -1, -1, level, true, unitID, -1);
			maxSkillNum = 1;
		}
		HP = unitParam [0];
		Atk = unitParam [1];
		Def = unitParam [2];
		if (!playerFlg) { 
			if (bossFlg) {
				// Boss HP multiplier is 3 + ((areaID - 1) % assalutNunitBetween) / 2. With a
				// spacing of 5, area 6 gives 3x and area 8 gives 3 + 2/2 = 4x. The prestige
				// percentage is then taken off, with a floor of 17.
				HP *= (3f + (GlobalParam.areaID - 1) % GlobalParam.assalutNunitBetween / 2f);
				HP-=HP*GlobalParam.prestageAbrty[50]/100;
				if (HP < 17)
					HP = 17;
			} else {
				// Column 16 is an elite tier for ordinary enemies: 1 gives 1.5x HP and 1.15x
				// attack, 2 gives 2x HP and 1.3x attack, and any other value leaves the stats
				// unchanged. DeadDo also subtracts this column from the global enemy cost.
				switch (UnitData.UnitDatas [unitID, 16]) {
				case 1:
					HP *= 1.5;
					Atk *= 1.15f;
					break;
				case 2:
					HP *= 2;
					Atk *= 1.3f;
					break;
				}
			}
		}
		moveSpeed = (float)unitParam [3];
		AtkSpeed = (float)unitParam [4] / 10;
		unitChageTime = (int)unitParam [5];

		// A player with no saved skill count gets 0 from PlayerPrefs, so all arrays are empty and
		// the skill loops do nothing.
		skillID = new int[maxSkillNum];
		skillCoolDownTime = new float[maxSkillNum];
		skillPar = new int[maxSkillNum];
		skillCoolDownFld = new bool[maxSkillNum];
		skillLevel = new int[maxSkillNum];
		if (playerFlg) {
			for (int i = 0; i < maxSkillNum; i++) {
				skillID [i] = PlayerPrefs.GetInt ("unitSkillID" + unitIndex + "_" + i);
				// Cooldowns start at 75% of the table value; once a skill has been used, DoSkill's
				// entry step sets the full value.
				skillCoolDownTime [i] = SkillData.SkillDatas [skillID [i], 3] * 0.75f;
				skillPar [i] = SkillData.SkillDatas [skillID [i], 7];
				skillLevel [i] = PlayerPrefs.GetInt ("SkillLevel" + skillID [i]);
			}
		} else {
			// Enemies have one skill slot, taken from unit column 9; their skillLevel entry stays
			// 0.
			skillID [0] = UnitData.UnitDatas [unitID, 9];
			skillCoolDownTime [0] = SkillData.SkillDatas [skillID [0], 3] * 0.75f;
			skillPar [0] = SkillData.SkillDatas [skillID [0], 7];
		}

		MaxHP = HP;
		shownHp = MaxHP;
		shotID = UnitData.UnitDatas [unitID, 7];
	}
	private float[] UpParam=new float[4];
	private float[] DownParam=new float[4];
	private double[] UpParamTime=new double[4];
	private double[] DownParamTime=new double[4];
	private float poisonKouka=5;
	private double statsChangeTime;
	private bool ShakeFlg;
	private float shakeTime;
	private float angel;
	private bool skillCheckFlg;
	private GameObject instanceSkillCollider;
	private bool deadStepFlg;
	private int spAttackcount;
	private int spAttackMaxcount=10;
	public GameObject spAttackObj;
	/// <summary>
	/// The first branch runs per-frame behaviour while nextStep is NONE; the second runs one-shot
	/// entry actions for a requested step and then commits it. The shake and boss regeneration at
	/// the end run every frame for living units, whatever the battle step.
	/// </summary>
	void Update ()
	{
		if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
			if (nextStep == MODE.NONE) {
				switch (nowStep) {
				case MODE.MOVE:

					if (!deadFlg) {
						if (nowStats != STATS.pararaize && !baseFlg && !attackBaseFlg) {
							if(!attackMotionFlg){
							// unitType 0 units advance toward the enemy side; other units hold
							// position and only chase what enters their search range.
							if (unitType == 0) {

								if (moveTarget != null) {
									float distance =Vector3.Distance(AttackCollider.transform.position,moveTarget.transform.position);
									// Attackers measure reach from AttackCollider, while defenders
									// measure from their own transform further down.
									if (distance < attackerAttackDistance) {
										target = moveTarget;
										nextStep = MODE.ATTACK;
									} else {
										MoveObj (moveTarget.transform.position);
									}
								} else {
									if (playerFlg) {
										// A player attacker past the enemy's end line heads for
										// the boss position; otherwise it steps one unit toward +x
										// each frame.
										if (this.gameObject.transform.position.x > GlobalParam.EnemyEndPosX) {
											MoveObj (GlobalParam.EnemyBossPos);
										} else {
											Vector3 aheadPos = new Vector3 (this.gameObject.transform.position.x + 1f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
											MoveObj (aheadPos);
										}
									} else if (!bossFlg) {
										// A non-boss enemy that passes its post becomes a defender
										// and returns to it, so its advance stops at that post.
										if (this.gameObject.transform.position.x < instancePos.x) {
											unitType = 1;
											retrunFlg = true;
										} else {
											Vector3 aheadPos = new Vector3 (this.gameObject.transform.position.x - 1f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
											MoveObj (aheadPos);
										}
									}
								}

							} else {

								if (moveTarget != null) {
									float distance =Vector3.Distance(this.transform.position,moveTarget.transform.position);
									if (distance < defenderAttackDistance) {
										target = moveTarget;
										nextStep = MODE.ATTACK;
									} else {
										MoveObj (moveTarget.transform.position);
									}
								} else if (retrunFlg) {
									MoveObj (instancePos);
									if (playerFlg) {
										// The 0.01 margin ends the return trip; the unit then
										// idles and faces its own side's forward direction again.
										if (this.gameObject.transform.position.x - 0.01f <= instancePos.x) {
											retrunFlg = false;
											anime.Play ("Idle");
											anime.SetBool ("MoveFlg", false);
											Vector3 lookvec = new Vector3 (instancePos.x + 1f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
											this.transform.LookAt (lookvec);
										}
									}
									if (!playerFlg) {
										if (this.gameObject.transform.position.x + 0.01f >= instancePos.x) {
											retrunFlg = false;
											anime.Play ("Idle");
											anime.SetBool ("MoveFlg", false);
											Vector3 lookvec = new Vector3 (instancePos.x - 1f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
											this.transform.LookAt (lookvec);
										}
									}
								}
							}
							}
						}
					} else if (!baseFlg) {
						nextStep = MODE.DEAD;
					}
					break;
				case MODE.ATTACK:
					if (!deadFlg) {
					if (!attackBaseFlg&&!attackMotionFlg) {
						if (nowStats != STATS.pararaize) {
							bool attackCheck = false;
							if (target!= null) {
								if(!target.GetComponent<CharacterControoler>().deadFlg){
								attackCheck = true;
								this.transform.LookAt (target.transform.position);
								}
							}
							if (attackCheck) {
								// Each frame adds deltaTime scaled by 1 + (attack-speed buff +
								// debuff)/100. With a +20 buff and AtkSpeed 1.5, a swing comes
								// after 1.5 / 1.2 = 1.25 s.
								attackAddTime += Time.deltaTime+Time.deltaTime * (UpParam [3] + DownParam [3]) / 100f;
								if(GlobalParam.choiceUnit == unitIndex){
								attackAddTime+= Time.deltaTime *GlobalParam.unitAbrty[unitIndex,16]/100f;
								}
								// While attackCount is above 0 a combo is running, and a new swing
								// starts on every frame that the motion lock is clear.
								if (attackAddTime >= AtkSpeed||attackCount>0) { 
									if(nowStep != MODE.SKILL&&nextStep != MODE.SKILL){
									anime.PlayInFixedTime("Attack", -1, 0f);
									anime.SetBool ("MoveFlg", false);
										attackMotionFlg=true;
										// A combo swing unlocks after the fixed 0.4 s
										// attackDurayTime instead of the clip length, which makes
										// combo hits faster than normal swings.
										if(attackCount>0){
											CancelInvoke("AttackMotionFlgDown");
											Invoke("AttackMotionFlgDown",attackDurayTime);
										}else{
									// Update(0) applies the new state now, so the state info read
									// next returns the Attack clip's length rather than the
									// previous state's.
									anime.Update (0);
									var aniState = anime.GetCurrentAnimatorStateInfo (0);
										CancelInvoke("AttackMotionFlgDown");
								Invoke ("AttackMotionFlgDown", aniState.length);
									}
									attackAddTime = 0f;
									// The hit lands 0.4 s into the motion; DoAttack checks again
									// that both units are alive at that moment.
									Invoke ("DoAttack", attackDurayTime);
									}
								}
							} else {
								// Target lost or dead: the motion lock and timer are cleared, and
								// WAIT decides between ATTACK and MOVE after its pause.
								attackMotionFlg=false;
								attackAddTime = 0f;
								target = null;
								moveTarget=null;
								nextStep = MODE.WAIT;
							}
						}
					}
					} else if (!baseFlg) {
						nextStep=MODE.DEAD;
					}
					break;
				case MODE.WAIT:
					waitAddTime+=Time.deltaTime;
					if (waitAddTime > waitTime) {
						waitTime=0.5f;
						if (target != null) {
							nextStep = MODE.ATTACK;
						} else {
							nextStep = MODE.MOVE;
						}
						waitAddTime=0;
						
					}
					break;
				}

			} else {

				// Entry actions run only on the frame a step is requested; after the switch,
				// nowStep takes the new value and nextStep returns to NONE.
				switch (nextStep) {
				case MODE.MOVE:
					if(!attackMotionFlg&&!bossFlg){
					if (unitType == 1 && !retrunFlg) {
						anime.Play ("Idle");
						anime.SetBool ("MoveFlg", false);
					} else {
						anime.Play ("Run");
						anime.SetBool ("MoveFlg", true);
					}
				}
					break;
				case MODE.ATTACK:
					anime.Play ("Idle");
					anime.SetBool ("MoveFlg", false);
					break;
				case MODE.SKILL:
					// The index can already be -1 here when DoskillIndexReset or DoSkill has
					// cleared it, and then the only action is to release the motion lock half a
					// second later.
					if (doSkillDataIndex == -1) {
						Invoke ("AttackMotionFlgDown", 0.5f);
					} else {
						// Column 5 equal to 0 plays the Skill clip and fires 0.3 s in; otherwise
						// the skill uses the attack clip, or fires almost at once when its shot
						// type is 10.
						if (SkillData.SkillDatas [skillID [doSkillDataIndex], 5] == 0) {
							anime.PlayInFixedTime("Skill", -1, 0f);
							anime.SetBool ("MoveFlg", false);
							anime.Update (0);
							var aniState = anime.GetCurrentAnimatorStateInfo (0);
							Invoke ("DoSkill", 0.3f);
							ShowSkillText (skillID [doSkillDataIndex]);
							CancelInvoke ("AttackMotionFlgDown");
							Invoke ("AttackMotionFlgDown", aniState.length);
						} else {
							ShowSkillText (skillID [doSkillDataIndex]);
							CancelInvoke ("AttackMotionFlgDown");
							if (ItemData.ShotAttackDatas [SkillData.SkillDatas [skillID [doSkillDataIndex], 0], 1] == 10) {
								// Setting the timer to AtkSpeed makes the next normal swing ready
								// on the first frame after this skill.
								attackAddTime = AtkSpeed;
								Invoke ("DoSkill", 0.1f);
								Invoke ("AttackMotionFlgDown", 0.15f);
							} else {
								anime.PlayInFixedTime("Attack", -1, 0f);
								anime.SetBool ("MoveFlg", false);
								anime.Update (0);
								var aniState = anime.GetCurrentAnimatorStateInfo (0);
								Invoke ("DoSkill", attackDurayTime);
								Invoke ("AttackMotionFlgDown", aniState.length);
							}
						}
						attackMotionFlg = true;
						// The full table cooldown applies after use, not the 75% start value. A
						// player unit with ability 29 gets that percent chance of an instant
						// reset.
						skillCoolDownTime [doSkillDataIndex] = SkillData.SkillDatas [skillID [doSkillDataIndex], 3];
						if (playerFlg && GlobalParam.unitAbrty [unitIndex, 29] > Random.Range (0, 100)) {
							skillCoolDownTime [doSkillDataIndex] = 0;
						}
					
					}
					break;
				case MODE.DEAD:
						// deadStepFlg makes the death sequence run once, and the HP check keeps a
						// revived unit out of it.
						if (!deadStepFlg && HP<=0) {
							deadStepFlg = true;
							anime.PlayInFixedTime ("Death", -1, 0f);
							anime.SetBool ("MoveFlg", false);

							if (attackBaseFlg) {
								UnitDestroy ();
							} else {
								Invoke ("UnitDestroy", 3);
								if (playerFlg) {
									// Column 11 holds tenths of a second, so 150 means a 15 s wait
									// before the slot can deploy again.
									GlobalParam.unitRecoverTime [unitIndex] = UnitData.UnitDatas [unitID, 11] / 10f;
									GlobalParam.nowUnitNum--;
									if (PlayerPrefs.GetInt ("TrainingTyutorealFlg7") == 0) {
										Invoke ("CallTyutoreal7", 1f);
									}
								}
							}
							if (bossFlg) {
								if (playerFlg) {
									GlobalParam.nextStep = GlobalParam.STEP.BATTLELOSE;
								} else {
									GlobalParam.nextStep = GlobalParam.STEP.BATTLEWIN;
								}
							}

							if (!playerFlg && !attackBaseFlg) {
								// Enemies that are not attack bases drop an item 5% of the time,
								// but only while the player has room for it.
								int rnd = Random.Range (0, 100);
								if (rnd < 5 && GlobalParam.itemHaveNum < GlobalParam.maxHaveItemNum) {
									InstanceItem ();
								}
							}
						}
					break;
				}
				nowStep = nextStep;
				nextStep = MODE.NONE;
			}
		} else if (GlobalParam.nowStep == GlobalParam.STEP.BATTLEWIN||GlobalParam.nowStep==GlobalParam.STEP.TIMEOVER) {
			if (!deadFlg) {
				anime.Play ("Idle");
			}
		} else if (GlobalParam.nextStep == GlobalParam.STEP.BATTLE) {
			if (unitType == 0) {
				anime.Play ("Run");
			}
		} 			
		if (!deadFlg) {
			if (ShakeFlg) {
				Shake ();
			}
			// Bosses heal every hpRecoverTime seconds while below max HP and no menu is open; the
			// timer resets while HP is full.
			if(bossFlg&&!GlobalParam.menuOpenFlg){
				if(HP<MaxHP){
				addHpRecoverTime+=Time.deltaTime;
				if(addHpRecoverTime>hpRecoverTime){
					addHpRecoverTime=0f;
					SetHealingHP(GetState.GetEnemyHPRecover(),false,false);
					}
				}else{
					addHpRecoverTime=0;
				}
			}
		}
	}
	/// <summary>
	/// Redraws only when the whole-number text of HP changes; 99.6 and 100.4 both format as "100",
	/// so they cause no redraw.
	/// </summary>
	IEnumerator ChackHPBar(){
		while(true){
			if (shownHp.ToString ("N0") != HP.ToString ("N0")) {
				if (!HPBar.activeSelf) {
					HPBar.SetActive (true);
				}
				LifeBarMove ();
			}

			if (playerFlg && GlobalParam.nowStep == GlobalParam.STEP.BATTLE) {
				if (GlobalParam.choiceUnit == unitIndex && !deadFlg) {
					if (!healBall.activeSelf) {
					healBall.SetActive(true);
					}
					// The heal timer is a shared global, and only the chosen unit advances it, so
					// only one unit's heal ball fills at a time.
					GlobalParam.addHPHealTime+=CheckHPBarTime;
					if(GlobalParam.addHPHealTime>=GlobalParam.HPHealTime){
						double recoverPoint=GetState.GetAutoHealPoint(unitGenerate.startMemberID);
						HP+=recoverPoint;
						if(HP>MaxHP){
							HP=MaxHP;
						}
						GlobalParam.addHPHealTime=0;
					}
				} else {
					if (healBall.activeSelf) {
						healBall.SetActive(false);
						}
				}
				if(GlobalParam.unitAbrty[unitIndex,10]>0){
					autoHealAddTime+=CheckHPBarTime;
					if(autoHealAddTime>=autoHealTime){
					// Ability 10 heals that percentage of MaxHP every 5 s; 10 with MaxHP 800 gives
					// 80.
					double coolHealPoint=MaxHP*GlobalParam.unitAbrty[unitIndex,10]/100;
						HP+=coolHealPoint;
						if(HP>MaxHP){
							HP=MaxHP;
						}
						autoHealAddTime=0f;
					}
				}	
			}
			yield return new WaitForSeconds(CheckHPBarTime);
		}
	}
	/// <summary>
	/// Unlocks the motion; in MOVE it also puts back the run or idle animation that the attack
	/// replaced.
	/// </summary>
	private void AttackMotionFlgDown(){
		attackMotionFlg=false;
		if (nowStep == MODE.MOVE&&!bossFlg) {
			if (unitType == 1 && !retrunFlg) {
				anime.Play ("Idle");
				anime.SetBool ("MoveFlg", false);
			} else {
				anime.Play ("Run");
				anime.SetBool ("MoveFlg", true);
			}
		}
	}
	/// <summary>
	/// Per-frame step = (moveSpeed + speed buffs) * deltaTime / 10, plus the formation percentage,
	/// times 1.5 for the chosen unit. For example, speed 20 at 0.02 s per frame moves 0.04. The
	/// unit turns 30% of the way toward the target each frame and moves along its forward vector,
	/// so its path curves.
	/// </summary>
	private void MoveObj (Vector3 targetVec)
	{
		if (!attackMotionFlg && !bossFlg) {
			float spead = ((moveSpeed + UpParam [2] + DownParam [2]) * Time.deltaTime) / 10f;
			spead += spead * GlobalParam.formationAbirty [3] / 100f;
			if (GlobalParam.choiceUnit == unitIndex) {
				spead *= 1.5f;
			}
			if (spead < 0) {
				spead = 0;
			}
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (targetVec - transform.position), 0.3f);
			transform.position += transform.forward * spead; 
		}
	}

	/// <summary>
	/// Raises the shared front-line x to this unit's x whenever it is further forward and alive; it
	/// never lowers the value.
	/// </summary>
	private void ChackPos ()
	{
		if (!deadFlg) {
			if (this.gameObject.transform.position.x > GlobalParam.playerFlontPos) {
				GlobalParam.playerFlontPos = this.gameObject.transform.position.x;
			} 
		} 
	}

	/// <summary>
	/// A confused unit has a 50% chance to hit itself with its own attack. A full special counter
	/// fires the unit's special shot instead of the normal attack; otherwise melee units hit
	/// directly and ranged units spawn their shot.
	/// </summary>
	private void DoAttack ()
	{ 	if (!deadFlg && target != null&&!target.GetComponent<CharacterControoler>().deadFlg) {
			bool hitSelfFlg = false;
			if (nowStats == STATS.confuze) {
				int newTarget = Random.Range (0, 2);
				if (newTarget == 0) {
					hitSelfFlg = true;
				}
			}
			if (!hitSelfFlg) {
				if (spAttackcount >= spAttackMaxcount) {
					Vector3 shotInstancePos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
					GameObject shotInstancePrefab = Instantiate (spAttackObj, shotInstancePos, transform.rotation) as GameObject;
					shotInstancePrefab.GetComponent<ShotAttacks> ().playerFlg = playerFlg;
					shotInstancePrefab.GetComponent<ShotAttacks> ().charaControoler = this;
					shotInstancePrefab.GetComponent<ShotAttacks> ().shotID = unitIndex + 106;
					if(ItemData.ShotAttackDatas[unitIndex+106,10]==1){
						shotInstancePrefab.GetComponent<ShotAttacks> ().targetObj = target;
					}
					shotInstancePrefab.GetComponent<ShotAttacks> ().InstanceData ();
					spAttackcount=0;
				}else{
				if (shotID == -1) {
					// SetDamage returns the target's dead flag, so a kill sends this unit to WAIT
					// with no target.
					bool targetDeadFlg = target.GetComponent<CharacterControoler> ().SetDamage (GetAtk (), this.gameObject);
					if (targetDeadFlg) {
						target = null;
						moveTarget=null;
						nextStep = MODE.WAIT;
					}
				} else {
					Vector3 shotInstancePos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
					GameObject shotInstancePrefab = Instantiate (shotObj, shotInstancePos, shotObj.transform.rotation) as GameObject;
					shotInstancePrefab.GetComponent<ShotAttacks> ().playerFlg = playerFlg;
					shotInstancePrefab.GetComponent<ShotAttacks> ().charaControoler = this;
					shotInstancePrefab.GetComponent<ShotAttacks> ().shotID = shotID;
					if(ItemData.ShotAttackDatas[shotID,10]==1){
						shotInstancePrefab.GetComponent<ShotAttacks> ().targetObj = target;
					}
					shotInstancePrefab.GetComponent<ShotAttacks> ().InstanceData ();
				}
				// Combo hits use up attackCount; only non-combo hits by player units that have the
				// special ability add to the special counter.
				if (attackCount > 0) {
					attackCount--;
				}else{
					if(playerFlg&&GlobalParam.unitAbrty[unitIndex,18+unitIndex]>0){
					spAttackcount++;
					}
				}
				}
			} else {
				SetDamage (GetAtk (), this.gameObject);
			}
		
		} 
	}
	/// <summary>
	/// Order matters: buffs scale the base Atk; the formation bonus scales that running total; the
	/// 1.2x burst multiplier applies while the DamageBurstTime key exists; the combo multiplier
	/// follows; the chosen-unit bonus is a percentage of base Atk added last. Atk 100 with a +10
	/// buff and 10% formation gives 110, then 121, then 145.2 with burst.
	/// </summary>
	public double GetAtk ()
	{
		double totalAtk = Atk;
		totalAtk += Atk * (UpParam [0] + DownParam [0]) / 100;
		if (playerFlg) {
			totalAtk += totalAtk * GlobalParam.formationAbirty [1] / 100;
			if (PlayerPrefs.HasKey ("DamageBurstTime")) {
						totalAtk *= 1.2f;
					}

		}
		if (attackCount > 0) {
			totalAtk *= comboAttackPower;
		}
		if (GlobalParam.choiceUnit == unitIndex) {
			totalAtk+=Atk*GlobalParam.unitAbrty[unitIndex,13]/100;
		}
		return totalAtk;
	}
	private float checkColliderTime=0.3f;
	/// <summary>
	/// Turns AttackCollider on for 0.05 s so that OnTriggerEnter can refresh HitFlg, then off for
	/// 0.3 s. If nothing opposing touched it, the current target is dropped within about 0.35 s and
	/// the unit goes back to MOVE.
	/// </summary>
	IEnumerator CheckCollider(){
		while(true){
			HitFlg = false;
			if(!deadFlg){
					AttackCollider.SetActive (true);
			}
			yield return new WaitForSeconds (0.05f);
			if(!deadFlg){
				if (HitFlg == false && target != null) {
					target = null;
					moveTarget=null;
					nextStep = MODE.MOVE;
				}
					AttackCollider.SetActive (false);
			}
			
			yield return new WaitForSeconds (checkColliderTime);
		}
	}
	
	/// <summary>
	/// Has two modes. While skillCheckFlg is set, a contact of the right side becomes the skill
	/// target; otherwise opposing contacts feed target selection. Targets are taken from the
	/// contact's parent object, since the colliders sit on child objects of units.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{	
		if (skillCheckFlg) {
			
			bool checkSkillTarget = false;
			// Column 6 equal to 0 marks a skill aimed at this unit's own side; any other value
			// aims at the opposing side.
			if (ItemData.ShotAttackDatas [SkillData.SkillDatas [skillID [doSkillDataIndex], 0], 6] == 0) {
				if (playerFlg) {
					if (other.gameObject.tag == "Player") {
						checkSkillTarget = true;
					}
				} else {
					if (other.gameObject.tag == "Enemy") {
						checkSkillTarget = true;
					}
				}
			}else{
				if (playerFlg) {
					if (other.gameObject.tag == "Enemy") {
						checkSkillTarget = true;
					}
				} else {
					if (other.gameObject.tag == "Player") {
						checkSkillTarget = true;
					}
				}
			}
			if (checkSkillTarget) {
				// A skill that interrupts an attack costs swing time: type 2 skills take 0.8 s off
				// the timer, and others reset it.
				if (nowStep == MODE.ATTACK) {
					if(SkillData.SkillDatas[skillID[doSkillDataIndex],2]==2){
					attackAddTime-=0.8f;
					}else{
					attackAddTime=0f;
					}
				}
				skillTarget=other.gameObject.transform.parent.gameObject;
				nextStep = MODE.SKILL;	
				if(instanceSkillCollider!=null){
					instanceSkillCollider.SetActive(false);
				}
			} else {
				Debug.Log ("スキルターゲットなし");
			}
		} else {
			bool   atackCheck= false;
			if(playerFlg){
				if(other.gameObject.tag=="Enemy"){
					atackCheck= true;
				}
			}else{
				if(other.gameObject.tag=="Player"){
					atackCheck= true;
				}
			}
			if(atackCheck){
				HitFlg = true;
				// Units with column 8 equal to 0 chase a moveTarget and switch to a nearer contact
				// later; other units lock on only when they have no target, and only if they have
				// a shot or are a boss.
				if(UnitData.UnitDatas[unitID,8]==0){
					
					if (moveTarget == null) {
					moveTarget = other.gameObject.transform.parent.gameObject;
						if(bossFlg){
							defenderAttackDistance=defaltDefenderAttackDistance*1.5f;
							attackerAttackDistance=defaltDefenderAttackDistance*1.5f;
						}else if(other.gameObject.transform.parent.GetComponent<CharacterControoler>().bossFlg){
							defenderAttackDistance=defaltDefenderAttackDistance*1.5f;
							attackerAttackDistance=defaltDefenderAttackDistance*1.5f;
						}else{
							defenderAttackDistance=defaltDefenderAttackDistance;
							attackerAttackDistance=defaltDefenderAttackDistance;
						}
						if(!attackMotionFlg&&!bossFlg){
							anime.Play ("Run");
							anime.SetBool ("MoveFlg", true);
						}
						// Set so that a defender returns to its post after this target is gone.
						retrunFlg = true;
					} else {	
						float currentDist=Vector3.Distance (this.transform.position, moveTarget.transform.position);
						float otherDist=Vector3.Distance (this.transform.position, other.gameObject.transform.position);
						if(otherDist<currentDist){
					moveTarget = other.gameObject.transform.parent.gameObject;
							if(bossFlg){
								defenderAttackDistance=defaltDefenderAttackDistance*1.5f;
								attackerAttackDistance=defaltDefenderAttackDistance*1.5f;
							}else if(other.gameObject.transform.parent.GetComponent<CharacterControoler>().bossFlg){
								defenderAttackDistance=defaltDefenderAttackDistance*1.5f;
								attackerAttackDistance=defaltDefenderAttackDistance*1.5f;
							}else{
								defenderAttackDistance=defaltDefenderAttackDistance;
								attackerAttackDistance=defaltDefenderAttackDistance;
							}
							// The attack target follows the nearer chase target only when an
							// attack is already under way.
							if(target!=null){
								target=moveTarget;
							}
						}
					}

				}else{
					if(target==null){
					if (shotID != -1||bossFlg) {
						if (target == null) {
							target = other.gameObject.transform.parent.gameObject;
						}else{
							float currentDist=Vector3.Distance (this.transform.position, target.transform.position);
							float otherDist=Vector3.Distance (this.transform.position, other.gameObject.transform.position);
							if(otherDist<currentDist){
								target = other.gameObject.transform.parent.gameObject;
							}
						}
						nextStep = MODE.ATTACK;
					}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns whether this unit is dead after the hit, which DoAttack uses to drop its target. A
	/// player unit that evades returns false and takes no damage. A guard halves the damage. A
	/// player attacker's ability 27 can set the damage to the enemy's full remaining HP, though not
	/// against a boss.
	/// </summary>
	public bool SetDamage (double atk, GameObject attackObj)
	{
		if (!deadFlg) {
			double atkDamageNum = GetDamageNum (atk);
			if (playerFlg && !baseFlg) {	
						if (GlobalParam.unitAbrty [unitIndex, 24] > Random.Range (0, 100)) {
							ShowNumberText (0, 17);
							atkDamageNum *= 0.5;
							battleControoler.soundControoler.SoundPlay (10);
						} else if (GlobalParam.unitAbrty [unitIndex, 28] > Random.Range (0, 100)) {
							ShowNumberText (0, 18);
							battleControoler.soundControoler.SoundPlay (11);
							return false;
						}
				} else {
				if (!bossFlg && attackObj != null) {
					if (attackObj.GetComponent<CharacterControoler> ().unitIndex != -2) {
						if (GlobalParam.unitAbrty [attackObj.GetComponent<CharacterControoler> ().unitIndex, 27] > Random.Range (0, 100)) {
							ShowNumberText (0, 20);
							atkDamageNum = HP;
							battleControoler.soundControoler.SoundPlay (12);
						}
					}
				} else {
				}
			}

			// Critical chance is counted per 1000: the base 10 is 1%, and a player's ability 9
			// adds tenths of a percent, so 15 gives 2.5%. A critical hit triples the damage.
			int criticalRate = 10;
			if (playerFlg && !baseFlg) {
				criticalRate += GlobalParam.unitAbrty [unitIndex, 9];
						}
			if (criticalRate > Random.Range (0, 1000)) {
				atkDamageNum *= 3;
				ShowNumberText (atkDamageNum, 15);
			} else {
				ShowNumberText (atkDamageNum, 0);
			}
			HP -= atkDamageNum;
			// Below 1 HP a player unit's ability 26 can fully revive it once per roll; otherwise
			// HP is set to 0 and DeadDo runs.
			if (HP < 1) {
				if (playerFlg && !baseFlg && GlobalParam.unitAbrty [unitIndex, 26] > Random.Range (0, 100)) {
					ShowNumberText (0, 19);
					HP = MaxHP;
					GameObject instanceEffect = Instantiate (healEff, transform.position, healEff.transform.rotation) as GameObject;
					Destroy (instanceEffect, 2);
					battleControoler.soundControoler.SoundPlay (31);
					return false;
				} else {
					HP = 0;
					DeadDo ();
				}
			}
		}
		// For enemy-side objects every hit can drop gold: 35% of the enemy's kill gold (at least
		// 1) while a gold rush is active, or when the attacking player unit's ability 25 succeeds.
		if (!playerFlg) {
			bool  goldGetFlg = false;
			if (attackObj != null) {
				if (attackObj.GetComponent<CharacterControoler> ().unitIndex != -2) {
					if (GlobalParam.unitAbrty [attackObj.GetComponent<CharacterControoler> ().unitIndex, 25] > Random.Range (0, 100)) {
						goldGetFlg = true;
					}
				}
			}
			if (GlobalParam.goldRasuTime > 0 || goldGetFlg ) {
				double goldNum = GetState.GetEnemyGold (GlobalParam.areaID,0);
				if(goldNum<1){
					goldNum=1;
				}
						GlobalParam.haveGold += goldNum*0.35f;
						GameObject goldPrefab = battleControoler.poolManerger.InstangeObj3 (transform.position, unitGenerate.goldEff.transform.rotation);
						ParticleSystem[] particle = goldPrefab.GetComponents<ParticleSystem> ();
						for (int i = 0; i < particle.Length; i++) {
							particle [i].Play ();
						}
						goldPrefab.GetComponent<ParticleSystem> ().maxParticles = 1;
						battleControoler.soundControoler.SoundPlay (15);
					}
				}
				return deadFlg;

			}
	/// <summary>
	/// Runs 0.1 s after a base changes side, bringing it back to full HP under its new owner.
	/// </summary>
	private void DeadFlgOff(){
		HP=MaxHP;
		deadFlg=false;
		HitCollider.SetActive(true);
	}
	/// <summary>
	/// Bases are never destroyed: they switch tag, layer, material and recorded ownership, then
	/// come back through DeadFlgOff. Other units die; enemies also pay gold, count missions and
	/// kills, and schedule a respawn.
	/// </summary>
	private void DeadDo ()
	{
		
		if (baseFlg) {
			if(playerFlg){
				this.gameObject.tag = "Enemy";
				HitCollider.tag= "Enemy";
				this.gameObject.layer = LayerMask.NameToLayer ("Enemy");
				HitCollider.layer = LayerMask.NameToLayer ("Enemy");
				playerFlg=false;
				this.gameObject.GetComponentInChildren<MeshRenderer> ().material = cassleMaterial [1];
			}else{
				this.gameObject.tag = "Player";
				HitCollider.tag= "Player";
				HitCollider.layer = LayerMask.NameToLayer ("Player");
				this.gameObject.layer = LayerMask.NameToLayer ("Player");
				playerFlg=true;
				this.gameObject.GetComponentInChildren<MeshRenderer> ().material = cassleMaterial [0];
				// The first capture by the player freezes time and queues tutorial 2, as long as
				// the tutorial key has never been saved.
				if (!PlayerPrefs.HasKey ("TrainingTyutorealFlg_Cassle")) {
					Time.timeScale = 0;
					GlobalParam.tyutorealID = 2;
				}
			}
			if (playerFlg) {
				GlobalParam.baseState [baseIndex] = 1;
			} else {
				GlobalParam.baseState [baseIndex] = -1;
			}
			GameObject spornEff=Instantiate(unitGenerate.SpornEff,transform.position,transform.rotation)as GameObject;
			Destroy (spornEff, 1f);
			target=null;
			attackAddTime=0;
			HitCollider.SetActive(false);
			deadFlg = true;
			Invoke ("DeadFlgOff",0.1f);
		}else{
			HP=0;
			deadFlg = true;
			HitCollider.SetActive(false);
			AttackCollider.SetActive(false);
			nextStep = MODE.DEAD;
			if (!playerFlg) {
				if(attackBaseFlg){
					GameObject breakEff=Instantiate(unitGenerate.objBreakEff,transform.position,unitGenerate.objBreakEff.transform.rotation)as GameObject;
					Destroy(breakEff,1.5f);
				}else{
				GlobalParam.killCount++;
				}
				// Gold and particle count stack: a gold rush gives x2 gold and 3 particles; a boss
				// multiplies these by 10 and 5; the prestige roll then gives x10 gold and sets 10
				// particles. A boss in a gold rush yields 20x gold and 15 particles, or 200x and
				// 10 with the roll.
				double goldNum = GetState.GetEnemyGold (GlobalParam.areaID,0);
				int goldInstanceNum=1;
				if (GlobalParam.goldRasuTime > 0) {
					goldNum*=2;
					goldInstanceNum*=3;
				}
				if(bossFlg){
					goldNum*=10;
					goldInstanceNum*=5;
					PlayerPrefs.SetInt("GiftMissonProgress2",PlayerPrefs.GetInt("GiftMissonProgress2")+1);
				}else{
					PlayerPrefs.SetInt("GiftMissonProgress1",PlayerPrefs.GetInt("GiftMissonProgress1")+1);
				}
				if(GlobalParam.prestageAbrty[38]>Random.Range(0,100)){
					 goldNum *= 10;
					goldInstanceNum=10;
				}
				GlobalParam.haveGold += goldNum;
				GameObject goldPrefab=battleControoler.poolManerger.InstangeObj3(transform.position,unitGenerate.goldEff.transform.rotation);
				ParticleSystem[] particle=goldPrefab.GetComponents<ParticleSystem>();
				for(int i=0;i<particle.Length;i++){
					particle[i].Play();
				}
				goldPrefab.GetComponent<ParticleSystem>().maxParticles=goldInstanceNum;
				float setDelayTime=0f;
				// Pickup sounds are capped at five, played 0.1 s apart.
				if(goldInstanceNum>5){
					goldInstanceNum=5;
				}
				for(int i=0;i<goldInstanceNum;i++){
					Invoke("GoldGetSoundPlay",setDelayTime);
					setDelayTime+=0.1f;
				}
				GlobalParam.nowEnemyTotalCost-=UnitData.UnitDatas[unitID,16];
				if(resprnNum!=-1){
					unitGenerate.CallFarstEnemyRespornCrutin(resprnNum);
				}else{
					unitGenerate.CallEnemyRespornCrutin(freeEnemyIndex);
				}
			}
			Invoke("DeadSoundPlay",1.15f);
		}
	}
	private void GoldGetSoundPlay(){
		battleControoler.soundControoler.SoundPlay(15);
	}
	private void DeadSoundPlay(){
		
	}
	/// <summary>
	/// Defence is a fraction of damage removed. Player units add their ability 2, buffs and the
	/// formation bonus, plus the chosen bonus; all others use buffs only. The fraction is clamped
	/// to 0..0.99, so 30% turns 100 into 70. Every hit does at least 1, and bases and attack bases
	/// always take exactly 1.
	/// </summary>
	public double GetDamageNum (double ATK)
	{
		double dam = ATK;
		float deffence = 0;

		if (playerFlg && !baseFlg) {
			deffence=(GlobalParam.unitAbrty[unitIndex,2]+UpParam[1]+DownParam[1])/100f;
			deffence+=	GlobalParam.formationAbirty [2] / 100f;
			if(GlobalParam.choiceUnit == unitIndex){
			deffence+=GlobalParam.unitAbrty[unitIndex,12]/100f;
			}
		}else{
			deffence=(UpParam[1]+DownParam[1])/100f;
		}
		if (deffence > 0.99f) {
			deffence = 0.99f;
		} else if (deffence < 0) {
			deffence = 0;
		}
		dam -= dam * deffence;
		if (dam < 1||baseFlg||attackBaseFlg) {
			dam = 1;
		}
		return dam;
	}

	/// <summary>
	/// With parFlg set, koukaNum is a percentage of MaxHP, so 20 with MaxHP 500 heals 100;
	/// otherwise it is a flat amount. HP is capped at MaxHP, and dead units are not healed.
	/// </summary>
	public void SetHealingHP (double koukaNum,bool statsHeelFlg,bool parFlg)
	{
		if (!deadFlg) {
			if (parFlg == true) {
				ShowNumberText (MaxHP * koukaNum / 100, 1);
				HP += MaxHP * koukaNum / 100;
						
			} else {
				ShowNumberText (koukaNum, 1);
				HP += koukaNum;
			}
			if (HP > MaxHP) {
				HP = MaxHP;
			}
			GameObject instanceEffect = Instantiate (healEff, transform.position, healEff.transform.rotation) as GameObject;
			Destroy (instanceEffect, 2);
			if (statsHeelFlg) {
				nowStats = STATS.none;
			}
		}
	}
	/// <summary>
	/// Applies a buff or debuff when the shot's column-8 percent chance succeeds. A player's
	/// ability 11 can block debuffs only. The new value replaces the slot rather than adding to it,
	/// and column 9 divided by 100 gives the duration in seconds (500 gives 5 s). A paramNum of 0
	/// does nothing. Bases are immune.
	/// </summary>
	public void Changeparam (int paramNum, int paramType,int shotID)
				{
					if (!baseFlg && !attackBaseFlg) {
						int successRoll = Random.Range (0, 100);
						float upDownTotal = 0;
						if(ItemData.ShotAttackDatas[shotID,8]>successRoll){
							bool guardFlg=false;
							if(playerFlg&&GlobalParam.unitAbrty[unitIndex,11]>Random.Range(0,100)&&paramNum<0){
								guardFlg=true;
							}
							if (!guardFlg) {
								upDownTotal = paramNum;
								GameObject instanceEffect=null;
								if (paramNum > 0) {
									UpParam [paramType] = upDownTotal;
									UpParamTime [paramType] = ItemData.ShotAttackDatas[shotID,9] / 100 + Time.time;
									instanceEffect = Instantiate (unitGenerate.buffEff, transform.position, healEff.transform.rotation) as GameObject;
									Destroy (instanceEffect, 2);
									ShowNumberText (upDownTotal, paramType + 3);
									ShowParamIcon ();
									HPBar.SetActive (true);
								} else if (paramNum < 0) {
									DownParam [paramType] = upDownTotal;
									DownParamTime [paramType] = ItemData.ShotAttackDatas[shotID,9] / 100 + Time.time;
									instanceEffect = Instantiate (unitGenerate.debuffEff, transform.position, healEff.transform.rotation) as GameObject;
									Destroy (instanceEffect, 2);
									ShowNumberText (upDownTotal, paramType + 3);
									ShowParamIcon ();
									HPBar.SetActive (true);
								}
							} else {
								ShowNumberText(0,16);
							}

						}else{
							ShowNumberText (0, -1);
						}
					}
				}
	/// <summary>
	/// The last icon is kept for the status ailment, so only the slots before it reflect the net
	/// buff direction of each stat.
	/// </summary>
	private void ShowParamIcon(){
		for (int i=0;i<statsIcon.Length-1;i++) {
						if (UpParam [i] + DownParam [i] > 0) {
								if (statsIcon [i] != null) {
										statsIcon [i].gameObject.SetActive (true);
										statsIcon [i].spriteName = "stateIcon" + i + "_UP";
								}
						} else if (UpParam [i] + DownParam [i] < 0) {
								if (statsIcon [i] != null) {
										statsIcon [i].gameObject.SetActive (true);
										statsIcon [i].spriteName = "stateIcon" + i + "_DOWN";
								}
						} else {
								if (statsIcon [i] != null) {
										statsIcon [i].gameObject.SetActive (false);

								}
						}
				}
	}

	/// <summary>
	/// Codes 0 to 3 set paralysis, confusion, sleep or poison; any other code leaves the status
	/// unchanged but still shows the text and icon. The duration comes from column 9 in hundredths
	/// of a second, and a new ailment replaces the old one.
	/// </summary>
	public void SetStatsChange (int stateNum,int shotID)
	{
		if (!deadFlg&&HPBar!=null&&!baseFlg&&!attackBaseFlg) {
			int successRoll = Random.Range (0, 100);
			if(ItemData.ShotAttackDatas[shotID,8]>successRoll){

				switch (stateNum) {
				case 0:
					nowStats = STATS.pararaize;
					anime.Play ("Idle");
					anime.SetBool ("MoveFlg", false);
					break;
				case 1:
					nowStats = STATS.confuze;
					break;
				case 2:
					nowStats = STATS.sheel;
					break;
				case 3:
					nowStats = STATS.poison;
					break;
				}
				ShowNumberText (stateNum, (int)ItemData.ShotAttackDatas[shotID,1]);
				statsChangeTime = ItemData.ShotAttackDatas[shotID,9] / 100 + Time.time;
				statsIcon[statsIcon.Length-1].spriteName="stateIcon4_"+stateNum;
				statsIcon[statsIcon.Length-1].gameObject.SetActive(true);
				HPBar.SetActive (true);
			}else{
				ShowNumberText (0, -1);
			}
		}
	}
	/// <summary>
	/// With DamageEffFlg nonzero, only the plain and critical damage numbers (types 0 and 15) are
	/// hidden. Those two types also start the hit shake, and an x of 0 in defoltPos means no rest
	/// position is stored yet.
	/// </summary>
	private void ShowNumberText (double num, int type)
	{	int sideNum=0;
		if (playerFlg) {
						sideNum = 0;
				} else {
						sideNum = 1;
				}
		if(PlayerPrefs.GetInt("DamageEffFlg")==0||(type!=0&&type!=15)){
			battleControoler.poolManerger.InstangeObj1(transform.position,unitGenerate.numberText.transform.rotation, transform,num,type,sideNum);
		}
		if (type == 0 ||type == 15) {
			if (defoltPos .x == 0&&shakeObj!=null) {
				defoltPos = new Vector3 (	shakeObj.transform.position.x,	shakeObj.transform.position.y,	shakeObj.transform.position.z);
			}
			if(PlayerPrefs.GetInt("ShowEffFlg")==0){
				ShowDamageEff(type);
			}else{
			ShakeFlg = true;
					if (type == 0) {
						battleControoler.soundControoler.SoundPlay (16);
					} else if (type == 15) {
						battleControoler.soundControoler.SoundPlay (17);
					}
				}
		}
	}
	/// <summary>
	/// Criticals get a new effect that is destroyed after 1 s; normal hits reuse a pooled effect
	/// and play its sound.
	/// </summary>
	private void ShowDamageEff(int type){
		Vector3 hitPos = new Vector3 (this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
		ShakeFlg = true;
		if (type == 15) {
			GameObject critical = Instantiate (unitGenerate.criticalHitEff, hitPos, unitGenerate.criticalHitEff.transform.rotation) as GameObject;
			Destroy (critical, 1f);
		} else {
			GameObject hitPrefab=battleControoler.poolManerger.InstangeObj2(hitPos,unitGenerate.criticalHitEff.transform.rotation);
			ParticleSystem[] particle=hitPrefab.GetComponents<ParticleSystem>();
			for(int i=0;i<particle.Length;i++){
				particle[i].Play();
			}
			hitPrefab.GetComponent<SEControoler>().SEPlay();
		}
	}
	/// <summary>
	/// Moves the unit along x by cos(angle) with the angle stepping one radian per frame, at an
	/// amplitude of 0.035 minus elapsed/50. After 0.1 s it snaps back to defoltPos and clears that,
	/// so the next hit records a fresh rest position.
	/// </summary>
	private void Shake ()
	{
		if (ShakeFlg && !GlobalParam.CallUnitModeFlg) {
			shakeTime += Time.deltaTime;
			angel += 1;
			float shakeWave = Mathf.Cos (angel);
			float shakeNum = 0.035f - shakeTime / 50;
			if (shakeNum < 0) {
				shakeNum = 0.001f;
			}
			if (this.playerFlg) {
				shakeObj.transform.position = new Vector3 (shakeObj.transform.position.x + shakeWave * shakeNum*-1, shakeObj.transform.position.y, shakeObj.transform.position.z);
			} else {
				shakeObj.transform.position = new Vector3 (shakeObj.transform.position.x + shakeWave * shakeNum, shakeObj.transform.position.y, shakeObj.transform.position.z);
			}
			if (shakeTime > 0.1f) {
				ShakeFlg = false;
				angel = -1f;
				shakeObj.transform.position = defoltPos;
				defoltPos = Vector3.zero;
				shakeTime = 0;
			}
		}
	}
	/// <summary>
	/// Language 0 uses the Japanese name table and any other value uses the English one; the label
	/// follows the unit and disappears after 1.5 s.
	/// </summary>
	private void ShowSkillText(int skillID){
		GameObject skillTextObj=null;
		if (playerFlg) {
			 skillTextObj = Instantiate (unitGenerate.skillText, transform.position, unitGenerate.skillText.transform.rotation) as GameObject;
			skillTextObj.transform.parent = unitGenerate.TextPanel.transform;
		} else {
			skillTextObj = Instantiate (unitGenerate.skillText2, transform.position, unitGenerate.skillText2.transform.rotation) as GameObject;
			skillTextObj.transform.parent = unitGenerate.TextPanel.transform;
		}
		skillTextObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		skillTextObj.GetComponent<UnitHUD> ().target = this.transform;
		skillTextObj.GetComponent<UnitHUD> ().moveType = 8;
		if (GlobalParam.langage == 0) {
		skillTextObj.GetComponent<UILabel> ().text=SkillData.SkillNameJp[skillID];
		} else {
		skillTextObj.GetComponent<UILabel>().text=SkillData.SkillNameEn[skillID];
		}

		Destroy (skillTextObj, 1.5f);
	}

	/// <summary>
	/// Copies HP into shownHp and updates the overhead bar, plus the boss bar or the player's
	/// button bar. A dead ordinary unit's bar is hidden, and its button bar is emptied and
	/// recoloured.
	/// </summary>
	private void LifeBarMove ()
				{
						shownHp = HP;

						haBarSlider.value = (float)(shownHp / MaxHP);
						if (haBarSlider.value <= 0.05f && HP <= 0) {
							haBarSlider.value = 0;
							shownHp = 0;
						}
						if (bossFlg) {
							unitGenerate.BossHPBar [1].value = (float)(shownHp / MaxHP);
							if (unitGenerate.BossHPBar [1].value <= 0.01f && HP <= 0) {
								unitGenerate.BossHPBar [1].value = 0;
							}
						} else if (playerFlg && !deadFlg) {
							buttonHPBar.value = (float)(shownHp / MaxHP);
						} 

						if (!bossFlg && ! baseFlg &&shownHp < 1 && deadFlg) {			
								HPBar.SetActive (false);
								if (playerFlg) {
										UISprite[] backGrounds = buttonHPBar.GetComponentsInChildren<UISprite> ();
										backGrounds [1].color = battleControoler.unitButtonBarColor [1];
										 buttonHPBar.value = 0;
								}
						}
						if (shownHp > MaxHP) {
								HPBar.SetActive (false);
								shownHp = MaxHP;
						}
				}
private UISprite[] statsIcon;
	/// <summary>
	/// Hides the HP bar until the first change in HP and caches its status icons.
	/// </summary>
	private void UnitDataInstance(){
		GetUnitData ();
		HPBar.SetActive (false);
		statsIcon =HPBar.GetComponent<UnitHUD> ().statsIcon;

	}
	/// <summary>
	/// Needs doSkillDataIndex set. A skill with range column 4 equal to 0 starts at once; heal
	/// types 1 and 2 need a wounded ally. Others open a sphere probe for 0.025 s, with radius
	/// column 4 / 10 and an x offset of column 6 / 10. The probe's layer is picked by side and
	/// target column. AttackCollider is turned off, so contacts count as skill targets.
	/// </summary>
	private void CheckSkillTarget(){
		if(SkillData.SkillDatas[skillID[doSkillDataIndex],4]==0){
			nextStep=MODE.SKILL;
		}else if(ItemData.ShotAttackDatas[SkillData.SkillDatas[skillID[doSkillDataIndex],0],1]==1||ItemData.ShotAttackDatas[SkillData.SkillDatas[skillID[doSkillDataIndex],0],1]==2){
			if(CheckHealTarget()){
				nextStep=MODE.SKILL;
			}			
		}else if(!deadFlg){
			AttackCollider.SetActive(false);
			skillCheckFlg=true;
			if(instanceSkillCollider==null){
				instanceSkillCollider=Instantiate(skillCollider,this.gameObject.transform.position,skillCollider.transform.rotation)as GameObject;
				instanceSkillCollider.transform.parent=this.transform;
				instanceSkillCollider.GetComponent<SphereCollider>().radius=SkillData.SkillDatas[skillID[doSkillDataIndex],4]/10f;
				instanceSkillCollider.GetComponent<SphereCollider>().gameObject.transform.localPosition=new Vector3(SkillData.SkillDatas[skillID[doSkillDataIndex],6]/10f*-1,0,0);
			}else{
				instanceSkillCollider.SetActive(true);
				instanceSkillCollider.GetComponent<SphereCollider>().enabled=true;
			}
			if(playerFlg){
				if (ItemData.ShotAttackDatas [SkillData.SkillDatas [skillID [doSkillDataIndex], 0], 6] == 0) {
					instanceSkillCollider.gameObject.layer=19;
				}else{
					instanceSkillCollider.gameObject.layer=20;
				}
			}else{
				if (ItemData.ShotAttackDatas [SkillData.SkillDatas [skillID [doSkillDataIndex], 0], 6] == 0) {
					instanceSkillCollider.gameObject.layer=20;
				}else{
					instanceSkillCollider.gameObject.layer=19;
				}
			}
				CancelInvoke("EndSkillCollider");
				Invoke("EndSkillCollider",0.025f);
		}
	}
	/// <summary>
	/// Picks the first same-side unit in the tag search order that is within 4 units, alive and
	/// below 70% HP; it may not be the nearest, and the caster itself can qualify.
	/// </summary>
	private bool CheckHealTarget(){

		bool checkSkillTarget = false;
		GameObject[] skillTargets;
		if(playerFlg){
			skillTargets=GameObject.FindGameObjectsWithTag("Player");
		}else{
			skillTargets=GameObject.FindGameObjectsWithTag("Enemy");
		}
		for (int i = 0; i < skillTargets.Length; i++) {
			if (skillTargets [i].GetComponent<CharacterControoler> () != null) {
				float distance =Vector3.Distance (this.transform.position, skillTargets [i].transform.position);
				if (distance < 4f) {
					CharacterControoler skillCharacterControoler=skillTargets [i].GetComponent<CharacterControoler> ();
					if (skillCharacterControoler.HP < skillCharacterControoler.MaxHP * 0.7f&&!skillCharacterControoler.deadFlg) {
						skillTarget = skillTargets [i];
						checkSkillTarget = true;
						break;
					}
				}
			}
		}
		return checkSkillTarget;
	}
	private void EndSkillCollider(){
		if (!deadFlg) {
			skillCheckFlg =false;
			if(instanceSkillCollider!=null){
				instanceSkillCollider.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Works only while no other skill is active. A ranged-zero skill without column 1 equal to 1
	/// needs a target that is not a base. Without a target it qualifies only as a type 2 own-side
	/// skill. A skill that does not qualify gets half its cooldown back.
	/// </summary>
	private bool CheckSkillDo(int skillDataIndex){
		bool skillAttackFlg=false;
		if(doSkillDataIndex==-1){
			bool initSkillCheckFlg=false;
			int rand=Random.Range(0,100);
			if(SkillData.SkillDatas[skillID[skillDataIndex],4]==0&&SkillData.SkillDatas[skillID[skillDataIndex],1]!=1){
				if(target!=null){
					if(!target.GetComponent<CharacterControoler>().attackBaseFlg&&!target.GetComponent<CharacterControoler>().baseFlg){
						initSkillCheckFlg=true;
					}
				}else{
					if(SkillData.SkillDatas[skillID[skillDataIndex],2]==2&&ItemData.ShotAttackDatas[SkillData.SkillDatas[skillID[skillDataIndex],0],6]==0){
						initSkillCheckFlg=true;
					}
				}
			}else{
				initSkillCheckFlg=true;
			}
			if(initSkillCheckFlg){
				
				// For players, ability 6 adds that percentage of the base chance, and for the
				// chosen unit ability 17 adds double its value in percent. A chance of 40 with
				// ability 6 at 25 becomes 50, and with ability 17 at 10 it becomes 60, which is
				// compared with a roll from 0 to 99.
				int PerRate=skillPar[skillDataIndex];
				if(playerFlg){
					PerRate+=(int)(PerRate* GlobalParam.unitAbrty [unitIndex, 6]/100f);
					if(GlobalParam.choiceUnit == unitIndex){
						PerRate+=PerRate*GlobalParam.unitAbrty[unitIndex,17]/50;
					}
				}
				if (PerRate > rand) {
					if (nowStep == MODE.ATTACK ) {
						if (SkillData.SkillDatas [skillID [skillDataIndex], 2] !=1&&attackCount==0&&attackCount==0) {	
							bool skillDoOKFlg=true;
								if(skillDoOKFlg){
								skillAttackFlg=true;
									doSkillDataIndex = skillDataIndex;
									// The 2 s reset is a timeout: if the skill never fires, the
									// slot system unlocks anyway.
									Invoke("DoskillIndexReset",2);
									if (SkillData.SkillDatas [skillID [skillDataIndex], 1] == 0) { /// 射出型なら
										CheckSkillTarget();
									} else {
										nextStep = MODE.SKILL;
										if (SkillData.SkillDatas [skillID [skillDataIndex], 2] == 2) {
											attackAddTime -= 0.8f;
										} else {
											attackAddTime = 0f;
										}
									}
								}
						}
					} else if (nowStep == MODE.MOVE) {
								// While moving, only skills whose column 2 is 1 or more can start.
								if (SkillData.SkillDatas [skillID [skillDataIndex], 2] >= 1) { /// 非戦闘スキル
									doSkillDataIndex = skillDataIndex;
									Invoke("DoskillIndexReset",2);
									CheckSkillTarget();
									skillAttackFlg=true;
						}
					}
				}
			}else{
				skillCoolDownTime[skillDataIndex]=SkillData.SkillDatas[skillID[skillDataIndex],3]*0.5f;
			}
		}
		return skillAttackFlg;
	}
	/// <summary>
	/// CancelInvoke also drops any other queued reset, and the index returns to -1 so that
	/// cooldowns and new skills can resume.
	/// </summary>
	private void DoskillIndexReset(){
		CancelInvoke("DoskillIndexReset");
		doSkillDataIndex=-1;	
	}
	/// <summary>
	/// Branches on column 1. Type 1 applies an area effect around this unit, except skill 20, which
	/// only starts a combo. Type 2 applies directly to the current target. Every other type spawns
	/// the projectile in skillObj at the slot index. The unit then moves to DEAD, WAIT or MOVE
	/// according to its state.
	/// </summary>
	private void DoSkill ()
	{
		int doSkillID = skillID [doSkillDataIndex];
		switch (SkillData.SkillDatas [doSkillID, 1]) { 
		case 1:
			float atkNum=ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4];
			if(playerFlg){
				switch(doSkillID){
				// Combo length and power come from the unit's own shot row: a power of 150 gives
				// 1.5, plus the per-level bonus and the ability and formation percentages. The
				// index is cleared at once, since no effect follows.
				case 20:
					attackCount=(int)ItemData.ShotAttackDatas [shotID, 4];
					comboAttackPower=ItemData.ShotAttackDatas [shotID, 5]/100f;
					comboAttackPower+=(PlayerPrefs.GetInt("SkillLevel"+doSkillID)-1)*SkillData.SkillDatas[doSkillID,8];
					comboAttackPower+=comboAttackPower*GlobalParam.unitAbrty[unitIndex,8]/100;
					comboAttackPower+=comboAttackPower*GlobalParam.formationAbirty[8]/100f;
					doSkillDataIndex=-1;
					break;
				case 23:
					// Skill 23 reads its power from column 5 instead of column 4.
					atkNum=ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 5];
					atkNum+=(PlayerPrefs.GetInt("SkillLevel"+doSkillID)-1)*SkillData.SkillDatas[doSkillID,8];
					atkNum+=atkNum*GlobalParam.unitAbrty[unitIndex,8]/100;
					atkNum+=atkNum*GlobalParam.formationAbirty[8]/100f;
					break;
				default:
						atkNum+=(PlayerPrefs.GetInt("SkillLevel"+doSkillID)-1)*SkillData.SkillDatas[doSkillID,8];
						atkNum+=atkNum*GlobalParam.unitAbrty[unitIndex,8]/100;
						atkNum+=atkNum*GlobalParam.formationAbirty[8]/100f;
					break;
				}
					if(GlobalParam.choiceUnit == unitIndex){
						atkNum+=atkNum*GlobalParam.unitAbrty[unitIndex,17]/100;
					}
			}
				if (doSkillID != 20) {
					ShotMaster.ShotEffectDo (SkillData.SkillDatas [doSkillID, 0], GetComponentInChildren<SphereCollider> (), atkNum, this);
				}
			break;
				case 2:
					if (target != null) {
							double atk = 0;
							if (SkillData.SkillDatas [doSkillID, 0] == -1) {
									Debug.Log ("CAll no attaku");
							} else {
									// The listed shot types scale from GetAtk by a percentage; 50
									// turns 200 into 300. All other types use the column value as
									// a flat amount.
									switch ((int)ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 1]) {
									case 0:
											double tmpAtk = GetAtk ();
											atk = tmpAtk + tmpAtk * (	ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4]) / 100;
											break;
									case 9:
											double tmpAtk2 = GetAtk ();
											atk = tmpAtk2 + tmpAtk2 * (	ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4]) / 100;
											break;
									case 11:
											double tmpAtk3 = GetAtk ();
											atk = tmpAtk3 + tmpAtk3 * (	ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4]) / 100;
											break;
									case 12:
											double tmpAtk4 = GetAtk ();
											atk = tmpAtk4 + tmpAtk4 * (	ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4]) / 100;
											break;
									case 13:
											double tmpAtk5 = GetAtk ();
											atk = tmpAtk5 + tmpAtk5 * (	ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4]) / 100;
											break;
									case 14:
											double tmpAtk6 = GetAtk ();
											atk = tmpAtk6 + tmpAtk6 * (	ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4]) / 100;
											break;

									default:
											atk = ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4];
											break;	
									}
							if (playerFlg) {
								atk += (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8];
								atk += atk * GlobalParam.unitAbrty [unitIndex, 8] / 100;
								atk += atk * GlobalParam.formationAbirty [8] / 100f;
								if (GlobalParam.choiceUnit == unitIndex) {
									atk += atk * GlobalParam.unitAbrty [unitIndex, 17] / 100;
								}
							}
							if (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 10] == 1) {
										this.transform.LookAt (target.transform.position);
									}
							}
					ShotMaster.ShotEffectDo (SkillData.SkillDatas [doSkillID, 0], target.transform.GetComponentInChildren<SphereCollider> (), atk, this);
				} 
				break;
					default:
						Vector3 skillInstancePos = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
						GameObject skillInstancePrefab = Instantiate (skillObj [doSkillDataIndex], skillInstancePos, skillObj [doSkillDataIndex].transform.rotation) as GameObject;
						skillInstancePrefab.GetComponent<ShotAttacks> ().playerFlg = playerFlg;
						skillInstancePrefab.GetComponent<ShotAttacks> ().charaControoler = this;
						skillInstancePrefab.GetComponent<ShotAttacks> ().shotID = SkillData.SkillDatas [doSkillID, 0];
						// Enemies leave both values at 0. For player units the listed types get
						// GetAtk scaled by (column 4 + level bonus)%, so 200 with 50 + 2*5 gives
						// 320; other types pass that sum as an integer effect value.
						double setAtk = 0;
						int setIkoukati = 0;
						if (playerFlg) {
								switch ((int)ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 1]) {
								case 0:
										double tmpAtk = GetAtk ();
										setAtk = tmpAtk + tmpAtk * (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]) / 100;
										break;
								case 9:
										double tmpAtk2 = GetAtk ();
										setAtk = tmpAtk2 + tmpAtk2 * (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]) / 100;
										break;
								case 11:
										double tmpAtk3 = GetAtk ();
										setAtk = tmpAtk3 + tmpAtk3 * (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]) / 100;
										break;
								case 12:
										double tmpAtk4 = GetAtk ();
										setAtk = tmpAtk4 + tmpAtk4 * (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]) / 100;
										break;
								case 13:
										double tmpAtk5 = GetAtk ();
										setAtk = tmpAtk5 + tmpAtk5 * (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]) / 100;
										break;
								case 14:
										double tmpAtk6 = GetAtk ();
										setAtk = tmpAtk6 + tmpAtk6 * (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]) / 100;
										break;

								default:
										setIkoukati = (int)(ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 4] + (PlayerPrefs.GetInt ("SkillLevel" + doSkillID) - 1) * SkillData.SkillDatas [doSkillID, 8]);
										break;
								}
								} 

								skillInstancePrefab.GetComponent<ShotAttacks> ().skillATK = setAtk;
								skillInstancePrefab.GetComponent<ShotAttacks> ().skillKoukati = setIkoukati;
								if (ItemData.ShotAttackDatas [SkillData.SkillDatas [doSkillID, 0], 10] == 1&&skillTarget!=null) {
									skillInstancePrefab.GetComponent<ShotAttacks> ().targetObj = skillTarget;
									this.transform.LookAt (skillTarget.transform.position);
									}
								skillInstancePrefab.GetComponent<ShotAttacks> ().InstanceData ();
								skillTarget=null;
								break;
						}
					if (deadFlg) {
						nextStep=MODE.DEAD;
					} else if (target != null) {
						nextStep = MODE.WAIT;
					} else {
						nextStep = MODE.MOVE;
					}

	}
	/// <summary>
	/// Every 0.1 s during battle: poison deals 5% of MaxHP, truncated, once more than 1 s has built
	/// up (MaxHP 300 loses 15). At most one expired buff or debuff slot is cleared per tick. An
	/// expired ailment is cleared, and a paralysed unit resumes ATTACK or MOVE.
	/// </summary>
	IEnumerator StateCheck(){
		while(true){
			if (GlobalParam.nowStep == GlobalParam.STEP.BATTLE&&!deadFlg) {
				if (nowStats == STATS.poison) {
					poisonAddTime+=stateUpDateTime;
					if(poisonAddTime>1){
					int atkNum=(int)(MaxHP*poisonKouka/100);
					HP-=atkNum;
						ShowNumberText(atkNum,0);
						if(HP<=0){
							DeadDo();
						}
						poisonAddTime=0;
					}
				}
				bool paramCheckFlg = false;
				for (int i=0; i<UpParam.Length; i++) {
					if (UpParamTime [i] > 0 && Time.time - UpParamTime [i] > 0) {
						UpParamTime [i] = 0;
						UpParam [i] = 0;
						paramCheckFlg = true;
						break;
					} else if (DownParamTime [i] > 0 && Time.time - DownParamTime [i] > 0) {
						DownParamTime [i] = 0;
						DownParam [i] = 0;
						paramCheckFlg = true;
						break;

					}
				}
				if (paramCheckFlg) {
					ShowParamIcon ();
				}
				if (statsChangeTime > 0 && Time.time - statsChangeTime > 0) {
					statsChangeTime = 0;
					if (nowStats == STATS.pararaize) {
						if (target != null) {
							nextStep = MODE.ATTACK;
						} else {
							nextStep = MODE.MOVE;
						}
					}

					nowStats = STATS.none;
					if(statsIcon[4]!=null){
					statsIcon[4].gameObject.SetActive (false);
					}
				}
			}
			yield return new WaitForSeconds(stateUpDateTime);
		}
	}

	/// <summary>
	/// Bases only clear deadFlg. Other units destroy their HP bar and themselves, and a death
	/// effect is spawned at the same position; Unity destroys the object only after the current
	/// frame, so the transform is still readable here.
	/// </summary>
	private void UnitDestroy ()
	{

		if (baseFlg) {
			deadFlg=false;
		} else {
			Destroy (HPBar);
			
			Destroy (this.gameObject);
			if (playerFlg) {
				GameObject playerDeadPrefab=Instantiate(unitGenerate.playerDeadEff,transform.position,unitGenerate.deadEff.transform.rotation)as GameObject;
				Destroy(playerDeadPrefab,2f);
			}else{
				GameObject enemyDeadPrefab=Instantiate(unitGenerate.deadEff,transform.position,unitGenerate.deadEff.transform.rotation) as GameObject;
				Destroy(enemyDeadPrefab,2);
			}
		}
	}
	/// <summary>
	/// Spawns a treasure box here and counts it against the player's item limit.
	/// </summary>
	private void InstanceItem ()
	{
		GameObject instanceTrejyrBox = Instantiate (unitGenerate.torejarBox, this.transform.position, unitGenerate.torejarBox.transform.rotation) as GameObject;
		instanceTrejyrBox.GetComponent<TorejyarBox> ().StartMissionID = PlayerPrefs.GetInt ("GiftMissonProgress8");
		instanceTrejyrBox.GetComponent<TorejyarBox> ().soundControoler = unitGenerate.battlecontrooler.soundControoler;
		instanceTrejyrBox.GetComponent<TorejyarBox> ().battleVier = unitGenerate.battlecontrooler.battleView;
		instanceTrejyrBox.GetComponent<TorejyarBox> ().InstanceTrejyrBox (true, false);
		GlobalParam.itemHaveNum++;
	}

	/// <summary>
	/// Public entry to the skill probe; doSkillDataIndex must already name a valid slot, because
	/// CheckSkillTarget indexes skillID with it.
	/// </summary>
	public void StartSkillCrutin ()
	{
		CheckSkillTarget ();
	}

	/// <summary>
	/// Reloads a player unit's stats and skills from its current roster entry. HP and MaxHP are
	/// kept, and every cooldown restarts at 75%.
	/// </summary>
	public void UnitDataUpData ()
	{
		unitID = unitGenerate.startMemberID[unitIndex];
		double level = GlobalParam.ChangeStringNum ("unitLevel" + unitIndex);
		double[] unitParam = GetState.GetUnitParam (false, -1, -1, level, true, unitID, unitIndex);
		maxSkillNum = PlayerPrefs.GetInt ("unitSkillMaxNum"+unitIndex);
		Atk = unitParam [1];
		Def = unitParam [2];
		moveSpeed = (float)unitParam [3];
		AtkSpeed = (float)unitParam [4] / 10;
		unitChageTime = (int)unitParam [5];
		skillID = new int[maxSkillNum];
		skillCoolDownTime = new float[maxSkillNum];
		skillPar = new int[maxSkillNum];
		skillCoolDownFld = new bool[maxSkillNum];
		skillLevel = new int[maxSkillNum];
		spAttackMaxcount=10-GlobalParam.unitAbrty[unitIndex,18+unitIndex];
		for (int i = 0; i < maxSkillNum; i++) {
			skillID [i] = PlayerPrefs.GetInt ("unitSkillID" + unitIndex + "_" + i);
			skillCoolDownTime [i] = SkillData.SkillDatas [skillID [i], 3] * 0.75f;
			skillPar [i] = SkillData.SkillDatas [skillID [i], 7];
			skillLevel [i] = PlayerPrefs.GetInt ("SkillLevel" + skillID [i]);
		}
		shotID = UnitData.UnitDatas [unitID, 7];
	}
	/// <summary>
	/// Passes depth as z times ten, truncated; z 3.27 gives 32.
	/// </summary>
	private void SetDesp(){
		HPBar.GetComponent<DespChenger>().DespChange((int)(this.transform.position.z*10));
	}
	/// <summary>
	/// Ends any combo at once, so the next swing uses normal timing and no combo multiplier.
	/// </summary>
	private void ResetAttackCount(){
		attackCount=0;
	}
	private void Hit(){

	}
	private void FootL(){		
	}
	private void FootR(){
	}
	private void Shoot(){
		
	}
	private void Land(){
		
	}
	/// <summary>
	/// Shows tutorial text 7; it is invoked 1 s after a player unit dies, as long as that tutorial
	/// flag is still 0.
	/// </summary>
	private void CallTyutoreal7(){
		battleControoler.tyutorealControoler.CallShowText (7);
	}
}
