/*
 * Applies a shot's effect to the character it hit and reports whether the shot should be removed.
 * The effect is chosen from that shot's row in ItemData.ShotAttackDatas. One static method reads
 * column 1 of the row as an effect kind and finds the CharacterControoler on the parent of the hit
 * collider. It then calls that component's damage, healing, parameter-change or status methods.
 * Columns 4 and 5 of the row add a flag, count or percentage, and the optional shooter `me` is
 * passed on as the attacker or supplies attack and receives healing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotMaster : MonoBehaviour
{
    /// <summary>
    /// Returns false when other is null, when the kind is 10, or when column 1 holds a value
    /// outside 0 to 15; every other kind returns true. koukaNum is the effect amount and is
    /// truncated to int wherever it goes to Changeparam. shotID must be a valid row index of
    /// ShotAttackDatas.
    /// </summary>
    public static bool ShotEffectDo(int shotID, Collider other, double koukaNum, CharacterControoler me = null)
    {
        bool removeFlg = false;
        if (other != null)
        {
            // The cast truncates the stored kind before matching. Each case looks up the component
            // on other's parent object, so the collider must sit on a child of the character
            // object.
            switch ((int)ItemData.ShotAttackDatas[shotID, 1])
            {
                case 0: //ダメージ
                    // With no shooter the damage is applied with a null attacker instead of
                    // reading me.gameObject.
                    if (me == null)
                    {
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, null);
                    }
                    else
                    {
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum,me.gameObject);
                    }    
                    removeFlg = true;
                    break;
                case 1: //回復
                    // Cases 1 and 2 differ only in the second argument passed to SetHealingHP,
                    // false here and true in case 2.
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetHealingHP(koukaNum, false, true);
                    removeFlg = true;
                    break;
                case 2:
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetHealingHP(koukaNum,true, true);
                    removeFlg = true;
                    break;
                case 3:
                    // Cases 3 to 8 add bonus damage only when column 5 is non-zero and a shooter
                    // exists. The bonus comes from the shooter's attack, not from koukaNum: an
                    // attack of 40 with column 5 at 25 gives 40 + 40 * 25 / 100 = 50. The
                    // parameter change below runs even when the bonus is skipped.
                    if (ItemData.ShotAttackDatas[shotID, 5] != 0 && me != null)
                    {
                        double bonusDamage = me.GetAtk();
                        bonusDamage = bonusDamage + (bonusDamage * ItemData.ShotAttackDatas[shotID, 5]/100);
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(bonusDamage,me.gameObject);
                    }      
                    // The second Changeparam argument follows the kind: 3 gives 0, 4 gives 1, 5
                    // gives 2 and 6 gives 3.
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 0, shotID);
                    removeFlg = true;
                    break;
                case 4:
                    if (ItemData.ShotAttackDatas[shotID, 5] != 0 && me != null)
                    {
                        double bonusDamage =me.GetAtk();
                        bonusDamage = bonusDamage + (bonusDamage * ItemData.ShotAttackDatas[shotID, 5] / 100);
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(bonusDamage, me.gameObject);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 1, shotID);
                    removeFlg = true;
                    break;
                case 5:
                    if (ItemData.ShotAttackDatas[shotID, 5] != 0 && me != null)
                    {
                        double bonusDamage = me.GetAtk();
                        bonusDamage = bonusDamage + (bonusDamage * ItemData.ShotAttackDatas[shotID, 5] / 100);
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(bonusDamage, me.gameObject);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 2, shotID);
                    removeFlg = true;
                    break;
                case 6:
                    if (ItemData.ShotAttackDatas[shotID, 5] != 0 && me != null)
                    {
                        double bonusDamage = me.GetAtk();
                        bonusDamage = bonusDamage + (bonusDamage * ItemData.ShotAttackDatas[shotID, 5] / 100);
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(bonusDamage, me.gameObject);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 3, shotID);
                    removeFlg = true;
                    break;
                case 7:
                    if (ItemData.ShotAttackDatas[shotID, 5] != 0 && me != null)
                    {
                        double bonusDamage = me.GetAtk();
                        bonusDamage = bonusDamage + (bonusDamage * ItemData.ShotAttackDatas[shotID, 5] / 100);
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(bonusDamage, me.gameObject);
                    }
                    // Case 7 applies indices 0 and 1, case 8 applies 2 and 3, each through its own
                    // Changeparam call.
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 0, shotID);
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 1, shotID);
                    removeFlg = true;
                    break;
                case 8:
                    if (ItemData.ShotAttackDatas[shotID, 5] != 0 && me != null)
                    {
                        double bonusDamage = me.GetAtk();
                        bonusDamage = bonusDamage + (bonusDamage * ItemData.ShotAttackDatas[shotID, 5] / 100);
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(bonusDamage, me.gameObject);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 2, shotID);
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().Changeparam((int)koukaNum, 3, shotID);
                    removeFlg = true;
                    break;
                case 9:
                    // Damage is applied first and GetDamageNum is asked afterwards with the same
                    // koukaNum. The shooter heals column 5 percent of that figure: 80 damage with
                    // column 5 at 50 heals 40. Without a shooter the damage still lands and no one
                    // is healed.
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, me != null ? me.gameObject : null);
                    double damageNum = other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().GetDamageNum(koukaNum);
                    double healNum = damageNum * ItemData.ShotAttackDatas[shotID, 5] / 100;
                    if (me != null)
                    {
                        // The heal targets the shooter's own object rather than a parent, unlike
                        // the lookups on other.
                        me.gameObject.GetComponent<CharacterControoler>().SetHealingHP(healNum, true, false);
                    }    
                    removeFlg = true;
                    break;
                case 10:
                    // Case 10 only sets combo values and leaves removeFlg false, so the caller
                    // keeps the shot. Column 4 is truncated into attackCount, and column 5 becomes
                    // a fraction, so a value of 150 gives 1.5.
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().attackCount = (int)ItemData.ShotAttackDatas[shotID,4];
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().comboAttackPower = ItemData.ShotAttackDatas[shotID, 5]/100;
                    break;
                // Cases 11 to 13 deal damage only when column 4 is non-zero, with no attacker when
                // the shooter is gone. The status kind passed to SetStatsChange is 0, 1 or 2 for
                // cases 11, 12 and 13.
                case 11:
                    if (ItemData.ShotAttackDatas[shotID, 4] != 0)
                    {
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, me != null ? me.gameObject : null);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetStatsChange(0, shotID);
                    removeFlg = true;
                    break;
                case 12:
                    if (ItemData.ShotAttackDatas[shotID, 4] != 0)
                    {
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, me != null ? me.gameObject : null);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetStatsChange(1, shotID);
                    removeFlg = true;
                    break;
                case 13:
                    if (ItemData.ShotAttackDatas[shotID, 4] != 0)
                    {
                        other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, me != null ? me.gameObject : null);
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetStatsChange(2, shotID);
                    removeFlg = true;
                    break;
                case 14:
                    // Unlike cases 11 to 13, a missing shooter skips the damage entirely, even
                    // when column 4 is non-zero. The status change of kind 3 is still applied.
                    if (ItemData.ShotAttackDatas[shotID, 4] != 0)
                    {
                        if (me != null)
                        {
                            other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, me.gameObject);
                        }
                    }
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetStatsChange(3, shotID);
                    removeFlg = true;
                    break;
                // Plain damage, with no attacker when the shooter is gone.
                case 15:
                    other.gameObject.transform.parent.gameObject.GetComponent<CharacterControoler>().SetDamage(koukaNum, me != null ? me.gameObject : null);
                    removeFlg = true;
                    break;

            }
            
        }
        // Stays false if no case set it.
        return removeFlg;
    }
}
