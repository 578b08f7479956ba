/*
 * Plays a story event scene: for the current story mission it walks a range of text rows, showing
 * each line through a typewriter label and running the staged events tied to that row, then
 * returns to the Battle scene or opens an end window. Update drives everything: after a one-second
 * standby it shows the first row, and afterwards a click-set nextNum is consumed once per frame to
 * run CheckEvent and TalkEffect for that row. effectFlg, set by timed effects, pauses input and
 * advancing until an Invoke or tween callback clears it. Character models are spawned per side
 * into instanceObj and animated or scaled by frame-driven helpers.
 */
using UnityEngine;

public class EventController : MonoBehaviour
{
	public UILabel[] text;
	public GameObject[] chara;

	public GameObject soundButton;
	public GameObject skipButton;
	AudioListener lisner;
	public SoundController soundControoler;

	public GameObject socialWindow;

	/// <summary>
	/// Minimum seconds between accepted clicks; seanAddTime counts up to it and is reset on every
	/// accepted click.
	/// </summary>
	float seanTime = 0.3f;
	//シーンを移行する時間
	float seanAddTime;
	//シーンを移行するまでゲージをチェック

	bool clickFlg;
	//テキスト中断のフラグ
	bool waitFlg;

	/// <summary>
	/// Text row waiting to be shown; 0 means nothing is pending, so after the standby start Update
	/// only advances while it is nonzero.
	/// </summary>
	int nextNum;
	int NowNum;
	/// <summary>
	/// Exclusive end of this mission's text rows: the next mission's start row, or the table length
	/// for the last mission.
	/// </summary>
	int eventEndTextNum;

	bool goBattleFlg;
	bool endingFlg;
	bool eventEndFlg;

	public GameObject blackFade2;

	public GameObject[] stageObj;

	bool stanbyFlg;
	/// <summary>
	/// Delay in seconds before the first row is shown; stanbyFlg turns true once stanbyAddTime
	/// passes it.
	/// </summary>
	float stanbyTime = 1;
	float stanbyAddTime;

	bool textFinishFlg;

	GameObject[] instanceObj = new GameObject[2];

	bool moveFlg;

	/// <summary>
	/// Character ID on each side, -1 for none, so ShowSprite skips respawning a side that already
	/// shows the requested ID.
	/// </summary>
	int[] instanceCahaID = new int[3]{-1 , -1 , -1};
	int lastArmedNum = -1;

	/// <summary>
	/// exEventNum row where CheckEvent resumes scanning, so event rows must be grouped by text row
	/// in ascending order.
	/// </summary>
	int contenueCount;
	public AudioSource audio;

	public GameObject flashEff;
	public GameObject flashSlowEff;
	public GameObject blackEff;
	bool effectFlg;

	public GameObject holyLight;

	public GameObject blackFade;

	public GameObject SkipButtonObj;
	public Color[] color;
	public UILabel[] nameLabel;
	int spawnedSide;

	bool shakeFlg;
	float shakeTime;
	/// <summary>
	/// Frame counter fed to Mathf.Cos as radians, so the shake phase advances one radian per frame.
	/// </summary>
	float angel;
	bool noChangeFlg;

	bool HideEffFlg;

	bool farstTextFlg;

	public GameObject[] textWindow;

	bool flashEffReversFlg;
	bool flashSlowEffReversFlg;

