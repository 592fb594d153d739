/*
 * Holds one chapter's editor-authored data (text, sprites, map position, enemy count) as a Unity
 * asset and tracks a completion score on a five-step scale. A battle's points are turned into that
 * score by the overload of getCompletionRate that takes points, and that overload also stores the
 * result. saveChapterData writes the score, together with the player's scene and dialog position,
 * to the completion save slot keyed by the chapter code. loadChapterData reads that same slot back
 * but restores only the score.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Chapter",menuName="Data/Chapter",order = 0)]
public class Chapter : ScriptableObject
{
    [SerializeField]
    public string code;
    [SerializeField]
    public string title;
    [SerializeField]
    public string location;
    [SerializeField]
    public int level;
    [SerializeField]
    public string description;
    [SerializeField]
    public string version;
    [SerializeField]
    public string characters;
    [SerializeField]
    public Sprite background;
    [SerializeField]
    public Sprite iconMap;
    [SerializeField]
    public float positionX;
    [SerializeField]
    public float positionY;

    [SerializeField]
    public int completionRate;
    [SerializeField]
    public int countEnemys;
    [SerializeField]
    public int countMaxPoints;

    [SerializeField]
    public List<string> listCharacters;

    /// <summary>
    /// Each enemy is worth up to three points, so countMaxPoints is countEnemys times three, and a
    /// new chapter starts at zero completion.
    /// </summary>
    public Chapter(string code,string title,string location,int level,string description,string version,string characters,Sprite background,Sprite iconMap,float positionX,float positionY,int countEnemys)
    {
        this.code = code;
        this.title = title;
        this.location = location;
        this.level = level;
        this.description = description;
        this.version = version;
        this.characters = characters;
        this.background = background;
        this.iconMap = iconMap;
        this.positionX = positionX;
        this.positionY = positionY;
        this.completionRate = 0;
        this.countEnemys = countEnemys;
        this.countMaxPoints = countEnemys * 3;
    }
    public int getCompletionRate()
    {
        return this.completionRate;
    }
    /// <summary>
    /// Scales the points against countMaxPoints onto five steps and overwrites completionRate; the
    /// int cast truncates, so with 4 enemies (12 max points) and 7 points, 7/12*5 is about 2.92 and
    /// the result is 2.
    /// </summary>
    public int getCompletionRate(int currentPoints)
    {
        Debug.Log("battle result");

        int result = (int)((float)currentPoints/countMaxPoints * 5f);
        this.completionRate = result;
        
        Debug.Log(currentPoints);
        Debug.Log(result);
        return result;
    }

    public void setCompletionRate(int completionRate)
    {
        this.completionRate = completionRate;
    }
    public void setListCharacters(List<string> listCharacters)
    {
        this.listCharacters = listCharacters;
    }
    public void saveChapterData(int indexScene,int indexDialog)
    {
        // Scene and dialog indices are stored next to the score so the save records where in the
        // chapter the player is.
        SaveGameEntity.ChapterData chapterData = new SaveGameEntity.ChapterData();
        chapterData.code = code;
        chapterData.completionRate = completionRate;
        chapterData.indexScene = indexScene;
        chapterData.indexDialog = indexDialog;
        Debug.Log("jsono "+JsonUtility.ToJson(chapterData));
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION,code,chapterData);
    }
    public void loadChapterData()
    {
        SaveGameEntity.ChapterData chapterData = Utils.loadDataFile_5_completion(code);
        completionRate = chapterData.completionRate;
    }

}
