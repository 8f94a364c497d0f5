/*
 * Drives the game through scripted commands to check offers and real-money purchases, rewarded-ad
 * rewards and limits, the rate prompt and the follow rewards. Each test builds a Game, lets it
 * settle with "wait" steps and sends commands through Do. It then reads back the text Do returns,
 * PlayerPrefs keys, or the profile's amounts. Purchases come back unpaid unless a test calls
 * Store.AnswerPaid(true). Because that setting is held on the Store type rather than on one game,
 * each such test resets it in a finally block. The asserts imply a starting profile of 50 gems,
 * 1000 coins, 150 energy and five cards.
 */
using UnityEngine;
using Xunit;

/// <summary>Offers and purchases, rewarded ads, rating, social and referral.</summary>
public class OffersTests
{
    /// <summary>
    /// The main menu's offer window. Tests compare it with the command target SpecialOffer#0 and
    /// read its texts directly.
    /// </summary>
    static SpecialOffer MenuOffer(Game game) => game.Get<OfferManager>().MenuSpecialOffer;

    [Fact]
    public void TheMenuShowsTheCardOfferThenTheStarterOfferWithContentsAndASevenDayCountdown()
    {
        using (var game = new Game())
        {
            // The first ShowMainMenuOffer call brings up the card offer. Its timer reads "2d 23h"
            // because three days less the few seconds already waited shows as two days and 23
            // hours.
            string card = game.Do("wait 10", "OfferManager.ShowMainMenuOffer", "wait 5", "show SpecialOffer#0");
            Assert.Contains("NowPriceTxt: \"49,900\"", card);
            Assert.Contains("OfferTimeTxt: \"2d 23h\"", card);
            // After the card window is hidden, a second call moves on to the starter offer. The
            // asserts check its 500 gems, its price, at least two card slots (index 1 exists) and
            // a seven-day timer shown as "6d 23h".
            game.Do("hide SpecialOffer#0", "OfferManager.ShowMainMenuOffer", "wait 5");
            string starter = game.Do("show SpecialOffer#0");
            Assert.Contains("GemTxt: \"500\"", starter);
            Assert.Contains("NowPriceTxt: \"14,900\"", starter);
            Assert.Contains("AllCardRoot[1]: ", starter);
            Assert.Contains("OfferTimeTxt: \"6d 23h\"", starter);
        }
    }

    [Fact]
    public void TheShopsCopyOfTheStarterOfferWithoutATimerShowsItsAmounts()
    {
        using (var game = new Game())
        {
            game.Do("wait 10");
            // Level 8 puts the player past onboarding before the shop opens.
            PlayerPrefs.SetInt("OnBoardingLevel", 8);
            SpecialOffer shop = game.Get<OfferManager>().ShopSpecialOffer;
            // The shop's copy of the window may have no timer object of its own.
            shop.TimeObj = null;
            game.Do("GuiManager.ShowShopMenu", "wait 2");
            // The gem amount is still filled in although the timer is null, so writing the amounts
            // must not depend on the timer object.
            Assert.Equal("500", shop.GemTxt.text);
        }
    }

    [Fact]
    public void ANewOfferAfterTheFirstLastsSevenDaysAndTheCardOfferThreeNotTwiceThat()
    {
        using (var game = new Game())
        {
            // Two calls step past the card offer to the starter offer. Several tests below use the
            // same sequence.
            game.Do("wait 10", "OfferManager.ShowMainMenuOffer", "OfferManager.ShowMainMenuOffer", "wait 5");
            // Both offers run out (a shift of the stored end times stands in for the days passing).
            PlayerPrefs.SetInt("SpecialOfferSetTime", LocalDataCtrl.ins.NowUnix - 1);
            PlayerPrefs.SetInt("CardOfferSetTime", LocalDataCtrl.ins.NowUnix - 1);
            // Once both have expired, the chain moves on. The special offer becomes Welcome2 with
            // a fresh seven-day timer, and the card offer restarts at three days, not six.
            game.Do("OfferManager.ShowMainMenuOffer", "OfferManager.ShowMainMenuOffer", "wait 5");
            Assert.Equal("Welcome2", PlayerPrefs.GetString("LastSpecialOffer"));
            Assert.Equal("6d 23h", MenuOffer(game).OfferTimeTxt.text);
            Assert.Equal("2d 23h", game.Get<OfferManager>().MenuCardOffer.OfferTimeTxt.text);
        }
    }

