/*
 * A ScriptableObject asset, created from the editor's Card menu, that holds one card skill. It
 * stores the skill's damage, heal and energy numbers, its targets, and whether it is an ally
 * skill. It also holds the attribute code that showResultApplySkill uses to colour the impact
 * image, plus optional links to a summon card, a change-form card, effects on self and on the
 * other side, its presentation and its sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New CardSkill", menuName = "Card/CardSkill", order = 1)]
public class CardSkill : ScriptableObject
{

    [SerializeField]
    public string code;

    [SerializeField]
    public string name;

    [SerializeField]
    public string description;

    [SerializeField]
    public int damage;

    [SerializeField]
    public int heal;

    [SerializeField]
    public int energy;

    [SerializeField]
    public int targets;

    [SerializeField]
    public bool ally;

    [SerializeField]
    public int attributeCode;

    [SerializeField]
    public SkillPresentation skillPresentation;

    [SerializeField]
    public string type;

    [SerializeField]
    public Card summon;

    [SerializeField]
    public Card changeForm;

    [SerializeField]
    public CardEffect myEffect;

    [SerializeField]
    public CardEffect obEffect;

    [SerializeField]
    public Sprite skillSprite;



    /// <summary>
    /// Starts as true for every skill. The constructor does not set it.
    /// </summary>
    public bool status = true;

    public CardSkill(string code, string name, string description, int damage, int heal, int energy, int targets, bool ally, int attributeCode, string type)
    {
        this.code = code;
        this.name = name;
        this.description = description;
        this.damage = damage;
        this.heal = heal;
        this.energy = energy;
        this.targets = targets;
        this.ally = ally;
        this.attributeCode = attributeCode;
        this.type = type;

       

    }

    /// <summary>
    /// Replaces the summon card, overwriting any card set in the inspector.
    /// </summary>
    public void setSummon(Card summon)
    {
        this.summon = summon;
    }

   
    
   

    
    
}
