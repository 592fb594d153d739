/*
 * Builds the data for one chapter: four characters, one location and a single scene whose dialog
 * list plays out an introduction. It then exposes that data through ChapterData overrides. load()
 * must run before any getter, because every collection is created there. Each getter calls the
 * base method first, ignores anything it returns, and returns this class's own field. The last
 * dialog carries a handler that writes "1" to the current-chapter save slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class Chapter_0000Data : ChapterData
{
    /// <summary>
    /// Holds the scenes in the order they are added. getSceneCode searches this list by code.
    /// </summary>
    private List<Scene> listScenes;
    /// <summary>
    /// Holds the characters. Dialog entries refer to them by code, so a code used in a Dialog
    /// should have a matching entry here for getCharacter to resolve it.
    /// </summary>
    private List<Character> listCharacters;
    /// <summary>
    /// Created empty in load(), so getListDecks returns an empty dictionary rather than null once
    /// load() has run.
    /// </summary>
    private Dictionary<String, List<string>> listDecks;
    private Dictionary<string, List<Reward>> listRewards;
    /// <summary>
    /// This class never assigns song, battleSong or cutscene, so their getters return null.
    /// </summary>
    private AudioClip song;
    private AudioClip battleSong;
    private Cutscene cutscene;

    /// <summary>
    /// Fills every collection from scratch, so calling it again replaces the previous lists with
    /// new instances.
    /// </summary>
    public override void load()
    {
        // Runs the base setup before this chapter's own data is built.
        base.load();
        Debug.Log("CHAPTER 0 - DEMO");
        // Resources.Load returns null for a missing path, and the "as Sprite" cast also yields
        // null for a non-sprite asset, so a bad path shows up later as a missing image rather than
        // an exception here.
        Sprite spriteBG = Resources.Load("sprites/chapters/fondo1", typeof(Sprite)) as Sprite;
        Sprite spriteBGLeft = Resources.Load("sprites/chapters/fondo1", typeof(Sprite)) as Sprite;
        Sprite spriteFLoor = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        Sprite spriteCharacterBase = Resources.Load("sprites/cards/cuerpo_normal", typeof(Sprite)) as Sprite;
        Sprite spriteDefeatCharacterBase = Resources.Load("sprites/cards/cuerpo_normal", typeof(Sprite)) as Sprite;
        // The code "1001" is what the scene and the Petrosapien dialog lines use to refer to this
        // character.
        Character character0001 = new Character("Petrosapien", "1001", 1, spriteCharacterBase, 1, null);
        character0001.description = "";
        character0001.tastes = "";
        character0001.phrase = "";
        character0001.freeDuel = false;
        character0001.newCharacter = false;
        character0001.listSpriteBase = new Dictionary<string, Sprite>();
        character0001.listSpriteBase.Add("cuerpo_normal", Resources.Load("sprites/cards/cuerpo_normal", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_normal_2", Resources.Load("sprites/cards/cuerpo_normal_2", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_normal_3", Resources.Load("sprites/cards/cuerpo_normal_3", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_normal_4", Resources.Load("sprites/cards/cuerpo_normal_4", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_normal_5", Resources.Load("sprites/cards/cuerpo_normal_5", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_amargado", Resources.Load("sprites/cards/cuerpo_amargado", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_amargado_2", Resources.Load("sprites/cards/cuerpo_amargado_2", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_amargado_3", Resources.Load("sprites/cards/cuerpo_amargado_3", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_amargado_4", Resources.Load("sprites/cards/cuerpo_amargado_4", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_amargado_5", Resources.Load("sprites/cards/cuerpo_amargado_5", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_timido", Resources.Load("sprites/cards/cuerpo_timido", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_timido_2", Resources.Load("sprites/cards/cuerpo_timido_2", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_timido_3", Resources.Load("sprites/cards/cuerpo_timido_3", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_timido_4", Resources.Load("sprites/cards/cuerpo_timido_4", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_timido_5", Resources.Load("sprites/cards/cuerpo_timido_5", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_alegre", Resources.Load("sprites/cards/cuerpo_alegre", typeof(Sprite)) as Sprite);
        character0001.listSpriteBase.Add("cuerpo_serio", Resources.Load("sprites/cards/cuerpo_serio", typeof(Sprite)) as Sprite);


        // All three unnamed characters share this one sprite instance, used for both their base
        // and defeat images.
        Sprite spriteCharacterBase0002 = Resources.Load("sprites/cards/card_null", typeof(Sprite)) as Sprite;
        Sprite spriteDefeatCharacterBase0002 = Resources.Load("sprites/cards/card_null", typeof(Sprite)) as Sprite;
        Character character0002 = new Character("Desconocido 1", "1002", 1, spriteCharacterBase0002, 1, spriteDefeatCharacterBase0002);
        character0002.description = "";
        character0002.tastes = "";
        character0002.phrase = "";
        character0002.freeDuel = false;
        character0002.newCharacter = false;
        Character character0003 = new Character("Desconocido 2", "1003", 1, spriteCharacterBase0002, 1,
            spriteDefeatCharacterBase0002);
        character0003.description = "";
        character0003.tastes = "";
        character0003.phrase = "";
        character0003.freeDuel = false;
        character0003.newCharacter = false;
        Character character0004 = new Character("Desconocido 3", "1004", 1, spriteCharacterBase0002, 1,
            spriteDefeatCharacterBase0002);
        character0004.description = "";
        character0004.tastes = "";
        character0004.phrase = "";
        character0004.freeDuel = false;
        character0004.newCharacter = false;
        // getCharacter returns the first match, so if two characters ever shared a code, the later
        // one could not be reached.
        listCharacters = new List<Character>();
        listCharacters.Add(character0001);
        listCharacters.Add(character0002);
        listCharacters.Add(character0003);
        listCharacters.Add(character0004);
        listScenes = new List<Scene>();
        Location locationIntroduction = new Location("c1l001", "Parque", spriteBG);
        // The same background sprite fills all four wall slots; only the floor uses a different
        // image.
        locationIntroduction.setCubeBg(spriteBGLeft, spriteBGLeft, spriteBGLeft, spriteBGLeft, spriteFLoor);

        // getSceneCode finds this scene under the code "001".
        Scene sceneIntroduction = new Scene("001", "Escena 1- Inicio", "Base.", locationIntroduction, "1001",
            null, null, "chapter_0000");

        // The second Dialog argument is either null or one of the character codes "1001" to "1004"
        // defined above.
        List<Dialog> listDialogIntroduction = new List<Dialog>();
        listDialogIntroduction.Add(new Dialog("Un dia normal saliendo al parque local de Nueva Lork", null));
        listDialogIntroduction.Add(new Dialog("El clima es tranquilo y no vees nada realmente importante", null));
        listDialogIntroduction.Add(new Dialog("*Sonidos de explosion", null));
        listDialogIntroduction.Add(new Dialog("aaaaahhhh!!! ", "1002"));
        listDialogIntroduction.Add(new Dialog("hay un tipo mutante atacando la alcaldia!!!! ", "1002"));
        listDialogIntroduction.Add(new Dialog("Ayudaaaaa !!!", "1003"));
        listDialogIntroduction.Add(new Dialog("alguien traiga a los plomeros!!!", "1002"));
        listDialogIntroduction.Add(new Dialog("Realmente necesitamos a la policia anti mutantes!!!!", "1003"));
        listDialogIntroduction.Add(new Dialog("*explosion", null));
        listDialogIntroduction.Add(new Dialog("creo que me dañe un poco la mano con la explosion... ", null));
        listDialogIntroduction.Add(new Dialog("Ayuda!!!", "1004"));
        listDialogIntroduction.Add(
            new Dialog(
                "Llega la policia anti mutantes , un conjunto de heroes  que siempre se han enfrentado a estos actos de malvados...",
                null));
        listDialogIntroduction.Add(new Dialog(
            "Como era de notarse son unos aliens completamente competentes...", null));
        listDialogIntroduction.Add(new Dialog("no tardaron en solucionar el problema...", null));
        listDialogIntroduction.Add(new Dialog("Uno de ellos se acerca... ", null));
        listDialogIntroduction.Add(
            new Dialog("es un Petrosapiens ... un alien de cristal o un mineral que se caracteriza por ser muy fuerte y mas duro que el diamante...",
                null));
        listDialogIntroduction.Add(new Dialog("Hey... amigo estas bien?", "1001"));
        listDialogIntroduction.Add(new Dialog("Malditos como se atreven... lo siento, estaba en cubierto como civil...", "1001"));
        listDialogIntroduction.Add(new Dialog("soy parte de los plomeros...somos como una policia encubierta anti aliens.. algo asi...ya todos lo saben...", "1001"));
        listDialogIntroduction.Add(new Dialog(
            "El petrosapien agarra tu mano cuidadosamente y la venda... a pesar de tener grandes manos de piedra se nota que siente tu ritmo cardiaco...",
            null));
        listDialogIntroduction.Add(new Dialog("Creo que no requiere que vayas a un hospital... realmente no te lo recomendaria con la emergencia actual...", "1001"));
        // The DialogHandler names "cuerpo_alegre", one of the keys added to
        // character0001.listSpriteBase, so renaming that key would break this line's reference.
        listDialogIntroduction.Add(new Dialog("pero eres libre de hacerlo... hasta la proxima...", "1001", null, 0, null, null, new DialogHandler("cuerpo_alegre")));
        listDialogIntroduction.Add(new Dialog(
            "El Petrosapiens camina tranquilamente ... por su aspecto relajado denota mucha confianza  y muestra su amabilidad sin reservarse.",
            null));

        // The delegate only runs when the handler is invoked during dialog playback, not while
        // load() executes, so the save happens only when the final line is reached.
        DialogHandler handler = new DialogHandler();
        handler.myDelegateFunction =
            delegate()
            {
                // Records "1" under the current-chapter save key; the third argument is passed as
                // null.
                Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "1", null);
            };
        // Being added last, this entry with the save handler is the final dialog of the scene.
        listDialogIntroduction.Add(new Dialog(
            "Fin del Capitulo",
            "", null,0,null,null,handler));
        // The dialog list must be complete before the scene is added; anything appended to
        // listDialogIntroduction afterwards is not covered by this ordering.
        sceneIntroduction.dialogs = listDialogIntroduction;
        listScenes.Add(sceneIntroduction);
       
        listDecks = new Dictionary<string, List<string>>();
        
        listRewards = new Dictionary<string, List<Reward>>();
    }


    /// <summary>
    /// Returns the internal list itself, so a caller that adds or removes scenes changes this
    /// chapter's data. Before load() it returns null.
    /// </summary>
    public override List<Scene> getScenes()
    {
        base.getScenes();
        return listScenes;
    }

    /// <summary>
    /// Scans the list once with Find and again with FindIndex, then indexes. For example, "001"
    /// matches at index 0 and returns the introduction scene, while any other code returns null. If
    /// codes were duplicated, the first one would win. Calling this before load() throws a
    /// NullReferenceException, because listScenes is still null.
    /// </summary>
    public override Scene getSceneCode(String code)
    {
        base.getSceneCode(code);
        if (listScenes.Find(x => x.code == code) != null)
        {
            int index = listScenes.FindIndex(x => x.code == code);

            return listScenes[index];
        }

        return null;
    }

    /// <summary>
    /// Uses the same two-pass lookup: "1003" returns the second unnamed character, and an unknown
    /// code returns null. Like getSceneCode, it throws if load() has not run.
    /// </summary>
    public override Character getCharacter(String code)
    {
        base.getCharacter(code);
        if (listCharacters.Find(x => x.code == code) != null)
        {
            return listCharacters.Find(x => x.code == code);
        }

        return null;
    }

    /// <summary>
    /// Returns the live list in the order character0001 to character0004.
    /// </summary>
    public override List<Character> getListCharacters()
    {
        base.getListCharacters();
        return listCharacters;
    }

    /// <summary>
    /// Empty after load(); no deck entries are added in this chapter.
    /// </summary>
    public override Dictionary<String, List<string>> getListDecks()
    {
        base.getListDecks();
        return listDecks;
    }

    /// <summary>
    /// Empty after load(); no rewards are defined for this chapter.
    /// </summary>
    public override Dictionary<string, List<Reward>> getListRewards()
    {
        base.getListRewards();
        return listRewards;
    }

    /// <summary>
    /// Always null here, since song is never assigned.
    /// </summary>
    public override AudioClip getSong()
    {
        base.getSong();
        return song;
    }

    /// <summary>
    /// Always null here, since battleSong is never assigned.
    /// </summary>
    public override AudioClip getBattleSong()
    {
        base.getBattleSong();
        return battleSong;
    }

    /// <summary>
    /// Always null here, since cutscene is never assigned.
    /// </summary>
    public override Cutscene getCutscene()
    {
        base.getCutscene();
        return cutscene;
    }
}
