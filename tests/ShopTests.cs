/*
 * Checks the shop, the rate prompt, sounds, the top bar and the saved best scores through
 * GameScene commands, reading the UI by finding objects by name. The last test runs the built
 * program as a separate dotnet process with its own prefs file, so a purchase can be checked
 * across two starts.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Coins are added after Scenes.New, because its prefs reset would otherwise clear them.
    /// </summary>
    static GameScene SceneWithCoins(int coins)
    {
        GameScene scene = Scenes.New();
        TemplateHelpers.CoinsPurchased(coins);
        return scene;
    }

    [Fact]
    public void BuysAnAffordableSlicerChoosesItAndDealsItNextRun()
    {
        GameScene scene = SceneWithCoins(70);
        scene.Execute("page Shop");
        Assert.Equal("70", GameObject.Find("CoinsLabel").GetComponent<Text>().text);

        // Tab 1 shows View1, which holds Slicer1. Buying gold takes 70 coins down to 20, so it
        // costs 50.
        scene.Execute("send Tabs Clicked 1");
        string bought = scene.Execute("send Slicer1 Clicked");
        Assert.Contains("coins=20 ", bought);
        Assert.Contains("slicer=gold ", bought);
        Assert.Equal("20", GameObject.Find("CoinsLabel").GetComponent<Text>().text);

        scene.Execute("play twin");
        Assert.Equal("gold", scene.Token().UniqueId);
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndAnOwnedSlicerIsChosen()
    {
        GameScene scene = SceneWithCoins(20);
        scene.Execute("page Shop");
        scene.Execute("send Tabs Clicked 1");
        // With only 20 coins the click leaves the coins as they are and chooses no slicer, which
        // the state line shows as slicer=-.
        string refused = scene.Execute("send Slicer1 Clicked");
        Assert.Contains("coins=20 ", refused);
        Assert.Contains("slicer=- ", refused);
        Assert.False(Helpers.isItemUnlocked("gold"));

        // Once the slicer is owned, a click chooses it for free, and a second click still charges
        // nothing.
        Helpers.UnlockItem("gold");
        Assert.Contains("slicer=gold ", scene.Execute("send Slicer1 Clicked"));
        Assert.Contains("coins=20 ", scene.Execute("send Slicer1 Clicked"));
    }

    [Fact]
    public void TabsSwitchAndTheShopIsLeftByButtonAndBackKey()
    {
        GameScene scene = Scenes.New();
        scene.Execute("page Shop");
        Assert.NotNull(GameObject.Find("View0"));
        Assert.Null(GameObject.Find("View1"));

        scene.Execute("send Tabs Clicked 1");
        Assert.Null(GameObject.Find("View0"));
        Assert.NotNull(GameObject.Find("View1"));
        // The tab for the view on show cannot be clicked.
        Assert.False(GameObject.Find("View1Tab").GetComponent<Button>().interactable);

        Assert.Contains("page=MainMenu ", scene.Execute("send Shop BackClicked"));
        scene.Execute("page Shop");
        Assert.Contains("page=MainMenu ", scene.Execute("key escape"));
        scene.Execute("page Shop");
        // Get goes to the Purchase page and removes the Shop object from the scene.
        Assert.Contains("page=Purchase ", scene.Execute("send Shop GetClicked"));
        Assert.Null(GameObject.Find("Shop"));
    }

    [Fact]
    public void RatePromptShowsAfterTheThirdRunUntilLaterAndRateOpensTheStore()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play twin");

        scene.game.FinishGame("test");
        scene.game.FinishGame("test");
        // wait 0 lets the scene update so the state line catches up. The prompt appears on the
        // third finish, not the second.
        Assert.Contains("rate=hidden ", scene.Execute("wait 0"));
        scene.game.FinishGame("test");
        Assert.Contains("rate=shown ", scene.Execute("wait 0"));

        // Later hides the prompt, and the next two finishes keep it hidden.
        Assert.Contains("rate=hidden ", scene.Execute("send Rate Later"));
        scene.game.FinishGame("test");
        scene.game.FinishGame("test");
        Assert.Contains("rate=hidden ", scene.Execute("wait 0"));
        scene.game.FinishGame("test");

        scene.Execute("platform android");
        // On Android, Rate opens the Play store link and hides the prompt, and three more finishes
        // do not bring it back.
        string rated = scene.Execute("send Rate Rate");
        Assert.Contains("url=https://play.google.com/", rated);
        Assert.Contains("rate=hidden ", rated);
        for (int i = 0; i < 3; i++)
            scene.game.FinishGame("test");
        Assert.Contains("rate=hidden ", scene.Execute("wait 0"));
    }

    [Fact]
    public void NoSlicerSoundsWithSoundOff()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play perfect");
        scene.Execute("tap");
        // One tap plays the slicer sound once. With sound off, neither the tap nor the drag adds
        // to that count.
        Assert.Contains("sound=on(played 1)", scene.Execute("wait 0"));

        scene.Execute("sound off");
        scene.Execute("tap");
        scene.Execute("drag 0.5 -2.3");
        Assert.Contains("sound=off(played 1)", scene.Execute("wait 0"));
    }

    [Fact]
    public void TopBarFollowsScoreLivesPerfectsAndTheBest()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play twin");
        Scenes.PlaceBalls(scene, new Vector3(-1f, 0f));
        scene.game.board.Cut(new Vector3(-0.5f, 2.671875f), new Vector3(-0.5f, -2.671875f));
        scene.Execute("wait 1.5");
        // After the level the twin board has two balls. Placing both on the drag's path makes the
        // blade hit cost one of the three lives.
        Scenes.PlaceBalls(scene, new Vector3(0.5f, 0f), new Vector3(0.5f, 0f));
        scene.Execute("drag 0.5 -2");
        scene.Execute("wait 0.5");

        Assert.Equal("1", GameObject.Find("Score").GetComponent<Text>().text);
        int lit = 0;
        for (int i = 0; i < 3; i++)
            lit += GameObject.Find("Life" + i).GetComponent<Image>().sprite == scene.game.ballImage ? 1 : 0;
        Assert.Equal(2, lit);
        Assert.True(GameObject.Find("Perfect0").GetComponent<Animator>().GetBool("State"));
        Assert.False(GameObject.Find("Perfect1").GetComponent<Animator>().GetBool("State"));
        Assert.NotNull(GameObject.Find("Crown"));

        // The crown is on show during this run and is gone once the run is finished.
        scene.game.FinishGame("test");
        scene.Execute("wait 0.1");
        Assert.Null(GameObject.Find("Crown"));
    }

    [Fact]
    public void BestScoreIsKeptForEachMode()
    {
        Scenes.New();
        Helpers.SetCurrentMode("twin");
        TemplateHelpers.lastScore = 5;
        // A lower score after a higher one leaves twin's best at 5, and perfect keeps a best of
        // its own.
        TemplateHelpers.lastScore = 3;
        Helpers.SetCurrentMode("perfect");
        TemplateHelpers.lastScore = 2;

        Assert.Equal(5, TemplateHelpers.GetHighScore("twin"));
        Assert.Equal(2, TemplateHelpers.GetHighScore("perfect"));
    }

    [Fact]
    public void SavedCoinsBuyASlicerInTheStartAndTheChoiceLasts()
    {
        string prefs = Path.GetTempFileName();
        // Sixty saved coins pay 50 for the gold slicer, which leaves 10.
        File.WriteAllText(prefs, "COINS=60\n");

        string bought = Start(prefs, "page Shop\nsend Tabs Clicked 1\nsend Slicer1 Clicked\n");
        // Removing best=0 puts coins and slicer side by side, so the check matches.
        Assert.Contains("coins=10 slicer=gold", bought.Replace("best=0 ", ""));
        // A second start with no commands reads the same file, which shows that both coins and
        // slicer were saved.
        Assert.Contains("coins=10 best=0 slicer=gold", Start(prefs, "").Trim());
        File.Delete(prefs);
    }

    // Runs the start as a user does, with the commands on its input; gives its last line.
    static string Start(string prefs, string commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The child process finds its prefs through this variable, so both starts share one file.
        info.Environment["PLAYERPREFS"] = prefs;

        using Process start = Process.Start(info);
        start.StandardInput.Write(commands);
        // Closing input tells the program that no more commands are coming.
        start.StandardInput.Close();
        // All output is read before WaitForExit, so a full output pipe cannot stall the child
        // while the test waits for it to exit.
        string[] lines = start.StandardOutput.ReadToEnd().Trim().Split('\n');
        start.WaitForExit();
        return lines[lines.Length - 1];
    }
}
