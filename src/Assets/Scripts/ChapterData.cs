/*
 * Base chapter data source whose members are all virtual. Here load only writes a log line and
 * every getter returns null, so a caller receives null for scenes, characters, decks, rewards,
 * songs and the cutscene unless a subclass overrides that member.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChapterData
{
    public virtual void load()
    {
        Debug.Log("CHAPTER DATA");
    }

    public virtual List<Scene> getScenes()
    {
        return null;
    }

    public virtual Scene getSceneCode( string code)
    {
        return null; 
    }

    public virtual Scene get(string code)
    {
        return null;
    }

    public virtual Character getCharacter(string code)
    {
        return null;
    }

    public virtual List<Character> getListCharacters()
    {
        return null;
    }

    public virtual Dictionary<string, List<string>> getListDecks()
    {
        return null;
    }

    public virtual Dictionary<string, List<Reward>> getListRewards()
    {
        return null;
    }

    public virtual AudioClip getSong()
    {
        return null;
    }

    public virtual AudioClip getBattleSong()
    {
        return null;
    }

    public virtual Cutscene getCutscene()
    {
        return null;
    }
}
