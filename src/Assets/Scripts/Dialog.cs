/*
 * Holds the data for one visual novel line: its text, the speaking character and face, a type, and
 * optional choices with their answers and actions. Dialog's constructors each fill a different
 * subset of fields and leave the rest null or zero. DialogAltHandler describes what follows a
 * choice, with the next dialogs, a callback and a base sprite name. DialogHandler describes an
 * effect attached to a line, such as a callback, a sprite or background change, or showing or
 * hiding characters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dialog
{
    public string text;
    public string codeCharacter;
    public string codeFace;
    public int dialogType;//Para saber el Speaker,Protagonist,Brothers,extra
    public List<string> alternatives;
    public List<string> answers;
    public List<DialogAltHandler> listAlternativesActions;

    public DialogHandler dialogAction;
    

    /// <summary>
    /// For a plain line, character, face, type and action are all optional and default to null or
    /// zero.
    /// </summary>
    public Dialog(string text,string codeCharacter = null,string codeFace = null,int dialogType = 0,DialogHandler dialogActionAlt = null)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.codeFace = codeFace;
        this.dialogType = dialogType;
        this.dialogAction = dialogActionAlt;
    }
    /// <summary>
    /// No face or action is set here, so codeFace and dialogAction stay null.
    /// </summary>
    public Dialog(string text,string codeCharacter,int dialogType)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.dialogType = dialogType;
    }
    //Pregunta: alternativas, sus respuestas y sus acciones
    public Dialog(string text,string codeCharacter,List<string> options,int optionsAmount,List<string> optionsDescription,List<DialogAltHandler> dialogActionAltAll)
    {
        // Question lines fix dialogType at 1 whatever the caller wants, storing the options as
        // alternatives and their descriptions as answers.
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.dialogType = 1;
        this.alternatives = options;
        this.answers = optionsDescription;
        this.listAlternativesActions = dialogActionAltAll;
    }
    public Dialog(string text,string codeCharacter,int dialogType,List<string> alternatives,List<string> answers)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.dialogType = dialogType;
        this.alternatives = alternatives;
        this.answers = answers;
    }
    public Dialog(string text,string codeCharacter,int dialogType,List<string> alternatives,List<string> answers,DialogHandler dialogAction)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.dialogType = dialogType;
        this.alternatives = alternatives;
        this.answers = answers; this.dialogAction = dialogAction;
    }
    public Dialog(string text,string codeCharacter,string codeFace,int dialogType,List<string> alternatives,List<string> answers)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.codeFace = codeFace;
        this.dialogType = dialogType;
        this.alternatives = alternatives;
        this.answers = answers;
    }

    public Dialog(string text,string codeCharacter,string codeFace,int dialogType,List<string> alternatives,List<string> answers,DialogHandler dialogAction)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.codeFace = codeFace;
        this.dialogType = dialogType;
        this.alternatives = alternatives;
        this.answers = answers;
        this.dialogAction = dialogAction;
    }

    /// <summary>
    /// Takes per-choice action handlers instead of the single dialogAction used by the constructor
    /// above.
    /// </summary>
    public Dialog(string text,string codeCharacter,string codeFace,int dialogType,List<string> alternatives,List<string> answers,List<DialogAltHandler> listAlternativesActions)
    {
        this.text = text;
        this.codeCharacter = codeCharacter;
        this.codeFace = codeFace;
        this.dialogType = dialogType;
        this.alternatives = alternatives;
        this.answers = answers;
        this.listAlternativesActions = listAlternativesActions;
    }
}
public class DialogAltHandler
{
    /// <summary>
    /// DialogAltHandler fields are set directly by callers, as the class has only the default
    /// constructor.
    /// </summary>
    public delegate void delegateFunction();

    public List<Dialog> dialogsAlternativeNext;
    public DialogAltHandler.delegateFunction myDelegateFunction;
    public string changeSpriteBase;
}
public class DialogHandler
{
    public delegate void delegateFunction();
    public string value;//Variable or function specific
    public DialogHandler.delegateFunction myDelegateFunction;
    public string changeSpriteBase;

    public bool boolChangeSpriteImage;
    public Sprite changeSpriteImage;

    public bool boolHideCharacters;
    public bool boolShowCharacters;

    public bool boolChangeSpriteBg;
    public Sprite changeSpriteBg;
    public string nameZone;

    /// <summary>
    /// Each non-default constructor sets one kind of effect and the others keep false or null, so a
    /// handler carries one effect unless fields are set afterwards.
    /// </summary>
    public DialogHandler()
    {
    }
    public DialogHandler(string changeSpriteBase)
    {
        this.changeSpriteBase = changeSpriteBase;

    }
    public DialogHandler(bool boolChangeSpriteImage,Sprite changeSpriteImage)
    {
        this.boolChangeSpriteImage = boolChangeSpriteImage;
        this.changeSpriteImage = changeSpriteImage;
    }
    public DialogHandler(bool boolShow)
    {
        // Showing and hiding are set as an exclusive pair, so exactly one of the two flags is
        // true.
        if(boolShow)
        {
            this.boolShowCharacters = true;
            this.boolHideCharacters = false;
        }else
        {
            this.boolShowCharacters = false;
            this.boolHideCharacters = true;
        }
    }
    /// <summary>
    /// Background changes also carry the zone name alongside the new sprite.
    /// </summary>
    public DialogHandler(bool boolChangeSpriteBg,Sprite changeSpriteBg,string nameZone)
    {
        this.boolChangeSpriteBg = boolChangeSpriteBg;
        this.changeSpriteBg = changeSpriteBg;
        this.nameZone = nameZone;
    }
}
