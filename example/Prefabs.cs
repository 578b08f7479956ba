/*
 * Builds and registers, once, the template objects that scenes and inspector fields refer to: HP
 * bars, floating texts, particle effects, shots and their hit areas, the beam, chests, background
 * pieces, unit models, the story dragon and weapons. Simple templates are kept in the static
 * fields. Unit models, the dragon and weapons are registered with EngineHost under load names.
 * Register builds shot before any unit model because every unit copies that reference into its
 * shot and skill fields. The helpers all start from UiKit.Prefab and add only the components the
 * battle code reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs Resources.Load and the inspector fields name, registered once at the start:
/// characters "chNNN", "Event/ch111", "Weapon/N", HP bars, texts, shots, area attacks, chests, effects.
/// Missing art is a sprite name only; the static fields let the scenes point inspector fields at them.
/// </summary>
public static class Prefabs {

	/// <summary>
	/// Index 0 is the player's bar and index 1 is the enemy's.
	/// </summary>
	public static GameObject[] HPbar;
	public static GameObject numberText, skillText, skillText2;
	public static GameObject hitEff, goldEff, spornEff, criticalHitEff, buffEff, debuffEff, healEff;
	public static GameObject objBreakEff, deadEff, playerDeadEff, sleepGoldEff;
	public static GameObject shot, skillCollider, beam, slpashDamage;
	public static GameObject[] bom;
	public static GameObject torejarBox, normalBox, SPtorejarBox;
	public static GameObject[] backObj;

	public static void Register()
	{
		HPbar = new GameObject[] { HPBar("PlayerHPBar", "hp_player"), HPBar("EnemyHPBar", "hp_enemy") };
		numberText = NumberText();
		skillText = SkillText("SkillText");
		skillText2 = SkillText("SkillText2");

		// A non-negative pool id marks a pooled effect: the hit effect uses 2, the gold effect 3
		// and NumberText 1. An id of -1 makes the effect remove itself.
		hitEff = Effect("HitEff", 2);
		hitEff.AddComponent<AudioSource>();
		hitEff.AddComponent<SEControoler>();
		hitEff.AddComponent<CFX_ShurikenThreadFix>();
		CFX_InspectorHelp help = hitEff.AddComponent<CFX_InspectorHelp>();
		help.Locked = true;
		help.Title = "Hit";
		goldEff = Effect("GoldEff", 3);
		goldEff.AddComponent<CFX_ShurikenThreadFix>();
		spornEff = Effect("SpornEff", -1);
		criticalHitEff = Effect("CriticalHitEff", -1);
		criticalHitEff.AddComponent<CFX_Demo_RandomDir>();
		buffEff = Effect("BuffEff", -1);
		debuffEff = Effect("DebuffEff", -1);
		healEff = Effect("HealEff", -1);
		objBreakEff = Effect("ObjBreakEff", -1);
		deadEff = EffectGroup("DeadEff");
		playerDeadEff = EffectGroup("PlayerDeadEff");
		sleepGoldEff = Effect("SleepGoldEff", -1);
		// The gold effect rises along +y at speed 1 and loops, with effectDuration 1.5 on its
		// auto-stop component.
		CFX_Demo_Translate rise = sleepGoldEff.AddComponent<CFX_Demo_Translate>();
		rise.speed = 1;
		rise.rotation = Vector3.zero;
		rise.axis = Vector3.up;
		sleepGoldEff.GetComponent<ParticleSystem>().loop = true;
		sleepGoldEff.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1.5f;

		skillCollider = UiKit.Prefab("SkillCollider");
		skillCollider.AddComponent<SphereCollider>();
		// The normal shot's hit area has radius 1.5.
		GameObject shotArea = Area("ShotArea", 1.5f);
		shot = Shot("Shot", 0.3f, shotArea, false);
		bom = new GameObject[4];
		for (int i = 0; i < bom.Length; i++) {
			// For i = 0 to 3 this builds SPBom1 to SPBom4, each with a 0.5 radius and the grand
			// flag set. Their areas have radius 1.5 + 0.5i: for example, i = 2 gives SPBom3 with a
			// 2.5 area.
			bom[i] = Shot("SPBom" + (i + 1), 0.5f, Area("SPBomArea" + (i + 1), 1.5f + i * 0.5f), true);
		}
		slpashDamage = Area("SlpashDamage", 4f);
		beam = UiKit.Prefab("Beam");
		beam.transform.position = new Vector3(-9f, 0.5f, 3.8f);
		CapsuleCollider capsule = beam.AddComponent<CapsuleCollider>();
		// Direction 0 lays the capsule along the x axis, giving a 40-long, radius-3 beam that
		// starts at x -9.
		capsule.direction = 0;
		capsule.height = 40f;
		capsule.radius = 3f;
		beam.AddComponent<ParticleSystem>().loop = true;
		beam.AddComponent<WideRangeAttack>();
		beam.AddComponent<CFX_AutoStopLoopedEffect>();

		torejarBox = Chest("TorejarBox");
		normalBox = Chest("NormalBox");
		SPtorejarBox = Chest("SPTorejarBox");

		// There are 47 background pieces, BackObj0 to BackObj46, each with a Mesh child that has a
		// MeshRenderer.
		backObj = new GameObject[47];
		for (int i = 0; i < backObj.Length; i++) {
			backObj[i] = UiKit.Prefab("BackObj" + i);
			UiKit.Obj(backObj[i].transform, "Mesh").AddComponent<MeshRenderer>();
		}

		// The Contains check registers each model number only once. Model 33 comes first, then the
		// others in order of first appearance: first-column values 1, 1, 33, 2 give the list 33,
		// 1, 2.
		List<int> models = new List<int>(new int[] { 33 });	// the story's extra model (EventData.exEventNum)
		for (int i = 0; i < UnitData.UnitDatas.GetLength(0); i++) {
			if (!models.Contains(UnitData.UnitDatas[i, 0])) {
				models.Add(UnitData.UnitDatas[i, 0]);
			}
		}
		foreach (int n in models) {
			// D3 pads to three digits, so 7 becomes ch007 and 33 becomes ch033.
			string name = "ch" + n.ToString("D3");
			EngineHost.RegisterPrefab(name, Character(name));
		}
		// The story dragon has only an Animator and a body mesh, with no CharacterControoler.
		GameObject dragon = UiKit.Prefab("ch111");
		dragon.AddComponent<Animator>();
		UiKit.Obj(dragon.transform, "Body").AddComponent<SkinnedMeshRenderer>();
		EngineHost.RegisterPrefab("Event/ch111", dragon);

		// There is one weapon per ItemData row, registered as Weapon/0, Weapon/1 and so on.
		for (int i = 0; i < ItemData.ItemDatas.GetLength(0); i++) {
			GameObject weapon = UiKit.Prefab("Weapon" + i);
			weapon.AddComponent<MeshRenderer>();
			EngineHost.RegisterPrefab("Weapon/" + i, weapon);
		}
	}

	// A unit: hit collider (tagged and layered by CharacterControoler), attack sensor holding the
	// search sphere, weapon mount, heal ball; the root's Rigidbody gets the children's trigger messages.
	static GameObject Character(string name)
	{
		GameObject obj = UiKit.Prefab(name);
		obj.AddComponent<Rigidbody>();
		// The Run clip's animation event sets the HP bar's draw depth from the unit's z.
		obj.AddComponent<Animator>().clipEvents["Run"] = new string[] { "SetDesp" };
		UiKit.Obj(obj.transform, "Body").AddComponent<SkinnedMeshRenderer>();
		GameObject hit = UiKit.Obj(obj.transform, "HitCollider");
		hit.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		SphereCollider hitSphere = hit.AddComponent<SphereCollider>();
		hitSphere.radius = 0.4f;
		// The attack sensor starts inactive. Its sphere keeps the default radius.
		GameObject attack = UiKit.Obj(obj.transform, "AttackCollider", false);
		SphereCollider sarch = attack.AddComponent<SphereCollider>();
		GameObject hand = UiKit.Obj(obj.transform, "Hand");
		hand.transform.localPosition = new Vector3(0.3f, 0.6f, 0f);
		GameObject mount = UiKit.Obj(hand.transform, "WeaponMount");
		GameObject healBall = UiKit.Obj(obj.transform, "HealBall", false);
		healBall.AddComponent<ParticleSystem>().loop = true;
		healBall.AddComponent<CFX2_AutoRotate>();

		CharacterControoler chara = obj.AddComponent<CharacterControoler>();
		chara.HitCollider = hit;
		chara.AttackCollider = attack;
		chara.sarchCollider = sarch;
		chara.baseWeaponObj = mount;
		chara.healBall = healBall;
		chara.shotObj = shot;
		chara.spAttackObj = shot;
		// Normal shots, SP attacks and all six skill slots point at the same shot template.
		chara.skillObj = new GameObject[] { shot, shot, shot, shot, shot, shot };
		return obj;
	}

	static GameObject HPBar(string name, string spriteName)
	{
		GameObject obj = UiKit.Prefab(name);
		obj.AddComponent<UISlider>();
		// The background sprite uses the bar's sprite name plus "_back".
		UISprite back = UiKit.Sprite(obj.transform, "Background", spriteName + "_back");
		UISprite bar = UiKit.Sprite(obj.transform, "Foreground", spriteName);
		UnitHUD hud = obj.AddComponent<UnitHUD>();
		hud.statsIcon = new UISprite[5];
		// Five status icons, stateIcon0 to stateIcon4, all hidden at first.
		for (int i = 0; i < hud.statsIcon.Length; i++) {
			hud.statsIcon[i] = UiKit.Sprite(obj.transform, "StatsIcon" + i, "stateIcon" + i);
			hud.statsIcon[i].gameObject.SetActive(false);
		}
		obj.AddComponent<DespChenger>().sprite = new UISprite[] { back, bar };
		return obj;
	}

	static GameObject NumberText()
	{
		GameObject obj = UiKit.Prefab("NumberText");
		obj.AddComponent<UILabel>().fontSize = 20;
		obj.AddComponent<UnitHUD>();
		BattleCore.Tween<TweenScale>(obj).from = new Vector3(1.5f, 1.5f, 1.5f);
		obj.AddComponent<PoolObjDell>().poolObjID = 1;
		// Eleven colours for the floating numbers.
		obj.AddComponent<TextLavel>().color = new Color[] {
			new Color(1f, 1f, 1f, 1f), new Color(0.3f, 1f, 0.36f, 1f), new Color(1f, 0.8f, 0f, 1f), new Color(0.5f, 0.5f, 1f, 1f),
			new Color(1f, 1f, 0.3f, 1f), new Color(1f, 0.5f, 1f, 1f), new Color(0.6f, 0.6f, 0.6f, 1f), new Color(0.6f, 0.2f, 0.8f, 1f),
			new Color(0.8f, 0.8f, 0.8f, 1f), new Color(0.3f, 0.8f, 1f, 1f), new Color(1f, 0.1f, 0.1f, 1f) };
		return obj;
	}

	static GameObject SkillText(string name)
	{
		GameObject obj = UiKit.Prefab(name);
		obj.AddComponent<UILabel>();
		obj.AddComponent<UnitHUD>();
		return obj;
	}

	// A particle effect; poolObjID >= 0 makes it a pooled one (PoolObjDell), else it removes itself
	// once its particles are gone.
	static GameObject Effect(string name, int poolObjID)
	{
		GameObject obj = UiKit.Prefab(name);
		obj.AddComponent<ParticleSystem>();
		if (poolObjID >= 0) {
			obj.AddComponent<PoolObjDell>().poolObjID = poolObjID;
		} else {
			obj.AddComponent<CFX_AutoDestructShuriken>();
		}
		return obj;
	}

	// An effect whose particles live on a child; the holder goes when the child has gone.
	static GameObject EffectGroup(string name)
	{
		GameObject obj = UiKit.Prefab(name);
		obj.AddComponent<CFX_AutodestructWhenNoChildren>();
		GameObject particles = UiKit.Obj(obj.transform, "Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<CFX_AutoDestructShuriken>();
		return obj;
	}

	/// <summary>
	/// The given area becomes the shot's hit effect, and grand sets GrandPosFlg.
	/// </summary>
	static GameObject Shot(string name, float radius, GameObject area, bool grand)
	{
		GameObject obj = UiKit.Prefab(name);
		SphereCollider sphere = obj.AddComponent<SphereCollider>();
		sphere.radius = radius;
		obj.AddComponent<ParticleSystem>();
		ShotAttacks shotAttacks = obj.AddComponent<ShotAttacks>();
		shotAttacks.hitEff = area;
		shotAttacks.GrandPosFlg = grand;
		return obj;
	}

	static GameObject Area(string name, float radius)
	{
		GameObject obj = UiKit.Prefab(name);
		SphereCollider sphere = obj.AddComponent<SphereCollider>();
		sphere.radius = radius;
		obj.AddComponent<ParticleSystem>();
		// Every area template sets trailObjFlg.
		obj.AddComponent<WideRangeAttack>().trailObjFlg = true;
		return obj;
	}

	static GameObject Chest(string name)
	{
		GameObject obj = UiKit.Prefab(name);
		// Chests tween their position over 0.5 seconds.
		BattleCore.Tween<TweenPosition>(obj).duration = 0.5f;
		obj.AddComponent<Animator>();
		obj.AddComponent<TorejyarBox>();
		return obj;
	}
}