	void Start ()
	{
		// Time.timeScale persists across scene loads, so it is forced back to normal speed here.
		Time.timeScale = 1;

		if(GlobalParam.langage == 0)
		{
			blackFade.SetActive(true);
			blackFade.GetComponent<TweenAlpha>().PlayForward();

			if(GlobalParam.storyMissonID == 0)
				blackFade2.SetActive(true);

			// Column 0 of a mission's control row is its first text row; columns 3 and 4 pick the
			// stage object and background music below.
			nextNum = EventData.eventCntorrolData[GlobalParam.storyMissonID , 0];
			NowNum = nextNum;
			if(GlobalParam.storyMissonID >= EventData.eventCntorrolData.GetLength(0) - 1)
			{
				eventEndTextNum = EventData.eventTextJp.GetLength(0);
			}
			else
			{
				eventEndTextNum = EventData.eventCntorrolData[GlobalParam.storyMissonID + 1 , 0];
			}

			stageObj[EventData.eventCntorrolData[GlobalParam.storyMissonID , 3]].SetActive(true);
			soundControoler.CallBGMChange(EventData.eventCntorrolData[GlobalParam.storyMissonID , 4]);
		}
		else
		{
			// Non-Japanese play uses a fixed range of text rows 0 to 8 and leaves stage and music
			// untouched.
			eventEndTextNum = 9;
			blackFade2.SetActive(true);
		}
	
	}

	void Update ()
	{
		if(!effectFlg)
		{
			if(seanAddTime >= seanTime)
			{
				// A click advances when clickFlg is armed; otherwise it completes the typing of
				// the current line at once.
				if(Input.GetMouseButtonDown(0))
				{
					if(clickFlg)
					{
						Clock();
						textFinishFlg = false;
					}
					else
					{
						if(GlobalParam.langage == 0)
						{
							text[int.Parse(EventData.eventTextJp[NowNum , 1])].GetComponent<TypewriterEffect>().Finish();
						}
						else
						{
							text[int.Parse(EventData.eventTextEn[NowNum , 1])].GetComponent<TypewriterEffect>().Finish();
						}
						clickFlg = false;
					}
					seanAddTime = 0;
				}
			}
			else
			{
				seanAddTime += Time.deltaTime;
			}
			
			if(stanbyFlg)
			{
				// nextNum is nonzero only after Clock or StartClick sets it to NowNum + 1, so each
				// advance is consumed in a single frame.
				if(nextNum != 0 && !eventEndFlg)
				{
					// Past the last row, the final mission opens socialWindow and stays there,
					// while any other mission leaves through EventEnd after one second;
					// eventEndFlg stops both from repeating.
					if(nextNum >= eventEndTextNum)
					{
						if(GlobalParam.storyMissonID == EventData.eventCntorrolData.GetLength(0) - 1)	//エンディングの時
						{
							socialWindow.SetActive(true);
							eventEndFlg = true;
						}
						else
						{
							Invoke("EventEnd" , 1.0f);
							eventEndFlg = true;
						}
					}
					else
					{
						if(CheckEvent())
						{
							if(GlobalParam.langage == 0)
							{
								TalkEffect(int.Parse(EventData.eventTextJp[nextNum, 1]));
							}
							else
							{
								TalkEffect(int.Parse(EventData.eventTextEn[nextNum, 1]));
							}
						}

						NowNum = nextNum;
						nextNum = 0;
					}
				}
			}
			else
			{
				// The first row is shown here without the nextNum != 0 check, because nextNum
				// still holds the start row set in Start, which can be 0.
				stanbyAddTime += Time.deltaTime;
				if(stanbyAddTime > stanbyTime)
				{
					stanbyFlg = true;
					if(CheckEvent())
					{
						if(GlobalParam.langage == 0)
						{
							TalkEffect(int.Parse(EventData.eventTextJp[nextNum, 1]));
						}
						else
						{
							TalkEffect(int.Parse(EventData.eventTextEn[nextNum, 1]));
						}
					}
					nextNum = 0;
				}
			}

			if (Application.platform == RuntimePlatform.Android) 
			{
				if (Input.GetKey(KeyCode.Escape))
				{
					Application.Quit();
				}
			}
		}

		// These frame-driven helpers run even while effectFlg blocks input.
		if(shakeFlg)
		{
			Shake();
		}

		if(HideEffFlg)
		{
			HideEff();
		}

		if(moveFlg)
		{
			Charamove();
		}
	}

