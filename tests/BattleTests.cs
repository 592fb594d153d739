using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    const string Change = "cnvCardGame/pnlChangeCard(Clone)/ListCardScrollView/ListCardViewport/ListCardContent/";
    const string Skills = "cnvCardGame/pnlCharacterSkills(Clone)/pnlSkills/pnlSkillsViewport/pnlSkillsContent/";

    // A story duel of the test chapter against Dark Knight (deck: Mercenario), with the two cards the chapter gives.
    static void Duel()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "001");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "002");
        PlayerPrefs.SetString("currentChapter", "chapter_000");
        PlayerPrefs.SetString("currentEnemy", "002");
        Start("CardGame");
    }

    static void PickCards()
    {
        Play("press cnvCardGame/pnlSetPhase(Clone)/imgPlayerCard1", "press " + Change + "pnlCard(Clone)/imgBg",
            "press cnvCardGame/pnlSetPhase(Clone)/imgPlayerCard2", "press " + Change + "pnlCard(Clone)/imgBg",
            "press cnvCardGame/pnlSetPhase(Clone)/btnAccept");
    }

    static bool Ended() { return Host.Find("cnvCardGame/pnlWin(Clone)") != null || Host.Find("cnvCardGame/pnlLose(Clone)") != null; }

    // Round n: each ally that can act does (a skill on the target, the basic attack without energy, or a pass); then it plays out.
    static void Round(int n, string skill, string target)
    {
        WaitFor("\"ROUND #" + n + "\"");
        WaitFor("\"Espera...\"");
        foreach (string ally in new[] { "cubeCardPlayer1", "cubeCardPlayer2" })
        {
            if (!Screen().Contains(ally + "/pointCreation/pnlCharacterStatus(Clone)/txtStatus  \"Espera...\"")) continue;
            Play("click " + ally);
            if (Host.Find("cnvCardGame/pnlCharacterSkills(Clone)") == null) continue;
            if (skill == null) { Play("press cnvCardGame/pnlCharacterSkills(Clone)/btnPass"); continue; }
            bool energy = int.Parse(Shown("cnvCardGame/pnlCharacterSkills(Clone)/lblEnergyStatus").Split(' ')[0]) >= 20;
            Play(energy ? "press " + Skills + skill : "press cnvCardGame/pnlCharacterSkills(Clone)/btnBasicAttack", "click " + target, "press cnvCardGame/pnlConfirmSkill(Clone)/btnAcceptSkill");
        }
        for (int i = 0; i < 600 && !Screen().Contains("\"ROUND #" + (n + 1) + "\"") && !Ended(); i++) Play("wait 0.1");
    }

    static string Screen() { return Program.Screen(); }

    static void WaitFor(string shown)
    {
        for (int i = 0; i < 600 && !Screen().Contains(shown); i++) Play("wait 0.1");
    }

    [Fact]
    public void AWholeMatchIsWonAndPaid()
    {
        Duel();
        Assert.Contains("txtEnemy  \"Dark Knight\"", Screen());
        PickCards();
        for (int round = 1; round <= 10 && !Ended(); round++) Round(round, "pnlSkill(Clone)", "cubeCardEnemy1");
        string screen = Screen();

        Assert.Contains("pnlWin(Clone)/lblDetailsResult  \" + 70\"", screen);
        Assert.Equal(70, Utils.loadDataFile_1_money());
        Assert.Equal(1, Utils.loadDataFile_4_record("002").win);
        Assert.Equal("1", PlayerPrefs.GetString("battle_status"));
        Assert.StartsWith("-- MainVn --", Play("press cnvCardGame/pnlWin(Clone)"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void PassingEveryRoundLosesTheMatch()
    {
        Duel();
        PickCards();
        for (int round = 1; round <= 30 && !Ended(); round++) Round(round, null, null);

        Assert.NotNull(Host.Find("cnvCardGame/pnlLose(Clone)"));
        Assert.Equal(1, Utils.loadDataFile_4_record("002").lose);
        Assert.Equal("0", PlayerPrefs.GetString("result_battle"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AChargingAllyDoesNotHoldUpTheRound()
    {
        Duel();
        PickCards();
        WaitFor("\"Espera...\"");
        Play("click cubeCardPlayer1", "press " + Skills + "pnlSkill(Clone)", "click cubeCardEnemy1", "press cnvCardGame/pnlConfirmSkill(Clone)/btnAcceptSkill",
            "click cubeCardPlayer2", "press " + Skills + "pnlSkill(Clone)#3", "click cubeCardEnemy1", "press cnvCardGame/pnlConfirmSkill(Clone)/btnAcceptSkill");
        WaitFor("\"ROUND #2\"");
        WaitFor("\"Espera...\"");
        Assert.Contains("cubeCardPlayer2/pointCreation/pnlCharacterStatus(Clone)/txtStatus  \"Cargando...\"", Screen());
        Assert.Contains("cubeCardPlayer1/pointCreation/pnlCharacterStatus(Clone)/imgAtt  <fire>", Screen());

        Play("click cubeCardPlayer1", "press cnvCardGame/pnlCharacterSkills(Clone)/btnPass", "wait 3");

        Assert.Contains("PHASE: INTERACT", Screen());
    }

    [Fact]
    public void AnItemIsUsedBesideAChargingAllyAndTheRoundGoesOn()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "001", null, 2);
        Duel();
        PickCards();
        WaitFor("\"Espera...\"");
        Play("click cubeCardEnemy1");
        Assert.DoesNotContain("pnlEnemyArrow", Screen());

        Play("click cubeCardPlayer2", "press " + Skills + "pnlSkill(Clone)#3", "click cubeCardEnemy1", "press cnvCardGame/pnlConfirmSkill(Clone)/btnAcceptSkill",
            "click cubeCardPlayer1", "press " + Skills + "pnlSkill(Clone)", "click cubeCardEnemy1", "press cnvCardGame/pnlConfirmSkill(Clone)/btnAcceptSkill");
        WaitFor("\"ROUND #2\"");
        WaitFor("\"Espera...\"");

        Play("click cubeCardPlayer1", "press cnvCardGame/pnlCharacterSkills(Clone)/btnItems",
            "press cnvCardGame/pnlCharacterSkills(Clone)/pnlItems/listItemsViewport/listItemsContent/pnlInventoryItem(Clone)");
        Assert.Contains("pnlConfirmItem(Clone)/txtSkillDetails  \"Recupera 30 de vida.\"", Screen());
        Play("press cnvCardGame/pnlConfirmItem(Clone)/btnAcceptItem", "press cnvCardGame/pnlConfirmItem(Clone)/btnAcceptItem");
        Assert.Equal(2, Utils.loadDataFile_3_items().Single().quantity);
        Play("click cubeCardPlayer1", "press cnvCardGame/pnlConfirmItem(Clone)/btnAcceptItem", "wait 5");

        Assert.Equal(1, Utils.loadDataFile_3_items().Single().quantity);
        Assert.Contains("PHASE: INTERACT", Screen());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheSetPhaseShowsACardsDetails()
    {
        Duel();
        string screen = Play("press cnvCardGame/pnlSetPhase(Clone)/imgPlayerCard1", "press " + Change + "pnlCard(Clone)#2/btnDetails");

        Assert.Contains("lblCardName  \"Dark Knight\"", screen);
        Assert.Contains("txtSkillName  \"Cargar\"", screen);
    }

    [Fact]
    public void SurrenderAsksAndOnYesLosesOnce()
    {
        Duel();
        PickCards();
        WaitFor("\"Espera...\"");
        Play("click cubeCardPlayer1", "press cnvCardGame/pnlCharacterSkills(Clone)/btnSurrender");
        Play("press cnvCardGame/pnlExitGameMessage(Clone)/btnNo");
        Assert.Null(Host.Find("cnvCardGame/pnlLose(Clone)"));

        Play("click cubeCardPlayer1", "press cnvCardGame/pnlCharacterSkills(Clone)/btnSurrender", "press cnvCardGame/pnlExitGameMessage(Clone)/btnYes");

        Assert.Null(Host.Find("cnvCardGame/pnlLose(Clone)#2"));
        Assert.NotNull(Host.Find("cnvCardGame/pnlLose(Clone)"));
        Assert.Equal(1, Utils.loadDataFile_4_record("002").lose);
        Assert.StartsWith("-- MainVn --", Play("press cnvCardGame/pnlLose(Clone)"));
    }

    [Fact]
    public void AStoryDuelIsReplayedAfterALossAndGoesOnAfterAWin()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "001");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "002");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, "chapter_000", new SaveGameEntity.ChapterData { code = "chapter_000", indexScene = 1, indexDialog = -1, boolCutscene = "1" });
        PlayerPrefs.SetString("currentChapter", "chapter_000");
        Start("MainVn");
        NextUntil("Ahora intentaremos luchar");

        Assert.StartsWith("-- CardGame --", Play("press imgMessage"));
        PickCards();
        WaitFor("\"Espera...\"");
        Play("click cubeCardPlayer1", "press cnvCardGame/pnlCharacterSkills(Clone)/btnSurrender", "press cnvCardGame/pnlExitGameMessage(Clone)/btnYes");
        Assert.StartsWith("-- MainVn --", Play("press cnvCardGame/pnlLose(Clone)"));
        Play("press imgMessage");
        Assert.Equal("Ahora intentaremos luchar", Shown("txtMessage"));
        for (int entry = 0; entry < 2; entry++)
        {
            Play("press cnvVn/btnMap", "press pointCreation/btnLocation(Clone)", "press pointCenterCreation/pnlLocation(Clone)/btnAccept", "press imgMessage");
            Assert.Equal("Ahora intentaremos luchar", Shown("txtMessage"));
        }

        Play("press imgMessage");
        PickCards();
        for (int round = 1; round <= 10 && !Ended(); round++) Round(round, "pnlSkill(Clone)", "cubeCardEnemy1");
        Assert.StartsWith("-- MainVn --", Play("press cnvCardGame/pnlWin(Clone)", "press imgMessage"));

        Assert.Equal("Parece que lo hicistes bien", Shown("txtMessage"));
        Assert.InRange(Utils.loadDataFile_5_completion("chapter_000").completionRate, 1, 5);
    }

    [Fact]
    public void TheSavedGameSpeedAppliesFromTheBattlesStart()
    {
        Start("Menu");
        Play("press cnv/btnSettings", "scroll cnv/pnlSettings(Clone)/scbGameSpeed 1");
        Duel();
        PickCards();
        WaitFor("\"Espera...\"");
        Play("click cubeCardPlayer1", "press " + Skills + "pnlSkill(Clone)", "click cubeCardEnemy1", "press cnvCardGame/pnlConfirmSkill(Clone)/btnAcceptSkill");
        Play("click cubeCardPlayer2", "press cnvCardGame/pnlCharacterSkills(Clone)/btnPass");
        WaitFor("lblHeader  \"Golpe Bryls\"");

        Assert.DoesNotContain("lblHeader  \"Golpe Bryls\"", Play("wait 1.5"));
    }

    [Fact]
    public void TheBattlesSettingsShowAndKeepTheSavedValues()
    {
        Utils.saveDataCode("config_sfx_volume", "30");
        Duel();

        string screen = Play("press cnvCardGame/btnConfig", "scroll cnvCardGame/pnlSettings(Clone)/scbMusic 0.6", "scroll cnvCardGame/pnlSettings(Clone)/scbGameSpeed 1");

        Assert.Contains("lblSfxValue  \"30\"", screen);
        Assert.Contains("lblMusicValue  \"60\"", screen);
        Assert.Contains("lblGameSpeedValue  \"Fast\"", screen);
        Assert.Equal("60", Utils.getSaveDataCode("config_music_volume"));
        Assert.Equal("fast", Utils.getSaveDataCode("config_game_speed"));
    }
}
