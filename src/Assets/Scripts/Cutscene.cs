/*
 * Plain data holder for a cutscene: its code, title, the code of the chapter it belongs to, and
 * its ordered list of frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cutscene 
{
   

    public string code;

    public string title;

    public string code_chapter; //Asociarlo con un capitulo 


    //LISTA DE FRAMES

    public List<Frame> list_Frames;


    public Cutscene(string code, string title, string code_chapter, List<Frame> list_Frames)
    {
        this.code = code;
        this.title = title;
        this.code_chapter = code_chapter;
        this.list_Frames = list_Frames;
    }
}