	bool CheckEvent()
	{
		// Returns false when any matching event row has column 3 set to 1, telling the caller to
		// skip the talk line; non-Japanese play runs no events.
		bool showTalk = true;
		if(GlobalParam.langage == 0)
		{
			for(int i = contenueCount; i < EventData.exEventNum.GetLength(0); i++)
			{
				if(EventData.exEventNum[i , 0] == nextNum)
				{
					if(EventData.exEventNum[i , 3] == 1)
					{
						showTalk = false;
					}

					// Column 1 selects the action and columns 2 and 4 are its parameters; codes
					// without a case only affect the talk check.
					switch(EventData.exEventNum[i , 1])
					{
						case 0 :
							// Column 2 is the character ID and column 4 the side.
							ShowSprite(i , EventData.exEventNum[i, 4]);
						break;
						case 1 :
							if(EventData.exEventNum[i , 2] == 0)
							{
								Invoke("HideChara0" , 0.5f);
							}
							else
							{
								Invoke("HideChara1" , 0.5f);
							}
						break;
						case 2 :
							blackFade.GetComponent<TweenAlpha>().PlayReverse();

							for(int a = 0; a < textWindow.Length; a++)
							{
								textWindow[a].SetActive(false);
							}
						break;
						case 3 :
							if(GlobalParam.storyMissonID == 0)
							{
								blackFade2.GetComponent<TweenAlpha>().PlayForward();
							}
							else
							{
								blackFade.GetComponent<TweenAlpha>().PlayForward();
							}
						break;
						case 4 :
							// Locks input for column 2 seconds, then StartClick advances to the
							// next row without a click.
							Invoke("EffectFlgDown" , EventData.exEventNum[i , 2]);
							Invoke("StartClick" , EventData.exEventNum[i , 2]);
							effectFlg = true;
						break;
						case 5 :
							ShowSlowFlash();
							HideEffFlg = true;
						break;
						case 6 :
							if(EventData.exEventNum[i , 2] == 0)
							{
								// Column 4 picks the side; column 2 chooses Attack, with a sound
								// 0.25 s in, or Skill, and EndAnimation returns to Idle after 1.25
								// s.
								instanceObj[EventData.exEventNum[i , 4]].GetComponent<Animator>().Play("Attack");
								Invoke("SEPlay" , 0.25f);
							}
							else if(EventData.exEventNum[i , 2] == 1)
							{
								instanceObj[EventData.exEventNum[i , 4]].GetComponent<Animator>().Play("Skill");
							}
							Invoke("EndAnimation" , 1.25f);
							effectFlg = true;
						break;
						case 7 :
							Invoke("HideChara1" , 0.5f);
							ShowFlash();
							effectFlg = true;
							Invoke("EffectFlgDown" , 1.0f);
						break;
						case 8 :
							Invoke("HideChara1" , 3.0f);
							flashSlowEff.GetComponent<TweenAlpha>().duration = 3;
							flashSlowEff.SetActive(true);
							soundControoler.SoundPlay(35);
							effectFlg = true;
							Invoke("EffectFlgDown" , 5.0f);
						break;
						case 9 :
							Invoke("HideChara1" , 3.0f);
							flashSlowEff.GetComponent<TweenAlpha>().duration = 3;
							flashSlowEff.SetActive(true);
							soundControoler.SoundPlay(9);
							effectFlg = true;
							Invoke("EffectFlgDown" , 5.0f);
						break;
						case 10 :
							Invoke("ShowMaou" , 1.5f);
							flashSlowEff.GetComponent<TweenAlpha>().duration = 1.5f;
							flashSlowEff.SetActive(true);
							flashSlowEff.GetComponent<TweenAlpha>().PlayForward();
							soundControoler.SoundPlay(36);
							effectFlg = true;
							Invoke("EffectFlgDown" , 3.0f);
						break;
						case 11 :
							// Sets the typing speed of text label column 2 to column 4 characters
							// per second.
							text[EventData.exEventNum[i , 2]].GetComponent<TypewriterEffect>().charsPerSecond = EventData.exEventNum[i , 4];
							effectFlg = true;
							Invoke("EffectFlgDown" , 3.0f);
						break;
						case 12 :
							// Mirrors the side-1 model and starts Charamove, which moves both
							// models away and releases input.
							instanceObj[1].transform.localScale = new Vector3(-4 , 4 , -4);
							moveFlg = true;
							effectFlg = true;

							for(int a = 0; a < textWindow.Length; a++)
							{
								textWindow[a].SetActive(false);
							}
						break;
						case 13 :
							soundControoler.CallBGMChange(EventData.exEventNum[i , 2]);
						break;
						case 15 :
							soundControoler.SoundPlay(EventData.exEventNum[i , 2]);
						break;
					}

					// Once the next row belongs to another text row, the scan stops and remembers
					// this row as the resume point.
					if(i + 1 < EventData.exEventNum.GetLength(0))
					{
						if(EventData.exEventNum[i + 1 , 0] != nextNum)
						{
							contenueCount = i;
							break;
						}
					}
				}
			}
		}

		return showTalk;
	}

