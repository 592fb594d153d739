/*
 * Asset describing how a skill is shown. It holds a movement name, a tint colour, a text, an
 * attack type, a light value, and whether to tint the sprite. CardSkill refers to it through
 * skillPresentation.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New SkillPresentation", menuName = "Card/SkillPresentation", order = 3)]
public class SkillPresentation : ScriptableObject
{

    [SerializeField]
    public string movement;

    [SerializeField]
    public Color tintColor;

    [SerializeField]
    public string text;

    [SerializeField]
    public string attackType;

    [SerializeField]
    public float light;

    [SerializeField]
    public bool applyTintSprite;

    /// <summary>
    /// applyTintSprite is not set here and keeps its default of false.
    /// </summary>
    public SkillPresentation(string movement, Color tintColor, string text, string attackType, float light)
    {
        this.movement = movement;
        this.tintColor = tintColor;
        this.text = text;
        this.attackType = attackType;
        this.light = light;
    }


}
