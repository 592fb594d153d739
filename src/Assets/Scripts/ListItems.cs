using System.Collections.Generic;
using UnityEngine;

/**
 * Creador de Lista de consumibles y objetos que se pueden usar
 */
[CreateAssetMenu(fileName = "New List Items",menuName="Data/ListItems",order = 3)]
public class ListItems : ScriptableObject
{
    [SerializeField]
    public List<Item> listItems;

    /// <summary>
    /// Returns the first item whose code matches, or null when none does.
    /// </summary>
    public Item getItemCode(string code)
    {
        return listItems.Find(x => x.code== code);
    }
}
