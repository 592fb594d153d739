/*
 * Two chapter definitions extend ChapterData, and each builds its whole chapter in memory inside
 * load(). That means sprites from Resources, then characters, locations, two scenes with ordered
 * dialog lists, decks keyed by character code, and reward lists keyed by code, all kept in private
 * fields. Every getter calls the matching base method first and then returns one of those fields,
 * so load() must run before any getter or the lists are still null. Character codes such as "101"
 * tie the parts together: dialogs name speakers by them, decks are keyed by them, and getCharacter
 * looks them up. The last dialog of each chapter carries a DialogHandler whose delegate writes the
 * next chapter number through Utils.saveDataFile.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chapter one holds characters 101, 102 and 103, scenes "001" and "002", and a closing delegate
/// that saves chapter "2".
/// </summary>
public class Chapter_001Data : ChapterData
{

    /// <summary>
    /// Scenes are kept in the order load() adds them, with scene "001" at index 0; getScenes hands
    /// out this same list.
    /// </summary>
    private List<Scene> listScenes;
    private List<Character> listCharacters;
    /// <summary>
    /// Maps a character code to the list of card codes in that deck; a code may repeat inside a
    /// list, as list_player holds "101" twice.
    /// </summary>
    private Dictionary<string, List<string>> listDecks;
    /// <summary>
    /// Maps a code to its rewards; each Reward pairs a code string with an integer.
    /// </summary>
    private Dictionary<string, List<Reward>> listRewards;
    private AudioClip song;
    private AudioClip battleSong;
    private Cutscene cutscene;

    /// <summary>
    /// Rebuilds every list field from scratch, so a second call replaces the earlier collections
    /// rather than adding to them; a sprite that fails to load becomes null through the as cast and
    /// is passed on unchanged.
    /// </summary>
    public override void load()
    {
        base.load();

        //start

        Debug.Log("CHAPTER 1 - DEMO");

        // Resources.Load only finds assets under a Resources folder, addressed by path without
        // extension; a missing asset yields null.
        Sprite bg_1 = Resources.Load("sprites/chapters/chapter_001_bg", typeof(Sprite)) as Sprite;
        Sprite cube_wall = Resources.Load("sprites/chaptersCube/chapter_000_cube_wall", typeof(Sprite)) as Sprite;
        Sprite cube_floor = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        Sprite bg_2 = Resources.Load("sprites/chapters/chapter_000_bg", typeof(Sprite)) as Sprite;
        // These two load the same path as cube_floor, so all three refer to the same floor asset.
        Sprite cube_floor_2 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;        
        Sprite cube_floor_3 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        //CARDS
        Sprite card_101_sprite = Resources.Load("sprites/cards/card_101_sprite", typeof(Sprite)) as Sprite;
        // The second argument, "101", is the code that dialogs, decks and getCharacter use to
        // reach this character.
        Character character_101 = new Character("Mercenario", "101", 1, card_101_sprite, 1);
        character_101.description = "Sujeto extraño algo pequeño.";
        character_101.tastes = "????";
        character_101.phrase = "???";
        character_101.freeDuel = false;

        Sprite card_102_sprite = Resources.Load("sprites/cards/card_102_sprite", typeof(Sprite)) as Sprite;
        Character character_102 = new Character("Templario", "102", 1, card_102_sprite, 1);
        character_102.description = "No tiene ojos?";
        character_102.phrase = "???";
        character_102.tastes = "???";
        character_102.freeDuel = false;

        Sprite card_103_sprite = Resources.Load("sprites/cards/card_103_sprite", typeof(Sprite)) as Sprite;
        Character character_103 = new Character("Elegante", "103", 1, card_103_sprite, 1);
        character_103.description = "???";
        character_103.phrase = "???";
        character_103.tastes = "???";
        character_103.freeDuel = false;

        // The insertion order here is the order getListCharacters returns.
        this.listCharacters = new List<Character>();
        this.listCharacters.Add(character_101);
        this.listCharacters.Add(character_102);
        this.listCharacters.Add(character_103);

        this.listScenes = new List<Scene>();

        //LOCATIONS

        Location location_1 = new Location("c1l001", "Locacion 1", bg_1);
        // Location one passes the wall sprite as the first four arguments and the floor sprite as
        // the fifth; location two passes the floor sprite in all five.
        location_1.setCubeBg(cube_wall, cube_wall, cube_wall, cube_wall, cube_floor);
        Location location_2 = new Location("c1l002", "Locacion 2", bg_2);
        location_2.setCubeBg(cube_floor_2, cube_floor_2, cube_floor_2, cube_floor_2, cube_floor_3);
        Location location_3 = new Location("c1l002", "Locacion 3", bg_2);
        location_3.setCubeBg(cube_floor_2, cube_floor_2, cube_floor_2, cube_floor_2, cube_floor_3);

        //SCENES
        Scene scene_1 = new Scene("001", "Escena 1- Emboscada", "Introduccion.", location_1, null, null, null, "chapter_001");
        // The first argument is the code getSceneCode matches against, and Find returns the first
        // scene with that code, so each scene in a chapter needs a distinct one to be reachable.
        Scene scene_2 = new Scene("002", "Escena 2- Presentacion.", "Intermedio", location_2, null, null, null, "chapter_001");

        //DIALOG
        List<Dialog> listDialogs = new List<Dialog>();
        // Each Dialog takes its text, then a speaker code matching a character in listCharacters
        // (or null or empty), then an integer; the list keeps insertion order.
        listDialogs.Add(new Dialog("...", null, 0));

        listDialogs.Add(new Dialog("Oye...alto ahi!!!", null, 0));
        listDialogs.Add(new Dialog("Esta es una zona prohibida...deja todas tus cosas y vete!!", "101", 0));
        listDialogs.Add(new Dialog("Dame incluso toda tu ropa!!", "101", 0));
        List<string> options = new List<string> { "Aceptar", "Negarse" };
        List<string> options_2 = new List<string> { "Que!!... quitate hasta la ropa interior!!!.", "Que!!... tendre que eliminarte" };
        // This overload adds a null, the integer 1 and two string lists, and both lists hold two
        // entries.
        listDialogs.Add(new Dialog("Darle todas tus cosas y ropa?", "101", null, 1, options, options_2));
        listDialogs.Add(new Dialog("Sera cuestion de defender nuestro honor!!", "", 0,null,null));
        // Empty text with a speaker code and the integer 2; the same form recurs below for
        // speakers 102 and 103.
        listDialogs.Add(new Dialog("", "101", 2));
        listDialogs.Add(new Dialog("Agh... quien diablos eres!!... estos son los dominios del gran Lider Cuts...", "101", 0));
        listDialogs.Add(new Dialog("Eliminare a cualquiera que quiera molestar a mi querido lider!!!", "101", 0));

        listDialogs.Add(new Dialog("Buenas tardes Joven... y dime quien es ese sujeto??", "102", 0));
        listDialogs.Add(new Dialog("Esta prohibido intentar ingresar y mucho menos hablar con alguien del conjunto Cuts", "102", 0));
        listDialogs.Add(new Dialog("", "102", 2));

        listDialogs.Add(new Dialog("Como es posible!!...no puedo creerlo...tendremos que pedir ayuda", "102", 0));
        listDialogs.Add(new Dialog("Te lo dije... que podemos hacer!!", "101", 0));
        listDialogs.Add(new Dialog("...", null, 0));

        // The scene keeps a reference to this list, not a copy.
        scene_1.dialogs = listDialogs;


        // A new list is created instead of calling Clear, because Clear would also empty scene_1's
        // dialogs through the shared reference.
        listDialogs = new List<Dialog>();
        listDialogs.Add(new Dialog("Porque estan haciendo tanto ruido...", "103", 0));
        listDialogs.Add(new Dialog("Esta es una base del conjunto Cuts, porfavor retirate ", "103", 0));
        listDialogs.Add(new Dialog("Como te atreves... no dejare que escapes con vida...", "103", 0));
        listDialogs.Add(new Dialog("", "103", 2));
        
        DialogHandler dialogHandler = new DialogHandler();
        // The lambda captures nothing and runs only when something invokes myDelegateFunction; it
        // saves "2" under the current-chapter key, passing null and 0 for the remaining
        // parameters.
        dialogHandler.myDelegateFunction = () =>
        {
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "2", null, 0);
        };

        // Passing dialogHandler as the last argument attaches the save step to this final dialog
        // of scene two alone.
        listDialogs.Add(new Dialog("No llegaras a ninguna parte si sigues asi...", "103", null, 0, null, null,dialogHandler));
        scene_2.dialogs = listDialogs;

        //END

        this.listScenes.Add(scene_1);
        // Insertion order sets the indices: scene_1 at 0 and scene_2 at 1.
        this.listScenes.Add(scene_2);

        //START

        this.listDecks = new Dictionary<string, List<string>>();

        // Lists allow duplicates, so the two "101" entries are kept as two separate entries.
        List<string> list_player = new List<string>();
        list_player.Add("101");
        list_player.Add("101");

        List<string> list_opponent_1 = new List<string>();
        list_opponent_1.Add("102");

        List<string> list_opponent_2 = new List<string>();
        list_opponent_2.Add("103");

        // Dictionary.Add throws ArgumentException on a repeated key, so each deck key may appear
        // only once per load.
        listDecks.Add("101", list_player);
        listDecks.Add("102", list_opponent_1);
        listDecks.Add("103", list_opponent_2);

        List<Reward> listRewards_001 = new List<Reward>();       
        listRewards_001.Add(new Reward("001",10));                //item
        listRewards_001.Add(new Reward("002", 50));              // cash

        List<Reward> listRewards_002 = new List<Reward>();
        listRewards_002.Add(new Reward("001", 10));              // item

        // Reward lists are keyed "001" and "002", the same strings as the scene codes.
        this.listRewards = new Dictionary<string, List<Reward>>();
        this.listRewards.Add("001", listRewards_001);
        this.listRewards.Add("002", listRewards_002);


    }

    /// <summary>
    /// Returns the live list, so a caller that adds or removes scenes changes this chapter's data
    /// until the next load().
    /// </summary>
    public override List<Scene> getScenes()
    {
        base.getScenes();
        return listScenes;
    }

    /// <summary>
    /// Find locates a match and FindIndex locates it again. For example, getSceneCode("002") gives
    /// index 1 and returns scene_2, while "003" returns null. If called before load(), listScenes
    /// is null and Find throws NullReferenceException.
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
    /// Returns the first character whose code matches, or null; here getCharacter("102") gives the
    /// Templario character and "104" gives null.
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
    /// Returns the live dictionary, so edits made by a caller persist until load() runs again.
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

    public override Cutscene getCutscene()
    {
        base.getCutscene();
        return cutscene;
    }

}

//------------

public class Chapter_002Data : ChapterData
{

    private List<Scene> listScenes;
    private List<Character> listCharacters;
    private Dictionary<string, List<string>> listDecks;
    private Dictionary<string, List<Reward>> listRewards;
    private AudioClip song;
    private AudioClip battleSong;
    private Cutscene cutscene;

    /// <summary>
    /// Follows the same construction as chapter one but with its own instances: character 103 here
    /// is a new object named "Elegante Cuts", separate from chapter one's 103, and characters 104
    /// and 105 join it.
    /// </summary>
    public override void load()
    {
        base.load();

        //start

        Debug.Log("CHAPTER 2 - DEMO");

        Sprite bg_1 = Resources.Load("sprites/chapters/chapter_001_bg", typeof(Sprite)) as Sprite;
        Sprite cube_wall = Resources.Load("sprites/chaptersCube/chapter_000_cube_wall", typeof(Sprite)) as Sprite;
        Sprite cube_floor = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        Sprite bg_2 = Resources.Load("sprites/chapters/chapter_000_bg", typeof(Sprite)) as Sprite;
        Sprite cube_floor_2 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;
        Sprite cube_floor_3 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        //CARDS
        Sprite card_103_sprite = Resources.Load("sprites/cards/card_103_sprite", typeof(Sprite)) as Sprite;
        Character character_103 = new Character("Elegante Cuts", "103", 1, card_103_sprite, 1);
        character_103.description = "???";
        character_103.phrase = "???";
        character_103.tastes = "???";
        character_103.freeDuel = false;

        Sprite card_104_sprite = Resources.Load("sprites/cards/card_104_sprite", typeof(Sprite)) as Sprite;
        Character character_104 = new Character("Liberado Cuts", "104", 1, card_104_sprite, 1);
        character_104.description = "Anomalia caotica.";
        character_104.tastes = "??";
        character_104.phrase = "???";
        character_104.freeDuel = false;

        Sprite card_105_sprite = Resources.Load("sprites/cards/card_105_sprite", typeof(Sprite)) as Sprite;
        Character character_105 = new Character("Lider Cuts", "105", 1, card_105_sprite, 1);
        character_105.description = "???";
        character_105.phrase = "???";
        character_105.tastes = "???";
        character_105.freeDuel = false;

        this.listCharacters = new List<Character>();
        this.listCharacters.Add(character_103);
        this.listCharacters.Add(character_104);
        this.listCharacters.Add(character_105);

        this.listScenes = new List<Scene>();

        //LOCATIONS

        Location location_1 = new Location("c1l001", "Entrada base", bg_1);
        // Only two locations here, with the same wall and floor arrangement as chapter one's first
        // two.
        location_1.setCubeBg(cube_wall, cube_wall, cube_wall, cube_wall, cube_floor);
        Location location_2 = new Location("c1l002", "Intero", bg_2);
        location_2.setCubeBg(cube_floor_2, cube_floor_2, cube_floor_2, cube_floor_2, cube_floor_3);


        //SCENES
        Scene scene_1 = new Scene("001", "Escena 1- Entrada", "Introduccion.", location_1, null, null, null, "chapter_001");
        Scene scene_2 = new Scene("002", "Escena 2- Interior", "Intermedio", location_2, null, null, null, "chapter_001");

        //DIALOG
        List<Dialog> listDialogs = new List<Dialog>();
        // Speaker codes in this chapter are 103, 104 and 105, all present in listCharacters; the
        // integer 2 appears on "..." lines spoken by 103 and 104.
        listDialogs.Add(new Dialog("...", null, 0));
        listDialogs.Add(new Dialog("No puedes ingresar!!", "103", 0));
        listDialogs.Add(new Dialog("...", "103", 2));
        listDialogs.Add(new Dialog("No es posible...", "103", 0));
        listDialogs.Add(new Dialog("Tendre que llamar a nuestro miembro mas radical", "103", 0));
        listDialogs.Add(new Dialog("Aghhhh... como te atreves a entrar!!! humano rastrero!!!", "104", 0));
        listDialogs.Add(new Dialog("Controlate, nuestro lider tambien es humano...", "103", 0));
        listDialogs.Add(new Dialog("El lider es mucho mas que un humano como este...", "104", 0));
        listDialogs.Add(new Dialog("...", "104", 2));
        listDialogs.Add(new Dialog("Aghhhhh.... como te atreves , te eliminare este vez...", "104", 0));

        scene_1.dialogs = listDialogs;



        // A new list again, since scene_1 still references the previous one.
        listDialogs = new List<Dialog>();
        listDialogs.Add(new Dialog("Basta...", null, 0));
        listDialogs.Add(new Dialog("que es lo que sucede?", null, 0));
        listDialogs.Add(new Dialog("Disculpe lider, solo defendiamos sus dominios", "103", 0));
        listDialogs.Add(new Dialog("Si.. si.. solo defendiamos ....lider..", "104", 0));
        listDialogs.Add(new Dialog("Este humano se atrevio a ingresar a sus dominios!!", "103", 0));
        listDialogs.Add(new Dialog("...", "105", 0));
        listDialogs.Add(new Dialog("Les mencione que solo limpiaran mi patio...", "105", 0));
        listDialogs.Add(new Dialog("Y causaron tantos poblemas!", "105", 0));
        listDialogs.Add(new Dialog("Se dice 'problemas' Lider..", "103", 0));
        listDialogs.Add(new Dialog("Silencio... no te atrevas a corregir a mi lider", "104", 0));
        listDialogs.Add(new Dialog("Disculpa joven, creo que estos seres te causaron muchos problemas..", "105", 0));
        listDialogs.Add(new Dialog("Lider...demuestrele su poder", "103", 0));
        listDialogs.Add(new Dialog("Siii... muestre su poder querido Lider!!!!", "104", 0));
        listDialogs.Add(new Dialog("No creo que sea necesario... pero se nota que eres fuerte... podremos practicar al menos...", "105", 0));
        listDialogs.Add(new Dialog("Yo tambien ayudare!", "103", 0));
        listDialogs.Add(new Dialog("Yo tambien!!", "104", 0));
        listDialogs.Add(new Dialog("Esperen!!!", "105", 0));
        listDialogs.Add(new Dialog("...", "105", 2));
        listDialogs.Add(new Dialog("Ahh.. lider esta bien?", "103", 0));
        listDialogs.Add(new Dialog("Lider!!! dejeme cargarlo", "104", 0));
        listDialogs.Add(new Dialog("Eh... basta tranquilo muchachos.. ", "105", 0));
        listDialogs.Add(new Dialog("Creo que te subestime, eres muy fuerte y disculpa los problemas que te causaron ellos.", "105", 0));
        listDialogs.Add(new Dialog("No creo que vuelvas a tener problemas por esta zona", "105", 0));

        listDialogs.Add(new Dialog("Fin de la demo xp .", null, 0));

        DialogHandler dialogHandler = new DialogHandler();
        // Saves "3" as the current chapter, following the "2" written by chapter one's handler.
        dialogHandler.myDelegateFunction = () =>
        {
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "3", null, 0);
        };

        // The handler rides only on this last dialog of scene two, so the save happens at the very
        // end of the chapter.
        listDialogs.Add(new Dialog("Demo con fines de demostracion, el producto final variara hehe.", null, null, 0, null, null,dialogHandler));

        scene_2.dialogs = listDialogs;

        //END

        this.listScenes.Add(scene_1);
        this.listScenes.Add(scene_2);

        //START

        this.listDecks = new Dictionary<string, List<string>>();

        // The deck stored under key "103" holds codes "101" and "103".
        List<string> list_player = new List<string>();
        list_player.Add("101");
        list_player.Add("103");

        List<string> list_opponent_1 = new List<string>();
        list_opponent_1.Add("104");

        List<string> list_opponent_2 = new List<string>();
        list_opponent_2.Add("103");
        list_opponent_2.Add("106");
        

        // Keys are the character codes 103, 104 and 105, each mapped to a list built above; for
        // example, "105" maps to list_opponent_2.
        listDecks.Add("103", list_player);
        listDecks.Add("104", list_opponent_1);
        listDecks.Add("105", list_opponent_2);

        List<Reward> listRewards_001 = new List<Reward>();
        listRewards_001.Add(new Reward("001", 10));                //item
        listRewards_001.Add(new Reward("002", 50));              // cash

        List<Reward> listRewards_002 = new List<Reward>();
        listRewards_002.Add(new Reward("001", 10));              // item

        this.listRewards = new Dictionary<string, List<Reward>>();
        // Reward keys here are "103" and "106", rather than the scene codes chapter one uses.
        this.listRewards.Add("103", listRewards_001);
        this.listRewards.Add("106", listRewards_002);


    }

    public override List<Scene> getScenes()
    {
        base.getScenes();
        return listScenes;
    }

    /// <summary>
    /// Same lookup as chapter one: getSceneCode("001") returns scene_1 at index 0, and an unknown
    /// code returns null.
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
    /// getCharacter("104") returns "Liberado Cuts", while "101" returns null because this chapter's
    /// list does not contain it.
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

    public override Cutscene getCutscene()
    {
        base.getCutscene();
        return cutscene;
    }

}
