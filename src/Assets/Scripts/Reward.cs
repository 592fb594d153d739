/*
 * Holds an item code paired with its float chance value.
 */
using UnityEngine;

public class Reward
{
    public string itemCode;

    public float posibility;



    public Reward(string itemCode, float posibility)
    {
        this.itemCode = itemCode;
        this.posibility = posibility;
    }





}
