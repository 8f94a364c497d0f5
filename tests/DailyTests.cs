/*
 * Drives the daily rewards on a game started at a chosen clock time and moved on by wait commands
 * counted in seconds, reading the text that show prints and PlayerPrefs keys such as DailyDay,
 * NextDailyGive, NextReward and GoldenTime. Some tests write those keys directly to jump to a day
 * or a deadline, and some restart the game to check that a reward once taken stays taken across a
 * boot.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Daily rewards: the login calendar, the 12-hour reward, the shop's daily gift, golden time.</summary>
public class DailyTests
{
    /// <summary>A registered player past onboarding (level 8), back on the main menu.</summary>
    static Game Player(string clock = "2024-05-15T10:00")
    {
        var game = new Game(clock);
        game.Do("wait 10", "set RegWin.NameTxt Rostam", "RegWin.Submit", "wait 3");
        PlayerPrefs.SetInt("OnBoardingLevel", 8);
        // Restarting boots the game again with the onboarding level already stored.
        game.Restart();
        game.Do("wait 10");
        return game;
    }

    /// <summary>
    /// Escape makes the part match literally, and the matches do not overlap.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    [Fact]
    public void TheCalendarGivesTodaysGiftOnceAndTheNextDayTheNext()
    {
        using (var game = Player())
        {
            Assert.Contains("DailyLogin (active)", game.Do("show DailyLogin"));
            game.Do("DailyLogin.CollectDailyReward", "DailyLogin.CloseDaily");
            Assert.Contains("EnergyTxt: \"250\"", game.Do("show GamerDataPanel"));
            game.Restart();
            // After a restart on the same day the calendar stays closed.
            Assert.Contains("DailyLogin (inactive)", game.Do("wait 10", "show DailyLogin"));
            // 86400 seconds is one day, and ActiveMenuBtn is run so the calendar is checked again.
            game.Do("wait 86400", "GuiManager.ActiveMenuBtn");
            string calendar = game.Do("show DailyLogin");
            Assert.Contains("DailyLogin (active)", calendar);
            // Exactly one day must carry the marker text counted here.
            Assert.Equal(1, Count(calendar, "آماده!"));
            game.Do("DailyLogin.CollectDailyReward");
            Assert.Equal(80, game.Data.Profile.gem.GetInt());
            // DailyDay counts the days taken: 2 after the second gift.
            Assert.Equal(2, PlayerPrefs.GetInt("DailyDay"));
        }
    }

    [Fact]
    public void AfterTheThirtiethDayTheCalendarStartsAgainAndMoreThanADayLateResetsTheStreak()
    {
        using (var game = Player())
        {
            game.Do("hide DailyLogin");
            // Day 29 stored means the next gift is the thirtieth, the up37 card.
            PlayerPrefs.SetInt("DailyDay", 29);
            game.Do("open DailyLogin", "DailyLogin.CollectDailyReward", "hide DailyLogin");
            Assert.Contains(game.Data.Profile.MyCards, w => w.Id == "up37");
            // Reopened at once with no wait, the calendar has started over with a single day ready
            // again.
            string calendar = game.Do("open DailyLogin", "show DailyLogin");
            Assert.Equal(1, Count(calendar, "آماده!"));
            game.Do("DailyLogin.CollectDailyReward", "hide DailyLogin");
            // Still the 5 starting cards plus up37, so the first day's gift adds no card.
            Assert.Equal(6, game.Data.Profile.MyCards.Count);
            Assert.Equal(250, game.Data.Profile.Energy.GetInt());
            Assert.Equal(1, PlayerPrefs.GetInt("DailyDay"));
            // More than a day past the next gift: the streak starts from the first day again.
            PlayerPrefs.SetInt("DailyDay", 5);
            // 86401 seconds is one second more than a day past the next gift time.
            PlayerPrefs.SetInt("NextDailyGive", game.Data.NowUnix - 86401);
            game.Do("GuiManager.ActiveMenuBtn");
            // DailyDay drops to 0 and the calendar opens for the first day again.
            Assert.Equal(0, PlayerPrefs.GetInt("DailyDay"));
            Assert.Contains("DailyLogin (active)", game.Do("show DailyLogin"));
        }
    }

    [Fact]
    public void TheTwelveHourRewardIsGivenOnceAndTheNextTwelveHoursStart()
    {
        using (var game = Player())
        {
            // 44000 seconds passes the 43200 seconds of twelve hours.
            game.Do("hide DailyLogin", "GuiManager.ShowShopMenu", "wait 44000");
            Assert.Contains("RewardSystem (active)", game.Do("show RewardSystem"));
            game.Do("RewardSystem.OpenReward");
            Assert.Equal(60, game.Data.Profile.gem.GetInt());
            Assert.Contains("RewardSystem (inactive)", game.Do("show RewardSystem"));
            // 11:59:59 is 43199 seconds, one second short of twelve hours, so the next wait is
            // counted from the moment of opening.
            Assert.Contains("TimeTxt: \"11:59:59\"", game.Do("show LockReward"));
            Assert.Contains("RewardSystem (inactive)", game.Do("wait 600", "show RewardSystem"));
        }
    }

    [Fact]
    public void TheTwelveHourPackIsGivenOnceAndTheNextTwelveHoursStart()
    {
        using (var game = Player())
        {
            // RewardType 3 makes the twelve-hour reward a pack.
            PlayerPrefs.SetInt("RewardType", 3);
            game.Do("hide DailyLogin", "GuiManager.ShowShopMenu", "wait 44000", "RewardSystem.OpenReward", "wait 3");
            Assert.Equal(8, game.Data.Profile.MyCards.Count);
            Assert.Contains("RewardSystem (inactive)", game.Do("show RewardSystem"));
            // Only the prefix is matched because the wait 3 after opening has already taken a few
            // seconds off.
            Assert.Contains("TimeTxt: \"11:59:5", game.Do("show LockReward"));
        }
    }

    [Fact]
    public void TheLastMinuteCountsDownFromOneMinuteNotSixtySeconds()
    {
        using (var game = Player())
        {
            // 61 seconds ahead; the expected text is 01:00, never 00:60.
            PlayerPrefs.SetInt("NextReward", game.Data.NowUnix + 61);
            Assert.Contains("TimeTxt: \"01:00\"", game.Do("LockReward.SetRemainTime", "show LockReward"));
        }
    }

    [Fact]
    public void TheShopGivesItsDailyGiftOnceAndKeepsItUntilTaken()
    {
        using (var game = Player())
        {
            game.Do("hide DailyLogin", "GuiManager.ShowShopMenu");
            ShopController shop = game.Get<ShopController>();
            // The gift's type and amount and the card in element 5 are read once, and none of them
            // may change when the shop is reopened.
            int type = shop.GiftType;
            string gift = shop.GiftCountTxt.text, card = shop.WrestlerShopelement[5].w.Id;
            game.Do("GuiManager.ShowMainMenu", "GuiManager.ShowShopMenu");
            Assert.Equal(type, shop.GiftType);
            Assert.Equal(gift, shop.GiftCountTxt.text);
            Assert.Equal(card, shop.WrestlerShopelement[5].w.Id);
            long coin = game.Data.Profile.coin.GetLong();
            int gem = game.Data.Profile.gem.GetInt(), energy = game.Data.Profile.Energy.GetInt();
            game.Do("ShopController.BuyGift");
            // Which balance grows depends on GiftType: 0 gives coins, 1 gems, 2 energy and 3 a
            // pack of three cards.
            if (type == 0) Assert.Equal(coin + int.Parse(gift), game.Data.Profile.coin.GetLong());
            if (type == 1) Assert.Equal(gem + int.Parse(gift), game.Data.Profile.gem.GetInt());
            if (type == 2) Assert.Equal(energy + int.Parse(gift), game.Data.Profile.Energy.GetInt());
            if (type == 3) Assert.Equal(8, game.Data.Profile.MyCards.Count);
            game.Restart();
            game.Do("wait 10", "hide DailyLogin", "GuiManager.ShowShopMenu");
            // After a restart the button is disabled and the caption shows the bought text, so the
            // gift cannot be taken twice.
            Assert.False(game.Get<ShopController>().GiftBtn.enabled);
            Assert.Equal("خریداری شده", game.Get<ShopController>().GiftPriceCapTxt.text);
        }
    }

    [Fact]
    public void TheShopsDailyRollTurnsWithItsCountdownAnHourBeforeMidnight()
    {
        // Started at 22:50, the wait of 2400 seconds reaches 23:30, past 23:00, and by then the
        // roll is expected to have changed.
        using (var game = Player("2024-05-15T22:50"))
        {
            ShopController shop = game.Get<ShopController>();
            game.Do("hide DailyLogin", "GuiManager.ShowShopMenu");
            string cards = string.Join(",", System.Array.ConvertAll(shop.WrestlerShopelement, e => e.w.Id));
            game.Do("GuiManager.ShowMainMenu", "wait 2400", "GuiManager.ShowShopMenu");
            Assert.NotEqual(cards, string.Join(",", System.Array.ConvertAll(shop.WrestlerShopelement, e => e.w.Id)));
        }
    }

    [Fact]
    public void TheFreePackGiftOpensWithoutCharging()
    {
        using (var game = Player())
        {
            // GiftType is forced to 3 through the set command before buying.
            game.Do("hide DailyLogin", "GuiManager.ShowShopMenu", "set ShopController.GiftType 3", "ShopController.BuyGift");
            Assert.Equal(8, game.Data.Profile.MyCards.Count);
            Assert.True(game.Data.Profile.gem.GetInt() > 50);
        }
    }

    [Fact]
    public void GoldenTimeRunsFromNineToTenAtNightAndIsAnnounced()
    {
        using (var game = Player("2024-05-15T21:10"))
        {
            // GoldenTime is 2 during the golden hour and 1 after it, checked here at 21:10 and
            // then at 22:10.
            Assert.Equal(2, PlayerPrefs.GetInt("GoldenTime"));
            Assert.Contains("زمان طلایی شروع شده", game.Do("show msgctrl"));
            Assert.Contains("ShopCoinTxt: \"120+120\"", game.Do("hide DailyLogin", "GuiManager.ShowShopMenu", "show GuiManager"));
            game.Do("wait 3600");
            Assert.Equal(1, PlayerPrefs.GetInt("GoldenTime"));
        }
    }
}