    [Fact]
    public void ABuyTapEndsUnpaidWithTheMessageAndNoGrant()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "OfferManager.ShowMainMenuOffer", "OfferManager.ShowMainMenuOffer", "wait 5");
            // The buy command is sent to SpecialOffer#0, so that name must resolve to this very
            // window and not to the shop's copy.
            Assert.Same(MenuOffer(game), game.Player.Find("SpecialOffer#0"));
            // With the default unpaid answer, the store prints "not paid" and the message box
            // shows its failure caption. Gems, cards and StarterBuyed must stay at 50, 5 and "NO".
            string said = game.Do("SpecialOffer#0.BuyOffer", "wait 5");
            Assert.Contains("[store] purchase of Starter: not paid", said);
            Assert.Contains("Caption: \"خرید انجام نشد\"", game.Do("show msgctrl"));
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
            Assert.Equal(5, game.Data.Profile.MyCards.Count);
            Assert.Equal("NO", PlayerPrefs.GetString("StarterBuyed", "NO"));
        }
    }

    [Fact]
    public void APaidStarterIsGrantedOnceRecordedOnTheServerAndTheChainMovesOn()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "OfferManager.ShowMainMenuOffer", "OfferManager.ShowMainMenuOffer", "wait 5");
            // The paid answer is switched on only for the buy call and is restored in finally.
            // Otherwise a failing assert would leave purchases paid for every later test.
            Store.AnswerPaid(true);
            try
            {
                Assert.Contains("[store] purchase of Starter: paid", game.Do("SpecialOffer#0.BuyOffer", "wait 5"));
            }
            finally
            {
                Store.AnswerPaid(false);
            }
            // The grant works out as 50 + 500 = 550 gems, 1000 + 5000 = 6000 coins, 150 + 2500 =
            // 2650 energy and 5 + 2 = 7 cards. These match the amounts passed to BuySpecailOffer
            // just below.
            Assert.Equal(550, game.Data.Profile.gem.GetInt());
            Assert.Equal(6000, game.Data.Profile.coin.GetLong());
            Assert.Equal(2650, game.Data.Profile.Energy.GetInt());
            Assert.Equal(7, game.Data.Profile.MyCards.Count);
            Assert.Equal("Yes", PlayerPrefs.GetString("StarterBuyed"));
            // A second grant of the same purchase finds no receipt.
            EncryptDecrypt.ins.BuySpecailOffer(500, 5000, 2500, "Starter");
            Assert.Equal(550, game.Data.Profile.gem.GetInt());
            // Bought, the offer is replaced at once by the next one up the chain.
            game.Do("OfferManager.ShowMainMenuOffer", "OfferManager.ShowMainMenuOffer", "wait 5");
            // After Starter comes UL_offer3, shown without waiting for the old timer to run out.
            Assert.Equal("UL_offer3", PlayerPrefs.GetString("LastSpecialOffer"));
            // After a restart, the segment worked out from the recorded purchase is Fish.
            game.Restart();
            game.Do("wait 10");
            Assert.Equal(Segmenation.MyType.Fish, Segmenation.ins.MySegment);
        }
    }

    [Fact]
    public void TheSegmentCountsEachPurchaseAtThePriceItsOfferShows()
    {
        using (var game = new Game())
        {
            game.Do("wait 10");
            Store.AnswerPaid(true);
            try
            {
                // The player makes two M_Offer2 purchases and one GEM1500 purchase. SegmentAction
                // then totals them into PurchaseValue 239700, which places the player in BigFish.
                game.Do("InAppStore.purchaseProduct M_Offer2", "InAppStore.purchaseProduct M_Offer2", "InAppStore.purchaseProduct GEM1500", "wait 3");
            }
            finally
            {
                Store.AnswerPaid(false);
            }
            game.Do("Segmenation.SegmentAction", "wait 3");
            Assert.Equal(239700, Segmenation.ins.PurchaseValue);
            Assert.Equal(Segmenation.MyType.BigFish, Segmenation.ins.MySegment);
        }
    }

    [Fact]
    public void APaidCardOfferIsReplacedByANewOne()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "OfferManager.ShowMainMenuOffer", "wait 5");
            // The caption of the offered cards is kept so that, after the purchase, a different
            // caption proves a new offer was drawn.
            string bought = game.Get<OfferManager>().MenuCardOffer.WinCaption.text;
            Store.AnswerPaid(true);
            try
            {
                Assert.Contains("[store] purchase of CardOffer: paid", game.Do("SpecialOffer#0.BuyOffer", "wait 5"));
            }
            finally
            {
                Store.AnswerPaid(false);
            }
            // The card offer adds six cards: 5 + 6 = 11.
            Assert.Equal(11, game.Data.Profile.MyCards.Count);
            game.Do("OfferManager.ShowMainMenuOffer", "OfferManager.ShowMainMenuOffer", "wait 5");
            Assert.NotEqual(bought, game.Get<OfferManager>().MenuCardOffer.WinCaption.text);
        }
    }

    [Fact]
    public void AShopCoinAdAddsItsCoinsAndAtTheLimitLocksWithItsCountdown()
    {
        using (var game = new Game())
        {
            // Each coin ad adds 120 coins: one ad takes 1000 to 1120, and four more reach 1600.
            // The fifth view locks the coin panel but not the energy panel, so each panel keeps
            // its own count.
            game.Do("wait 10", "open ShopController", "ShopController.ShowCoinAd", "wait 4");
            Assert.Equal(1120, game.Data.Profile.coin.GetLong());
            Assert.False(ADSCtrl.ins.CoinPanel.LockPanel.activeSelf);
            for (int i = 0; i < 4; i++) game.Do("ShopController.ShowCoinAd", "wait 4");
            Assert.Equal(1600, game.Data.Profile.coin.GetLong());
            Assert.True(ADSCtrl.ins.CoinPanel.LockPanel.activeSelf);
            Assert.False(ADSCtrl.ins.CoinPanel.MyBtn.enabled);
            Assert.Equal("3 ساعت دیگر ", ADSCtrl.ins.CoinPanel.TimeTxt.text);
            Assert.False(ADSCtrl.ins.EnergyPanel.LockPanel.activeSelf);
            // After the cooldown, in the same session, the panel opens unlocked and its button works again.
            game.Do("hide ADSCtrl.CoinPanel", "wait 11000", "open ADSCtrl.CoinPanel");
            Assert.False(ADSCtrl.ins.CoinPanel.LockPanel.activeSelf);
            Assert.True(ADSCtrl.ins.CoinPanel.MyBtn.enabled);
        }
    }

    [Fact]
    public void TheAdNetworksAreCycledAsTheRemoteConfigSaysAndTheRestRefreshRunsOnEach()
    {
        using (var game = new Game())
        {
            game.Do("wait 10");
            // A reset time an hour ahead puts card 0 at rest. EndRestMsg is given that card's
            // GenId so the video ad ends this card's rest.
            LocalDataCtrl.ins.Profile.MyCards[0].SetResetTime(3600);
            game.Get<EndRestMsg>().GenId = LocalDataCtrl.ins.Profile.MyCards[0].GenId;
            string shown = "";
            for (int i = 0; i < 3; i++)
            {
                // The card is put back to rest before each of the three ads, so every ad must end
                // the rest on its own.
                LocalDataCtrl.ins.Profile.MyCards[0].SetResetTime(3600);
                shown += game.Do("EndRestMsg.RestWithVideoAd", "wait 4");
                Assert.True(LocalDataCtrl.ins.Profile.MyCards[0].GetResetTime() <= LocalDataCtrl.ins.NowUnix);
            }
            // The printed output names one network per ad, in the order set by the remote config.
            Assert.True(shown.IndexOf("Deema") < shown.IndexOf("Adivery") && shown.IndexOf("Adivery") < shown.IndexOf("TapsellPlus rewarded"));
            // RefreshTime counts the three rest refreshes, one per ad.
            Assert.Equal(3, PlayerPrefs.GetInt("RefreshTime"));
        }
    }

    [Fact]
    public void TheAdsOfferStepsGiveTheirRewardsInOrder()
    {
        using (var game = new Game())
        {
            // The steps give, in order, 150 coins (1000 to 1150), 25 energy (150 to 175) and 15
            // gems (50 to 65).
            game.Do("wait 10", "OfferManager.ShowOneOffer", "ADSCtrl.ShowOfferAd", "wait 6");
            Assert.Equal(1150, game.Data.Profile.coin.GetLong());
            game.Do("ADSCtrl.ShowOfferAd", "wait 6");
            Assert.Equal(175, game.Data.Profile.Energy.GetInt());
            game.Do("ADSCtrl.ShowOfferAd", "wait 6");
            Assert.Equal(65, game.Data.Profile.gem.GetInt());
            string win = game.Do("show AdsOffer");
            // After three steps, lock panel 2 is active and show button 3 is active. The fourth
            // step opens the pack named in PackName.
            Assert.Contains("AllLockPanel[2]\n", win);
            Assert.Contains("AllShowBtn[3]\n", win);
            game.Do("ADSCtrl.ShowOfferAd", "wait 6");
            Assert.Contains("PackName: \"بسته معمولی\"", game.Do("show PackOpenController"));
        }
    }

    [Fact]
    public void AnExpiredAdsOfferStartsAgainFromTheFirstStep()
    {
        using (var game = new Game())
        {
            // Two steps are completed here, so the stored progress is 2.
            game.Do("wait 10", "OfferManager.ShowOneOffer", "ADSCtrl.ShowOfferAd", "wait 6", "ADSCtrl.ShowOfferAd", "wait 6");
            // Within the twelve hours a restart keeps the progress.
            game.Do("wait 400");
            game.Restart();
            game.Do("wait 10");
            Assert.Equal(2, PlayerPrefs.GetInt("AdsOfferProgrees"));
            // Twelve hours later (the stored start moved back) the offer opens at its first step.
            PlayerPrefs.SetInt("AdsOfferStartTime", LocalDataCtrl.ins.NowUnix - 43201);
            // Opening the expired offer resets the progress to 0. Button 0 is active, button 2 is
            // inactive, and lock 0 is hidden.
            game.Do("open AdsOffer");
            string win = game.Do("show AdsOffer");
            Assert.Equal(0, PlayerPrefs.GetInt("AdsOfferProgrees"));
            Assert.Contains("AllShowBtn[0]\n", win);
            Assert.Contains("AllShowBtn[2] (inactive)", win);
            Assert.Contains("AllLockPanel[0] (inactive)", win);
        }
    }

    [Fact]
    public void TheRatePromptFeedbackAndStoreRatingAfterAWin()
    {
        using (var game = new Game())
        {
            game.Do("wait 10");
            // Level 4 and a won last game meet the prompt's conditions. Seed 14 fixes the random
            // draw so ShowRate shows the vote.
            game.Data.Profile.level.Set(4);
            GameController.ins.WinLastGame = true;
            game.Do("hide OpenMyUrl");
            Random.InitState(14);
            string shown = game.Do("OpenMyUrl.ShowRate");
            Assert.Contains("Vote:Show", shown);
            // A five-star first reaction opens the good-vote panel. Giving the rate then opens the
            // store page, and CheckForRate returns 1 from then on.
            Assert.Contains("FeedBack:5star", game.Do("OpenMyUrl.SetFirstReaction 5"));
            Assert.True(game.Get<OpenMyUrl>().GoodVotePanel.activeSelf);
            Assert.Contains("[url] https://cafebazaar.ir/app/com.draroren.Wrestling2019", game.Do("OpenMyUrl.GamerGiveRate"));
            Assert.Equal(1, game.Get<OpenMyUrl>().CheckForRate());
            // Rated, the player is not asked again.
            game.Do("hide OpenMyUrl");
            // The same seed as before, so the only difference from the first call is that the
            // player has already rated.
            Random.InitState(14);
            Assert.DoesNotContain("Vote:Show", game.Do("OpenMyUrl.ShowRate"));
        }
    }

    [Fact]
    public void EachFollowOpensItsPageAndGives25GemsOnce()
    {
        using (var game = new Game())
        {
            game.Do("wait 10");
            // Each follow opens its page and adds 25 gems: 50 + 25 + 25 = 100.
            Assert.Contains("[url] https://www.instagram.com/pahlevan.cards/", game.Do("Referral.InstaFallow", "wait 3"));
            Assert.Contains("[url] https://t.me/", game.Do("Referral.TelFallow", "wait 3"));
            Assert.Equal(100, game.Data.Profile.gem.GetInt());
            // Repeating both follows adds nothing, and the first one's lock object is now shown.
            game.Do("Referral.InstaFallow", "Referral.TelFallow", "wait 3");
            Assert.Equal(100, game.Data.Profile.gem.GetInt());
            Assert.True(game.Get<Referral>().InstaLock.activeSelf);
        }
    }
}
