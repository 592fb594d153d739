/*
 * Card catalogue asset. getCardCode returns the first card with an exactly matching code, or null.
 */
using UnityEngine;

using System.Collections.Generic;

[CreateAssetMenuAttribute(fileName = "New List Cards", menuName = "Card/ListCards", order = 6)]
public class ListCards : ScriptableObject
{
    [SerializeField]
    public List<Card> listCards;


    public Card getCardCode(string code)
    {

        return listCards.Find(x => x.code == code);

    }
}
