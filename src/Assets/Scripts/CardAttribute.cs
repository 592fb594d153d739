/*
 * Describes an attribute as an editor-created asset: a numeric code, name, sprite, color and seven
 * float factors.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New CardAttribute", menuName = "Card/CardAttribute", order = 2)]
public class CardAttribute : ScriptableObject
{
    [SerializeField]
    public int code;
    [SerializeField]
    public string name;
    [SerializeField]
    public Sprite spriteBase;
    [SerializeField]
    public Color attributeColor;
    /// <summary>
    /// New assets start with porcNormal at 0.7 and the other six porc factors at 1.
    /// </summary>
    [SerializeField]
    public float porcNormal = 0.7f;
    [SerializeField]
    public float porcFire = 1;
    [SerializeField]
    public float porcThunder = 1;
    [SerializeField]
    public float porcAqua = 1;
    [SerializeField]
    public float porcRock = 1;
    [SerializeField]
    public float porcSkull = 1;
    [SerializeField]
    public float porcStar = 1;

}
