/*
 * Checks how Utils save slots merge repeated writes. Money adds signed amounts and the current
 * chapter only rises. Cards and list codes stay unique, and item quantities add up and are removed
 * at zero. Records and chapter completions with the same code are replaced rather than repeated.
 * The third argument of saveDataFile carries an entity for object slots, and the fourth a signed
 * quantity.
 */
using System.Linq;
using Xunit;

public class SaveFileTests : GameTest
{
    [Fact]
    public void MoneyAddsUpAndTheCurrentChapterOnlyRises()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "100");
        // Money writes add: 100 + (-30) = 70.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "-30");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "2");
        // Writing chapter 1 after chapter 2 must be ignored, so 2 stays.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_6_CURRENT_CHAPTER, "1");

        Assert.Equal(70, Utils.loadDataFile_1_money());
        Assert.Equal(2, Utils.loadDataFile_6_current_chapter());
    }

    [Fact]
    public void CardsAreOwnedOnceAndRemoved()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "001");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "002");
        // Adding "001" again must not duplicate it, because the -1 on the next line then removes
        // the only copy and leaves just "002".
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "001");
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, "001", null, -1);

        Assert.Equal(new[] { "002" }, Utils.loadDataFile_2_cards());
    }

    [Fact]
    public void AListCodeKeepsEachElementAddedOnce()
    {
        Utils.saveDataAddElementToListCode("list", "a");
        Utils.saveDataAddElementToListCode("list", "b");
        // Adding "a" again keeps a single "a" in its first position.
        Utils.saveDataAddElementToListCode("list", "a");

        Assert.Equal(new[] { "a", "b" }, Utils.getSaveDataGetListCode("list"));
    }

    [Fact]
    public void ItemQuantitiesGoUpAndDownToRemoval()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "i0001", null, 2);
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "i0002", null, 1);
        // The quantities for "i0001" add up: 2 + 1 = 3.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "i0001", null, 1);
        Assert.Equal(3, Utils.loadDataFile_3_items().Single(i => i.code == "i0001").quantity);

        // Subtracting 3 brings "i0001" to 0, and the entry is removed rather than kept at zero.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, "i0001", null, -3);
        Assert.Equal(new[] { "i0002" }, Utils.loadDataFile_3_items().Select(i => i.code));
    }

    [Fact]
    public void ARecordAndACompletionAreReplacedNotRepeated()
    {
        var record = new SaveGameEntity.CharacterData { code = "1001", win = 1 };
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_4_RECORD, "1001", record);
        record.win = 2;
        record.lose = 1;
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_4_RECORD, "1001", record);

        var chapter = new SaveGameEntity.ChapterData { code = "chapter_0000", completionRate = 1, boolCutscene = "1" };
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, "chapter_0000", chapter);
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, "chapter_0000",
            new SaveGameEntity.ChapterData { code = "chapter_0000", completionRate = 4, indexScene = 1 });

        Assert.Single(Utils.loadDataFile_4_record());
        Assert.Equal((2, 1), (Utils.loadDataFile_4_record("1001").win, Utils.loadDataFile_4_record("1001").lose));
        SaveGameEntity.ChapterData saved = Utils.loadDataFile_5_completion("chapter_0000");
        Assert.Equal((4, 1, "1"), (saved.completionRate, saved.indexScene, saved.boolCutscene));
        Assert.Single(Utils.loadDataFile_5_completionList());
    }
}
