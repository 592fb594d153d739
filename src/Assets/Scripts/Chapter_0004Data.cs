/*
 * Builds the content of one chapter when load() is called: five characters, scenes with scripted
 * dialog, per-character decks, one reward list, two music clips and an intro cutscene. Every asset
 * comes from Resources by path, and each object is kept in a private field. The overridden getters
 * then hand those fields back to the caller. load() must run before any getter, because until then
 * every field is still null. Lookups by code go through the same lists that load() fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class Chapter_0004Data : ChapterData
{
    /// <summary>
    /// Scene order here is the order scenes were added in load(): "001", "002", then "003".
    /// </summary>
    private List<Scene> listScenes;
    private List<Character> listCharacters;

    /// <summary>
    /// Maps a character code to the list of card codes in that character's deck.
    /// </summary>
    private Dictionary<string, List<string>> listDecks;

    /// <summary>
    /// Maps a character code to the rewards tied to that character; only "1021" has an entry.
    /// </summary>
    private Dictionary<string, List<Reward>> listRewards;
    private AudioClip song;
    private AudioClip battleSong;

    private Cutscene cutscene;
    /// <summary>
    /// Rebuilds every collection from scratch on each call. A second call replaces the fields with
    /// new objects, so references taken earlier keep pointing at the old data.
    /// </summary>
    public override void load()
    {
        base.load();
        Debug.Log("CHAPTER 0 - DEMO");
        // Resources.Load returns null when no asset exists at the path, and casting that null to
        // Sprite succeeds. A wrong path therefore shows up later as a missing image, not as an
        // exception here.
        Sprite spriteBg = (Sprite)Resources.Load("sprites/chapters/sprite_fondos_10", typeof(Sprite));
        Sprite spriteWallLeft = (Sprite)Resources.Load("sprites/chapters/sprite_fondos_10", typeof(Sprite));
        Sprite spriteFloor = (Sprite)Resources.Load("sprites/chapters/chapter_000_cube_floor", typeof(Sprite));

        Sprite spriteCard_1 = (Sprite)Resources.Load("sprites/cards/sprite_garro_0", typeof(Sprite));
        Sprite faceCard_1 = (Sprite)Resources.Load("sprites/cards/sprite_garro_0", typeof(Sprite));
        // The second argument ("1003") is the code that dialogs, deck keys and getCharacter() use
        // to find this character, so it must match those strings exactly.
        Character character1 = new Character("Garro", "1003", 1, spriteCard_1, 2, faceCard_1);
        character1.description = "El garro.";
        character1.tastes = "Es lobo";
        character1.phrase = "We";
        // Characters 1, 2 and 5 set both freeDuel and newCharacter; characters 3 and 4 set only
        // freeDuel.
        character1.freeDuel = true;
        character1.newCharacter = true;

        Sprite spriteCard_2 = (Sprite)Resources.Load("sprites/cards/velia", typeof(Sprite));
        Sprite faceCard_2 = (Sprite)Resources.Load("sprites/cards/velia", typeof(Sprite));
        Character character2 = new Character("Velia Normal", "1014", 1, spriteCard_2, 2, faceCard_2);
        character2.description = "La velia.";
        character2.tastes = "Cuidado se muele";
        character2.phrase = "Ya funada";
        character2.freeDuel = true;
        character2.newCharacter = true;

        Sprite spriteCard_3 = (Sprite)Resources.Load("sprites/cards/sprite_tobal", typeof(Sprite));
        Sprite faceCard_3 = (Sprite)Resources.Load("sprites/cards/sprite_tobal", typeof(Sprite));
        Character character3 = new Character("Tobal Clasico", "1021", 2, spriteCard_3, 2,  faceCard_3);
        character3.description = "Tobal verde?";
        character3.tastes = "planta";
        character3.phrase = "con cuernos?";
        character3.freeDuel = true;

        Sprite spriteCard_4 = (Sprite)Resources.Load("sprites/cards/sprite_nilo_0", typeof(Sprite));
        Sprite faceCard_4 = (Sprite)Resources.Load("sprites/cards/sprite_nilo_0", typeof(Sprite));
        Character character4 = new Character("Nilo", "1028", 2, spriteCard_4, 2, faceCard_4);
        character4.description = "Nilo";
        character4.tastes = "Nilo";
        character4.phrase = "Nilo";
        character4.freeDuel = true;

        Sprite spriteCard_5 = (Sprite)Resources.Load("sprites/cards/sprite_raldelia_0", typeof(Sprite));
        Sprite faceCard_5 = (Sprite)Resources.Load("sprites/cards/sprite_raldelia_0", typeof(Sprite));
        Character character5 = new Character("Raldelia", "1005", 1, spriteCard_5, 2, faceCard_5);
        character5.description = "Raldelia normal";
        character5.tastes = "Normal y basado";
        character5.phrase = "e";
        character5.freeDuel = true;
        character5.newCharacter = true;



        // getListCharacters() returns characters in this insertion order.
        listCharacters = new List<Character>();
        listCharacters.Add(character1);
        listCharacters.Add(character2);
        listCharacters.Add(character3);
        listCharacters.Add(character4);
        listCharacters.Add(character5);

        listScenes = new List<Scene>();
        // All scenes share this single Location instance, so a change to it affects every scene.
        Location location1 = new Location("c3l001", "E", spriteBg);
        // The same sprite is passed for all four walls, and only the floor uses a different image.
        location1.setCubeBg(spriteWallLeft, spriteWallLeft, spriteWallLeft, spriteWallLeft, spriteFloor);

        // Both nextSceneCode and nextChapterCode are null, and the last argument tags the scene
        // with this chapter's id.
        Scene scene = new Scene("001", "Escena 1- Mexico?", "Mexico?.", location1, nextSceneCode: null,nextChapterCode:null, null,"chapter_0004");
        Scene scene2 = new Scene("002", "Escena 2- Mexico?", "Mexico?.", location1, nextSceneCode: null,nextChapterCode:null, null,"chapter_0004");
        Scene scene3 = new Scene("003", "Escena 3- Mexico?", "Mexico?.", location1, nextSceneCode: null, nextChapterCode: null,null,"chapter_0004");
        Scene scene4 = new Scene("004", "Escena 4- Mexico?", "Mexico?.", location1, nextSceneCode: null, nextChapterCode: null,null,"chapter_0004");
        List<Dialog> listDialogs;

        // A fresh list is created before each scene's dialogs. The variable is later pointed at a
        // new list, while the scene keeps the list it was given.
        listDialogs = new List<Dialog>();

        // The second argument is the speaker's character code: "1014", "1021", "1003", "1028" and
        // "1005" all match characters defined above.
        listDialogs.Add(new Dialog("...", "1014", "happy"));
        listDialogs.Add(new Dialog("Holaaaa , vamos a jugar phasmo?", "1014", "happy"));
        listDialogs.Add(new Dialog("Nooooo quien juega phasmo??", "1021", "happy"));
        listDialogs.Add(new Dialog("Mira we yo no te pregunte a ti", "1014", "happy"));
        listDialogs.Add(new Dialog("A quien mas hablas?", "1021", "happy"));
        listDialogs.Add(new Dialog("Wenas!!", "1003", "happy"));
        listDialogs.Add(new Dialog("Vamo a juegar phasmoooo", "1014", "happy"));
        listDialogs.Add(new Dialog("Vaa", "1003", "happy"));
        listDialogs.Add(new Dialog("hey mira vino alguien mas...", "1003", "happy"));
        listDialogs.Add(new Dialog("La neta culo...", "1021", "happy"));
        listDialogs.Add(new Dialog("Ya no vamos a jugar nada pipipi", "1021", "happy"));
        listDialogs.Add(new Dialog("ya que ", "1014", "happy"));
        listDialogs.Add(new Dialog("Pipipi we", "1003", "happy"));
        scene.dialogs = listDialogs;

        listDialogs = new List<Dialog>();

        listDialogs.Add(new Dialog("La neta ODIO phasmofobia", "1021", "happy"));
        listDialogs.Add(new Dialog("Bueno entra nilo", "1014", "happy"));
        listDialogs.Add(new Dialog("Que onda banda, me les puedo unir al phasmo?", "1028", "happy"));
        listDialogs.Add(new Dialog("Vaaa", "1003", "happy"));
        listDialogs.Add(new Dialog("A webo ya mataron a Velia ya nos podemos ir ", "1003", "happy"));
        listDialogs.Add(new Dialog("Ya me voy , ire a comer , preparare spagheti para la cena...", "1014", "happy"));
        scene2.dialogs = listDialogs;
        listDialogs = new List<Dialog>();
        listDialogs.Add(new Dialog("Que onda banda , ya que se fue Velia , sale de nuevo Over?", "1021", "happy"));
        listDialogs.Add(new Dialog("Dale", "1003", "happy"));
        listDialogs.Add(new Dialog("Vale", "1028", "happy"));
        listDialogs.Add(new Dialog("Nooo garro nos sacastes el grupo de la partida!!!", "1021", "happy"));
        listDialogs.Add(new Dialog("Noooo", "1028", "happy"));
        listDialogs.Add(new Dialog("Nooo me di cuenta", "1003", "happy"));
        listDialogs.Add(new Dialog("Sacalo Tobal, hechalo", "1028" , "happy"));    
        // An empty speaker code marks a line with no speaker from listCharacters; the credit lines
        // below use it too.
        listDialogs.Add(new Dialog("*sonido de baneo", "" , "happy"));
        listDialogs.Add(new Dialog("Pero bueno efe... y ahora que pepe?", "1021", "happy"));
        listDialogs.Add(new Dialog("Es el final , gracias por jugar el juego , no hay presupuesto para los creditos...", "1005", "happy"));
        listDialogs.Add(new Dialog("Programador: Raldelia.", "", "happy"));
        listDialogs.Add(new Dialog("Beta Teste: Garro", "", "happy"));
        listDialogs.Add(new Dialog("Invitados Velia, Tobal, Garro y Nilo.", "", "happy"));
        DialogHandler dialogAction = new DialogHandler();
        // The anonymous delegate runs whenever the handler is invoked, not here. When it runs, it
        // switches the shared GameManager to GameState.inMiniGame3.
        dialogAction.myDelegateFunction = delegate
        {
            GameManager.sharedInstance.changeGameState(GameState.inMiniGame3);
        };
        // Passed positionally: empty speaker, null third argument, 0 as the fourth, two nulls,
        // then the handler. The handler is attached to this last line of scene3.
        listDialogs.Add(new Dialog("Para finalizar un minijuego de Garro. LLeva al ultimo nivel para desbloquear el dlc xp. ", "", null, 0,null,null, dialogAction));

        scene3.dialogs = listDialogs;
        // Scenes are added in code order, so getScenes()[0] is "001".
        listScenes.Add(scene);
        listScenes.Add(scene2);
        listScenes.Add(scene3);

        // Each deck key is a character code, and its value lists the codes of that character's
        // three cards.
        listDecks = new Dictionary<string, List<string>>();
        List<string> listCardCode = new List<string>();
        listCardCode.Add("1003");
        listCardCode.Add("1021");
        listCardCode.Add("1014");
        // Dictionary.Add throws ArgumentException on a duplicate key, so each character code can
        // be added only once.
        listDecks.Add("1021", listCardCode);
        listCardCode = new List<string>();
        listCardCode.Add("1003");
        listCardCode.Add("1014");
        listCardCode.Add("1028");
        listDecks.Add("1003", listCardCode);
        listCardCode = new List<string>();
        listCardCode.Add("1021");
        listCardCode.Add("1003");
        listCardCode.Add("1028");
        listDecks.Add("1028", listCardCode);


        List<Reward> rewards = new List<Reward>();
        // One reward uses an int literal and the other a float; both are passed to the same
        // constructor.
        rewards.Add(new Reward("004", 40));
        rewards.Add(new Reward("007", 50f));

        listRewards = new Dictionary<string, List<Reward>>();
        // Only character "1021" gets a reward list, so a lookup by any other code finds no key.
        listRewards.Add("1021", rewards);
        // As with the sprites, a wrong path leaves the clip null without raising an error.
        song = (AudioClip)Resources.Load("Sounds/music/bright-future-space-scifi-theme-instrumental-soundtrack-electronica-141572", typeof(AudioClip));
        battleSong = (AudioClip)Resources.Load("Sounds/music/hummingbird-game-loop-hiphop-piano-beat-56-seconds-170-bpm-110882", typeof(AudioClip));

        // Frames play in list order, and both use the same sprite path.
        List<Frame> listFrames = new List<Frame>();
        Sprite frame_1 = (Sprite)Resources.Load("sprites/chapters/l0_campos_3", typeof(Sprite));
        Sprite frame_mask_1 = (Sprite)Resources.Load("sprites/chapters/l0_campos_3", typeof(Sprite));
        Frame frameData_1 = new Frame(frame_1, 1.5f, false,  "...");
        Frame frameData_2 = new Frame(frame_mask_1, 1.5f, true,  "suena gritos demenciales...");
        listFrames.Add(frameData_1);
        listFrames.Add(frameData_2);


        // The frame list is passed by reference, so the cutscene holds the list built just above.
        cutscene = new Cutscene("1004", "Intro", "1004", listFrames);
    }

    /// <summary>
    /// The base call's result is discarded, and the method returns the field itself; a caller that
    /// edits the list edits this chapter's data.
    /// </summary>
    public override List<Scene> getScenes()
    {
        base.getScenes();
        return listScenes;
    }

    /// <summary>
    /// Searches twice by code, first with Find and then with FindIndex, and returns the first scene
    /// whose code equals the argument. For example, "003" gives index 2. An unknown or null code
    /// returns null.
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
    /// Returns the first character whose code matches, or null. "1005" gives the fifth entry, while
    /// a deck-only code with no character returns null.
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
    /// Returns the clip that load() stored, or null if load() has not run yet.
    /// </summary>
    public override AudioClip getSong()
    {
        base.getSong();
        return song;
    }
    /// <summary>
    /// Like getSong(), but for the clip loaded as battleSong.
    /// </summary>
    public override AudioClip getBattleSong()
    {
        base.getBattleSong();
        return battleSong;
    }
    /// <summary>
    /// The cutscene is built at the end of load(), so it is null until load() finishes.
    /// </summary>
    public override Cutscene getCutscene()
    {
        base.getCutscene();
        return cutscene;
    }
}