	void ShowMaou()
	{
		int side = 1;
		// Records ID 78 on side 1 so a later ShowSprite for the same ID keeps this model.
		instanceCahaID[side] = 78;

		if(instanceObj[side] != null)
		{
			Destroy(instanceObj[side]);
		}

		GameObject prefab = Resources.Load("ch078") as GameObject;
		instanceObj[side] = Instantiate(prefab , chara[side].transform.position , chara[side].transform.rotation) as GameObject;

		instanceObj[side].GetComponent<CharacterControoler>().enabled = false;
		instanceObj[side].GetComponent<CharacterControoler>().HitCollider.SetActive(false);

		if(side == 0)
		{
			instanceObj[side].transform.rotation = Quaternion.Euler(new Vector3(0 , -15f , 0));
		}
		else
		{
			instanceObj[side].transform.rotation = Quaternion.Euler(new Vector3(0 , 15f , 0));
		}

		spawnedSide = side;
		// Animation is started a frame later through spawnedSide; two spawns in the same frame share
		// that field.
		Invoke("PlayInstanceAnimatin" , 0.01f);

		instanceObj[side].transform.localScale *= 2.5f;
		instanceObj[side].transform.position = new Vector3(chara[side].transform.position.x , -1.0f , chara[side].transform.position.z);

		instanceObj[side].GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Player");
	}

	void StartClick()
	{
		// Same advance as Clock but without the clickFlg check or click sound, for timed
		// auto-advance.
		nextNum = NowNum + 1;
		clickFlg = false;
		CancelInvoke("TextFinishOnFlgDo");
	}

	void SEPlay()
	{
		soundControoler.SoundPlay(22);
	}

	void HolyLightOn()
	{
		holyLight.SetActive(true);
	}

	void HideChara0()
	{
		instanceObj[0].SetActive(false);
	}

	void HideChara1()
	{
		instanceObj[1].SetActive(false);
	}

	public void EventEnd()
	{
		// Clears the story mission and saves PlayerPrefs before the black effect and the delayed
		// load of Battle.
		GlobalParam.storyMissonID = -1;
		PlayerPrefs.Save();
		blackEff.SetActive(true);
		Invoke("SeanChangeMain" , 1.25f);
	}

	void SeanChangeMain()
	{
		Application.LoadLevel("Battle");
	}

	void SeanChangeEnding()
	{
		GlobalParam.nextStep = GlobalParam.STEP.TITLE;
		Application.LoadLevel("EndingEvent");
	}

	void Clock()
	{
		if(!eventEndFlg)
		{
			if(clickFlg)
			{
				// Sets the next row for the advance check later in Update and drops any pending
				// arm, so clickFlg cannot turn back on for the old line.
				nextNum = NowNum + 1;
				clickFlg = false;
				CancelInvoke("TextFinishOnFlgDo");
				soundControoler.SoundPlay(32);
			}
		}
	}

