/*
 * Checks that money and unlock flags written by SavegamesHandler are read back when the game
 * starts again through Playing(). Both tests run from the shared Play base, with a save folder of
 * their own, and read the save file's lines by index.
 */
using System.IO;
using MelsaVex.VRSystem;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void MoneyAndUnlocksAreSavedAndReadBack()
    {
        Playing();
        Run("wait 0.1");
        SavegamesHandler.Singleton.parameters.playerMoney = 1234;
        SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[7] = 1;
        SavegamesHandler.Singleton.SaveConfig();

        Playing();
        Assert.Equal(1234, SavegamesHandler.Singleton.parameters.playerMoney);
        Assert.Equal(1, SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[7]);
        Assert.Equal("1234$", Text("MoneyScore"));
    }

    [Fact]
    public void UnreadableLinesReadAsZeroAndTheFirstFourWeaponsAreForced()
    {
        Playing();
        string[] lines = File.ReadAllLines(SaveFile);
        lines[0] = "lots";
        lines[1] = lines[2] = "0";
        lines[5] = "1";
        lines[9] = "x";
        File.WriteAllLines(SaveFile, lines);

        Playing();
        var saved = SavegamesHandler.Singleton.parameters;
        Assert.Equal(0, saved.playerMoney);
        Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0 }, saved.listOfItemsToUnlock.GetRange(0, 9));
        Assert.Equal("0", File.ReadAllLines(SaveFile)[0]);
    }
}
