/*
 * Builds one chapter's content in memory: four characters, four locations with matching scenes and
 * scripted dialog, one single-card deck per character, a reward list, the music clips and an intro
 * cutscene. load assembles everything into private fields, and the overridden getters only hand
 * those fields back, so load must run before any getter or they return null (getSceneCode and
 * getCharacter throw instead). The first scene holds a five-question quiz whose answer handlers
 * add to the shared numeric game variable "numero_seipa_game_nota". A later handler turns that
 * count into a grade stored in string variables, which the next dialog line reads through its
 * placeholders. The last dialog of the fourth scene saves the current-chapter value "4".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Concrete ChapterData whose data is built by load and exposed through the overrides below.
/// </summary>
public class Chapter_0003Data : ChapterData
{
    private List<Scene> listScenes;
    private List<Character> listCharacters;
    /// <summary>
    /// Deck lists keyed by character code; each list holds card codes, filled in at the end of
    /// load.
    /// </summary>
    private Dictionary<string, List<string>> listDecks;
    /// <summary>
    /// Reward lists keyed by character code; load adds an entry only for "1003".
    /// </summary>
    private Dictionary<string, List<Reward>> listRewards;
    private AudioClip song;
    private AudioClip battleSong;
    /// <summary>
    /// Intro cutscene built last in load from three frames.
    /// </summary>
    private Cutscene cutscene;


    /// <summary>
    /// Rebuilds every collection from scratch, so calling it again replaces the earlier lists
    /// rather than adding to them.
    /// </summary>
    public override void load()
    {
        // Runs the base setup before any field of this class is assigned.
        base.load();


        Debug.Log("CHAPTER 0 - DEMO");

        // The flat background and the cube side use the same asset path, so both variables point
        // at the same sprite; Resources.Load returns null for a path it cannot find, and the as
        // cast also gives null on a type mismatch.
        Sprite spr_back_y = Resources.Load("sprites/chapters/sprite_fondos_01", typeof(Sprite)) as Sprite;
        Sprite spr_back_z = Resources.Load("sprites/chapters/sprite_fondos_01", typeof(Sprite)) as Sprite;
        Sprite spr_back_cubo = Resources.Load("sprites/chapters/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        Sprite spr_back_y2 = Resources.Load("sprites/chapters/sprite_fondos_02", typeof(Sprite)) as Sprite;
        Sprite spr_back_z2 = Resources.Load("sprites/chapters/sprite_fondos_02", typeof(Sprite)) as Sprite;
        // This cube floor comes from the chaptersCube folder, while the first location's floor
        // comes from the chapters folder.
        Sprite spr_back_cubo2 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        Sprite spr_back_y3 = Resources.Load("sprites/chapters/sprite_fondos_03", typeof(Sprite)) as Sprite;
        Sprite spr_back_z3 = Resources.Load("sprites/chapters/sprite_fondos_03", typeof(Sprite)) as Sprite;
        Sprite spr_back_cubo3 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;

        Sprite spr_back_y4 = Resources.Load("sprites/chapters/sprite_fondos_04", typeof(Sprite)) as Sprite;
        Sprite spr_back_z4 = Resources.Load("sprites/chapters/sprite_fondos_04", typeof(Sprite)) as Sprite;
        Sprite spr_back_cubo4 = Resources.Load("sprites/chaptersCube/chapter_000_cube_floor", typeof(Sprite)) as Sprite;



        Sprite sender_spr_card = Resources.Load("sprites/cards/sprite_seipa_0", typeof(Sprite)) as Sprite;
        Sprite sender_spr_icon = Resources.Load("sprites/cards/sprite_seipa_0", typeof(Sprite)) as Sprite;
        // The code string ("1003" here) is the key that dialogs, decks, rewards and getCharacter
        // use to find this character; this one and the one built with code "1013" share the
        // display name but differ by code.
        Character sender = new Character("Seipa", "1003", 1, sender_spr_card, 2, sender_spr_icon);
        sender.description = "El seipa.";
        sender.tastes = "Es lobo";
        sender.phrase = "We";
        sender.freeDuel = true;
        sender.newCharacter = true;

        Sprite sender_spr_card2 = Resources.Load("sprites/cards/sprite_seipa_1", typeof(Sprite)) as Sprite;
        Sprite sender_spr_icon2 = Resources.Load("sprites/cards/sprite_seipa_1", typeof(Sprite)) as Sprite;
        Character sender2 = new Character("Seipa de Verano", "1010", 1, sender_spr_card2, 2, sender_spr_icon2);
        sender2.description = "El seipa de verano";
        sender2.tastes = "Chill";
        sender2.phrase = "No trabaja ";
        sender2.freeDuel = true;
        sender2.newCharacter = true;

        Sprite sender_spr_card5 = Resources.Load("sprites/cards/sprite_seipa_4", typeof(Sprite)) as Sprite;
        Sprite sender_spr_icon5 = Resources.Load("sprites/cards/sprite_seipa_4", typeof(Sprite)) as Sprite;
        Character sender5 = new Character("Seipa Profesor de Ingles", "1012", 1, sender_spr_card5, 3, sender_spr_icon5);
        sender5.description = "Profesor?";
        sender5.tastes = "Spiking";
        sender5.phrase = "Todos deberian saber ingles!!";
        sender5.freeDuel = true;
        sender5.newCharacter = true;

        Sprite sender_spr_card10 = Resources.Load("sprites/cards/sprite_seipa_3", typeof(Sprite)) as Sprite;
        Sprite sender_spr_icon10 = Resources.Load("sprites/cards/sprite_seipa_3", typeof(Sprite)) as Sprite;
        Character sender10 = new Character("Seipa", "1013", 1, sender_spr_card10, 4, sender_spr_icon10);
        sender10.description = "Seipa espiritu interior.";
        sender10.tastes = "Vocaloid y Serati";
        sender10.phrase = "World  IS MINEEEEEEEEEEEEEEEEEEE";
        sender10.freeDuel = true;
        sender10.newCharacter = true;



        // Order here is the order getListCharacters returns.
        listCharacters = new List<Character>();
        listCharacters.Add(sender);
        listCharacters.Add(sender2);
        listCharacters.Add(sender5);
        listCharacters.Add(sender10);

        listScenes = new List<Scene>();
        Location loc1 = new Location("c3l001", "La calle", spr_back_y);
        // The same sprite is passed for all four sides, and only the last argument differs.
        loc1.setCubeBg(spr_back_z, spr_back_z, spr_back_z, spr_back_z, spr_back_cubo);

        Location loc2 = new Location("c3l002", "La playa", spr_back_y2);
        loc2.setCubeBg(spr_back_z2, spr_back_z2, spr_back_z2, spr_back_z2, spr_back_cubo2);

        Location loc3 = new Location("c3l003", "La Univ", spr_back_y3);
        loc3.setCubeBg(spr_back_z3, spr_back_z3, spr_back_z3, spr_back_z3, spr_back_cubo3);

        Location loc4 = new Location("c3l004", "El cuarto", spr_back_y4);
        loc4.setCubeBg(spr_back_z4, spr_back_z4, spr_back_z4, spr_back_z4, spr_back_cubo4);

        // Scene codes "001" to "004" are what getSceneCode compares against; the last argument
        // ties each scene to this chapter.
        Scene sc1 = new Scene("001", "Escena 1- La calle", "La calle?.", loc1, null, null, null, "chapter_0003");
        Scene sc2 = new Scene("002", "Escena 2- La playa", "La playa?.", loc2, null, null, null, "chapter_0003");
        Scene sc3 = new Scene("003", "Escena 3- La Univ", "La Univ?.", loc3, null, null, null, "chapter_0003");
        Scene sc4 = new Scene("004", "Escena 4- El cuarto", "El cuarto?.", loc4, null, null, null, "chapter_0003");

        List<Dialog> dialogs1 = new List<Dialog>();
        // Speaker code "1003" matches the first character, so these lines are spoken by that
        // character.
        dialogs1.Add(new Dialog("Hola soy Serati!!!!!", "1003", "happy"));
        dialogs1.Add(new Dialog("Vamos a aprender ingles con Seipa!!", "1003", "happy"));
        dialogs1.Add(new Dialog("Te hare unas preguntas en ingles y si completas todas te dare un premio premioso.", "1003", "happy"));
        dialogs1.Add(new Dialog("Entonces...vamos!", "1003", "happy"));



        // Each question needs three lists built in the same order with one entry per option: the
        // option text, the reply for choosing it, and the handler for it; here the third option is
        // the one whose handler scores.
        List<string> new_options0 = new List<string>();
        new_options0.Add("Dack");
        new_options0.Add("Dick");
        new_options0.Add("Duck");
        List<string> new_new_results0 = new List<string>();
        new_new_results0.Add("Nonononono, tu no le sabes al ingles!!!");
        new_new_results0.Add("Nooooo.... esta urgidoooo!!");
        new_new_results0.Add("Bien hecho (:3) ");


        List<DialogAltHandler> dialogAlts0 = new List<DialogAltHandler>();
        DialogAltHandler d_a0 = new DialogAltHandler();
        // Handlers for wrong options do nothing, so a wrong answer leaves the score unchanged.
        d_a0.myDelegateFunction = () =>
        {
            return;
        };

        DialogAltHandler d_a1 = new DialogAltHandler();
        d_a1.myDelegateFunction = () =>
        {
            return;
        };

        DialogAltHandler d_a2 = new DialogAltHandler();
        d_a2.myDelegateFunction = () =>
        {
            // Read, add one, write back: each correct answer raises the shared counter by exactly
            // one.
            int count = GameManager.getVariableNumerica("numero_seipa_game_nota");
            count++;
            GameManager.setVariableNumerica("numero_seipa_game_nota", count);
            return;
        };
        dialogAlts0.Add(d_a0);
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a2);

        // A question dialog: no mood string, the integer 1, then the option, reply and handler
        // lists built above.
        dialogs1.Add(new Dialog("1. Pregunta : Como se dice Pato en ingles?", "1003", null, 1, new_options0, new_new_results0, dialogAlts0));

        // New lists are created instead of clearing the old ones, so the lists handed to the
        // previous question stay as they were.
        new_options0 = new List<string>();
        new_options0.Add("Fired");
        new_options0.Add("Expulsed");
        new_options0.Add("Contratadon't");
        new_new_results0 = new List<string>();
        new_new_results0.Add("Perfecto... vez que tan buen profesor soy ;3");
        new_new_results0.Add("Nononono como es posible!!!");
        new_new_results0.Add("Nah... que pendej0");


        dialogAlts0 = new List<DialogAltHandler>();
        d_a0 = new DialogAltHandler();
        // For this question the first option is the scoring one, so the increment handler is first
        // in the list.
        d_a0.myDelegateFunction = () =>
        {
            int count = GameManager.getVariableNumerica("numero_seipa_game_nota");
            count++;
            GameManager.setVariableNumerica("numero_seipa_game_nota", count);
            return;
        };

        d_a1 = new DialogAltHandler();
        d_a1.myDelegateFunction = () =>
        {
            return;
        };

        d_a2 = new DialogAltHandler();
        d_a2.myDelegateFunction = () =>
        {
            return;
        };
        dialogAlts0.Add(d_a0);
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a2);

        dialogs1.Add(new Dialog("2. Pregunta : Como se le dice a alguien que fue despedido?", "1003", null, 1, new_options0, new_new_results0, dialogAlts0));

        new_options0 = new List<string>();
        new_options0.Add("Gay");
        new_options0.Add("Heteront");
        new_options0.Add("Mariko");
        new_new_results0 = new List<string>();
        new_new_results0.Add("Correcto, creo");
        new_new_results0.Add("No manches");
        new_new_results0.Add("No inventes...");


        dialogAlts0 = new List<DialogAltHandler>();
        d_a0 = new DialogAltHandler();
        // Again the first option scores; the other two handlers are empty.
        d_a0.myDelegateFunction = () =>
        {
            int count = GameManager.getVariableNumerica("numero_seipa_game_nota");
            count++;
            GameManager.setVariableNumerica("numero_seipa_game_nota", count);
            return;
        };

        d_a1 = new DialogAltHandler();
        d_a1.myDelegateFunction = () =>
        {
            return;
        };

        d_a2 = new DialogAltHandler();
        d_a2.myDelegateFunction = () =>
        {
            return;
        };
        dialogAlts0.Add(d_a0);
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a2);

        dialogs1.Add(new Dialog("3. Como se dice homosexual en ingles?", "1003", null, 1, new_options0, new_new_results0, dialogAlts0));

        // This question has four options, so its reply and handler lists also need four entries
        // each.
        new_options0 = new List<string>();
        new_options0.Add("A NoireS Cat");
        new_options0.Add("A dessert");
        new_options0.Add("Galleta");
        new_options0.Add("No se, culo");
        new_new_results0 = new List<string>();
        new_new_results0.Add("No bro");
        new_new_results0.Add("Correcto !");
        new_new_results0.Add("Ugh");
        new_new_results0.Add("Yaaa");


        dialogAlts0 = new List<DialogAltHandler>();
        d_a0 = new DialogAltHandler();
        d_a0.myDelegateFunction = () =>
        {
            int count = GameManager.getVariableNumerica("numero_seipa_game_nota");
            count++;
            GameManager.setVariableNumerica("numero_seipa_game_nota", count);
            return;
        };

        d_a1 = new DialogAltHandler();
        d_a1.myDelegateFunction = () =>
        {
            return;
        };

        // The empty handler is added three times and the scoring one sits at index 1, matching the
        // second option.
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a0);
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a1);

        dialogs1.Add(new Dialog("4. Cual es el significado de Waffle?", "1003", null, 1, new_options0, new_new_results0, dialogAlts0));

        new_options0 = new List<string>();
        new_options0.Add("cock");
        new_options0.Add("big coock");
        new_options0.Add("cookie");
        new_options0.Add("rooster");
        new_new_results0 = new List<string>();
        new_new_results0.Add("Nooooo que mal");
        new_new_results0.Add("Wtf... nooooo");
        new_new_results0.Add("Correcto !!");
        new_new_results0.Add("Wtf con estas respuestas");


        dialogAlts0 = new List<DialogAltHandler>();
        d_a0 = new DialogAltHandler();
        d_a0.myDelegateFunction = () =>
        {
            int count = GameManager.getVariableNumerica("numero_seipa_game_nota");
            count++;
            GameManager.setVariableNumerica("numero_seipa_game_nota", count);
            return;
        };

        d_a1 = new DialogAltHandler();
        d_a1.myDelegateFunction = () =>
        {
            return;
        };

        // The scoring handler sits at index 2, the third of the four options.
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a1);
        dialogAlts0.Add(d_a0);
        dialogAlts0.Add(d_a1);

        dialogs1.Add(new Dialog("5. Completa la oracion: 'I want a ______ for dinner.' ", "1003", null, 1, new_options0, new_new_results0, dialogAlts0));

        // A DialogHandler, not a DialogAltHandler: it is attached to a plain dialog line and turns
        // the counter into a grade.
        DialogHandler d_a3 = new DialogHandler();
        d_a3.myDelegateFunction = () =>
        {
            int count = GameManager.getVariableNumerica("numero_seipa_game_nota");
            // The counter is scaled to a ten-point grade: 3 correct gives 3 / 5 * 10 = 6, all 5
            // give 10, none gives 0; dividing by 5f keeps the fraction, so 1 correct gives 2
            // rather than 0.
            float calc = count / 5f * 10f;
            Debug.Log("completados " + count);
            Debug.Log("calculo " + calc);
            // The grade is stored as text so a dialog placeholder with the same name can show it;
            // 6f becomes "6".
            GameManager.setVariableCadena("cadena_pers_seipa_game_nota_total", calc + "");
            // Bands are [0, 5), [5, 7) and 7 or more; with 3 correct the grade 6 falls in the
            // middle band, and a counter above 5 still lands in the last band.
            if (calc >= 0 && calc < 5)
            {
                GameManager.setVariableCadena("cadena_seipa_resultado", "Pipipi baja nota.... pipipi efe.");
            }
            else if (calc >= 5 && calc < 7)
            {
                GameManager.setVariableCadena("cadena_seipa_resultado", "Puedes mejorar... solo te falta tener titulo... pipipipi.");

            }
            else if (calc >= 7)
            {
                GameManager.setVariableCadena("cadena_seipa_resultado", "Yaa... aprobastes pero es ingles de todos modos... pipipipi.");
            }

            return;
        };

        // The grading handler sits on the line just before the result line, so both string
        // variables are set before that line's placeholders are filled.
        dialogs1.Add(new Dialog("Calculando el promedio....", "1003", "happy",0,null,null,d_a3));
        // The names inside the double angle brackets are exactly the variable names written by the
        // handler above.
        dialogs1.Add(new Dialog("Sacastes <<cadena_pers_seipa_game_nota_total>> puntos de nota promedio. <<cadena_seipa_resultado>>", "1003", "happy"));
        dialogs1.Add(new Dialog("Ahora un examen practico!!!", "1003", "happy"));
        // Empty text with the integer 2, the same shape each scene uses between a challenge line
        // and the line spoken after losing.
        dialogs1.Add(new Dialog("", "1003", 2));
        dialogs1.Add(new Dialog("Veo que me ganastes....pipipi ire hacer la moricion....", "1003", "happy"));
        sc1.dialogs = dialogs1;

        listScenes.Add(sc1);

        List<Dialog> dialogs2 = new List<Dialog>();
        dialogs2.Add(new Dialog("Hey we... no vees que disfruto del calor?", "1010", "happy"));
        dialogs2.Add(new Dialog("We ves que vivo de la playa?", "1010", "happy"));
        // An empty speaker code marks narration lines with no character attached.
        dialogs2.Add(new Dialog("*sonidos agua de coco", "", "happy"));
        dialogs2.Add(new Dialog("Aqui de vacaciones...", "1010", "happy"));
        dialogs2.Add(new Dialog("... tu sabes... trabajo mucho ", "1010", "happy"));
        dialogs2.Add(new Dialog("*sonidos de aguita de coco* ", "", "happy"));
        dialogs2.Add(new Dialog("", "1010", "happy"));
        dialogs2.Add(new Dialog("*sonidos de aguita de coco* ", "", "happy"));
        dialogs2.Add(new Dialog("AY POR DIOS NECESITO MAS AGUA DE COCO AHHHHHHHHHHHHHHHHHHHHHHHHHHHHHH ", "1010", "happy"));
        dialogs2.Add(new Dialog("* UWU ", "1010", "happy"));
        // Same empty-text line with 2 as in the first scene, before the losing line.
        dialogs2.Add(new Dialog("", "1010", 2));
        dialogs2.Add(new Dialog("Ah pos perdi ya que pipipi  *se pone triste ", "1010", "happy"));
        sc2.dialogs = dialogs2;

        listScenes.Add(sc2);

        List<Dialog> dialogs3 = new List<Dialog>();
        dialogs3.Add(new Dialog("Hola ya consegui mi C1!!!!", "1012", "happy"));
        dialogs3.Add(new Dialog("no mames weeeeeeeeeee", "1012", "happy"));
        dialogs3.Add(new Dialog("Saque mi C1 , we, ya cagastes", "1012", "happy"));
        // Same pattern here, placed between the boast and the line spoken after losing.
        dialogs3.Add(new Dialog("", "1012", 2));
        dialogs3.Add(new Dialog("No mames we... me vino falso x'p", "1012", "happy"));
        dialogs3.Add(new Dialog("Los voy a demandar xp", "1012", "happy"));
       

        sc3.dialogs = dialogs3;

        listScenes.Add(sc3);

        List<Dialog> dialogs4 = new List<Dialog>();
        dialogs4.Add(new Dialog("Se escucha musica de lejos...", "", "happy"));
        dialogs4.Add(new Dialog("Oh por dios es SEIPAAAA", "", "happy"));
        dialogs4.Add(new Dialog("Ya llegue!!!!", "1013", "happy"));
        dialogs4.Add(new Dialog("*exhaltacion del publico", "", "happy"));
        dialogs4.Add(new Dialog("Es mi turno de brillar <3 ", "1013", "happy"));
        dialogs4.Add(new Dialog("Todos saben que yo soy el super fan de Miku N#1", "1013", "happy"));
        dialogs4.Add(new Dialog("Requete guay!!! ", "1013", "happy"));
        dialogs4.Add(new Dialog("*Altas expectativas del publico a lo que dira en estos momentos ", "", "happy"));
        dialogs4.Add(new Dialog("Taco <3 ", "1013", "happy"));
        dialogs4.Add(new Dialog("*La audiencia explota de la emocion* ", "", "happy"));
        dialogs4.Add(new Dialog("Vas a perder o dejare de llamarme Seipa Miku Chan!!!", "1013", "happy"));
        // Same pattern again, placed just before the losing line of this scene.
        dialogs4.Add(new Dialog("", "1013", 2));
        dialogs4.Add(new Dialog("Parece que perdi x'p pipipipi, pero lo intentare la proxima vez <3 nya ", "1013", "happy"));
        DialogHandler d_a4 = new DialogHandler();
        d_a4.myDelegateFunction = () =>
        {
            // Writes "4" as the current chapter to the save file when the chapter's final line is
            // reached.
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "4",null, 0);

            return;
        };

        // Closing line of the last scene; its handler records the chapter change above.
        dialogs4.Add(new Dialog("Fin del Capitulo", "", null,0,null,null,d_a4));
        sc4.dialogs = dialogs4;

        listScenes.Add(sc4);


        // Each character gets a deck whose only card code is its own code, keyed by that same
        // code.
        listDecks = new Dictionary<string, List<string>>();
        List<string> deck0 = new List<string>();
        deck0.Add("1003");
        listDecks.Add("1003", deck0);
        List<string> deck1 = new List<string>();
        deck1.Add("1010");
        listDecks.Add("1010", deck1);
        List<string> deck2 = new List<string>();
        deck2.Add("1012");
        listDecks.Add("1012", deck2);
        List<string> deck3 = new List<string>();
        deck3.Add("1013");
        listDecks.Add("1013", deck3);

        // Each reward is a string code and a number.
        List<Reward> reward1 = new List<Reward>();
        reward1.Add(new Reward("001", 10));
        reward1.Add(new Reward("002", 30));
        reward1.Add(new Reward("004", 40));
        reward1.Add(new Reward("007", 50));

        listRewards = new Dictionary<string, List<Reward>>();
        // Only "1003" has a reward entry, so a lookup for any other character code finds nothing
        // and callers must handle the missing key.
        listRewards.Add("1003", reward1);

        // Both clips load the same path, so the chapter and battle music are the same track.
        song = Resources.Load("Sounds/music/toro-game-loop-soundtrack-instrumental-latin-141562", typeof(AudioClip)) as AudioClip;
        battleSong = Resources.Load("Sounds/music/toro-game-loop-soundtrack-instrumental-latin-141562", typeof(AudioClip)) as AudioClip;

        List<Frame> frames = new List<Frame>();
        // All three frames use the same background sprite.
        Sprite spr_cutscene_1 = Resources.Load("sprites/chapters/l0_campos_3", typeof(Sprite)) as Sprite; ;
        Sprite spr_cutscene_2 = Resources.Load("sprites/chapters/l0_campos_3", typeof(Sprite)) as Sprite; ;
        Sprite spr_cutscene_0 = Resources.Load("sprites/chapters/l0_campos_3", typeof(Sprite)) as Sprite; ;


        // Each frame gets a sprite, a 1.5 value, a flag that is false only for the first frame,
        // and its caption.
        Frame frame0 = new Frame(spr_cutscene_1, 1.5F, false, "Entrastes al edificio ...");
        Frame frame1 = new Frame(spr_cutscene_2, 1.5F, true, "escuchas Serati...");
        Frame frame2 = new Frame(spr_cutscene_0, 1.5F, true, " *palabras inentendibles en ingles...");

        frames.Add(frame0);
        frames.Add(frame1);
        frames.Add(frame2);

        // The cutscene uses "1003" twice and keeps the frames in the order they were added.
        cutscene = new Cutscene("1003", "Intro", "1003", frames);


    }

    /// <summary>
    /// Returns the field itself, not a copy, so changes made by the caller show up here too.
    /// </summary>
    public override List<Scene> getScenes()
    {
        // The base result is discarded; only the list built by load is returned.
        base.getScenes();
        return listScenes;
    }
    public override Scene getSceneCode(string code)
    {
        base.getSceneCode(code);
        // Scans the list once to test for a match and again for its index, so with duplicate codes
        // the first scene with that code wins; an unknown code such as "005" returns null.
        if (listScenes.Find(x => x.code == code) != null)
        {
            int position = listScenes.FindIndex(x => x.code == code);
            return listScenes[position];
        }
        return null;

    }
    public override Character getCharacter(string code)
    {
        // Same two-step pattern as getSceneCode: the first character with a matching code is
        // returned, and null when none matches.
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
        // Returns the live list in the order it was filled in load.
        return listCharacters;
    }
    public override Dictionary<string, List<string>> getListDecks()
    {
        base.getListDecks();
        // Returns the live dictionary, so a caller that adds or removes decks changes this
        // chapter's data.
        return listDecks;
    }
    public override Dictionary<string, List<Reward>> getListRewards()
    {
        base.getListRewards();
        // Returns the dictionary holding only the "1003" entry.
        return listRewards;
    }
    public override AudioClip getSong()
    {
        base.getSong();
        // Null before load runs, or if the clip failed to load.
        return song;
    }
    public override AudioClip getBattleSong()
    {
        base.getBattleSong();
        // Same clip as getSong, since load reads both from one path.
        return battleSong;
    }
    public override Cutscene getCutscene()
    {
        base.getCutscene();
        // Null until load has built the cutscene.
        return cutscene;
    }

}