	public void SkipButton()
	{
		// eventEndFlg makes the skip act only once and also stops Update from advancing further.
		if(!eventEndFlg)
		{
			EventEnd();
			eventEndFlg = true;
			soundControoler.SoundPlay(0);
		}
	}

	void ShowSprite(int exEventRow , int side)
	{
		// Side values 3 to 5 are folded onto 0 to 2, matching how TalkEffect maps text label
		// indexes.
		if(side >= 3)
			side -= 3;
		
		if(instanceCahaID[side] != EventData.exEventNum[exEventRow , 2])
		{
			instanceCahaID[side] = EventData.exEventNum[exEventRow , 2];

			if(instanceObj[side] != null)
			{
				Destroy(instanceObj[side]);
			}

			// Prefab names pad the ID to three digits, so ID 7 loads ch007.
			GameObject prefab = Resources.Load("ch" + EventData.exEventNum[exEventRow , 2].ToString("D3")) as GameObject;
			instanceObj[side] = Instantiate(prefab , chara[side].transform.position , chara[side].transform.rotation) as GameObject;

			instanceObj[side].GetComponent<CharacterControoler>().enabled = false;
			instanceObj[side].GetComponent<CharacterControoler>().HitCollider.SetActive(false);

			// Side 0 turns -15 degrees about Y and any other side +15.
			if(side == 0)
			{
				instanceObj[side].transform.rotation = Quaternion.Euler(new Vector3(0 , -15f , 0));
			}
			else
			{
				instanceObj[side].transform.rotation = Quaternion.Euler(new Vector3(0 , 15f , 0));
			}

			spawnedSide = side;
			Invoke("PlayInstanceAnimatin" , 0.01f);

			// ID 78 gets a smaller 2.5x scale and is lowered to y = -1; every other model is
			// enlarged 5x.
			if(EventData.exEventNum[exEventRow , 2] == 78)
			{
				instanceObj[side].transform.localScale *= 2.5f;
				instanceObj[side].transform.position = new Vector3(chara[side].transform.position.x , -1.0f , chara[side].transform.position.z);
			}
			else
			{
				instanceObj[side].transform.localScale *= 5.0f;
			}

			instanceObj[side].GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Player");
		}
	}

	void PlayInstanceAnimatin()
	{
		// Zero-length crossfade, so Talk starts at once on the most recently spawned side.
		instanceObj[spawnedSide].GetComponent<Animator>().CrossFadeInFixedTime("Talk" , 0);
	}

	void ShowDogon(int side)
	{
		if(instanceObj[side] != null)
		{
			Destroy(instanceObj[side]);
		}

		GameObject prefab = Resources.Load("Event/ch111") as GameObject;
		instanceObj[side] = Instantiate(prefab , chara[side].transform.position , chara[side].transform.rotation) as GameObject;

		if(side == 0)
		{
			instanceObj[side].transform.localScale = new Vector3(-0.1f , 2.0f , -1.0f);
		}
		else
		{
			instanceObj[side].transform.localScale = new Vector3(0.1f , 2.0f , -1.0f);
		}

		instanceObj[side].GetComponent<Animator>().Play("Idle");

		instanceObj[side].GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Player");
		shakeFlg = true;

		effectFlg = true;
		ShowSlowFlash();
		soundControoler.SoundPlay(24);
		Invoke("EffectFlgDown" , 7.5f);
	}

	void HideDragon()
	{
		soundControoler.SoundPlay(26);
		ShowFlash();

		Invoke("ShowFlash" , 0.5f);
		Invoke("ShowFlash" , 1.25f);
		Invoke("ShowFlash" , 2.5f);
		Invoke("ShowSlowFlash" , 3.5f);

		instanceObj[1].GetComponent<Animator>().enabled = false;
		shakeFlg = true;
		effectFlg = true;
	}

