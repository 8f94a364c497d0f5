/*
 * Checks the pack flow: a pack in a menu slot, its timer and notification, finishing it early for
 * gems, opening it card by card, buying from the shop, the info window, and the match pack. Most
 * tests start from Player, which builds a game at a fixed clock, sets the onboarding level to 8
 * and restarts. Given reads the amount a pack gave from the analytics line in Do's output, so
 * asserts can follow random rewards. Counts start from 50 gems, 1000 coins and five cards.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Packs: menu slots and their timers, finishing now, opening, the shop, the info window, the match pack.</summary>
public class PackTests
{
    /// <summary>A player past onboarding (level 8), on the main menu.</summary>
    static Game Player()
    {
        // A fixed start clock keeps the pack timers and notification times the same on every run.
        var game = new Game("2024-05-15T10:00");
        game.Do("wait 10");
        PlayerPrefs.SetInt("OnBoardingLevel", 8);
        // The restart comes after the level is set, so the new onboarding level is read as the
        // game loads.
        game.Restart();
        game.Do("wait 10");
        return game;
    }

    /// <summary>What the opened pack gave, from the analytics event it printed ("Gem" or "Coin").</summary>
    static int Given(string printed, string currency = "Gem") =>
        int.Parse(Regex.Match(printed, "Source " + currency + @" (\d+) Pack").Groups[1].Value);

    [Fact]
    public void ASlotPackStartsRunsOutAndOpensIntoTheProfile()
    {
        using (var game = Player())
        {
            game.Do("PackManager.AddPack 0", "Pack.ShowWin");
            // Opening the slot pack starts its timer and schedules exactly one notification, 7190
            // seconds ahead.
            Assert.Single(Regex.Matches(game.Do("PackInfoWin.OpenPack"), @"\[notification\] .* \(in 7190 s\)"));
            // Once 7200 seconds have passed, the timer has run out and ShowWin opens the pack
            // instead of offering to finish it.
            game.Do("wait 7200");
            string opened = game.Do("Pack.ShowWin");
            // The opened pack is removed from the owned packs.
            Assert.Empty(game.Data.Profile.Mypack);
            // Six GiveCard steps go through the pack to its end. It holds three cards, so the
            // total becomes 5 + 3 = 8.
            game.Do("PackOpenController.GiveCard", "PackOpenController.GiveCard", "PackOpenController.GiveCard",
                "PackOpenController.GiveCard", "PackOpenController.GiveCard", "PackOpenController.GiveCard");
            Assert.Contains("RemainCountTxt: \"0\"", game.Do("show PackOpenController"));
            Assert.Equal(8, game.Data.Profile.MyCards.Count);
            string header = game.Do("show GamerDataPanel");
            // The header coin text is built from the coins the pack gave. For example, 45 coins
            // would show "1,045".
            Assert.Contains("CoinTXT: \"1,0" + Given(opened, "Coin") + "\"", header);
            Assert.Contains("GemTXT: \"" + (50 + Given(opened)) + "\"", header);
            // The extra card after a watched video is a new card, shown and added to the profile.
            string extra = game.Do("PackOpenController.GetExtrachoos", "PackOpenController.GiveCard", "show PackOpenController");
            Assert.Equal(9, game.Data.Profile.MyCards.Count);
            Assert.Contains(game.Data.Profile.MyCards[8].MyName, Regex.Match(extra, "\n  CardRoot[^\n]*").Value);
        }
    }

    [Fact]
    public void APackOfMoreThanThreeCardsOpensWholeDuringOnboarding()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            PlayerPrefs.SetInt("OnBoardingLevel", 4);
            // Pack -2 is bought at onboarding level 4. Six GiveCard steps add four cards (5 + 4 =
            // 9), so the whole pack is opened.
            game.Do("PackOpenController.BuyPack -2", "wait 1");
            for (int i = 0; i < 6; i++) game.Do("PackOpenController.GiveCard");
            Assert.Equal(9, game.Data.Profile.MyCards.Count);
        }
    }

    [Fact]
    public void ARestartedGameKeepsTheSlotTimerAndOffersToFinishIt()
    {
        using (var game = Player())
        {
            game.Do("PackManager.AddPack 0", "Pack.OpenPack");
            game.Restart();
            // After the restart, the running slot timer is rescheduled as a single notification.
            Assert.Single(Regex.Matches(game.Do("wait 100"), @"\[notification\]"));
            // Tapping before the time is up opens the finish-now message and leaves the info
            // window closed.
            game.Do("Pack.ShowWin");
            Assert.Contains("msgctrl (active)", game.Do("show msgctrl"));
            Assert.Contains("PackInfoWin (inactive)", game.Do("show PackInfoWin"));
            // Once the timer has run out, the pack opens with its three cards.
            game.Do("wait 7200", "Pack.ShowWin");
            Assert.Equal(8, game.Data.Profile.MyCards.Count);
        }
    }

    [Fact]
    public void FinishingNowChargesTheGemsShown()
    {
        using (var game = Player())
        {
            game.Do("PackManager.AddPack 0", "Pack.OpenPack", "wait 100", "Pack.ShowWin");
            string msg = game.Do("show msgctrl");
            // 100 seconds into the timer, finishing now costs 22 gems. Pressing OK charges them
            // and adds the opened gems: 50 - 22 + given.
            Assert.Contains("PriceTxt: \"22\"", msg);
            int gems = Given(game.Do("msgctrl.OK"));
            Assert.Equal(50 - 22 + gems, game.Data.Profile.gem.GetInt());
            Assert.Equal(8, game.Data.Profile.MyCards.Count);
        }
    }

    [Fact]
    public void AShopPackCostsWhatItsWindowShowsAndTooFewGemsAreRefused()
    {
        using (var game = Player())
        {
            Assert.Contains("PricTxt: \"78\"", game.Do("PackInfoWin.ShowBuyPack 1", "show PackInfoWin"));
            // The shop pack costs 78 gems, and the 50 gems on hand fall short. The refusal message
            // is shown and the gems stay at 50.
            Assert.Contains("الماس شما برای خرید کافی نیست", game.Do("PackInfoWin.BuyPack", "show msgctrl"));
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
            // 600 more gems give 650. After the purchase, the total is 650 - 78 + the gems given,
            // and 5 + 4 = 9 cards.
            EncryptDecrypt.ins.AddGemToServer(600);
            int gems = Given(game.Do("PackInfoWin.ShowBuyPack 1", "PackInfoWin.BuyPack"));
            Assert.Equal(650 - 78 + gems, game.Data.Profile.gem.GetInt());
            Assert.Equal(9, game.Data.Profile.MyCards.Count);
            // The legend pack: its window's price, and the seven cards it lists (l×1, up×3, p×3).
            Assert.Contains("PricTxt: \"569\"", game.Do("PackOpenController.DesableWin", "PackInfoWin.ShowBuyPack 3", "show PackInfoWin"));
            game.Do("PackInfoWin.BuyPack");
            // The legend pack costs 569 gems and adds seven cards: 9 + 7 = 16.
            Assert.Equal(650 - 78 + gems - 569, game.Data.Profile.gem.GetInt());
            Assert.Equal(16, game.Data.Profile.MyCards.Count);
        }
    }

    [Fact]
    public void TheOwnedPacksWindowShowsItsOwnContentsAndTime()
    {
        using (var game = Player())
        {
            // Owned pack 4 lists its own contents (x2, x2 and x1 of three card kinds) and a
            // one-day time.
            string win = game.Do("PackManager.AddPack 4", "Pack.ShowWin", "show PackInfoWin");
            Assert.Contains("بسته فوق افسانه ای", win);
            Assert.Contains("\"x2\" \"کارت فوق افسانه ای\"", win);
            Assert.Contains("\"x2\" \"کارت افسانه ای\"", win);
            Assert.Contains("\"x1\" \"کارت فوق حرفه ای\"", win);
            Assert.Contains("Timetxt: \"1 روز\"", win);
        }
    }

    [Fact]
    public void TheTrainingPackStaysATrainingPackInItsSlot()
    {
        using (var game = Player())
        {
            game.Do("PackManager.AddPack 10");
            game.Restart();
            // Pack 10, kept across a restart, still shows its five-second time.
            Assert.Contains("Timetxt: \"5 ثانیه\"", game.Do("wait 10", "Pack.ShowWin", "show PackInfoWin"));
        }
    }

    [Fact]
    public void TheMatchPackFillsWithMatchesAndOpensAFreeCommonPack()
    {
        using (var game = Player())
        {
            // The stored count of 31 plus one finished match (the challenge window opened and
            // closed, then the end-game window) makes 32/32.
            PlayerPrefs.SetInt("MatchPack", 31);
            game.Restart();
            game.Do("wait 10", "open ChallegeManager", "hide ChallegeManager", "open EndGameWindow");
            Assert.Contains("CountTxt: \"32/32\"", game.Do("show MatchPackPanel"));
            // Opening the full match pack adds three cards and resets the stored count to 0.
            game.Do("MatchPackPanel.Open");
            Assert.Equal(8, game.Data.Profile.MyCards.Count);
            Assert.Equal(0, PlayerPrefs.GetInt("MatchPack"));
        }
    }

    [Fact]
    public void APackThatWouldPassTheCardLimitIsRefusedWithoutCharging()
    {
        using (var game = Player())
        {
            // With the limit set to 8, the three-card pack is refused both on finish-now OK and
            // after its timer. No gems are charged, cards stay at 5 and the pack stays owned.
            game.Do("set EncryptDecrypt.CardCountLimit 8", "PackManager.AddPack 0", "Pack.OpenPack", "wait 100", "Pack.ShowWin");
            Assert.Contains("تعداد کارت بیش از 8", game.Do("msgctrl.OK", "show msgctrl"));
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
            game.Do("wait 7200");
            Assert.Contains("تعداد کارت بیش از 8", game.Do("Pack.ShowWin", "show msgctrl"));
            Assert.Equal(5, game.Data.Profile.MyCards.Count);
            Assert.Single(game.Data.Profile.Mypack);
        }
    }

    [Fact]
    public void AnUltraLegendPackOfFiveCardsIsNotRefusedWhenFiveMoreFit()
    {
        using (var game = Player())
        {
            EncryptDecrypt.ins.AddGemToServer(300);
            // 300 more gems give 350, enough for the 286-gem finish price. With a limit of 11,
            // five cards fit (5 + 5 = 10), so the pack opens and leaves no owned pack.
            game.Do("set EncryptDecrypt.CardCountLimit 11", "PackManager.AddPack 4", "Pack.OpenPack", "wait 100", "Pack.ShowWin");
            Assert.Contains("PriceTxt: \"286\"", game.Do("show msgctrl"));
            game.Do("msgctrl.OK");
            Assert.Equal(10, game.Data.Profile.MyCards.Count);
            Assert.Empty(game.Data.Profile.Mypack);
        }
    }
}
