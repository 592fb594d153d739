/*
 * Fills a chapter with content when load() runs: two characters, three scenes with scripted
 * dialog, one-card decks, reward lists and a four-frame intro cutscene. The dialogs carry
 * anonymous handlers that write to save data through Utils when invoked. These handlers store the
 * difficulty choice, the typed player name, card codes and the current chapter. The overridden
 * getters return the fields that load() filled, so load() must run first, or they return null.
 * Lookups by code search those same lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Chapter_000Data : ChapterData
{
    private List<Scene> listScenes;
    private List<Character> listCharacters;

    /// <summary>
    /// Maps a character code to that character's card codes; here each deck has one card.
    /// </summary>
    private Dictionary<string,List<string>> listDecks;

    /// <summary>
    /// Maps a character code to its reward list; both characters have one.
    /// </summary>
    private Dictionary<string,List<Reward>> listRewards;
    private AudioClip song;
    private AudioClip battleSong;
    private Cutscene cutscene;

    /// <summary>
    /// Every call builds fresh collections and handlers and replaces the previous fields.
    /// </summary>
    public override void load()
    {
        base.load();
        Debug.Log("CHAPTER 0 - DEMO");
        Sprite spriteBg = (Sprite)Resources.Load("sprites/chapters/chapter_000_bg", typeof(Sprite));
        // Wall and floor sprites come from a separate chaptersCube folder, while the background
        // comes from chapters.
        Sprite spriteWallLeft = (Sprite)Resources.Load("sprites/chaptersCube/chapter_000_cube_wall", typeof(Sprite));
        Sprite spriteFloor = (Sprite)Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite));

        Sprite spriteBg2 = (Sprite)Resources.Load("sprites/chapters/chapter_000_bg", typeof(Sprite));
        // For the second set, the floor image is loaded into the wall variable too, so those walls
        // look like the floor.
        Sprite spriteWallLeft2 = (Sprite)Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite));
        Sprite spriteFloor2 = (Sprite)Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite));

        Sprite spriteCard_1 = (Sprite)Resources.Load("sprites/cards/card_003_sprite", typeof(Sprite));
        Sprite faceCard_1 = (Sprite)Resources.Load("sprites/cards/card_003_face_normal", typeof(Sprite));
        // "001" is the code used as the speaker in dialogs and as a key in listDecks and
        // listRewards.
        Character character1 = new Character("Bryls", "001", 1, spriteCard_1, 5, faceCard_1);
        character1.description = "Cocinero basico.";
        character1.tastes = "Le gusta la cocina y los clientes";
        character1.phrase = "Vas a pedir algo?";
        character1.freeDuel = true;

        Sprite spriteCard_2 = (Sprite)Resources.Load("sprites/cards/card_001_sprite", typeof(Sprite));
        // A null face sprite is passed for this character, unlike character1.
        Character character2 = new Character("Dark Knight", "002", 1, spriteCard_2, 1, null);
        character2.description = "Hola";
        character2.phrase = "Personaje demo xp";
        character2.tastes = "Demo xp";
        character2.freeDuel = true;

        listCharacters = new List<Character>();
        listCharacters.Add(character1);
        listCharacters.Add(character2);

        listScenes = new List<Scene>();
        Location location1 = new Location("c1l001", "Locacion 1", spriteBg);
        location1.setCubeBg(spriteWallLeft, spriteWallLeft, spriteWallLeft, spriteWallLeft, spriteFloor);

        // location2 and location3 are separate objects but share sprites, and both use the code
        // "c1l002".
        Location location2 = new Location("c1l002", "Locacion 2", spriteBg2);
        location2.setCubeBg(spriteWallLeft2, spriteWallLeft2, spriteWallLeft2, spriteWallLeft2, spriteFloor2);

        Location location3 = new Location("c1l002", "Locacion 3", spriteBg2);
        location3.setCubeBg(spriteWallLeft2, spriteWallLeft2, spriteWallLeft2, spriteWallLeft2, spriteFloor2);

        // Scene 001 has null nextSceneCode, and scenes 002 and 003 pass "001" in that same fifth
        // position. The seventh argument is null and the last tags the chapter.
        Scene scene = new Scene("001", "Escena 1- Introduccion", "Introduccion.", location1, nextSceneCode: null,nextChapterCode:null,null,"chapter_000");
        Scene scene2 = new Scene("002", "Escena 2- En el juego.", "Intermedio", location2,"001",nextChapterCode:null,null,"chapter_000");
        Scene scene3 = new Scene("003", "Escena 3- Finalizar.", "Final.", location3,"001", nextChapterCode: null, null,"chapter_000");
        List<Dialog> listDialogs;
        List<string> options;
        List<string> optionsDescription;

        listDialogs = new List<Dialog>();

        // The one-argument form is used for lines with no speaker code.
        listDialogs.Add(new Dialog("..."));
        listDialogs.Add(new Dialog("Esta es una prueba..."));
        listDialogs.Add(new Dialog("Buenos dias!!", "001", "happy"));
        listDialogs.Add(new Dialog("Esto es una prueba del funcionamiento,porfavor no te apresures", "001", "happy"));
        listDialogs.Add(new Dialog("Necesitamos probar...", "001", "normal"));
        listDialogs.Add(new Dialog("Siempre hay errores y etc...", "001", "tired"));
        listDialogs.Add(new Dialog("Pero todo intento cuenta :3 ", "001", "happy"));
        listDialogs.Add(new Dialog("Bueno empecemos..", "001"));

        // options, optionsDescription and dialogActionAll are built in matching order. "Facil"
        // pairs with the first description and the handler that saves "0"; "Dificil" pairs with
        // the one that saves "2".
        options = new List<string>();
        options.Add("Facil");
        options.Add("Medio");
        options.Add("Dificil");
        optionsDescription = new List<string>();
        optionsDescription.Add("El modo facil , es un modo mas libre y sin penalizaciones.");
        optionsDescription.Add("El modo medio , es un modo intermedio que brinda los beneficios regulares");
        optionsDescription.Add("El modo dificil es para jugadores experimentados o que ya hayan jugado este juego.");


        List<DialogAltHandler> dialogActionAll = new List<DialogAltHandler>();
        DialogAltHandler DialogAction1 =  new DialogAltHandler();

        // Each delegate logs a message and then writes its difficulty value under the key
        // "config_game_difficult" when its option's handler is invoked.
        DialogAction1.myDelegateFunction = delegate {
           Debug.Log("Prueba 1");
           Utils.saveDataCode("config_game_difficult","0");
            
        }; 
        DialogAltHandler DialogAction2 =  new DialogAltHandler();
        DialogAction2.myDelegateFunction = delegate {
            Debug.Log("Prueba 2 delta");
            Utils.saveDataCode("config_game_difficult","1");
      }; 

      DialogAltHandler DialogAction3 =  new DialogAltHandler();
        DialogAction3.myDelegateFunction = delegate {
            Debug.Log("Prueba 3 zeetas");
             Utils.saveDataCode("config_game_difficult","2");
      }; 
        dialogActionAll.Add(DialogAction1);
        dialogActionAll.Add(DialogAction2);
        dialogActionAll.Add(DialogAction3);
        
        // Named arguments attach all three option lists to one dialog spoken by "001", with
        // optionsAmount set to 1.
        listDialogs.Add(new Dialog("Selecciona el nivel de dificultad", "001",options:options,optionsAmount:1,optionsDescription:optionsDescription,dialogActionAltAll: dialogActionAll));

        DialogHandler dialogAction1 = new DialogHandler();
        // The closure captures dialogAction1 and reads its value only when invoked. Whatever
        // filled value before that moment is what gets saved under SAVE_GAME_0_NAME and logged.
        dialogAction1.myDelegateFunction = delegate{
              Utils.saveDataFile(SaveGameConstants.SAVE_GAME_0_NAME,dialogAction1.value);
            Debug.Log("El valor es "+dialogAction1.value);
        };
        // The fourth positional argument is 4, and the handler is passed last; this is the dialog
        // whose handler saves the player's name.
        listDialogs.Add(new Dialog("Cual es tu nombre?", "001",null,4,null,null,dialogAction1));
        listDialogs.Add(new Dialog("Son solo pruebas nada mas ...nos vemos", "001"));
        scene.dialogs = listDialogs;

        // A new list is used for each scene, so scene.dialogs keeps its own list after the
        // variable is reassigned.
        listDialogs = new List<Dialog>();

        listDialogs.Add(new Dialog("..."));
        listDialogs.Add(new Dialog("Buenas tardes, soy Dark Knight", "002", "happy"));
        listDialogs.Add(new Dialog("Te enseñare lo basico para poder iniciar a jugar etc etc", "002", "normal"));
        listDialogs.Add(new Dialog("Hay fases como la SET PHASE, CHANGE PHASE, INIT PHASE, ORDER PHASE Y FINAL PHASE", "002", "tired"));
        listDialogs.Add(new Dialog("Cada fase es necesaria e indica el flujo del juego", "002", "normal"));
        listDialogs.Add(new Dialog("Primero seleccionaras tus personajes", "002", "normal"));
        listDialogs.Add(new Dialog("Luego entraras ya en fase de batalla, seleccionaras tus habilidades y batallaras", "002", "normal"));
        listDialogs.Add(new Dialog("Realmente es algo muy simple hehe, intenta intuirlo","002", null));
        listDialogs.Add(new Dialog("Toma estas cartas", "002", "love"));
        DialogHandler dialogAction2 = new DialogHandler();
        dialogAction2.myDelegateFunction = delegate{
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "001");
        };
        // Here the text is a card code ("001") with dialogType 3. Its handler writes that same
        // code to SAVE_GAME_2_CARDS, and the next dialog does the same with "002".
        listDialogs.Add(new Dialog("001", "002", dialogType: 3, dialogActionAlt: dialogAction2)); 
        DialogHandler dialogAction3 = new DialogHandler();
        dialogAction3.myDelegateFunction = delegate{
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "002");
        };
        listDialogs.Add(new Dialog("002", "002", dialogType: 3, dialogActionAlt: dialogAction3));
        listDialogs.Add(new Dialog("Ahora intentaremos luchar", "002"));
        // A dialog with empty text and dialogType 2 sits between the "let's fight" line and the
        // "you did well" line.
        listDialogs.Add(new Dialog("", "002",dialogType:2));
        listDialogs.Add(new Dialog("Parece que lo hicistes bien", "002", "happy"));
        listDialogs.Add(new Dialog("Luego de vencer y no tengamos misiones que darte , puedes venir a volver a batallar con algunos en el FREE AREA", "002", "happy"));
        scene2.dialogs = listDialogs;

        listDialogs = new List<Dialog>();

        listDialogs.Add(new Dialog("..."));
        listDialogs.Add(new Dialog("Buenas, que bueno encontrarte ", "001", null));
        listDialogs.Add(new Dialog("Solo te queria agradecer por intentarlo, proximamente tendremos mas contenido que explicar", "001", null));
        listDialogs.Add(new Dialog("Nos vemos ", "001", null));
        DialogHandler dialogAction = new DialogHandler();
        dialogAction.myDelegateFunction = delegate
        {
            // Writes "1" under SAVE_GAME_6_CURRENT_CHAPTER when invoked; it is attached to the
            // last dialog of scene3.
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "1");
        };
        listDialogs.Add(new Dialog("Nos vemos ;3 ", "002",null,dialogActionAlt: dialogAction));

        scene3.dialogs = listDialogs;
        listScenes.Add(scene);
        listScenes.Add(scene2);
        listScenes.Add(scene3);

        // Each deck holds one card code: "103" for character "001" and "101" for "002".
        listDecks = new Dictionary<string, List<string>>();
        List<string> listCardCode = new List<string>();
        listCardCode.Add("103");
        List<string> listCardCode2 = new List<string>();
        listCardCode2.Add("101");

        // Dictionary.Add throws on a repeated key, so each character code may appear once.
        listDecks.Add("001", listCardCode);
        listDecks.Add("002", listCardCode2);

        List<Reward> rewards = new List<Reward>();
        // Character "001" gets two rewards (one with an int literal, one with a float), and "002"
        // gets one.
        rewards.Add(new Reward("001", 10));
        rewards.Add(new Reward("002", 50f));

        List<Reward> rewards2 = new List<Reward>();
        rewards2.Add(new Reward("001", 10));

        listRewards = new Dictionary<string, List<Reward>>();
        listRewards.Add("001", rewards);
        listRewards.Add("002", rewards2);

        // Frames are added in play order. frame_mask_1 loads a different path from frame_1, while
        // frame_2 and frame_mask_2 load the same one.
        List<Frame> listFrames = new List<Frame>();
        Sprite frame_1 = (Sprite)Resources.Load("sprites/chapters/chapter_000_bg", typeof(Sprite));
        Sprite frame_mask_1 = (Sprite)Resources.Load("sprites/chapters/chapter_001_bg", typeof(Sprite));

        Sprite frame_2 = (Sprite)Resources.Load("sprites/chapters/chapter_002_bg", typeof(Sprite));
        Sprite frame_mask_2 = (Sprite)Resources.Load("sprites/chapters/chapter_002_bg", typeof(Sprite));

        Frame frame1 = new Frame(frame_1, 4.5f, false, "Este es un mundo realmente confuso...");
        Frame frame2 = new Frame(frame_mask_1, 5.5f, true, "Hay tanto que hacer ... y mucha gente que ver...");
        Frame frame3 = new Frame(frame_2, 3.5f, true, "Pero ahora es tu turno...");
        // The last frame carries null text, unlike the three before it.
        Frame frame4 = new Frame(frame_mask_2, 2.5f, true, null);
        listFrames.Add(frame1);
        listFrames.Add(frame2);
        listFrames.Add(frame3);
        listFrames.Add(frame4);

        // The frame list is passed by reference, so the cutscene holds the list built above.
        cutscene = new Cutscene("000", "Intro", "001", listFrames);
    }

    /// <summary>
    /// Returns the list object itself, so edits by callers change this chapter's scenes.
    /// </summary>
    public override List<Scene> getScenes()
    {
        base.getScenes();
        return listScenes;
    }

    /// <summary>
    /// Looks the code up twice, with Find and then FindIndex, and returns the first match. "002"
    /// gives index 1; an unknown code returns null.
    /// </summary>
    public override Scene getSceneCode(string code)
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
    /// Returns the first character with that code, or null. Deck and reward keys match the two
    /// character codes here.
    /// </summary>
    public override Character getCharacter(string code)
    {
        base.getCharacter(code);
        if (listCharacters.Find(x => x.code == code) != null)
        {

            return listCharacters.Find(x => x.code == code);
        }
        return null;
    }

    public override List<Character> getListCharacters()
    {
        base.getListCharacters();
        return listCharacters;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public override Dictionary<string, List<string>> getListDecks()
    {
        base.getListDecks();
        return listDecks;
    }

    public override Dictionary<string, List<Reward>> getListRewards()
    {
        base.getListRewards();
        return listRewards;
    }
    /// <summary>
    /// Returns whatever the song field holds; load() here assigns no clip to it.
    /// </summary>
    public override AudioClip getSong()
    {
        base.getSong();
        return song;
    }
    public override AudioClip getBattleSong()
    {
        base.getBattleSong();
        return battleSong;
    }
    /// <summary>
    /// Returns the cutscene built at the end of load().
    /// </summary>
    public override Cutscene getCutscene()
    {
        base.getCutscene();
        return cutscene;
    }
}