	void Shake()
	{
		shakeTime += Time.deltaTime;
		angel++;
		// Each frame x shifts by -0.1 times cos(angel), giving a back-and-forth jitter around the
		// start position.
		float cos = Mathf.Cos(angel);
		instanceObj[1].transform.position = new Vector3(instanceObj[1].transform.position.x + cos * -1 * 0.1f , instanceObj[1].transform.position.y, instanceObj[1].transform.position.z);

		// Mission 19 grows the side-1 model by 0.02 per frame while effectFlg holds, until its x
		// scale reaches 4; mission 20 narrows x by 0.01 and stretches y until x hits 0, then hides
		// it and releases input a second later, with noChangeFlg preventing a rerun.
		if(GlobalParam.storyMissonID == 19 && effectFlg)
		{
			instanceObj[1].transform.localScale = new Vector3(instanceObj[1].transform.localScale.x + 0.02f , instanceObj[1].transform.localScale.y + 0.02f , instanceObj[1].transform.localScale.z);

			if(instanceObj[1].transform.localScale.x >= 4)
			{
				ShakeFlgDown();
			}
		}
		else if(GlobalParam.storyMissonID == 20 && !noChangeFlg)
		{
			instanceObj[1].transform.localScale = new Vector3(instanceObj[1].transform.localScale.x - 0.01f , instanceObj[1].transform.localScale.y + 0.01f , instanceObj[1].transform.localScale.z);

			if(instanceObj[1].transform.localScale.x <= 0)
			{
				ShakeFlgDown();
				instanceObj[1].SetActive(false);
				noChangeFlg = true;
				Invoke("EffectFlgDown" , 1.0f);
			}
		}
	}

	void HideEff()
	{
		// Narrows x and stretches y by 0.02 per frame; a model with x scale 5 disappears after 250
		// frames.
		instanceObj[1].transform.localScale = new Vector3(instanceObj[1].transform.localScale.x - 0.02f , instanceObj[1].transform.localScale.y + 0.02f , instanceObj[1].transform.localScale.z);

		if(instanceObj[1].transform.localScale.x <= 0)
		{
			HideEffFlg = false;
			instanceObj[1].SetActive(false);
		}
	}

	void ShowFlash()
	{
		flashEff.SetActive(true);
		flashEff.GetComponent<TweenAlpha>().PlayForward();
		soundControoler.SoundPlay(34);
	}

	void ShowSlowFlash()
	{
		flashSlowEff.SetActive(true);
		soundControoler.SoundPlay(25);
	}

	//テキスト表示完了処理
	public void TextFinish()
	{
		// The first call is ignored and only sets farstTextFlg; later calls complete the typing of
		// the current line.
		if(farstTextFlg)
		{
			if(GlobalParam.langage == 0)
			{
				text[int.Parse(EventData.eventTextJp[NowNum , 1])].gameObject.GetComponent<TypewriterEffect>().Finish();
			}
			else
			{
				text[int.Parse(EventData.eventTextEn[NowNum , 1])].gameObject.GetComponent<TypewriterEffect>().Finish();
			}
		}
		else
		{
			farstTextFlg = true;
		}
	}

	public void TextFinishOnFlg()
	{
		// Arms clickFlg after 0.3 s once per text row; lastArmedNum tracks the last row armed.
		if(!clickFlg && !textFinishFlg && !eventEndFlg)		//表示が残ってたらフラグをもう一度ONにすることでダブルクリック扱いにする
		{
			// textFinishFlg blocks re-arming while a delay is pending; Update clears it when a
			// click advances.
			CancelInvoke("TextFinishOnFlgDo");
			if(lastArmedNum != NowNum)
			{
				Invoke("TextFinishOnFlgDo" , 0.3f);
				textFinishFlg = true;
			}
			lastArmedNum = NowNum;
		}
	}

	public void TextFinishOnFlgDo()
	{
		clickFlg = true;
		textFinishFlg = false;
	}

