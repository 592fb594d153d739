/*
 * Describes one cutscene frame: its sprite, display duration in seconds, whether it fades through
 * black, and its text.
 */
using UnityEngine;

public class Frame 
{
    public Sprite sprite;
    public float duration;
    public bool boolBlur;
    public string text;
    public Frame(Sprite sprite,float duration,bool boolBlur,string text)
    {
        this.sprite = sprite;
        this.duration = duration; 
        this.boolBlur = boolBlur;
        this.text = text; 
    }
    
}
