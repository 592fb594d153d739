/*
 * Describes a character with its sprites, face variants and duel record, and persists part of that
 * state. saveCharacterData writes code, level, freeDuel, win, lose and newCharacter to the record
 * save slot keyed by code, and loadCharacterData copies those same values back. Name, sprites,
 * rarity and rewards come only from the constructor and setters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character 
{
    public string name;
    public string code;
    public int level;
    public Sprite spriteBase;
    public int rarity;
    public bool freeDuel;
    public Dictionary<string,Sprite> listFaces;
    public Dictionary<string,Sprite> listSpriteBase;
    

    public int win;
    public int lose;
    public string description;
    public string tastes;
    public string phrase;
    public bool newCharacter;
    public List<Reward> listRewards;

    public Character(string name,string code,int level,Sprite spriteBase,int rarity,Sprite spriteFaceNormal = null)
    {
        this.listFaces = new Dictionary<string, Sprite>();
        this.name = name;
        this.code = code;
        this.level = level;
        this.spriteBase = spriteBase;
        this.rarity = rarity;
        // listFaces is always created, but the "normal" face is added only when a sprite is
        // passed.
        if(spriteFaceNormal != null)
            this.listFaces.Add("normal",spriteFaceNormal);
        
        // Every character starts flagged as new until a loaded record or setNewCharacter changes
        // it.
        this.newCharacter = true;
    }
    public void addFace(string name,Sprite newSprite)
    {
        // Dictionary.Add throws if the name already exists, including "normal" when the
        // constructor added it.
        this.listFaces.Add(name,newSprite);
    }
    public void setNewCharacter(bool newCharacter)
    {
        this.newCharacter = newCharacter;
    }
    public void setListReward(List<Reward> listRewards)
    {
        this.listRewards = listRewards;
    }
    public void saveCharacterData()
    {
        SaveGameEntity.CharacterData characterData = new SaveGameEntity.CharacterData();
        characterData.code = code;
        characterData.level = level;
        characterData.freeDuel = freeDuel;
        characterData.win = win;
        characterData.lose = lose;
        characterData.newCharacter = newCharacter;
        Debug.Log("jsono "+JsonUtility.ToJson(characterData));
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_4_RECORD,code,characterData);
    }
    public void loadCharacterData()
    {
        SaveGameEntity.CharacterData characterData = Utils.loadDataFile_4_record(code);
        // A loaded record without a code is treated as no saved data, so the current values are
        // kept.
        if (characterData.code == null)
            return;
        this.level = characterData.level;
        this.freeDuel = characterData.freeDuel;
        this.win = characterData.win;
        this.lose = characterData.lose;
        this.newCharacter = characterData.newCharacter;
        
    }    
}
