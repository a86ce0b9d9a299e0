/*
 * Adds up the damage of a chain of linked pet skill attacks, turns each pet's skill effect row
 * into a SkillEffectInfo, and reports both by broadcasting messages from the root object.
 * StartSkillAttack opens a chain on its first call and grows it on each later call.
 * FinishActionSkillAttack sends the total and closes the chain, so the two must alternate chain by
 * chain. Effects recorded in the per-wave set stay blocked until ActionStageTime empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillManager : MonoBehaviour {
	/// <summary>
	/// True from the first StartSkillAttack of a chain until FinishActionSkillAttack. While it is
	/// true, later calls add to _skillAttack instead of replacing it.
	/// </summary>
	private bool _skillAttackStart;
	private int _skillAttack;
	private int _skillLink;

	/// <summary>
	/// Only CurseOfMisfortune is ever added, so every other effect type is broadcast again on each
	/// call.
	/// </summary>
	private Dictionary<Type_SkillEffect, bool> _skillEffectPerWave = new Dictionary<Type_SkillEffect, bool>();

	/// <summary>스테이지 시작시 (시네마틱 종료시)
	/// </summary>
	private void ActionStageTime() {
		_skillEffectPerWave.Clear();
	}

	private void StartSkillAttack(SkillDirectionData directionData) {
		if(!_skillAttackStart) {
			_skillAttackStart = true;
			_skillAttack = directionData.Attack;
			_skillLink = 1;
		}
		else {
			// Later links add Attack times a bonus: 1.2 for links 2 and 3, 1.3 for link 4, 1.4 for
			// link 5, and 1 from link 6 on. With Attack 100 on every call the total runs 100, 220,
			// 340, 470, 610, 710, and the cast truncates each addition.
			_skillLink++;

			// 스킬 데미지 측정
			float mul = 1;
			switch (_skillLink) {
				case 2:
					mul = 1.2f;
					break;
				case 3:
					mul = 1.2f;
					break;
				case 4:
					mul = 1.3f;
					break;
				case 5:
					mul = 1.4f;
					break;
			}
			_skillAttack += (int)(directionData.Attack * mul);
		}

		// 펫 스킬 이펙트
		PetData pd = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, directionData.PetIndex);
		// A missing pet, a zero SkillEffect or a missing effect row only skips the effect. The
		// damage broadcasts below still run.
		if (pd != null) {
			// 스킬 이펙트가 존재한다면
			if (0 != pd.SkillEffect) {
				MonsterSkillEffectData msed = LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect
					, pd.SkillEffect);
				if (null != msed) {
					Type_SkillEffect st = (Type_SkillEffect)msed.SkillDataIndex;

					if(!_skillEffectPerWave.ContainsKey(st)) {
						SkillEffectInfo info = null;
						info = new SkillEffectInfo();
						info.Count = 1;
						// MaxCount starts at 100, and the switch below sets 1 for
						// CurseOfMisfortune and 5 for the spirit wind and mastery types.
						info.MaxCount = 100;
						info.SkillEffectType = st;
						info.Value1 = GetSkillValue1(msed, directionData.PetSizeType);
						info.Value2 = GetSkillValue2(msed, directionData.PetSizeType);

						switch (st) {
							case Type_SkillEffect.SoulDriver:
								info.ResourceName = string.Empty;
								break;
							case Type_SkillEffect.CurseOfMisfortune:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_6.ToString();
								info.MaxCount = 1;
								// Recording the type makes the ContainsKey test above skip it
								// until the set is cleared.
								_skillEffectPerWave.Add(st, true);
								break;
							case Type_SkillEffect.TheFairysBlessing:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_4.ToString();
								break;
							case Type_SkillEffect.WeaponBreak:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_5.ToString();
								break;
							case Type_SkillEffect.TheGraceOfSpirits:
								info.ResourceName = string.Empty;
								info.MaxCount = 100;
								break;
							case Type_SkillEffect.TheWindOfSpirits_Fire:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_1.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.TheWindOfSpirits_Water:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_1.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.TheWindOfSpirits_Wind:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_1.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.TheWindOfSpirits_Light:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_1.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.TheWindOfSpirits_Dark:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_1.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.MagicMastery:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_2.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.WeaponMastery_Stab:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_3.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.WeaponMastery_Strike:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_3.ToString();
								info.MaxCount = 5;
								break;
							case Type_SkillEffect.WeaponMastery_Slash:
								info.ResourceName = ResourceManager.UI_Prefab.SkillEffect_3.ToString();
								info.MaxCount = 5;
								break;
						}

						// Turns table percentages into factors: a WeaponBreak value of 30 becomes
						// 0.7, and the default branch turns 20 into 1.2 for both values.
						// SoulDriver and CurseOfMisfortune keep the raw numbers.
						switch (st) {
							case Type_SkillEffect.SoulDriver:
							case Type_SkillEffect.CurseOfMisfortune:
								break;
							case Type_SkillEffect.WeaponBreak:
								info.Value1 = (100 - info.Value1) / 100.0f;
								break;
							default:
								info.Value1 = (100 + info.Value1) / 100.0f;
								info.Value2 = (100 + info.Value2) / 100.0f;
								break;
						}
						transform.root.BroadcastMessage(MessageID.StageMsg.AddSkillEffect.ToString(), info);
					}
				}
			}
		}

		// 스킬 데미지
		Debug.Log("  StartSkillAttack:"+_skillAttack);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetSkillAttack.ToString(), _skillAttack);
		directionData.LinkCount = _skillLink;
		transform.root.BroadcastMessage(MessageID.StageMsg.ActionSkillAttack.ToString(), directionData);
	}

	/// <summary>
	/// Medium reads Medium_1, Large reads Big_1, Giant reads Large_1, and Small or any other size
	/// reads Small_1. GetSkillValue2 maps the second columns the same way.
	/// </summary>
	private int GetSkillValue1(MonsterSkillEffectData data, Type_MonsterSize size) {
		switch (size) {
			case Type_MonsterSize.Medium:
				return data.Medium_1;
			case Type_MonsterSize.Large:
				return data.Big_1;
			case Type_MonsterSize.Giant:
				return data.Large_1;
			default:
				return data.Small_1;
		}
	}

	private int GetSkillValue2(MonsterSkillEffectData data, Type_MonsterSize size) {
		switch (size) {
			case Type_MonsterSize.Medium:
				return data.Medium_2;
			case Type_MonsterSize.Large:
				return data.Big_2;
			case Type_MonsterSize.Giant:
				return data.Large_2;
			default:
				return data.Small_2;
		}
	}

	/// <summary>
	/// Sends the total, then zeroes it so the next StartSkillAttack starts a new chain at link 1.
	/// </summary>
	private void FinishActionSkillAttack() {
		_skillAttackStart = false;
		transform.root.BroadcastMessage(MessageID.StageMsg.SetMonsterSkillAttackDamage.ToString(), _skillAttack);
		_skillAttack = 0;
		_skillLink = 0;
	}
}
