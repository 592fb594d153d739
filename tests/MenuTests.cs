/*
 * Drives the "Menu" scene through the GameTest helpers and checks the results. Start loads a
 * scene, and Play runs input commands and returns a text dump of the screen. The assertions check
 * that dump, the Utils save helpers and the Host flags. Save data written before Start is what the
 * scene shows, so the delete test seeds money and a chapter first.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheMainMenuShowsVersionCodeAndYear()
    {
        Start("Menu");

        string screen = Play();

        Assert.Contains("lblVersion  \"Version 0.0.1\"", screen);
        Assert.Contains("lblCode  \"Codigo K 2023\"", screen);
        Assert.Contains("lblYear  \"2023 - \"", screen);
        // The test expects Host.errors to stay empty while the menu loads and plays.
        Assert.Empty(Host.errors);

        Assert.Throws<System.ArgumentException>(() => Program.Act("press lblVersion"));
        Assert.Throws<System.ArgumentException>(() => Program.Act("click -"));
        Assert.Contains("lblVersion  \"Version 0.0.1\"\n", Play());
    }

    [Fact]
    public void SettingsAreKeptAndShownAgain()
    {
        Start("Menu");
        Play("press cnv/btnSettings", "scroll cnv/pnlSettings(Clone)/scbMusic 0.4", "scroll cnv/pnlSettings(Clone)/scbSfx 0.7",
            "scroll cnv/pnlSettings(Clone)/scbGameSpeed 1", "press cnv/pnlSettings(Clone)/btnExitSettings");
        // After the exit button is pressed, no part of the cloned settings panel may remain in the
        // dump.
        Assert.DoesNotContain("pnlSettings", Play());

        string screen = Play("press cnv/btnSettings");

        // Scrollbars print two decimals and the labels print the value times 100, so 0.4 shows
        // "40"; a game speed of 1 shows "Fast".
        Assert.Contains("scbMusic  [scrollbar 0.40]", screen);
        Assert.Contains("lblMusicValue  \"40\"", screen);
        Assert.Contains("scbSfx  [scrollbar 0.70]", screen);
        Assert.Contains("lblSfxValue  \"70\"", screen);
        Assert.Contains("scbGameSpeed  [scrollbar 1.00]", screen);
        Assert.Contains("lblGameSpeedValue  \"Fast\"", screen);
    }

    [Fact]
    public void DeletingTheSavedGameAsksAndOnYesStartsOver()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "500");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "1");
        Start("Menu");

        // Answering No must leave the seeded 500 untouched.
        Play("press cnv/btnData", "press cnv/pnlConfirmMessage(Clone)/btnNo");
        Assert.Equal(500, Utils.loadDataFile_1_money());

        GameManager.setVariableCadena("cadena_seipa_resultado", "Yaa... aprobastes");
        Assert.Contains("lblHeader  \"Borrar datos?\"", Play("press cnv/btnData"));
        Play("press cnv/pnlConfirmMessage(Clone)/btnYes");
        Assert.Equal("", GameManager.getVariableCadena("cadena_seipa_resultado"));
        // Money writes add to the stored amount, so adding 0 leaves the reset value, and the map
        // must then show "$0".
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "0");
        string map = Play("press cnv/btnStart", "press canvasMap/pnlMapMenu/btnInventory");

        Assert.Contains("\"El comienzo\"", map);
        Assert.DoesNotContain("\"Emboscada\"", map);
        Assert.Contains("lblMoney  \"$0\"", map);
    }

    [Fact]
    public void StartGoesToTheMapAndExitEndsTheGame()
    {
        Start("Menu");

        Assert.StartsWith("-- Map --", Play("press cnv/btnStart"));
        // The scene is loaded again because the previous press left the game on the Map.
        Start("Menu");
        Play("press cnv/btnExit");
        Assert.True(Host.quit);
    }
}
