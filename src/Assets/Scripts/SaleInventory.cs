/*
 * Asset pairing a chapter number with the card codes Shop.shopBuy lists for sale.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Sale Inventory", menuName = "Data/Sale Inventory", order = 4)]
public class SaleInventory : ScriptableObject
{
    [SerializeField] public int chapter;
    [SerializeField] public  List<string> listCards;

}
