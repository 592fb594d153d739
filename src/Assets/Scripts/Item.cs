/*
 * Defines a usable item as a Unity asset with a price, a sprite and recovery effects, plus
 * ItemType constants for its type field.
 */
using UnityEngine;

/**
 * Creador de consumibles y objetos que se pueden usar
 */

[CreateAssetMenu(fileName = "New Item",menuName="Data/Item",order = 2)]
public class Item : ScriptableObject
{
    [SerializeField]
    public string code;
    [SerializeField]
    public string name;
    [SerializeField]
    public string description;//entre comillas simples para poder hacer un salto de línea
    [SerializeField]
    public int type;//0=consumibles,1=especiales
    [SerializeField]
    public float money;
    [SerializeField]
    public Sprite sprite;
    [SerializeField]
    public int targets;
    [SerializeField]
    public int recover_life;
    [SerializeField]
    public int recover_energy;
    [SerializeField]
    public bool revive;
    [SerializeField]
    public bool recover_status;
    [SerializeField]
    public bool recover_all_status;

    /// <summary>
    /// Only identity, type, price and sprite are set here; targets and the recovery fields keep
    /// their defaults of zero or false.
    /// </summary>
    public Item (string code, string name, string description, int type, float money, Sprite sprite)
    {
        this.code = code;
        this.name = name;
        this.description = description;
        this.type = type;
        this.money = money;
        this.sprite = sprite;
    }
}

/**
 * Codigos de Item.type
 */
public static class ItemType
{
    /// <summary>
    /// These are the values compared against Item.type.
    /// </summary>
    public const int CONSUMABLE = 0;
    public const int IMPORTANT = 1;
    public const int MISSION = 2;
}
