using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    const string Stock = "canvasMap/pnlInventory(Clone)/pnlStock/listStockViewport/listStockContent/";

    // A save with money, two cards, two items, chapter 1 reached and three stars in the test chapter.
    static void Prepare()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "300");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "101");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "103");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "001", null, 2);
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "i0001", null, 1);
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "1");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, "chapter_000",
            new SaveGameEntity.ChapterData { code = "chapter_000", completionRate = 3, indexDialog = -1 });
    }

    [Fact]
    public void TheUnlockedChaptersShowAndAPopupWithItsStars()
    {
        Prepare();
        Start("Map");

        string screen = Play("press pointCreation/btnLocation(Clone)");

        Assert.Contains("txtLocation  \"Emboscada\"", screen);
        Assert.DoesNotContain("\"Los Cuts\"", screen);
        Assert.Contains("pnlLocation(Clone)/txtChapter  \"Capitulo de prueba\"", screen);
        Assert.Contains("txtLevel  \"Level 0\"", screen);
        Assert.Contains("txtCharacters  \"Bryls, Dark Knight\"", screen);
        Assert.Contains("pnlStars/star3", screen);
        Assert.DoesNotContain("pnlStars/star4", screen);
        Assert.DoesNotContain("pnlLocation", Play("press pointCenterCreation/pnlLocation(Clone)/btnCancel"));
    }

    [Fact]
    public void AcceptPlaysTheCutsceneTheFirstTimeOnly()
    {
        Start("Map");

        Assert.StartsWith("-- Cutscene --", Play("press pointCreation/btnLocation(Clone)", "press pointCenterCreation/pnlLocation(Clone)/btnAccept"));
        Assert.Equal("chapter_000", PlayerPrefs.GetString("currentChapter"));
        Start("Map");
        Assert.StartsWith("-- MainVn --", Play("press pointCreation/btnLocation(Clone)", "press pointCenterCreation/pnlLocation(Clone)/btnAccept"));
    }

    [Fact]
    public void TheInventoryListsMoneyCardsAndItemsAndACardsDetails()
    {
        Prepare();
        Start("Map");

        string screen = Play("press canvasMap/pnlMapMenu/btnInventory", "press " + Stock + "pnlInventoryCard(Clone)#2",
            "press canvasMap/pnlInventory(Clone)/pnlCurrentCharacter/btnDetails");

        Assert.Contains("lblMoney  \"$300\"", screen);
        Assert.Contains("pnlInventoryCard(Clone)/txtCardName  \"Mercenario\"", screen);
        Assert.Contains("pnlCurrentCharacter/txtSell  \"$150\"", screen);
        Assert.Contains("pnlCardDetails(Clone)/pnlAtt/lblAtt  \"Thunder\"", screen);
        Assert.Contains("txtSkillName  \"Intimidar\"", screen);

        screen = Play("press canvasMap/pnlInventory(Clone)/btnItems");
        Assert.Contains("pnlInventoryItem(Clone)/txtItemQuantity  \" x 2\"", screen);
        Assert.Contains("pnlInventoryItem(Clone)#2/txtItemName  \"Roca 1\"", screen);
        Assert.Contains("pnlInventoryItem(Clone)#2/txtItemType  \"Important\"", screen);
    }

    [Fact]
    public void SellingACardAsksAndOnYesPaysHalfItsPrice()
    {
        Prepare();
        Start("Map");
        string sell = "press canvasMap/pnlInventory(Clone)/pnlCurrentCharacter/btnSell";

        string screen = Play("press canvasMap/pnlMapMenu/btnInventory", "press " + Stock + "pnlInventoryCard(Clone)#2", sell);
        Assert.Contains("lblHeader  \"Vender 'Elegante' por $150 ?\"", screen);
        Play("press canvasMap/pnlConfirmMessage(Clone)/btnNo");
        Assert.Equal(new[] { "101", "103" }, Utils.loadDataFile_2_cards());

        Play(sell, "press canvasMap/pnlConfirmMessage(Clone)/btnYes");
        Assert.Equal(new[] { "101" }, Utils.loadDataFile_2_cards());
        Assert.Equal(450, Utils.loadDataFile_1_money());
    }

    [Fact]
    public void TheMapMenuLeadsToShopMinigameSettingsAndMenu()
    {
        Start("Map");
        Assert.DoesNotContain("pnlMapMenu/btnShop", Play("press canvasMap/pnlMapMenu/btnHideMapMenu"));
        Assert.StartsWith("-- Shop --", Play("press canvasMap/btnShowMapMenu", "press canvasMap/pnlMapMenu/btnShop"));
        Start("Map");
        Assert.StartsWith("-- MiniJuego3 --", Play("press canvasMap/pnlMapMenu/btnMinijuego"));
        Start("Map");

        string screen = Play("press canvasMap/pnlMapMenu/btnConfig", "scroll canvasMap/pnlSettings(Clone)/scbMusic 0.25");

        Assert.Contains("lblMusicValue  \"25\"", screen);
        Assert.StartsWith("-- Menu --", Play("press canvasMap/pnlSettings(Clone)/imgReturnMenu"));
    }
}
