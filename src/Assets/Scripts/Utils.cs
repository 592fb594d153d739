/*
 * Static helpers for a Unity card game. They cover PlayerPrefs wrappers, code lists kept in
 * PlayerPrefs as JSON inside ListCodes, builders that instantiate the skillPresentation prefab, a
 * factory that maps chapter codes to ChapterData objects, and one save file under
 * Application.persistentDataPath. The save file holds a single SaveGameData JSON object, mirrored
 * in memory by the static SAVE_GAME_* fields. saveDataFile reads the file into those fields,
 * changes the one section picked by a SaveGameConstants code, and rewrites the whole object. The
 * loadDataFile_* readers parse the file again on every call, and some of them also refresh their
 * matching static field. The inventory adders update the save file first and then a parallel list
 * in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Every member is static, so all callers share one copy of the SAVE_GAME_* mirrors and of the two
/// byte arrays declared further down.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Constant text read character by character by GenerateKeyBytes.
    /// </summary>
    private const string nameOfGame = "LordKnights";

    //JsonUtility no serializa una lista sola: va dentro de este objeto
    [Serializable]
    public class ListCodes
    {
        /// <summary>
        /// Initialised to an empty list, so a newly constructed wrapper starts with no codes rather
        /// than a null list.
        /// </summary>
        public List<string> codes = new List<string>();
    }

    //PLAYER PREFS SAVE///////////////////////////////////////////////
    public static void saveDataCodeDecimal(string code, float numero)
    {
        // PlayerPrefs.Save right after each set flushes to storage at once rather than waiting for
        // the application to quit, so every call of these setters costs a write.
        PlayerPrefs.SetFloat(code, numero);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 when the key was never written, so a stored 0 and a missing key look the same to
    /// the caller.
    /// </summary>
    public static float getSaveDataCodeDecimal(string code)
    {
        float numero = 0;
        if (PlayerPrefs.HasKey(code))
        {
            numero = PlayerPrefs.GetFloat(code);
        }
        return numero;
    }

    public static void saveDataCodeNumero(string code, int numero)
    {
        PlayerPrefs.SetInt(code, numero);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unlike the float getter, a missing key yields -1, so callers can tell "never saved" from a
    /// stored 0. A value actually stored as -1 looks the same as a missing key.
    /// </summary>
    public static int getSaveDataCodeNumero(string code)
    {
        int numero = -1;
        if (PlayerPrefs.HasKey(code))
        {
            numero = PlayerPrefs.GetInt(code);
        }
        return numero;
    }

    public static void saveDataCode(string code, string value)
    {
        PlayerPrefs.SetString(code, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns null, not an empty string, when the key is absent, so callers must null-check before
    /// using the text.
    /// </summary>
    public static string getSaveDataCode(string code)
    {
        string value = null;
        if (PlayerPrefs.HasKey(code))
        {
            value = PlayerPrefs.GetString(code);
        }
        return value;
    }

    /// <summary>
    /// Adds value to the JSON list kept under codeList and treats it like a set, so an entry
    /// already present is not added twice. Example: with ["a","b"] stored, adding "b" leaves
    /// ["a","b"], while adding "c" gives ["a","b","c"].
    /// </summary>
    public static void saveDataAddElementToListCode(string codeList, string value)
    {
        if (PlayerPrefs.HasKey(codeList))
        {
            string newListString = PlayerPrefs.GetString(codeList);
            // The stored string has to be the JSON of a ListCodes object, as written by this
            // method or saveDataAddListToListCode, for the codes field to come back filled.
            List<string> newList = JsonUtility.FromJson<ListCodes>(newListString).codes;
            if (!newList.Contains(value))
            {
                newList.Add(value);
            }
            // Written back even when nothing was added; in that case the stored content stays the
            // same.
            PlayerPrefs.SetString(codeList, JsonUtility.ToJson(new ListCodes { codes = newList }));
        }
        else
        {
            // First use of this key: the list starts with just this value.
            List<string> newList = new List<string>();
            newList.Add(value);
            string newListString = JsonUtility.ToJson(new ListCodes { codes = newList });
            PlayerPrefs.SetString(codeList, newListString);
        }
        // One flush covers both branches above.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Replaces the whole stored list with value as given. Unlike saveDataAddElementToListCode, it
    /// does no merging and no duplicate check.
    /// </summary>
    public static void saveDataAddListToListCode(string codeList, List<string> value)
    {
        string newListString = JsonUtility.ToJson(new ListCodes { codes = value });
        PlayerPrefs.SetString(codeList, newListString);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Gives an empty list when the key is missing, so callers can iterate without a null check.
    /// getAllCardsInventory and getAllItemInventory return null in the same situation.
    /// </summary>
    public static List<string> getSaveDataGetListCode(string codeList)
    {
        List<string> resultList = new List<string>();
        if (PlayerPrefs.HasKey(codeList))
        {
            resultList = JsonUtility.FromJson<ListCodes>(PlayerPrefs.GetString(codeList)).codes;
        }
        return resultList;
    }
    //END PLAYER PREFS SAVE///////////////////////////////////////////////

    //PRESENTATION /////////////////////////////////////////////////////////

    public static GameObject createSkillPresentation(SkillPresentation skillPresentation,
        GameObject referencePoint, bool isAllySkill, Color attributeColor,Sprite sprite)
    {
        // Instantiates the shared skillPresentation prefab at the reference point's world
        // position. The prefab needs children named spriteSkill, pointLight and txtSkill, because
        // each transform.Find below dereferences its result directly.
        GameObject skillPresentationGameObject = GameObject.Instantiate(Resources.Load("prefabs/CardGame/skillPresentation") as GameObject
            , referencePoint.transform.position, Quaternion.identity);
        // worldPositionStays true keeps the spawn position just set, and from now on the object
        // moves with its parent.
        skillPresentationGameObject.transform.SetParent(referencePoint.transform, true);


        //cambiar sprite
        skillPresentationGameObject.transform.Find("spriteSkill").GetComponent<SpriteRenderer>().sprite = sprite;
        // applyTintSprite picks between the attributeColor passed in and plain white; white leaves
        // the sprite's own colours as drawn.
        if (skillPresentation.applyTintSprite)
        {
            skillPresentationGameObject.transform.Find("spriteSkill").GetComponent<SpriteRenderer>().color = attributeColor;
        }
        else
        {
            skillPresentationGameObject.transform.Find("spriteSkill").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

        Color tintColor = skillPresentation.tintColor;
        // The point light always takes the presentation's tintColor, whichever colour the sprite
        // got above.
        skillPresentationGameObject.transform.Find("pointLight").GetComponent<Light>().color = skillPresentation.tintColor;

        // Intensity is replaced only for values above 1 and up to 3. For example 2.5 is applied,
        // while 1, 0.5 or 4 leave the prefab's own intensity.
        if (skillPresentation.light > 1 && skillPresentation.light <= 3)
        {
            skillPresentationGameObject.transform.Find("pointLight").GetComponent<Light>().intensity = skillPresentation.light;
        }

        // Text is shown only when it is non-null and non-empty; otherwise txtSkill keeps whatever
        // active state the prefab gives it.
        if (skillPresentation.text != null && !skillPresentation.text.Equals(""))
        {
            skillPresentationGameObject.transform.Find("txtSkill").gameObject.SetActive(true);

            skillPresentationGameObject.transform.Find("txtSkill").gameObject.GetComponent<TextMesh>().text = skillPresentation.text;


            // For the non-ally side the text is turned 180 degrees about its local Y axis, so it
            // faces the opposite way from ally text.
            if (!isAllySkill)
            {
                skillPresentationGameObject.transform.Find("txtSkill").transform.Rotate(0, 180f, 0, Space.Self);
            }
        }


        // Maps the movement keyword to a timeline asset under Resources. The match is exact and
        // case-sensitive, so "up", an unknown keyword or null all fall to default and get the
        // right-movement timeline.
        PlayableAsset playableAssetToPlay = null;
        switch (skillPresentation.movement)
        {
            case "UP":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillUpTimeline") as PlayableAsset;
                break;
            case "DOWN":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillDownTimeline") as PlayableAsset;
                break;
            case "RIGHT":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillRightTimeline") as PlayableAsset;
                break;
            case "LEFT":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillLeftTimeline") as PlayableAsset;
                break;
            case "SPIN":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillSpinTimeline") as PlayableAsset;
                break;
            case "CHARGE":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillChargeTimeline") as PlayableAsset;
                break;
            case "SWORD":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillSwordTimeline") as PlayableAsset;
                break;
            case "BOUNCE":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillBounceTimeline") as PlayableAsset;
                break;
            case "TRANS":
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillTransTimeline") as PlayableAsset;
                break;
            default:
                playableAssetToPlay = Resources.Load("Playable/skills/spriteSkillRightTimeline") as PlayableAsset;
                break;
        }

        // The PlayableDirector sits on the spriteSkill child, so the chosen timeline drives that
        // sprite.
        PlayableDirector playableDirector = skillPresentationGameObject.transform.Find("spriteSkill").GetComponent<PlayableDirector>();
        // With wrap mode None the director does not loop or hold once time reaches the end of the
        // timeline.
        playableDirector.extrapolationMode = DirectorWrapMode.None;

        // This method only sets the asset and the start time and never calls Play, so starting
        // playback is left to the director's own settings or to the caller.
        playableDirector.playableAsset = playableAssetToPlay;
        playableDirector.initialTime = 0;



        switch (skillPresentation.attackType)
        {
            case "BS": break;
            case "SK": break;
            case "AS": break;
            case "IN": break;
            case "SS": break;
            case "MS": break;
        }

        // Returned still parented to referencePoint, so destroying the reference point also
        // destroys this object.
        return skillPresentationGameObject;
    }

    /// <summary>
    /// Builds the same prefab as createSkillPresentation, but with fixed settings: light intensity
    /// 1, an untinted white sprite, no timeline assigned and no text rotation.
    /// </summary>
    public static GameObject createEffectPresentation(Sprite sprite, string description, GameObject referencePoint)
    {
        GameObject skillPresentationGameObject = GameObject.Instantiate(Resources.Load("prefabs/CardGame/skillPresentation") as GameObject
            , referencePoint.transform.position, Quaternion.identity);
        skillPresentationGameObject.transform.SetParent(referencePoint.transform, true);

        skillPresentationGameObject.transform.Find("pointLight").GetComponent<Light>().intensity = 1f;
        skillPresentationGameObject.transform.Find("spriteSkill").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);

        // With no sprite given, the prefab's own sprite is kept and the spriteSkill child is only
        // switched on.
        if (sprite != null)
        {
            skillPresentationGameObject.transform.Find("spriteSkill").GetComponent<SpriteRenderer>().sprite = sprite;
        }
        else
        {
            skillPresentationGameObject.transform.Find("spriteSkill").gameObject.SetActive(true);
        }

        // Same text rule as for skills: null or empty descriptions leave txtSkill as the prefab
        // has it.
        if (description != null && !description.Equals(""))
        {
            skillPresentationGameObject.transform.Find("txtSkill").gameObject.SetActive(true);
            skillPresentationGameObject.transform.Find("txtSkill").gameObject.GetComponent<TextMesh>().text = description;
        }
        return skillPresentationGameObject;
    }



    //END PRESENTATION /////////////////////////////////////////////////////////

    //INVENTORY/////////////////////////////////////////////////////////////////
    public static void addCardInventory(Card newCard)
    {
        // Two stores are updated in order: first the save file through saveDataFile, whose card
        // list skips duplicates, then the player_cards list in PlayerPrefs, which appends on every
        // call. Example: adding card "c1" twice leaves one "c1" in the file but two in
        // PlayerPrefs.
        saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, newCard.code);
        if (PlayerPrefs.HasKey("player_cards"))
        {
            List<string> cardsCodelist = JsonUtility.FromJson<ListCodes>(PlayerPrefs.GetString("player_cards")).codes;
            cardsCodelist.Add(newCard.code);

            string cardCodesList = JsonUtility.ToJson(new ListCodes { codes = cardsCodelist });
            // No PlayerPrefs.Save follows, so this change reaches storage on Unity's own save at
            // quit or at the next call that saves.
            PlayerPrefs.SetString("player_cards", cardCodesList);
        }
        else
        {
            List<string> cardsCodelist = new List<string>();
            cardsCodelist.Add(newCard.code);
            string cardCodesList = JsonUtility.ToJson(new ListCodes { codes = cardsCodelist });
            PlayerPrefs.SetString("player_cards", cardCodesList);
        }
    }

    /// <summary>
    /// Returns null, not an empty list, if nothing was ever stored under player_cards.
    /// </summary>
    public static List<string> getAllCardsInventory()
    {
        List<string> cardsCodelist = null;

        if (PlayerPrefs.HasKey("player_cards"))
        {
            cardsCodelist = JsonUtility.FromJson<ListCodes>(PlayerPrefs.GetString("player_cards")).codes;
        }

        return cardsCodelist;
    }

    public static void addItemInventory(Item newItem)
    {
        // Sent to the save file with quantity 1, which raises that item's count by one there,
        // while PlayerPrefs gets one more list entry per call. Example: three calls for "potion"
        // give quantity 3 in the file and three "potion" strings in player_inventory.
        saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, newItem.code, null, 1);
        if (PlayerPrefs.HasKey("player_inventory"))
        {
            List<string> itemsCodelist = JsonUtility.FromJson<ListCodes>(PlayerPrefs.GetString("player_inventory")).codes;
            itemsCodelist.Add(newItem.code);

            string itemsCodesList = JsonUtility.ToJson(new ListCodes { codes = itemsCodelist });
            PlayerPrefs.SetString("player_inventory", itemsCodesList);
        }
        else
        {
            List<string> itemsCodelist = new List<string>();
            itemsCodelist.Add(newItem.code);
            string itemsCodesList = JsonUtility.ToJson(new ListCodes { codes = itemsCodelist });
            PlayerPrefs.SetString("player_inventory", itemsCodesList);
        }
    }

    /// <summary>
    /// Null when player_inventory was never written.
    /// </summary>
    public static List<string> getAllItemInventory()
    {
        List<string> itemsCodelist = null;

        if (PlayerPrefs.HasKey("player_inventory"))
        {
            itemsCodelist = JsonUtility.FromJson<ListCodes>(PlayerPrefs.GetString("player_inventory")).codes;
        }

        return itemsCodelist;
    }

    //END INVENTORY/////////////////////////////////////////////////////////////////

    public static ChapterData getChapter(string codeChapter)
    {
        // Stays null for any code the switch does not list, and then neither load nor the log
        // below runs.
        ChapterData chapter = null;

        Debug.Log("pruebale");

        Debug.Log(codeChapter);

        // Exact, case-sensitive match on the whole code string; codes come in a three-digit and a
        // four-digit form.
        switch (codeChapter)
        {
            case "chapter_000Data":
                chapter = new Chapter_000Data();
                break;
            case "chapter_001Data":
                chapter = new Chapter_001Data();
                break;
            case "chapter_002Data":
                chapter = new Chapter_002Data();
                break;



            case "chapter_0000Data":
                chapter = new Chapter_0000Data();
                break;
            case "chapter_0001Data":
                chapter = new Chapter_001Data();
                break;
            case "chapter_0002Data":
                chapter = new Chapter_002Data();
                break;
            case "chapter_0003Data":
                chapter = new Chapter_0003Data();
                break;
            case "chapter_0004Data":
                chapter = new Chapter_0004Data();
                break;
        }


        // load runs before returning, so the caller receives a chapter that has already been
        // loaded once.
        if (chapter != null)
        {
            chapter.load();
        }
        // Only for logging: prints the character count when the loaded chapter exposes a list.
        if (chapter != null && chapter.getListCharacters() != null)
        {
            Debug.Log("List " + chapter.getListCharacters().Count);
        }
        return chapter;
    }


    /// <summary>
    /// In-memory mirror of the save file. saveDataFile and loadDataFile fill all seven fields, a
    /// few single-field loaders refresh one, and deleteDataFile resets them to these same starting
    /// values.
    /// </summary>
    public static string SAVE_GAME_0_NAME = "";
    /// <summary>
    /// Money is kept as decimal text and goes through int.Parse whenever it changes.
    /// </summary>
    public static string SAVE_GAME_1_MONEY = "0";
    public static List<string> SAVE_GAME_2_CARDS = new List<string>();
    public static List<SaveGameEntity.ItemData> SAVE_GAME_3_ITEMS = new List<SaveGameEntity.ItemData>();
    public static List<SaveGameEntity.CharacterData> SAVE_GAME_4_RECORD = new List<SaveGameEntity.CharacterData>();
    public static List<SaveGameEntity.ChapterData> SAVE_GAME_5_COMPLETION = new List<SaveGameEntity.ChapterData>();
    /// <summary>
    /// saveDataFile only ever raises this value; it goes down only through a reset or a reload from
    /// the file.
    /// </summary>
    public static int SAVE_GAME_6_CURRENT_CHAPTER = 0;

    /// <summary>
    /// Read-modify-write of the whole save. It loads the file into the static fields if the file
    /// exists, changes the one section named by code, then serializes all seven fields and
    /// overwrites the file. value is the key or amount; serialized carries the full record for
    /// sections 4 and 5; quantity is a delta for items and a remove flag (-1) for cards.
    /// </summary>
    public static void saveDataFile(SaveGameConstants code, string value, object serialized = null, int quantity = 0)
    {
        string directorySaveData = "saveData";
        Debug.Log("Code " + code);
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();
        // With no file yet, the static fields keep whatever they hold in memory and become the
        // content of the first save.
        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav") )
        { 
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                // DecryptAES is the counterpart of the EncryptAES call used when the file is
                // written below.
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);


                // Missing fields fall back to defaults: an empty name and money "0". A missing
                // card list here leaves SAVE_GAME_2_CARDS null, and the cards branch below handles
                // that by starting a new list.
                SAVE_GAME_0_NAME = saveGameData.SAVE_GAME_0_NAME != null ? saveGameData.SAVE_GAME_0_NAME : "";
                SAVE_GAME_1_MONEY = saveGameData.SAVE_GAME_1_MONEY != null ? saveGameData.SAVE_GAME_1_MONEY : "0";
                SAVE_GAME_2_CARDS = saveGameData.SAVE_GAME_2_CARDS != null ? saveGameData.SAVE_GAME_2_CARDS : null;
                SAVE_GAME_3_ITEMS = saveGameData.SAVE_GAME_3_ITEMS != null ? saveGameData.SAVE_GAME_3_ITEMS : new List<SaveGameEntity.ItemData>();
                SAVE_GAME_4_RECORD = saveGameData.SAVE_GAME_4_RECORD != null ? saveGameData.SAVE_GAME_4_RECORD : new List<SaveGameEntity.CharacterData>();
                SAVE_GAME_5_COMPLETION = saveGameData.SAVE_GAME_5_COMPLETION != null ? saveGameData.SAVE_GAME_5_COMPLETION : new List<SaveGameEntity.ChapterData>();
                // An int field has no null case, so it is copied as it is.
                SAVE_GAME_6_CURRENT_CHAPTER = saveGameData.SAVE_GAME_6_CURRENT_CHAPTER;
            }
            file.Close();
        }
        else if(!Directory.Exists(Application.persistentDataPath + "\\" + directorySaveData))
        {
            // Creates the folder before the first write, so the StreamWriter further down can open
            // a file inside it.
            Directory.CreateDirectory(Application.persistentDataPath + "\\" + directorySaveData);
        }

        // Only the section named by code changes; all other sections are written back exactly as
        // loaded.
        switch (code)
        {
            case SaveGameConstants.SAVE_GAME_0_NAME:
                // A null name is stored as an empty string.
                SAVE_GAME_0_NAME = value != null ? value : ""; break;
            case SaveGameConstants.SAVE_GAME_1_MONEY:
                if (SAVE_GAME_1_MONEY != null)
                {
                    Debug.Log("number " + SAVE_GAME_1_MONEY);
                    // Money is additive: value is parsed as a signed amount and added to the
                    // current total. Example: stored "120" and value "-20" gives "100". A
                    // non-numeric value makes int.Parse throw before anything is written.
                    int numberRead = int.Parse(SAVE_GAME_1_MONEY);
                    int numberToAdd = int.Parse(value);
                    numberRead += numberToAdd;
                    // Stored back as text to match the string field of SaveGameData.
                    SAVE_GAME_1_MONEY = "" + numberRead;
                }
                else
                {
                    int numero = 0;
                    int numberToAdd = int.Parse(value);
                    numero += numberToAdd;
                    SAVE_GAME_1_MONEY = "" + numero;
                } break;
            case SaveGameConstants.SAVE_GAME_2_CARDS:
                if (SAVE_GAME_2_CARDS != null)
                {
                    List<string> cardsChar = SAVE_GAME_2_CARDS;
                    // For cards, quantity is a flag. -1 removes value if present; any other
                    // quantity adds value only when it is missing, so this path never creates
                    // duplicates. Example: ["a"] with "b" gives ["a","b"]; with "a" and -1 it
                    // gives [].
                    if (quantity == -1)
                    {
                        if (cardsChar.Contains(value))
                        {
                            cardsChar.Remove(value);
                        }
                    }else if (!cardsChar.Contains(value))
                    {
                        cardsChar.Add(value);
                    }
                    // This is the same list instance, already changed in place above.
                    SAVE_GAME_2_CARDS = cardsChar;
                }
                else
                {
                    List<string> cardsChar = new List<string>();
                    // A remove request with no card list still leaves an empty list behind.
                    if(quantity != -1) cardsChar.Add(value);
                    SAVE_GAME_2_CARDS = cardsChar;
                } break;
            case SaveGameConstants.SAVE_GAME_3_ITEMS:
                // Items are code/quantity pairs and quantity is a delta. A found entry is replaced
                // by one with the summed quantity. A missing code is added only for a positive
                // delta. Entries whose total falls to 0 or less are dropped.
                if (SAVE_GAME_3_ITEMS != null && SAVE_GAME_3_ITEMS.Count() > 0)
                {
                    List<SaveGameEntity.ItemData> itemsChar = SAVE_GAME_3_ITEMS;
                    if (itemsChar != null && itemsChar.Count() > 0)
                    {
                        // itemNoExist is set to true when the loop finds a matching code;
                        // deleteHerItem marks that the new total reached 0 or less.
                        bool itemNoExist = false;
                        bool deleteHerItem = false;
                        for (int i = 0; i < itemsChar.Count(); i++)
                        {
                            if (itemsChar[i].code == value)
                            {
                                itemNoExist = true;
                                // Example: quantity 2 with delta -3 gives -1, so the entry is
                                // marked for removal; with delta -1 it stays at 1.
                                if (itemsChar[i].quantity + quantity <= 0)
                                {
                                    deleteHerItem = true;
                                }
                                // A new ItemData replaces the element rather than editing it,
                                // which behaves the same whether ItemData is a class or a struct.
                                SaveGameEntity.ItemData itemData = new SaveGameEntity.ItemData();
                                itemData.code = value;
                                itemData.quantity = itemsChar[i].quantity + quantity;
                                itemsChar[i] = itemData;
                                // Stops at the first match, so only the first entry with this code
                                // is changed.
                                break;
                            }
                        }
                        if (!itemNoExist && quantity > 0)
                        {
                            SaveGameEntity.ItemData itemData = new SaveGameEntity.ItemData();
                            itemData.code = value;
                            itemData.quantity = quantity;
                            itemsChar.Add(itemData);
                        }
                        // The filter drops every entry with quantity 0 or less, not only the one
                        // just changed.
                        if (itemNoExist && deleteHerItem)
                        {
                            List<SaveGameEntity.ItemData> itemsChar2 = new List<SaveGameEntity.ItemData>();
                            for (int i = 0; i < itemsChar.Count(); i++)
                            {
                                if (itemsChar[i].quantity > 0)
                                {
                                    itemsChar2.Add(itemsChar[i]);
                                }
                            }
                            // The filtered copy replaces the local list, and the static field is
                            // assigned from it after this block.
                            itemsChar = itemsChar2;
                        }
                    }
                    else
                    {
                        itemsChar = new List<SaveGameEntity.ItemData>();
                        if (quantity > 0)
                        {
                            SaveGameEntity.ItemData itemData = new SaveGameEntity.ItemData();
                            itemData.code = value;
                            itemData.quantity = quantity;
                            itemsChar.Add(itemData);
                        }
                    }
                    SAVE_GAME_3_ITEMS = itemsChar;
                }
                else
                {
                    // No items saved yet: a zero or negative delta leaves the list empty, so
                    // removing an item that is not there changes nothing.
                    List<SaveGameEntity.ItemData> itemsChar = new List<SaveGameEntity.ItemData>();
                    if (quantity > 0)
                    {
                        itemsChar.Add(new SaveGameEntity.ItemData
                        {
                            code = value,
                            quantity = quantity
                        });
                    }
                    SAVE_GAME_3_ITEMS = itemsChar;
                } break;
            case SaveGameConstants.SAVE_GAME_4_RECORD:
                // Character records are replaced whole: the entry whose code equals value is
                // overwritten by serialized, otherwise serialized is appended. serialized must be
                // a CharacterData, or the cast throws.
                if (SAVE_GAME_4_RECORD != null && SAVE_GAME_4_RECORD.Count() > 0)
                {
                    List<SaveGameEntity.CharacterData> characterData = SAVE_GAME_4_RECORD;
                    if (characterData != null && characterData.Count() > 0)
                    {
                        bool exist = false;
                        for (int i = 0; i < characterData.Count(); i++)
                        {
                            // The search key is value; serialized.code is not compared here.
                            if (characterData[i].code == value)
                            {
                                exist = true;
                                SaveGameEntity.CharacterData character = (SaveGameEntity.CharacterData)serialized;
                                characterData[i] = character;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            SaveGameEntity.CharacterData character = (SaveGameEntity.CharacterData)serialized;
                            characterData.Add(character);
                        }
                    }
                    else
                    {
                        characterData = new List<SaveGameEntity.CharacterData>();
                        SaveGameEntity.CharacterData character = (SaveGameEntity.CharacterData)serialized;
                        characterData.Add(character);
                    }
                    SAVE_GAME_4_RECORD = characterData;
                }
                else
                {
                    List<SaveGameEntity.CharacterData> characterData = new List<SaveGameEntity.CharacterData>();
                    SaveGameEntity.CharacterData character = (SaveGameEntity.CharacterData)serialized;
                    characterData.Add(character);

                    SAVE_GAME_4_RECORD = characterData;
                }



                break;
            case SaveGameConstants.SAVE_GAME_5_COMPLETION:



                // Chapter progress follows the same replace-or-append rule as character records.
                // serialized must be a ChapterData, and the search key is value.
                if (SAVE_GAME_5_COMPLETION != null && SAVE_GAME_5_COMPLETION.Count > 0)
                {
                    List<SaveGameEntity.ChapterData> characterData = SAVE_GAME_5_COMPLETION;
                    if (characterData != null && characterData.Count() > 0)
                    {
                        bool exist = false;
                        for (int i = 0; i < characterData.Count(); i++)
                        {
                            if (characterData[i].code.Equals(value))
                            {
                                exist = true;
                                SaveGameEntity.ChapterData character = (SaveGameEntity.ChapterData)serialized;
                                // On replace, the stored cutscene flag wins and the incoming one
                                // is ignored. Example: stored "1" with incoming "" keeps "1";
                                // stored "" with incoming "1" gives "".
                                character.boolCutscene = characterData[i].boolCutscene != null && characterData[i].boolCutscene.Equals("1") ? "1" : "";
                                characterData[i] = character;
                                Debug.Log("1 El guardado " + JsonUtility.ToJson(characterData[i]));
                                break;
                            }
                        }
                        // A chapter seen for the first time is appended with its incoming
                        // boolCutscene as given.
                        if (!exist)
                        {
                            SaveGameEntity.ChapterData character = (SaveGameEntity.ChapterData)serialized;
                            characterData.Add(character);
                        }
                    }
                    else
                    {
                        characterData = new List<SaveGameEntity.ChapterData>();
                        SaveGameEntity.ChapterData character = (SaveGameEntity.ChapterData)serialized;
                        characterData.Add(character);
                    }
                    SAVE_GAME_5_COMPLETION = characterData;
                    Debug.Log("El guardado");
                    Debug.Log("El guardado " + JsonUtility.ToJson(serialized));
                }
                else
                {
                    List<SaveGameEntity.ChapterData> characterData = new List<SaveGameEntity.ChapterData>();
                    SaveGameEntity.ChapterData character = (SaveGameEntity.ChapterData)serialized;
                    characterData.Add(character);
                    SAVE_GAME_5_COMPLETION = characterData;
                    Debug.Log("El guardado");
                    Debug.Log("El guardado " + JsonUtility.ToJson(serialized));
                } break;
            case SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER:
                // The current chapter only moves forward: value is parsed and kept only if it is
                // larger. Example: stored 3 with value "2" keeps 3; value "5" sets 5.
                int numberCurren = int.Parse(value);
                if (numberCurren > SAVE_GAME_6_CURRENT_CHAPTER)
                {
                    SAVE_GAME_6_CURRENT_CHAPTER = numberCurren;
                } break;
        }

        // All seven fields are serialized every time, so the file always holds the full in-memory
        // state, not only the changed section.
        string jsonStringSave = JsonUtility.ToJson(new SaveGameEntity.SaveGameData
        {
            SAVE_GAME_0_NAME = SAVE_GAME_0_NAME,
            SAVE_GAME_1_MONEY = SAVE_GAME_1_MONEY,
            SAVE_GAME_2_CARDS = SAVE_GAME_2_CARDS,
            SAVE_GAME_3_ITEMS = SAVE_GAME_3_ITEMS,
            SAVE_GAME_4_RECORD = SAVE_GAME_4_RECORD,
            SAVE_GAME_5_COMPLETION = SAVE_GAME_5_COMPLETION,
            SAVE_GAME_6_CURRENT_CHAPTER = SAVE_GAME_6_CURRENT_CHAPTER
        });
        // jsonValidator parses the JSON just produced. If parsing throws, nothing is written and
        // the previous file stays as it was.
        if (jsonValidator(jsonStringSave))
        {
            Debug.Log("Json? " + jsonStringSave);
            try
            {
                // StreamWriter with a path replaces the file's content. An exception while
                // encoding or writing is logged, and the method returns without retrying.
                string encrypted = EncryptAES(jsonStringSave);
                using (StreamWriter streamWriter = new StreamWriter(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
                {
                    streamWriter.Write(encrypted);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Json error? " + e);
            }
        }
        else
        {
            Debug.Log("Json error - no se pudo guardar el jsono");
        }
    }

    /// <summary>
    /// Reads the file into the static fields and returns a SaveGameData built from them. With no
    /// file it returns a fresh SaveGameData and leaves the static fields unchanged.
    /// </summary>
    public static SaveGameEntity.SaveGameData loadDataFile()
    {
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();
        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData2 = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData2 = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);


                SAVE_GAME_0_NAME = saveGameData2.SAVE_GAME_0_NAME != null ? saveGameData2.SAVE_GAME_0_NAME : "";
                SAVE_GAME_1_MONEY = saveGameData2.SAVE_GAME_1_MONEY != null ? saveGameData2.SAVE_GAME_1_MONEY : "0";
                // Here a missing card list becomes an empty list, unlike in saveDataFile.
                SAVE_GAME_2_CARDS = saveGameData2.SAVE_GAME_2_CARDS != null ? saveGameData2.SAVE_GAME_2_CARDS : new List<string>();
                SAVE_GAME_3_ITEMS = saveGameData2.SAVE_GAME_3_ITEMS != null ? saveGameData2.SAVE_GAME_3_ITEMS : new List<SaveGameEntity.ItemData>();
                SAVE_GAME_4_RECORD = saveGameData2.SAVE_GAME_4_RECORD != null ? saveGameData2.SAVE_GAME_4_RECORD : new List<SaveGameEntity.CharacterData>();
                SAVE_GAME_5_COMPLETION = saveGameData2.SAVE_GAME_5_COMPLETION != null ? saveGameData2.SAVE_GAME_5_COMPLETION : new List<SaveGameEntity.ChapterData>();
                SAVE_GAME_6_CURRENT_CHAPTER = saveGameData2.SAVE_GAME_6_CURRENT_CHAPTER;

                saveGameData.SAVE_GAME_0_NAME = SAVE_GAME_0_NAME;
                saveGameData.SAVE_GAME_1_MONEY = SAVE_GAME_1_MONEY;
                // The returned object shares its list instances with the static fields, so editing
                // a list through it also changes the in-memory state.
                saveGameData.SAVE_GAME_2_CARDS = SAVE_GAME_2_CARDS;
                saveGameData.SAVE_GAME_3_ITEMS = SAVE_GAME_3_ITEMS;
                saveGameData.SAVE_GAME_4_RECORD = SAVE_GAME_4_RECORD;
                saveGameData.SAVE_GAME_5_COMPLETION = SAVE_GAME_5_COMPLETION;
                saveGameData.SAVE_GAME_6_CURRENT_CHAPTER = SAVE_GAME_6_CURRENT_CHAPTER;
            }
            file.Close();
        }

        return saveGameData;
    }

    /// <summary>
    /// Refreshes only SAVE_GAME_0_NAME and returns it; with no file it returns an empty string and
    /// leaves the field alone.
    /// </summary>
    public static string loadDataFile_0_name()
    {
        string value = "";

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                SAVE_GAME_0_NAME = saveGameData.SAVE_GAME_0_NAME != null ? saveGameData.SAVE_GAME_0_NAME : "";
            }
            file.Close();
            value = SAVE_GAME_0_NAME;
        }
        return value;
    }

    /// <summary>
    /// Parses money straight from the file without touching SAVE_GAME_1_MONEY. A missing value
    /// gives 0, and a non-numeric one makes int.Parse throw.
    /// </summary>
    public static int loadDataFile_1_money()
    {
        int value = 0;

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                value = saveGameData.SAVE_GAME_1_MONEY != null ? int.Parse(saveGameData.SAVE_GAME_1_MONEY) : 0;
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Returns the file's card list without updating SAVE_GAME_2_CARDS. Each call parses a new
    /// list, so editing the result affects neither the file nor the static fields.
    /// </summary>
    public static List<string> loadDataFile_2_cards()
    {
        List<string> value = new List<string>();

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                value = saveGameData.SAVE_GAME_2_CARDS != null ? saveGameData.SAVE_GAME_2_CARDS : new List<string>();
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Same pattern for items: a newly parsed list, or an empty one when the file or the section is
    /// missing, with no static field updated.
    /// </summary>
    public static List<SaveGameEntity.ItemData> loadDataFile_3_items()
    {
        List<SaveGameEntity.ItemData> value = new List<SaveGameEntity.ItemData>();

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                value = saveGameData.SAVE_GAME_3_ITEMS != null ? saveGameData.SAVE_GAME_3_ITEMS : new List<SaveGameEntity.ItemData>();
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Same pattern for character records; SAVE_GAME_4_RECORD is not refreshed.
    /// </summary>
    public static List<SaveGameEntity.CharacterData> loadDataFile_4_record()
    {
        List<SaveGameEntity.CharacterData> value = new List<SaveGameEntity.CharacterData>();

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                value = saveGameData.SAVE_GAME_4_RECORD != null ? saveGameData.SAVE_GAME_4_RECORD : new List<SaveGameEntity.CharacterData>();
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Linear search by code. When there is no file, no list or no match, it returns a new empty
    /// CharacterData rather than null, so callers cannot detect a missing record by a null check.
    /// </summary>
    public static SaveGameEntity.CharacterData loadDataFile_4_record(string code)
    {
        SaveGameEntity.CharacterData value = new SaveGameEntity.CharacterData();

        string directorySaveData = "saveData";

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                // Only the record list is kept from the parsed object.
                List<SaveGameEntity.CharacterData> saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString).SAVE_GAME_4_RECORD;

                if (saveGameData != null && saveGameData.Count() > 0)
                {
                    for (int i = 0; i < saveGameData.Count(); i++)
                    {
                        // The first entry with this code wins.
                        if (saveGameData[i].code == code)
                        {
                            value = saveGameData[i];
                            break;
                        }
                    }
                }
            }
            file.Close();
        }
        return value;
    }

    public static List<SaveGameEntity.ChapterData> loadDataFile_5_completion()
    {
        List<SaveGameEntity.ChapterData> value = new List<SaveGameEntity.ChapterData>();

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                value = saveGameData.SAVE_GAME_5_COMPLETION != null ? saveGameData.SAVE_GAME_5_COMPLETION : new List<SaveGameEntity.ChapterData>();
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Chapter counterpart of the lookup above: the first entry whose code matches, or a new empty
    /// ChapterData when there is none.
    /// </summary>
    public static SaveGameEntity.ChapterData loadDataFile_5_completion(string code)
    {
        SaveGameEntity.ChapterData value = new SaveGameEntity.ChapterData();

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                // A missing section becomes an empty list, so the search below simply finds
                // nothing.
                List<SaveGameEntity.ChapterData> completionData = saveGameData.SAVE_GAME_5_COMPLETION != null ? saveGameData.SAVE_GAME_5_COMPLETION : new List<SaveGameEntity.ChapterData>();

                if (completionData != null && completionData.Count() > 0)
                {
                    for (int i = 0; i < completionData.Count(); i++)
                    {
                        if (completionData[i].code == code)
                        {
                            value = completionData[i];
                            break;
                        }
                    }
                }
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Returns the stored chapter list, or a new empty list when the file is missing or the list is
    /// null or empty; resetChaptersData relies on it.
    /// </summary>
    public static List<SaveGameEntity.ChapterData> loadDataFile_5_completionList()
    {
        List<SaveGameEntity.ChapterData> value = new List<SaveGameEntity.ChapterData>();

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);

                List<SaveGameEntity.ChapterData> completionData = saveGameData.SAVE_GAME_5_COMPLETION != null ? saveGameData.SAVE_GAME_5_COMPLETION : new List<SaveGameEntity.ChapterData>();

                if (completionData != null && completionData.Count() > 0)
                {
                    value = completionData;
                }
            }
            file.Close();
        }
        return value;
    }

    /// <summary>
    /// Also refreshes SAVE_GAME_6_CURRENT_CHAPTER from the file; with no file it returns 0 and
    /// leaves the field unchanged.
    /// </summary>
    public static int loadDataFile_6_current_chapter()
    {
        int value = 0;

        string directorySaveData = "saveData";
        SaveGameEntity.SaveGameData saveGameData = new SaveGameEntity.SaveGameData();

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            using StreamReader file = new StreamReader(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
            string stringRead = file.ReadToEnd();

            if (stringRead != null)
            {
                Debug.Log("Leer 1 " + stringRead);
                string jsonString = DecryptAES(stringRead);

                Debug.Log("Leer 2 " + jsonString);
                saveGameData = JsonUtility.FromJson<SaveGameEntity.SaveGameData>(jsonString);


                SAVE_GAME_6_CURRENT_CHAPTER = saveGameData.SAVE_GAME_6_CURRENT_CHAPTER;
            }
            file.Close();
            value = SAVE_GAME_6_CURRENT_CHAPTER;
        }
        return value;
    }

    /// <summary>
    /// Deletes the save file if present and resets every static mirror to its starting value, so
    /// the next saveDataFile writes a fresh save. It returns 0 in every case.
    /// </summary>
    public static int deleteDataFile()
    {
        int value = 0;

        string directorySaveData = "saveData";

        if (File.Exists(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav"))
        {
            File.Delete(Application.persistentDataPath + "\\" + directorySaveData + "\\lordKnightSave.sav");
        }
        SAVE_GAME_0_NAME = "";
        SAVE_GAME_1_MONEY = "0";
        SAVE_GAME_2_CARDS = new List<string>();
        SAVE_GAME_3_ITEMS = new List<SaveGameEntity.ItemData>();
        SAVE_GAME_4_RECORD = new List<SaveGameEntity.CharacterData>();
        SAVE_GAME_5_COMPLETION = new List<SaveGameEntity.ChapterData>();
        SAVE_GAME_6_CURRENT_CHAPTER = 0;

        return value;
    }

    /// <summary>
    /// Writes to a data\saveData folder relative to the working directory, not under
    /// persistentDataPath, so it does not touch the file the other methods read and write.
    /// </summary>
    public static void savedata(string content)
    {
        Debug.Log("Content: " + content);
        string serializado = JsonUtility.ToJson(content);
        Debug.Log("Serializado: " + serializado);
        string encriptado = EncryptAES(serializado);
        Debug.Log("Encriptado: " + encriptado);

        string encriptado2 = EncryptAES(content);
        Debug.Log("Encriptado2: " + encriptado2);
        string folder = "saveData";
        // CreateDirectory does nothing when the folder already exists, so repeated calls are fine.
        System.IO.Directory.CreateDirectory("data\\" + folder);
        System.IO.StreamWriter File = new System.IO.StreamWriter(@"data\" + folder + "\\" + "lordKnightSave.sav");
        File.WriteLine(encriptado2);
        File.Close();

        string desencriptado = DecryptAES(encriptado2);
        Debug.Log("desencriptado: " + desencriptado);

        using StreamReader file = new StreamReader(@"data\" + folder + "\\" + "lordKnightSave.sav");
        string content2 = file.ReadToEnd();
        Debug.Log("desencriptado file : " + content2);
    }

    public static byte[] ivBytes = new byte[16];
    public static byte[] keyBytes = new byte[16];

    public static void GenerateIVBytes()
    {
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(ivBytes);
        }
    }

    public static void GenerateKeyBytes()
    {
        int hash = 0;
        foreach (char c in nameOfGame)
        {
            hash += (int)c;
        }
        System.Random rand = new System.Random(hash);
        rand.NextBytes(keyBytes);
    }

    public static string EncryptAES(string data)
    {
        return data;
    }

    /// <summary>
    /// Declared with this, so it can also be called as text.DecryptAES().
    /// </summary>
    public static string DecryptAES(this string text)
    {
        return text;
    }

    /// <summary>
    /// Checks only that the text parses as SaveGameData. A parse exception is caught, logged and
    /// turned into false; it never propagates.
    /// </summary>
    public static bool jsonValidator(string json)
    {
        bool valid = true;
        try
        {
            JsonUtility.FromJson<SaveGameEntity.SaveGameData>(json);
        }
        catch (Exception e)
        {
            valid = false;
            Debug.Log("Exception Shark " + e);
        }
        return valid;
    }

    public static GameObject showMessageDialog(string message, GameObject cnv)
    {
        // Instantiates the pnlMessage prefab at the canvas position and parents it under cnv,
        // keeping its world position.
        GameObject fightDetails = MonoBehaviour.Instantiate(Resources.Load("prefabs/CardGame/pnlMessage") as GameObject, cnv.transform.position, Quaternion.identity);
        fightDetails.transform.SetParent(cnv.transform, true);
        // Parenting with worldPositionStays true adjusts localScale to keep the world scale, so it
        // is set back to 1 to match the canvas's own scaling.
        fightDetails.transform.localScale = new Vector3(1f, 1f, 1f);
        fightDetails.transform.Find("lblDetails").GetComponent<UnityEngine.UI.Text>().text = message;


        UnityEngine.UI.Button button = fightDetails.GetComponent<UnityEngine.UI.Button>();

        return fightDetails;
    }

    /// <summary>
    /// Resets the progress of every saved chapter to completion 0, scene index 0 and dialog index
    /// -1, keeping each code and cutscene flag. Each chapter goes through saveDataFile on its own,
    /// so the file is read and rewritten once per chapter.
    /// </summary>
    public static void resetChaptersData()
    {
        List<SaveGameEntity.ChapterData> chaptersData = Utils.loadDataFile_5_completionList();

        if(chaptersData != null && chaptersData.Count > 0)
        {
            for(int i = 0; i < chaptersData.Count; i++)
            {
                SaveGameEntity.ChapterData chapterDataTemp = chaptersData[i];
                chapterDataTemp.completionRate = 0;
                chapterDataTemp.indexScene = 0;
                chapterDataTemp.indexDialog = -1;

                Debug.Log("jsono " + JsonUtility.ToJson(chapterDataTemp));

                // Passed with its own code as value, so saveDataFile replaces the matching entry,
                // and its cutscene handling keeps the flag already stored.
                saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, chapterDataTemp.code, chapterDataTemp);
            }
        }
    }

}
