/*
 * Drives the "Shop" scene from its greeting and money label, through typed chat with the
 * shopkeeper, to buying cards and leaving to the Map. Two extra-code entries each open a get-item
 * panel, and the granted card and item are checked in the save file and in the map inventory. A
 * second test seeds money and an owned card, then checks the owned, too-expensive and affordable
 * cases of a purchase. The test checks each purchase through both the screen dump and the save
 * file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// This is the path prefix of the stock list; sale cards appear there as
    /// pnlItemSaleCard(Clone), with #2 and #3 for the later siblings.
    /// </summary>
    const string Stock = "cnvShop/pnlBuyCard(Clone)/pnlStock/listStockViewport/listStockContent/";

    [Fact]
    public void TheShopkeeperGreetsAnswersAndGivesAnExtraCodesItem()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "250");
        Start("Shop");
        // The shop prints money as "$ " with a space, unlike the "$0" shown on the map.
        Assert.Contains("cnvShop/lblMoney  \"$ 250\"", Play());
        Assert.Equal("Buenos dias!", Shown("cnvShop/imgMessage/lblMessage"));

        Play("press cnvShop/btnInteractuar", "type cnvShop/txtInput ");
        Assert.DoesNotContain("btnInputSend", Play());
        Assert.Contains("btnInputSend", Play("type cnvShop/txtInput hola"));
        string screen = Play("press cnvShop/btnInputSend");
        Assert.Contains("lblMessage  \"hola que tal?\"", screen);
        // While answering, the vendor face sprite switches to one whose name starts with
        // shopkeeper_face_.
        Assert.Contains("cnvShop/imgVendorFace  <shopkeeper_face_", screen);
        // The reply must be gone after 3 s.
        Assert.DoesNotContain("lblMessage", Play("wait 3"));

        Play("type cnvShop/txtInput extra code:23434243123", "press cnvShop/btnInputSend");
        Assert.Equal("Elemento", Shown("cnvShop/pnlGetItem(Clone)/lblItemName"));
        Play("press cnvShop/pnlGetItem(Clone)/btnAccept", "type cnvShop/txtInput extra code:12343434113", "press cnvShop/btnInputSend");
        Assert.Equal("Mercenario", Shown("cnvShop/pnlGetItem(Clone)/lblItemName"));
        Assert.Equal(new[] { "101" }, Utils.loadDataFile_2_cards());
        // After exiting, a 1 s wait lets the game reach the Map before its inventory button is
        // pressed.
        Play("press cnvShop/pnlGetItem(Clone)/btnAccept", "press cnvShop/btnExit", "wait 1", "press canvasMap/pnlMapMenu/btnInventory");
        Assert.Contains("pnlInventoryItem(Clone)/txtItemName  \"Elemento\"", Play("press canvasMap/pnlInventory(Clone)/btnItems"));
    }

    [Fact]
    public void ACardIsBoughtOnceWithEnoughMoney()
    {
        // 280 money with card "101" already owned sets up all three purchase cases.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "280");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "101");
        Start("Shop");

        string screen = Play("press cnvShop/btnBuy");
        Assert.Contains("pnlItemSaleCard(Clone)/txtItemCardName  \"Mercenario\"", screen);
        Assert.Contains("pnlItemSaleCard(Clone)#2/txtItemCardName  \"Templario\"", screen);
        Assert.Contains("pnlItemSaleCard(Clone)#3/txtItemCardMoney  \"$300\"", screen);

        // Pressing the owned first card must show "Ya comprado.", and pressing the message panel
        // closes it.
        Assert.Contains("lblDetails  \"Ya comprado.\"", Play("press " + Stock + "pnlItemSaleCard(Clone)"));
        Play("press cnvShop/pnlMessage(Clone)");
        // The third card costs $300, more than 280, so buying it shows "No suficiente dinero."
        // while its details show name, skill and weight 4.
        screen = Play("press " + Stock + "pnlItemSaleCard(Clone)#3", "press cnvShop/pnlBuyCard(Clone)/btnBuyCurrentSale");
        Assert.Contains("imgCurrentSale/txtName  \"Elegante\"", screen);
        Assert.Contains("txtSkillName  \"Intimidar\"", screen);
        Assert.Contains("lblDetails  \"No suficiente dinero.\"", screen);
        Assert.Contains("pnlWeight/pnlWeight4", screen);

        screen = Play("press cnvShop/pnlMessage(Clone)", "press " + Stock + "pnlItemSaleCard(Clone)#2", "press cnvShop/pnlBuyCard(Clone)/btnBuyCurrentSale",
            "press cnvShop/pnlBuyCard(Clone)/btnBuyCurrentSale");
        Assert.Contains("pnlWeight/pnlWeight3", screen);
        Assert.DoesNotContain("pnlWeight/pnlWeight4", screen);
        Play("press cnvShop/pnlConfirmMessage(Clone)/btnYes", "press cnvShop/pnlConfirmMessage(Clone)/btnYes");
        Assert.Equal(new[] { "101", "102" }, Utils.loadDataFile_2_cards());
        // Money falls from 280 to 30, so the second card cost 250, and "102" is stored after
        // "101".
        Assert.Equal(30, Utils.loadDataFile_1_money());
        Assert.Contains("cnvShop/lblMoney  \"$ 30\"", Play());
    }

    [Fact]
    public void LeavingSaysGoodbyeAndGoesToTheMap()
    {
        Start("Shop");

        Play("press cnvShop/btnExit");

        // The goodbye message shows at once, and the switch to the Map only after a 1 s wait.
        Assert.Equal("Regrese nuevamente", Shown("cnvShop/imgMessage/lblMessage"));
        Assert.StartsWith("-- Map --", Play("wait 1"));
    }
}
