/*
 * Groups chapter assets into one asset created from the editor menu.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New List Chapters",menuName="Data/ListChapters",order = 1)]
public class ListChapters : ScriptableObject
{
    [SerializeField]
    public List<Chapter> listChapters;
}
