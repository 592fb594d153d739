using UnityEngine;
using System.Collections.Generic;


    //escena-> conjunto de dialogos que suceden dentro de un mismo entorno


public class Scene
{
    public string title;
    public string code;
    public string description;
    public Location location; 
    // un personaje puede estar o no segun el dialogo
    public string codeCharacter1;
    public string codeCharacter2;
    public string codeCharacter3;

public    List<Dialog> dialogs;

    public string codeChapter;



    /// <summary>
    /// dialogs is never set here, so it stays null until assigned.
    /// </summary>
    public Scene(string title, string code, string description, Location location, string nextSceneCode, string nextChapterCode, string codeCharacter3,string codeChapter)
    {
        this.title = title;
        this.code = code;
        this.description = description;
        this.location = location;
        this.codeCharacter1 = nextSceneCode;
        this.codeCharacter2 = nextChapterCode;
        this.codeCharacter3 = codeCharacter3;
        this.codeChapter = codeChapter;
  
    }




}
