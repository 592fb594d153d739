/*
 * Defines a card as a Unity asset made from the editor's Create menu under Card/Card, holding its
 * text, three sprites, stats, an attribute asset, skill assets and an active flag. Values come
 * from the inspector or the constructor; setActive is its one other method.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Card", menuName = "Card/Card", order = 5)]
public class Card : ScriptableObject
{
    [SerializeField]
    public string code;
    [SerializeField]
    public string name;
    [SerializeField]
    public string description;
    [SerializeField]
    public Sprite spritePortrait;
    [SerializeField]
    public Sprite spriteBase;
    [SerializeField]
    public Sprite spriteBaseAttack;
    [SerializeField]
    public int attack;
    [SerializeField]
    public int life;
    [SerializeField]
    public int energy;
    [SerializeField]
    public int rarity;
    [SerializeField]
    public string codeClaim;
    [SerializeField]
    public int money;
    [SerializeField]
    public int price;
    [SerializeField]
    public CardAttribute cardAttribute;
    [SerializeField]
    public List<CardSkill> cardSkills;
    [SerializeField]
    public bool active;
    [SerializeField]
    public int weight;

    /// <summary>
    /// Copies each argument into the field of the same name and sets active to true; price is not a
    /// parameter, so a card built this way keeps price at 0.
    /// </summary>
    public Card(string code, string name, string description, Sprite spritePortrait, Sprite spriteBase,
                Sprite spriteBaseAttack, int attack, int life, int energy, int rarity, string codeClaim, int money,
                CardAttribute cardAttribute, List<CardSkill> cardSkills, int weight)
    {
        this.code = code;
        this.name = name;
        this.description = description;
        this.spritePortrait = spritePortrait;
        this.spriteBase = spriteBase;
        this.spriteBaseAttack = spriteBaseAttack;
        this.attack = attack;
        this.life = life;
        this.energy = energy;
        this.rarity = rarity;
        this.codeClaim = codeClaim;
        this.money = money;
        this.cardAttribute = cardAttribute;
        // The list reference is stored rather than copied, so later changes to the caller's list
        // show up in cardSkills.
        this.cardSkills = cardSkills;
        this.active = true;
        this.weight = weight;
    }

    /// <summary>
    /// Changes only the active flag, which starts true after construction.
    /// </summary>
    public void setActive(bool active)
    {
        this.active = active;
    }
}
