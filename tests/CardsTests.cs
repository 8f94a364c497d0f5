/*
 * Plays the card collection through menu commands and then checks the profile: its cards, coins
 * from 1000, gems from 50 and upgrade counts. The helpers build a player with extra catalogue
 * cards, find the built card of a GenId so a command can address it, open the train panel, open
 * the shop past onboarding and put a card to rest. Most tests read a number a panel shows, such as
 * a price or a gain, run the action and expect the profile to move by exactly that number, or not
 * at all when the player is short.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The collection: selling, training and combining, ending a rest, shop cards and singlets.</summary>
public class CardsTests
{
    // A new player (5 cards) given more catalogue cards, as a pack or reward gives them.
    static Game WithCards(params string[] ids)
    {
        var game = new Game("2024-05-15T10:00");
        game.Do("wait 10");
        // Each id is looked up in the catalogue loaded during the wait above; Find gives null for
        // an id that is not there.
        foreach (string id in ids) EncryptDecrypt.ins.AddCard(game.Data.AllWrestler.Find(w => w.Id == id), 0, -1);
        return game;
    }

    // "WrestlerCard#i" for the built card of that GenId under root (a page of the menu, the train list …).
    static string Card(Transform root, int genId) => "WrestlerCard#" + Object.FindObjectsOfType<WrestlerCard>().ToList()
        .FindIndex(c => c.transform.parent == root && c.mydata.GenId == genId);

    static long Coins(Game game) => game.Data.Profile.coin.GetLong();

    [Fact]
    public void SellingTheChosenCardRemovesExactlyItAndPaysItsPrice()
    {
        // 42 cards: two pages of 21, the last one built on page 2.
        using (var game = WithCards(Enumerable.Range(6, 37).Select(i => "c" + i).ToArray()))
        {
            MyCardsMenu menu = game.Get<MyCardsMenu>();
            // The best-rated card is expected on page 1, which the next lines search.
            Wrestler best = game.Data.Profile.MyCards.OrderByDescending(w => w.GetRate()).First();
            game.Do("GuiManager.ShowCardsMenu");
            game.Do(Card(menu.CreatRootP1, best.GenId) + ".ISelectInCards", "wait 3");
            // A card sells for six times its rate: a rate of 40 would pay 240 coins.
            long price = best.GetRate() * 6;
            Assert.Contains("PriceTxt: \"" + price + "\"", game.Do("show MyCardsMenu"));
            game.Do("MyCardsMenu.SellWrestler");
            Assert.DoesNotContain(game.Data.Profile.MyCards, w => w.GenId == best.GenId);
            Assert.Equal(41, game.Data.Profile.MyCards.Count);
            Assert.Equal(1000 + price, Coins(game));
            Assert.Equal(41, menu.MyCards.Count);
            // Page 1 held 21 built cards and must now hold 20, so only the sold card's object
            // leaves it.
            Assert.Equal(20, menu.CreatRootP1.childCount);
        }
    }

    [Fact]
    public void SellingIsRefusedWithSixCards()
    {
        // Five starting cards plus c6 make six, the count at which a sale is refused.
        using (var game = WithCards("c6"))
        {
            MyCardsMenu menu = game.Get<MyCardsMenu>();
            int gen = game.Data.Profile.MyCards[0].GenId;
            game.Do("GuiManager.ShowCardsMenu", "wait 1");
            game.Do(Card(menu.CreatRootP1, gen) + ".ISelectInCards", "MyCardsMenu.SellWrestler");
            Assert.Contains("شما باید حداقل 6 کارت داشته باشید", game.Do("show msgctrl"));
            Assert.Equal(6, game.Data.Profile.MyCards.Count);
            Assert.Equal(1000, Coins(game));
        }
    }

    // Opens the train panel on the card of genId and picks the fed cards.
    static void Train(Game game, int genId, params int[] fed)
    {
        MyCardsMenu menu = game.Get<MyCardsMenu>();
        game.Do("GuiManager.ShowCardsMenu", "wait 1");
        game.Do(Card(menu.CreatRootP1, genId) + ".ISelectInCards", "MyCardsMenu.ShowImprovePanel", "wait 1");
        // Fed cards are picked from the train panel's own list under trainPanel.CreatRoot, not
        // from page 1.
        foreach (int g in fed) game.Do(Card(menu.trainPanel.CreatRoot, g) + ".ISelectInCards");
    }

    [Fact]
    public void TrainingAddsTheShownGainTakesTheShownCoinsAndTheFedCards()
    {
        using (var game = WithCards("c6", "c7"))
        {
            var cards = game.Data.Profile.MyCards;
            // Indexes 0 to 4 are the starting cards, so 5 and 6 are the added c6 and c7.
            Wrestler target = cards[0], fed1 = cards[5], fed2 = cards[6];
            long tec = target.TEC, gen = target.GEN;
            Train(game, target.GenId, fed1.GenId, fed2.GenId);
            TrainPanel train = game.Get<TrainPanel>();
            // Each fed card gives a tenth of its TEC, rounded on its own with halves going to
            // even: fed TEC of 45 and 52 give 4 + 5 = 9, where rounding the sum 9.7 would give 10.
            long gainTec = Mathf.RoundToInt(fed1.TEC * 0.1f) + Mathf.RoundToInt(fed2.TEC * 0.1f);
            Assert.Equal("+" + gainTec, train.NewDataTxt[0].text);
            long price = train.price;
            Assert.Equal(price.ToString(), train.PriceTxt.text);
            game.Do("TrainPanel.GotoFinalTrain", "wait 5");
            Wrestler trained = game.Data.Profile.MyCards.Find(w => w.GenId == target.GenId);
            Assert.Equal(tec + gainTec, trained.TEC);
            // The GEN gain is not computed here; it is parsed from the fourth gain text after
            // dropping its plus sign.
            Assert.Equal(gen + long.Parse(train.NewDataTxt[3].text.TrimStart('+')), trained.GEN);
            // Two fed cards are expected to leave UpgradeC at 2, as one fed card leaves it at 1 in
            // the next test.
            Assert.Equal(2, trained.UpgradeC);
            Assert.Equal(1000 - price, Coins(game));
            Assert.Equal(5, game.Data.Profile.MyCards.Count);
            Assert.DoesNotContain(game.Data.Profile.MyCards, w => w.GenId == fed1.GenId || w.GenId == fed2.GenId);
        }
    }

    [Fact]
    public void ShortOfCoinsTheOfferTradesGemsForTheMissingCoinsAndTrains()
    {
        using (var game = WithCards("c6", "c7"))
        {
            var cards = game.Data.Profile.MyCards;
            Wrestler target = cards[0], fed = cards[5];
            Train(game, target.GenId, fed.GenId);
            long price = game.Get<TrainPanel>().price;
            // 33 coins short: two gems, which OK turns into 48 coins.
            EncryptDecrypt.ins.AddCoinToServer(price - 33 - 1000);
            // The message's PriceTxt then shows the gem cost, 2, not a coin price.
            Assert.Contains("PriceTxt: \"2\"", game.Do("TrainPanel.GotoFinalTrain", "show msgctrl"));
            game.Do("msgctrl.OK", "wait 5");
            Assert.Equal(48, game.Data.Profile.gem.GetInt());
            // price - 33 coins, plus the 48 from gems, minus the price, leave 48 - 33 = 15.
            Assert.Equal(15, Coins(game));
            Assert.Equal(1, game.Data.Profile.MyCards.Find(w => w.GenId == target.GenId).UpgradeC);
            Assert.DoesNotContain(game.Data.Profile.MyCards, w => w.GenId == fed.GenId);
        }
    }

    [Fact]
    public void TrainingWithTooFewCoinsAndGemsChangesNothing()
    {
        using (var game = WithCards("c6", "c7"))
        {
            var cards = game.Data.Profile.MyCards;
            Wrestler target = cards[0], fed = cards[5];
            long tec = target.TEC;
            // Both balances go to zero: 1000 - 1000 coins and 50 - 50 gems.
            EncryptDecrypt.ins.AddCoinToServer(-1000);
            EncryptDecrypt.ins.AddGemToServer(-50);
            Train(game, target.GenId, fed.GenId);
            // OK is pressed on whatever offer appears; with no gems the training must still not
            // happen.
            game.Do("TrainPanel.GotoFinalTrain", "msgctrl.OK", "wait 5");
            Assert.Equal(tec, game.Data.Profile.MyCards.Find(w => w.GenId == target.GenId).TEC);
            Assert.Equal(7, game.Data.Profile.MyCards.Count);
            Assert.Equal(0, Coins(game));
        }
    }

    [Fact]
    public void CombiningTwoCopiesAddsTheWholeCopyAndRemovesIt()
    {
        using (var game = WithCards("c6", "c1"))
        {
            var cards = game.Data.Profile.MyCards;
            // The starting card at index 0 shares its Id with the added c1 at index 6, which the
            // next line checks.
            Wrestler target = cards[0], copy = cards[6];
            Assert.Equal(target.Id, copy.Id);
            MyCardsMenu menu = game.Get<MyCardsMenu>();
            game.Do("GuiManager.ShowCardsMenu", "wait 1");
            game.Do(Card(menu.CreatRootP1, target.GenId) + ".ISelectInCards", "MyCardsMenu.ShowCombinePanel", "wait 1");
            game.Do(Card(menu.trainPanel.CreatRoot, copy.GenId) + ".ISelectInCards");
            game.Do("TrainPanel.GotoFinalTrain", "wait 5");
            Wrestler combined = game.Data.Profile.MyCards.Find(w => w.GenId == target.GenId);
            // Both are fresh copies of the same catalogue card, so the target ends at its own TEC
            // plus the copy's, twice the copy's TEC.
            Assert.Equal(2 * copy.TEC, combined.TEC);
            Assert.Equal(6, game.Data.Profile.MyCards.Count);
            // Combining costs the sum of the copy's four stats in coins: stats of 30, 20, 25 and
            // 15 would cost 90.
            Assert.Equal(1000 - (copy.TEC + copy.SPD + copy.STA + copy.GEN), Coins(game));
        }
    }

    // The shop opened after onboarding (step 8), with coins to spend.
    static Game AtTheShop(int coins)
    {
        Game game = WithCards();
        PlayerPrefs.SetInt("OnBoardingLevel", 8);
        // Moves coins from the starting 1000 to the requested amount.
        EncryptDecrypt.ins.AddCoinToServer(coins - 1000);
        game.Do("GuiManager.ShowShopMenu", "wait 2");
        return game;
    }

    [Fact]
    public void AShopCardBoughtWithCoinsJoinsTheCollectionAndTheNextCostsMore()
    {
        using (var game = AtTheShop(20000))
        {
            // Element 4 holds the card the test expects window 0 to sell.
            WrestlerShopElement pro = game.Get<ShopController>().WrestlerShopelement[4];
            Assert.Contains("WinCoinPriceTxt: \"1,500\"", game.Do("ShopController.ShowWrestlerWin 0", "show ShopController"));
            game.Do("ShopController.YesBuy");
            Wrestler bought = game.Data.Profile.MyCards.Last();
            Assert.Equal(pro.w.Id, bought.Id);
            Assert.Equal(1, bought.Level);
            Assert.Equal(6, game.Data.Profile.MyCards.Count);
            Assert.Equal(18500, Coins(game));
            // The second purchase of the same card is priced 12000, shown in short form as 12k,
            // leaving 18500 - 12000 = 6500.
            Assert.Contains("WinCoinPriceTxt: \"12k\"", game.Do("ShopController.ShowWrestlerWin 0", "show ShopController"));
            game.Do("ShopController.YesBuy");
            Assert.Equal(6500, Coins(game));
            // The second copy is expected at ten times its catalogue TEC, where the first came at
            // Level 1.
            Assert.Equal(10 * game.Data.AllWrestler.Find(w => w.Id == bought.Id).TEC, game.Data.Profile.MyCards.Last().TEC);
        }
    }

    [Fact]
    public void TheCommonShopCardIsGivenForARewardedAd()
    {
        using (var game = AtTheShop(1000))
        {
            WrestlerShopElement common = game.Get<ShopController>().WrestlerShopelement[5];
            // The index among all WrestlerShopElement objects lets the command reach this exact
            // element.
            int i = Object.FindObjectsOfType<WrestlerShopElement>().ToList().IndexOf(common);
            game.Do("WrestlerShopElement#" + i + ".IBuyed", "wait 2");
            Assert.Equal(common.w.Id, game.Data.Profile.MyCards.Last().Id);
            Assert.Equal(6, game.Data.Profile.MyCards.Count);
            Assert.Equal(1000, Coins(game));
        }
    }

    [Fact]
    public void ShopCardsShortOfCoinsOrGemsAreRefused()
    {
        using (var game = AtTheShop(1000))
        {
            // Window 0 is priced in coins and window 3 in gems, and each refusal shows its own
            // message text.
            game.Do("ShopController.ShowWrestlerWin 0", "ShopController.YesBuy");
            Assert.Contains("سکه شما برای خرید کافی نیست", game.Do("show msgctrl"));
            game.Do("ShopController.ShowWrestlerWin 3", "ShopController.YesBuy");
            Assert.Contains("الماس شما برای خرید کافی نیست", game.Do("show msgctrl"));
            Assert.Equal(5, game.Data.Profile.MyCards.Count);
            Assert.Equal(1000, Coins(game));
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
            // A refused buy must not raise the next price, which stays 1500.
            Assert.Equal(1500, game.Get<ShopController>().WrestlerShopelement[4].price);
        }
    }

    [Fact]
    public void AServerListOfFewerThanSixCardsFallsBackToTheDailyRoll()
    {
        using (var game = WithCards())
        {
            PlayerPrefs.SetInt("OnBoardingLevel", 8);
            ShopController shop = game.Get<ShopController>();
            // Four server ids are fewer than the six elements, so the daily roll is expected
            // instead.
            shop.IsGetWrestlerFromServer = true;
            shop.AllServerWrestler = "c20,p15,up20,l10".Split(',');
            game.Do("GuiManager.ShowShopMenu", "wait 2");
            // The daily roll's card for element 4 is the one saved under the P_cardId preference.
            Assert.Equal(PlayerPrefs.GetString("P_cardId"), shop.WrestlerShopelement[4].w.Id);
            Assert.Equal(6, shop.WrestlerShopelement.Count(e => e.w.Id != ""));
        }
    }

    // A card resting for two hours (as after a match), shown in the pre-match window.
    static Wrestler Resting(Game game)
    {
        Wrestler tired = game.Data.Profile.MyCards[0];
        tired.SetResetTime(7200);
        game.Do("GuiManager.ShowPrematchMenu 0", "wait 2");
        return tired;
    }

    /// <summary>
    /// Only PrematchCard cards are searched, since other menus may build a card for the same GenId;
    /// First throws when none is found.
    /// </summary>
    static WrestlerCard Shown(Game game, Wrestler w) =>
        Object.FindObjectsOfType<WrestlerCard>().First(c => c.PrematchCard && c.mydata.GenId == w.GenId);

    [Fact]
    public void EndingRestsWithGemsMakesEachCardPlayableAtOnceThroughItsOwnOffer()
    {
        using (var game = WithCards())
        {
            // Card 1 is put to rest too, so two resting cards are each ended through their own
            // offer.
            game.Data.Profile.MyCards[1].SetResetTime(7200);
            Resting(game);
            // Gems start at 50, and each card's GemPrice is subtracted as it is paid.
            int gemsLeft = 50;
            foreach (Wrestler tired in game.Data.Profile.MyCards.Take(2).ToList())
            {
                WrestlerCard card = Shown(game, tired);
                Assert.True(card.InRestPanel.activeSelf);
                // The index is taken again for each card because the command reaches a card by its
                // place in FindObjectsOfType's list.
                int i = Object.FindObjectsOfType<WrestlerCard>().ToList().IndexOf(card);
                string offer = game.Do("WrestlerCard#" + i + ".FinishNowRest", "show EndRestMsg");
                int gems = game.Get<EndRestMsg>().GemPrice;
                Assert.Contains("EndRestMsg (active)", offer);
                Assert.Contains("GemTxt: \"" + gems + "\"", offer);
                game.Do("EndRestMsg.RestWithGem", "wait 2");
                Assert.True(tired.GetResetTime() <= game.Data.NowUnix);
                Assert.False(card.InRestPanel.activeSelf);
                Assert.False(game.Get<msgctrl>().gameObject.activeSelf);
                gemsLeft -= gems;
                Assert.Equal(gemsLeft, game.Data.Profile.gem.GetInt());
            }
        }
    }

    [Fact]
    public void EndingARestWithTooFewGemsLeavesTheCardResting()
    {
        using (var game = WithCards())
        {
            // Gems go from 50 to 0, so no offer can be paid.
            EncryptDecrypt.ins.AddGemToServer(-50);
            Wrestler tired = Resting(game);
            int i = Object.FindObjectsOfType<WrestlerCard>().ToList().IndexOf(Shown(game, tired));
            game.Do("WrestlerCard#" + i + ".FinishNowRest", "EndRestMsg.RestWithGem", "wait 2");
            Assert.True(tired.GetResetTime() > game.Data.NowUnix);
            Assert.True(Shown(game, tired).InRestPanel.activeSelf);
            Assert.Equal(0, game.Data.Profile.gem.GetInt());
        }
    }

    [Fact]
    public void ABoughtSingletIsOwnedAndPickedForTheMatch()
    {
        using (var game = WithCards())
        {
            // 50 + 100 = 150 gems; singlet 1 costs 100, leaving 50.
            EncryptDecrypt.ins.AddGemToServer(100);
            game.Do("SingletShowOf.ShowOf 1", "SingletShowOf.buyMe", "wait 1");
            Assert.Contains(game.Data.Profile.MySinglets, s => s.Id == 1);
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
            // The show output lists BuyedBtn on its own line, which the newline in the search text
            // matches.
            Assert.Contains("BuyedBtn\n", game.Do("show SingletShowOf"));
            game.Do("SelectSinglet.Next", "SelectSinglet.ChangeColor");
            SelectSinglet picker = game.Get<SelectSinglet>();
            Assert.Equal(1, picker.SelectedId);
            Assert.False(picker.IsFirstSinglet);
            Assert.Equal("singletB1", picker.SingletIm.sprite.name);
        }
    }

    [Fact]
    public void ASingletShortOfGemsIsRefused()
    {
        using (var game = WithCards())
        {
            // With 50 gems singlet 2 cannot be bought, and the player keeps only the singlet owned
            // from the start.
            game.Do("SingletShowOf.ShowOf 2", "SingletShowOf.buyMe", "wait 1");
            Assert.Contains("ErrorWindow\n", game.Do("show SingletShowOf"));
            Assert.Single(game.Data.Profile.MySinglets);
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
        }
    }

    [Fact]
    public void ANewCombinePartnerReplacesTheFirstEvenOneStepBelowTheCap()
    {
        using (var game = WithCards("c1", "c1"))
        {
            var cards = game.Data.Profile.MyCards;
            Wrestler target = cards[0], first = cards[5], second = cards[6];
            // At 14 upgrades, one combine is expected to reach 15.
            target.UpgradeC = 14;
            MyCardsMenu menu = game.Get<MyCardsMenu>();
            game.Do("GuiManager.ShowCardsMenu", "wait 1");
            game.Do(Card(menu.CreatRootP1, target.GenId) + ".ISelectInCards", "MyCardsMenu.ShowCombinePanel", "wait 1");
            game.Do(Card(menu.trainPanel.CreatRoot, first.GenId) + ".ISelectInCards");
            // Picking a second partner replaces the first instead of adding to the selection.
            game.Do(Card(menu.trainPanel.CreatRoot, second.GenId) + ".ISelectInCards");
            Assert.Equal(new[] { second.GenId }, game.Get<UpgradeController>().SelectedWrestlers.Select(w => w.GenId));
            game.Do("TrainPanel.GotoFinalTrain", "wait 5");
            // The replaced partner stays in the collection; only the one still selected is used
            // up.
            Assert.Contains(game.Data.Profile.MyCards, w => w.GenId == first.GenId);
            Assert.DoesNotContain(game.Data.Profile.MyCards, w => w.GenId == second.GenId);
            Assert.Equal(15, game.Data.Profile.MyCards.Find(w => w.GenId == target.GenId).UpgradeC);
        }
    }
}