	void TalkEffect(int side)
	{
		//苦肉の策SSS
		if(!text[side].GetComponent<TypewriterEffect>().enabled)
		{
			// Enables the typewriter on first use; if it is already running, the previous line is
			// completed before the new text is set.
			text[side].GetComponent<TypewriterEffect>().enabled = true;
		}
		else
		{
			text[side].gameObject.GetComponent<TypewriterEffect>().Finish();
		}

		// Only the window whose index equals the label index stays visible.
		for(int i = 0; i < textWindow.Length; i++)
		{
			if(side == i)
			{
				textWindow[i].SetActive(true);
			}
			else
			{
				textWindow[i].SetActive(false);
			}
		}

		if(GlobalParam.langage == 0)
		{
			text[side].text = EventData.eventTextJp[nextNum , 0];
						
			// Label indexes 3 to 5 share name labels and models with sides 0 to 2.
			if(side >= 3)
				side -= 3;

			if(side != 2 && int.Parse(EventData.eventTextJp[nextNum , 2]) != -1)	//愛の場合は呼ばない
			{
				// Speaker ID 78 takes its name from entry 12 of charaNameJp; other IDs index the
				// table directly.
				if(int.Parse(EventData.eventTextJp[nextNum , 2]) == 78)
				{
					nameLabel[side].text = EventData.charaNameJp[12];
				}
				else
				{
					nameLabel[side].text = EventData.charaNameJp[int.Parse(EventData.eventTextJp[nextNum , 2])];
				}
				nameLabel[side].gameObject.SetActive(true);
				// The speaker blends to Talk and the opposite side, if spawned, to IdleRelax, both
				// over 0.35 s.
				instanceObj[side].GetComponent<Animator>().CrossFadeInFixedTime("Talk" , 0.35f);

				if(side == 0)
				{
					if(instanceObj[1] != null)
						instanceObj[1].GetComponent<Animator>().CrossFadeInFixedTime("IdleRelax" , 0.35f);
				}
				else
				{
					if(instanceObj[0] != null)
						instanceObj[0].GetComponent<Animator>().CrossFadeInFixedTime("IdleRelax" , 0.35f);
				}

			}
		}
		else
		{
			text[side].text = EventData.eventTextEn[nextNum , 0];
		}

		// Restarts typing so the new text is revealed from its first character.
		text[side].gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
	}

	public void EndFlashEffect()
	{
		// Called at each tween end: first end plays the flash back out, the second end releases
		// the input lock and readies the next flash.
		if(flashEffReversFlg)
		{
			flashEffReversFlg = false;
			effectFlg = false;
		}
		else
		{
			flashEffReversFlg = true;
			flashEff.GetComponent<TweenAlpha>().PlayReverse();
		}
	}

	public void EndFlashSlowEffect()
	{
		// Same two-step pattern as EndFlashEffect, for the slow flash.
		if(flashSlowEffReversFlg)
		{
			flashSlowEffReversFlg = false;
			effectFlg = false;
		}
		else
		{
			flashSlowEffReversFlg = true;
			flashSlowEff.GetComponent<TweenAlpha>().PlayReverse();
		}
	}

	public void EffectFlgDown()
	{
		effectFlg = false;
	}

	void EndAnimation()
	{
		// Column 1 of the current Japanese text row picks which model returns to Idle.
		instanceObj[int.Parse(EventData.eventTextJp[NowNum , 1])].GetComponent<Animator>().Play("Idle");
		EffectFlgDown();
	}

	void ShakeFlgOn()
	{
		shakeFlg = true;
	}

	void ShakeFlgDown()
	{
		shakeFlg = false;
	}

	void Charamove()
	{
		// Both models move 0.1 units per frame along local x until model 0 reaches world x 10;
		// then both are destroyed and input is released.
		instanceObj[0].transform.Translate(0.1f , 0 , 0);
		instanceObj[1].transform.Translate(0.1f , 0 , 0);

		if(instanceObj[0].transform.position.x >= 10)
		{
			moveFlg = false;
			effectFlg = false;
			Destroy(instanceObj[0]);
			Destroy(instanceObj[1]);
		}
	}
}
