/*
 * Serializable structs describing a save: SaveGameData holds the name, money as a string, card
 * codes, lists of item, character-record and chapter-progress entries, and the current chapter as
 * an int.
 */
using System.Collections.Generic;
using UnityEngine;


public class SaveGameEntity
{
    [System.Serializable]
    public struct SaveGameData
    {
        public string SAVE_GAME_0_NAME;
        public string SAVE_GAME_1_MONEY;
        public List<string> SAVE_GAME_2_CARDS;
        public List<ItemData> SAVE_GAME_3_ITEMS;
        public List<CharacterData> SAVE_GAME_4_RECORD;
        /// <summary>
        /// Inside SaveGameEntity, ChapterData resolves to the nested struct below, not the
        /// ChapterData base class that the chapter definitions extend.
        /// </summary>
        public List<ChapterData> SAVE_GAME_5_COMPLETION;
        public int SAVE_GAME_6_CURRENT_CHAPTER;
    }

    [System.Serializable]
    public struct ChapterData
    {
        public string code;
        public int completionRate;    
        public int indexScene;
        public int indexDialog;
        public string boolCutscene;
    }

    [System.Serializable]
    public struct CharacterData
    {
        [SerializeField]
        public string code;
        [SerializeField]
        public int level;
        [SerializeField]
        public bool freeDuel;
        [SerializeField]
        public int win;
        [SerializeField]
        public int lose;
        [SerializeField]
        public bool newCharacter;

    }


    [System.Serializable]
    public struct ItemData
    {
        public string code ;
        public int quantity;
    }
}
