/*
 * Describes a named place with one background sprite and, optionally, five sprites for the walls
 * and floor of a cube-style background.
 */
using UnityEngine;

public class Location
{
    public string code;
    public string locationName;
    public Sprite spriteBackground;

    public Sprite spriteBgFront,spriteBgBack,spriteBgLeft,spriteBgRight,spriteFloor;

    public Location(string code, string locationName, Sprite spriteBackground)
    {
        this.code = code;
        this.locationName = locationName;
        this.spriteBackground = spriteBackground;
    }
    /// <summary>
    /// The cube sprites stay null until this is called after construction.
    /// </summary>
    public void setCubeBg(Sprite spriteBgFront,Sprite spriteBgBack,Sprite spriteBgLeft,Sprite spriteBgRight,Sprite spriteFloor)
    {
        this.spriteBgFront = spriteBgFront;
        this.spriteBgBack = spriteBgBack;
        this.spriteBgLeft = spriteBgLeft;
        this.spriteBgRight = spriteBgRight;
        this.spriteFloor = spriteFloor;
    }
}
