/*
 * Drives a fresh Game through text commands passed to Do, then reads the text Do returns, the live
 * components and the saved profile, to check a new player's boot, name registration and what
 * survives a restart. Each test builds its own Game inside a using block, so nothing carries over
 * between tests. Each test starts with "wait 10" so booting finishes before anything is read.
 */
using UnityEngine;
using Xunit;

/// <summary>Boot, registration and the profile kept across a restart.</summary>
public class ProfileTests
{
    [Fact]
    public void ANewPlayerBootsToTheMainMenuWithTheHeaderAndTheServersConfig()
    {
        using (var game = new Game())
        {
            string header = game.Do("wait 10", "show GamerDataPanel");
            // A new profile starts at 1,000 coins and 50 gems, and the header shows the coin count
            // with a thousands separator.
            Assert.Contains("CoinTXT: \"1,000\"", header);
            Assert.Contains("GemTXT: \"50\"", header);
            Assert.True(game.Get<GuiManager>().MainMenu.activeSelf);
            Assert.Contains("RegWin (active)", game.Do("show RegWin"));
            Assert.Equal("takhti", EncryptDecrypt.ins.GardanReward);
            Assert.Equal(Segmenation.MyType.Free, Segmenation.ins.MySegment);
        }
    }

    [Fact]
    public void AShortNameKeepsSubmitHiddenAndALongerOneIsSavedWithItsLogo()
    {
        using (var game = new Game())
        {
            Assert.Contains("SumbitBtn (inactive)", game.Do("wait 10", "show RegWin"));
            // A three-letter name still leaves the submit button inactive, while the six-letter
            // "Rostam" below makes it active.
            game.Do("set RegWin.NameTxt Ali", "RegWin.CheckName");
            Assert.Contains("SumbitBtn (inactive)", game.Do("show RegWin"));
            // Sel 2 picks the logo that is later stored as LogoId 2.
            game.Do("set RegWin.NameTxt Rostam", "RegWin.Sel 2", "RegWin.CheckName");
            Assert.DoesNotContain("SumbitBtn (inactive)", game.Do("show RegWin"));
            // The wait after Submit lets the save finish before the profile is read.
            game.Do("RegWin.Submit", "wait 3");
            Assert.Equal("Rostam", game.Data.Profile.name.GetString());
            Assert.Equal(2, game.Data.Profile.LogoId.GetInt());
            Assert.Contains("RegWin (inactive)", game.Do("show RegWin"));
            Assert.Contains("NameTxt: \"Rostam\"", game.Do("show GamerDataPanel"));
        }
    }

    [Fact]
    public void TheProfileComesBackAfterARestart()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "set RegWin.NameTxt Rostam", "RegWin.Sel 3", "RegWin.Submit", "wait 3");
            // These calls go straight to the singleton rather than through Do, and they add to the
            // starting balances.
            EncryptDecrypt.ins.AddCoinToServer(250);
            EncryptDecrypt.ins.AddGemToServer(7);
            game.Restart();
            game.Do("wait 10");
            Assert.Equal("Rostam", game.Data.Profile.name.GetString());
            Assert.Equal(3, game.Data.Profile.LogoId.GetInt());
            // Traced: 1,000 starting coins plus 250 gives 1250, and 50 starting gems plus 7 gives
            // 57.
            Assert.Equal(1250, game.Data.Profile.coin.GetLong());
            Assert.Equal(57, game.Data.Profile.gem.GetInt());
            Assert.Equal(5, game.Data.Profile.MyCards.Count);
            Assert.Contains("RegWin (inactive)", game.Do("show RegWin"));
        }
    }
}
