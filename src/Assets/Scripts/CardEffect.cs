/*
 * Describes a card effect as an asset made from the editor's Card/CardEffect menu entry, with a
 * code string to identify it and a description and sprite to show it. Most fields come in groups
 * sharing a suffix: a bool flag followed by int fields prefixed cant, with a few double or float
 * values. Nothing in this class reads or acts on these fields; getCode is its only method.
 */
using UnityEngine;

/// <summary>
/// An order of 0, below the 2 and 5 used by CardAttribute and Card, which Unity uses to sort
/// entries in the Create menu.
/// </summary>
[CreateAssetMenu(fileName = "New CardEffect", menuName = "Card/CardEffect", order = 0)]
public class CardEffect : ScriptableObject
{
    [SerializeField]
    public string code;
    [SerializeField]
    public string description;
    /// <summary>
    /// boolStatus is the only field with an initializer, so a new asset has it true, every other
    /// bool false and every number 0.
    /// </summary>
    [SerializeField]
    public bool boolStatus = true;
    [SerializeField]
    public bool boolCounter;
    [SerializeField]
    public int cantTurnCounter;
    [SerializeField]
    public bool boolDivert;
    [SerializeField]
    public int cantTurnDivert;
    [SerializeField]
    public int cantAttacksDivert;
    [SerializeField]
    public bool boolDivertAlly;
    [SerializeField]
    public bool boolShield;
    [SerializeField]
    public int cantShield;
    [SerializeField]
    public int cantTurnShield;
    [SerializeField]
    public int cantAttacks;
    [SerializeField]
    public bool boolKo;
    /// <summary>
    /// porcKo and porcNegateAttack are double, while the porc factors in CardAttribute are float.
    /// </summary>
    [SerializeField]
    public double porcKo;
    [SerializeField]
    public bool boolChangeWeather;
    [SerializeField]
    public int cantTurnChangeWeather;
    [SerializeField]
    public bool boolBreakShield;
    [SerializeField]
    public bool boolCantGainMoney;
    [SerializeField]
    public int cantGainMoney;
    [SerializeField]
    public bool boolNoCounter;
    [SerializeField]
    public bool boolUpAttack;
    [SerializeField]
    public int cantUpAttack;
    [SerializeField]
    public int cantTurnUpAttack;
    [SerializeField]
    public bool boolUpSpeed;
    [SerializeField]
    public int cantUpSpeed;
    [SerializeField]
    public int cantTurnUpSpeed;
    [SerializeField]
    public bool boolCopySkill;
    [SerializeField]
    public int cantTurnCopySkill;
    [SerializeField]
    public bool boolUpPriority;
    [SerializeField]
    public int cantUpPriority;
    [SerializeField]
    public int cantTurnUpPriority;
    [SerializeField]
    public bool boolDownPriority;
    [SerializeField]
    public int cantDownPriority;
    [SerializeField]
    public int cantTurnDownPriority;
    [SerializeField]
    public bool boolChargeAttack;
    [SerializeField]
    public int cantTurnChargeAttack;
    [SerializeField]
    public bool boolChangeForm;
    [SerializeField]
    public int cantTurnChangeForm;
    [SerializeField]
    public bool boolDamageEffect;
    [SerializeField]
    public int cantTurnDamageEffect;
    [SerializeField]
    public bool boolNegateAttack;
    [SerializeField]
    public int cantTurnNegateAttack;
    [SerializeField]
    public double porcNegateAttack;
    [SerializeField]
    public bool boolNegatePlay;
    [SerializeField]
    public int cantTurnNegatePlay;
    [SerializeField]
    public bool boolConfuse;
    [SerializeField]
    public int cantTurnConfuse;
    [SerializeField]
    public bool boolNegateSkill;
    [SerializeField]
    public int cantNegateSkill;
    [SerializeField]
    public int cantTurnNegateSkill;
    [SerializeField]
    public bool boolConsumeMoney;
    [SerializeField]
    public int cantConsumeMoney;
    [SerializeField]
    public int cantTurnConsumeMoney;
    [SerializeField]
    public bool boolNeedMoney;
    [SerializeField]
    public int cantNeedMoney;
    /// <summary>
    /// multDamage has no bool flag of its own and is 0 on a new asset until set in the inspector.
    /// </summary>
    [SerializeField]
    public float multDamage;
    [SerializeField]
    public bool boolNegativeSpeed;
    [SerializeField]
    public int cantNegativeSpeed;
    [SerializeField]
    public int cantTurnNegativeSpeed;
    [SerializeField]
    public bool boolDownAttack;
    [SerializeField]
    public int cantDownAttack;
    [SerializeField]
    public int cantTurnDownAttack;
    [SerializeField]
    public bool boolDownSpeed;
    [SerializeField]
    public int cantDownSpeed;
    [SerializeField]
    public int cantTurnDownSpeed;
    [SerializeField]
    public bool boolBlind;
    [SerializeField]
    public int cantTurnBlind;
    /// <summary>
    /// Stays null on a new asset until a sprite is assigned.
    /// </summary>
    [SerializeField]
    public Sprite sprite;

    /// <summary>
    /// Returns the public code field as it is, so reading code directly gives the same value.
    /// </summary>
    public string getCode()
    {
        return code;
    }





}
