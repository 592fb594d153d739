/*
 * Asset holding SaleInventory entries; Shop.shopBuy uses the first one whose chapter matches.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New List Sale Inventory", menuName = "Data/List Sale Inventory", order = 5)]
public class ListSaleInventory : ScriptableObject
{
    [SerializeField] public List<SaleInventory> listSaleInventory;

}
