/*
 * Plays the cutscene and the visual-novel scene MainVn for chapters chosen through the
 * "currentChapter" PlayerPrefs key. Dialog advances by pressing imgMessage. Questions are answered
 * by pressing an alternative or typing into a name input. The checks cover text variables, the
 * saved difficulty and name, gifted cards and a one-time character presentation. They also cover
 * unlocking the next chapter, and a finished chapter's free area with character details and a duel
 * that opens CardGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Alternatives appear here as pnlAlternative(Clone), then #2, #3 and so on.
    /// </summary>
    const string Question = "pointCreation/pnlQuestion(Clone)/pnlAlternatives/pnlAlternativesViewport/pnlAlternativesContent/";
    const string NameQuestion = "pointCreation/pnlQuestionInput(Clone)/";

    /// <summary>
    /// Sets the chapter key first and only then loads MainVn, so the scene starts on that chapter.
    /// </summary>
    static void Enter(string chapter)
    {
        PlayerPrefs.SetString("currentChapter", chapter);
        Start("MainVn");
    }

    [Fact]
    public void TheCutsceneShowsItsFramesAndClicksLeadToTheStory()
    {
        PlayerPrefs.SetString("currentChapter", "chapter_000");
        Start("Cutscene");

        // After 3 s the first frame's caption and background must be showing.
        Play("wait 3");
        Assert.StartsWith("Este es un mundo", Shown("cnv/txtMessage"));
        Assert.Contains("cnv/ImgCutscene  <chapter_000_bg>", Play());
        // Six clicks near the corner step through the frames, and the seventh must leave for
        // MainVn.
        for (int i = 0; i < 6; i++) Play("click - 1 1");
        Assert.StartsWith("-- MainVn --", Play("click - 1 1"));
    }

    [Fact]
    public void AChapterShowsItsDialogsAndItsEndUnlocksTheNextChapter()
    {
        Enter("chapter_0000");

        string screen = Play("press imgMessage");
        Assert.Contains("spriteBg  <", screen);
        // Hiding removes the message box from the dump, and showing brings it back as a button.
        Assert.DoesNotContain("imgMessage", Play("press btnHide"));
        Assert.Contains("imgMessage  [button]", Play("press btnShow"));
        NextUntil("Creo que no requiere que vayas a un hospital... realmente no te lo recomendaria con la emergencia actual...");
        Assert.Equal("Petrosapien", Shown("txtCharacter"));
        NextUntil("Fin del Capitulo");
        // Ending chapter_0000 must raise the saved current chapter to 1, and the next press lists
        // "Emboscada", which the menu test expects to be missing after a reset.
        Assert.Equal(1, Utils.loadDataFile_6_current_chapter());

        Assert.Contains("\"Emboscada\"", Play("press imgMessage"));
    }

    [Fact]
    public void StoryVariablesFillTheText()
    {
        Enter("chapter_0003");
        for (int question = 0; question < 5; question++)
        {
            // For each of the 5 questions, presses stop as soon as the first alternative exists,
            // with at most 10 tries.
            for (int i = 0; i < 10 && Host.Find(Question + "pnlAlternative(Clone)") == null; i++) Play("press imgMessage");
            Play("press " + Question + "pnlAlternative(Clone)#3");
        }

        NextUntil("Calculando el promedio....");
        Play("press imgMessage");
        Assert.StartsWith("Sacastes ", Shown("txtMessage"));
        // No "<<" markers may remain, and the line must end with the current value of
        // cadena_seipa_resultado.
        Assert.DoesNotContain("<<", Shown("txtMessage"));
        Assert.EndsWith(" puntos de nota promedio. " + GameManager.getVariableCadena("cadena_seipa_resultado"), Shown("txtMessage"));
    }

    [Fact]
    public void TheDifficultyAndNameQuestionsAreAnsweredAndSaved()
    {
        Enter("chapter_000");
        NextUntil("Bueno empecemos..");

        string screen = Play("press imgMessage", "press imgMessage");
        Assert.Contains("txtAlternative  \"Facil\"", screen);
        // "#3" is the third alternative, so the order is easy first and hard third.
        Assert.Contains("#3/txtAlternative  \"Dificil\"", screen);
        Play("press " + Question + "pnlAlternative(Clone)#2");
        Assert.Equal("El modo medio , es un modo intermedio que brinda los beneficios regulares", Shown("txtMessage"));
        // The second alternative saves "1", so the stored difficulty is the zero-based position of
        // the answer.
        Assert.Equal("1", Utils.getSaveDataCode("config_game_difficult"));

        Assert.Contains("txtQuestion  \"Cual es tu nombre?\"", Play("press imgMessage"));
        Play("type " + NameQuestion + "txtInput Ana", "press " + NameQuestion + "btnAccept");
        // The typed name must be stored in the name slot.
        Assert.Equal("Ana", Utils.loadDataFile_0_name());
    }

    [Fact]
    public void GiftsReachTheInventoryAndANewCharacterIsPresentedOnce()
    {
        Enter("chapter_000");
        NextUntil("Buenos dias!!");
        Assert.Contains("pnlPresentation/lblName  \"Bryls\"", Play());
        Assert.False(Utils.loadDataFile_4_record("001").newCharacter);
        Play("press pnlPresentation/btnExitPresentation");
        NextUntil("Esto es una prueba del funcionamiento,porfavor no te apresures");
        Assert.DoesNotContain("pnlPresentation/lblName", Play());

        // The loop takes up to 60 steps and ends when the get-item panel appears: it answers a
        // question with its first alternative, fills a name input, or otherwise advances the
        // dialog.
        for (int i = 0; i < 60 && Host.Find("pointCreation/pnlGetItem(Clone)") == null; i++)
        {
            if (Host.Find(Question + "pnlAlternative(Clone)") != null) Play("press " + Question + "pnlAlternative(Clone)");
            else if (Host.Find(NameQuestion + "txtInput") != null) Play("type " + NameQuestion + "txtInput Ana", "press " + NameQuestion + "btnAccept");
            else Play("press imgMessage");
        }
        Assert.Equal("Bryls", Shown("pointCreation/pnlGetItem(Clone)/lblItemName"));
        Play("press pointCreation/pnlGetItem(Clone)/btnAccept", "press imgMessage");

        // Both gifted cards must be stored, "001" before "002".
        Assert.Equal(new[] { "001", "002" }, Utils.loadDataFile_2_cards());
    }

    [Fact]
    public void AFinishedChapterOpensItsFreeAreaWithDetailsAndDuels()
    {
        foreach (string code in new[] { "001", "002" })
        {
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_4_RECORD, code, new SaveGameEntity.CharacterData { code = code, level = 1, win = 1, lose = 3 });
        }
        // indexScene 3 with indexDialog -1 must make the chapter open in its free area.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, "chapter_000", new SaveGameEntity.ChapterData { code = "chapter_000", indexScene = 3, indexDialog = -1 });
        Enter("chapter_000");

        Assert.Equal("FREE AREA", Shown("txtCharacter"));
        string name = Shown("spriteP1/imgP1/txtP1Name");
        // P1 may be either recorded character, so the checks that follow use whichever name is
        // shown.
        Assert.Contains(name, new[] { "Bryls", "Dark Knight" });
        string details = Play("press spriteP1/imgP1");
        Assert.Contains("pnlCharacterDetails(Clone)/lblName  \"" + name + "\"", details);
        Assert.Contains("lblWinPerc  \"25 % \"", details);
        Assert.Contains("lblLoseQuantity  \"3\"", details);

        Assert.StartsWith("-- CardGame --", Play("press cnvVn/pnlCharacterDetails(Clone)", "press spriteP1/btnAttack"));
        // Pressing the details panel closes it, and attacking stores the shown character's code as
        // "currentEnemy".
        Assert.Equal(name == "Bryls" ? "001" : "002", PlayerPrefs.GetString("currentEnemy"));
    }
}
