/*
 * Drives the game through tap strings passed to Game.Do and checks the Grand Prize stages, the
 * Gardan Shekanan weekly event with its strike phase and duel board, the timed challenge and the
 * league board. Each game starts on a new device folder and server with the clock fixed, and every
 * test first waits 10 game seconds before reading or setting profile values. The MatchTests
 * helpers do the repeated work: ChooseFive selects cards in the prematch window, Bout plays one
 * round and waits for matchCount to rise, and WaitFor polls one game second at a time. Values that
 * must survive a Restart or a menu reopening are written to PlayerPrefs first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Grand Prize, the Gardan Shekanan event and its duel board, the timed challenge and the league.</summary>
public class EventTests
{
    // Five strong cards, as the shop or a pack gives them.
    static void AddStrongCards(Game game)
    {
        // Adds the same "up1" wrestler five times. The prematch window lists cards by descending
        // rating, so if these outrate the starting cards, ChooseFive's first five picks are these.
        for (int i = 0; i < 5; i++) EncryptDecrypt.ins.AddCard(game.Data.AllWrestler.Find(w => w.Id == "up1"), 0, -1);
    }

    [Fact]
    public void AGrandPrizeStageIsPaidForWonAndTheNextStageAndItsRewardShow()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            AddStrongCards(game);
            User me = game.Data.Profile;
            // Coins equal to the fee are enough.
            me.coin.Set(100);
            // The balance is read after setting it, so later checks compare against what the
            // profile actually holds.
            long coin = me.coin.GetLong();
            // At stage 0 the fee is 100 and the shown reward is 200. The rival deck already holds
            // five cards before any match starts.
            game.Do("GuiManager.ShowGrandMenu", "wait 2");
            GrandPrize gp = game.Get<GrandPrize>();
            Assert.Equal("100", gp.Pricetxt.text);
            Assert.Equal("200", gp.NowRewardtxt.text);
            Assert.Equal(5, gp.AwayDeck.Count);
            game.Do("GrandPrize.GetCard", "wait 1");
            MatchTests.ChooseFive(game);
            game.Do("SquenceControler.StartExibitionMatch", "wait 1");
            // The fee is taken when the match starts, before any bout is played.
            Assert.Equal(coin - 100, me.coin.GetLong());
            for (int i = 0; i < 3; i++) MatchTests.Bout(game, true, i);
            MatchTests.WaitEndScreen(game);
            EndGameWindow end = game.Get<EndGameWindow>();
            // With the balance at 100: 100 - 100 + 200 = 200 after the win. CityLevel moving from
            // 0 to 1 is the stage advancing.
            Assert.Equal("+200", end.CoinTxt.text);
            Assert.Equal(coin - 100 + 200, me.coin.GetLong());
            Assert.Equal(1, me.CityLevel.GetInt());
            // The next stage's fee and reward double to 200 and 400.
            Assert.Equal("200", gp.Pricetxt.text);
            Assert.Equal("400", gp.NowRewardtxt.text);
            // The start menu's coin panel prints the balance with thousands separators (N0). The
            // balance is coin - 100 + 200, which is coin + 100.
            Assert.Contains("CoinTXT: \"" + (coin + 100).ToString("N0") + "\"", game.Do("hide EndGameWindow", "GuiManager.StartMenu", "show GamerDataPanel"));
        }
    }

    [Fact]
    public void AGrandPrizeDrawGivesTheEnergyItsEndScreenShows()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            // At the second country's first city a strong card wins the first bout with a technique worth 8; the weak
            // cards lose the other two to rivals scoring 4 a bout.
            EncryptDecrypt.ins.AddCard(game.Data.AllWrestler.Find(w => w.Id == "up1"), 0, -1);
            // This stores the technique in slot 0, which is the technique Bout taps for the first
            // round (tec 0) in WinTheFirstBoutOnly.
            EncryptDecrypt.ins.UpdateTec(new Tecnique("Tec0", 3, 8, "سالتو"), 0);
            User me = game.Data.Profile;
            // Setting CountryLevel makes the Grand Prize read the second country's stages. Its fee
            // is higher than the first country's, so the balance is raised to 1200 to cover it.
            me.CountryLevel.Set(1);
            me.coin.Set(1200);
            int energy = me.Energy.GetInt();
            game.Do("GuiManager.ShowGrandMenu", "wait 2", "GrandPrize.GetCard", "wait 1");
            MatchTests.ChooseFive(game);
            game.Do("SquenceControler.StartExibitionMatch", "wait 1");
            EndGameWindow end = MatchTests.WinTheFirstBoutOnly(game);
            // Each side scores 8 points: 8 from the one won bout, and 4 + 4 from the rival's two
            // won bouts. The caption then reads as a draw.
            Assert.Equal("8:8 مساوی!", end.P1ResultTxt.text + ":" + end.P2ResultTxt.text + " " + end.CaptionTxt.text);
            // Shown gives 0 when the energy text is hidden, so the check holds whether or not the
            // end screen awards energy.
            Assert.Equal(energy + MatchTests.Shown(end.EnergyTxt), me.Energy.GetInt());
        }
    }

    [Fact]
    public void AGrandPrizeEntryShortOfCoinsIsRefusedAndOffersTheGemConversion()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            // 60 is below the stage-0 fee of 100, so the start must be refused.
            game.Data.Profile.coin.Set(60);
            game.Do("GuiManager.ShowGrandMenu", "wait 2", "GrandPrize.GetCard", "wait 1");
            MatchTests.ChooseFive(game);
            game.Do("SquenceControler.StartExibitionMatch", "wait 2");
            // Nothing is charged when the start is refused.
            Assert.Equal(60, game.Data.Profile.coin.GetLong());
            Assert.Equal(MsgBoxType.GrandPrize, game.Get<msgctrl>().MyType);
            Assert.True(game.Get<msgctrl>().gameObject.activeSelf);
            // An empty rival deck shows that no match was set up.
            Assert.Empty(SquenceControler.ins.awaydeck.MyWrestler);
        }
    }

    [Fact]
    public void TheLeagueBoardShowsLastWeeksTopTenFromTheServerAndTheCurrentRows()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            // Do returns only what was printed during this call, so board holds the text the
            // league panel wrote out when shown.
            string board = game.Do("wait 10", "open TopTenPanel", "wait 2", "show TopTenPanel");
            TopTenPanel top = game.Get<TopTenPanel>();
            Assert.Equal("لیگ مبتدی", top.LeagueNameTxt.text);
            Assert.True(EncryptDecrypt.ins.TopTen.Count > 0);
            // The first row of last week's board shows the first name in the TopTen list fetched
            // from the server.
            Assert.Contains(EncryptDecrypt.ins.TopTen[0].name.GetString(), top.AllRankPanelOld[0].NameTxt.text);
            Assert.Contains("Tabriz Lions", board);
            // Every row of the current board is active, not just as many rows as there are
            // entries.
            Assert.All(top.AllRankPanel, r => Assert.True(r.gameObject.activeSelf));
        }
    }

    [Fact]
    public void TheEventIsLockedOnMondayAndOpenOnWednesday()
    {
        // This game's clock falls on a Monday, two days before the event opens.
        using (var game = new Game("2024-05-13T10:00"))
        {
            game.Do("wait 10");
            GardanShekanan g = game.Get<GardanShekanan>();
            // Both the free start and the match button must be hidden while the lock panel covers
            // the event.
            Assert.False(g.FreeStartBtn.activeSelf || g.matchBtn.activeSelf);
            Assert.True(g.LockPanel.activeSelf);
            // The caption carries the count of days until opening: 2, from Monday to Wednesday.
            Assert.Equal("شروع در 2 روز دیگر", g.TimeCaption.text);
        }
        // A second game with the clock on Wednesday, inside the event's open days.
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            GardanShekanan g = game.Get<GardanShekanan>();
            Assert.True(g.FreeStartBtn.activeSelf && g.matchBtn.activeSelf);
            Assert.False(g.LockPanel.activeSelf);
            Assert.Equal("پایان در سه روز دیگر", g.TimeCaption.text);
        }
    }

    [Fact]
    public void OnWednesdayAFoundTeamIsBeatenTheStageMovesAndItsRewardIsClaimedOnce()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            AddStrongCards(game);
            game.Do("GuiManager.ShowGardanShekanan", "wait 2");
            GardanShekanan g = game.Get<GardanShekanan>();
            Assert.True(g.gameObject.activeSelf);
            // Opening the event already fetched a rival team from the server.
            Assert.Equal("Tabriz Lions", EncryptDecrypt.ins.OppProfile.name.GetString());
            // Argument 1 is the value the Gardan tests pass. The exhibition tests pass 0.
            game.Do("GuiManager.ShowPrematchMenu 1", "wait 1");
            MatchTests.ChooseFive(game);
            game.Do("SquenceControler.StartExibitionMatch");
            SquenceControler sc = SquenceControler.ins;
            // CanDel marks the strike phase, in which the player may remove one of the rival's
            // cards.
            MatchTests.WaitFor(game, () => sc.awaydeck.CanDel);
            // The player strikes a rival card out of the match; the rival strikes one of the player's, then the rounds start.
            Wrestler struck = sc.awaydeck.MyWrestler[2];
            game.Do("AwayDeck.Iselected 2", "wait 2");
            Assert.DoesNotContain(struck, sc.awaydeck.MyWrestler);
            // The struck slot stays on screen, with its third child's image switched to the
            // removed sprite.
            Assert.Equal(sc.awaydeck.RemovedSP, sc.awaydeck.mydeck[2].transform.GetChild(2).GetComponent<Image>().sprite);
            // Exactly one hidden slot in the player's deck is the rival's strike back.
            MatchTests.WaitFor(game, () => sc.mydeck.AllSlotObj.Count(o => !o.activeSelf) == 1);
            // Three bouts are still played, with four cards left on each side.
            for (int i = 0; i < 3; i++) MatchTests.Bout(game, true, i);
            MatchTests.WaitFor(game, () => g.gameObject.activeSelf);
            // Winning moves the stage from 0 to 1. The progress text counts this against 15
            // stages.
            Assert.Equal(1, g.level);
            Assert.Equal("1/15", g.ProgressTxt.text);
            long coin = game.Data.Profile.coin.GetLong();
            string claim = MatchTests.Tap(g.AllRewardpanel[0], "GRewardElement#.givereward");
            // The claim is tapped twice, but the balance rises by 1000 only once and the owed flag
            // is cleared.
            game.Do(claim, claim);
            Assert.Equal(coin + 1000, game.Data.Profile.coin.GetLong());
            Assert.True(g.AllRewardpanel[0].Gived);
            Assert.Equal(0, PlayerPrefs.GetInt("GardanMustGive"));
        }
    }

    [Fact]
    public void AGardanMatchAfterAnExhibitionMatchPlaysItsBouts()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            // An exhibition match is played first, so the Gardan match below starts on a
            // SquenceControler that has already run one match.
            game.Do("wait 10", "GuiManager.ShowPrematchMenu 0", "wait 1");
            MatchTests.ChooseFive(game);
            MatchTests.FindOpponent(game);
            for (int i = 0; i < 3; i++) MatchTests.Bout(game, true, i);
            MatchTests.WaitEndScreen(game);
            // The strong cards are added after the first match, so the Gardan match picks them.
            AddStrongCards(game);
            game.Do("hide EndGameWindow", "GuiManager.StartMenu", "GuiManager.ShowGardanShekanan", "wait 2", "GuiManager.ShowPrematchMenu 1", "wait 1");
            MatchTests.ChooseFive(game);
            game.Do("SquenceControler.StartExibitionMatch");
            SquenceControler sc = SquenceControler.ins;
            MatchTests.WaitFor(game, () => sc.awaydeck.CanDel);
            // The strike removes the rival's first card. No wait is needed before the bouts,
            // because Bout waits for CanSel itself.
            game.Do("AwayDeck.Iselected 0");
            for (int i = 0; i < 3; i++) MatchTests.Bout(game, true, i);
            MatchTests.WaitFor(game, () => game.Get<GardanShekanan>().gameObject.activeSelf);
            Assert.Equal(1, game.Get<GardanShekanan>().level);
        }
    }

    [Fact]
    public void AWonGardanStagesRewardIsClaimedOnceAfterARestart()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            // What a win of the first stage leaves, its reward not yet taken.
            PlayerPrefs.SetInt("GardanLevel", 1);
            PlayerPrefs.SetInt("GardanMustGive", 1);
            game.Restart();
            game.Do("wait 10", "GuiManager.ShowGardanShekanan", "wait 2");
            GardanShekanan g = game.Get<GardanShekanan>();
            long coin = game.Data.Profile.coin.GetLong();
            string claim = MatchTests.Tap(g.AllRewardpanel[0], "GRewardElement#.givereward");
            // The second tap must not pay again: the balance rises by 1000 once and GardanMustGive
            // drops to 0.
            game.Do(claim, claim);
            Assert.Equal(coin + 1000, game.Data.Profile.coin.GetLong());
            Assert.Equal(0, PlayerPrefs.GetInt("GardanMustGive"));
        }
    }

    /// <summary>
    /// A drop is one tap string made of the card's index among WrestlerCards and the square's index
    /// among DropZones, for example "drop WrestlerCard#3 DropZone#4".
    /// </summary>
    static string Drop(WrestlerCard card, Transform square) =>
        "drop " + MatchTests.Tap(card, "WrestlerCard#") + " " + MatchTests.Tap(square.GetComponent<DropZone>(), "DropZone#");

    [Fact]
    public void OnTheDuelBoardTheRivalAnswersByThrowingACardAndADropNextToItIsADuelWonByRating()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            AddStrongCards(game);
            game.Do("GuiManager.ShowGardanShekanan", "wait 2", "GuiManager.ShowPrematchMenu 1", "wait 1");
            MatchTests.ChooseFive(game);
            game.Do("SquenceControler.StartExibitionMatch");
            SquenceControler sc = SquenceControler.ins;
            MatchTests.WaitFor(game, () => sc.awaydeck.CanDel);
            game.Do("AwayDeck.Iselected 0");
            // CanSel follows the strike phase. The duel board is opened only once the player may
            // select cards.
            MatchTests.WaitFor(game, () => sc.mydeck.CanSel);
            game.Do("open GardanChalengePanel", "wait 1");
            GardanChalengePanel board = game.Get<GardanChalengePanel>();
            // AllSlot is the deck's own card array, so hand keeps referring to the same card
            // objects after they are dropped.
            WrestlerCard[] hand = sc.mydeck.AllSlot;
            // Counting before the drops lets the test see the rival spend exactly one card on its
            // answer.
            int left = sc.awaydeck.MyWrestler.Count;
            // Two cards on squares with no rival beside them: the rival answers on its turn with a card on the first free square.
            game.Do(Drop(hand[0], board.AllSlot[4]), "wait 1", Drop(hand[1], board.AllSlot[8]), "wait 5");
            WrestlerCard rival = board.AllSlot[0].GetComponentInChildren<WrestlerCard>();
            // IsP1 false marks the square-0 card as the rival's.
            Assert.False(rival.IsP1);
            Assert.Equal(left - 1, sc.awaydeck.MyWrestler.Count);
            // A card dropped next to the rival's starts a duel: the higher rating takes the loser's card.
            game.Do(Drop(hand[2], board.AllSlot[1]), "wait 4");
            // The true argument lets the search include inactive children, so the card is found
            // even if the duel hid it.
            Assert.Same(hand[2], board.AllSlot[1].GetComponentInChildren<WrestlerCard>(true));
            Assert.True(hand[2].mydata.GetRate() > rival.mydata.GetRate());
            // Losing the duel hands the rival's card to the player: IsP1 turns true and its index
            // badge takes the player's blue.
            Assert.True(rival.IsP1);
            Assert.Equal(new Color(0, 0.68f, 0.93f), rival.index.GetComponent<Image>().color);
            // The duel's loser becomes the match's p2, and the board closes to play it out.
            Assert.Same(rival.mydata, sc.p2);
            Assert.False(board.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AChallengeTierReachedByPlayingIsCollectedOnceAndANewChallengeFollowsItsTime()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            ChallegeManager ch = game.Get<ChallegeManager>();
            // The first challenge of the cycle is "match", and no tier can be collected yet.
            Assert.Equal("match", PlayerPrefs.GetString("LastChalenge"));
            Assert.False(ch.AllCollectBtn[0].activeSelf);
            game.Do("GuiManager.ShowPrematchMenu 0", "wait 1");
            MatchTests.ChooseFive(game);
            MatchTests.FindOpponent(game);
            for (int i = 0; i < 3; i++) MatchTests.Bout(game, true, i);
            MatchTests.WaitEndScreen(game);
            // One played match counts as 1, reaching the first tier.
            Assert.Equal("1", ch.NowIndexTxt.text);
            Assert.True(ch.AllCollectBtn[0].activeSelf);
            long coin = game.Data.Profile.coin.GetLong();
            game.Do("ChallegeManager.CollectReward 0");
            // Tier 0 pays 520 coins, and its button disappears once collected.
            Assert.Equal(coin + 520, game.Data.Profile.coin.GetLong());
            Assert.False(ch.AllCollectBtn[0].activeSelf);
            // Recomputing the challenge does not bring the collected tier's button back.
            ch.UpdateChallenge(0);
            Assert.False(ch.AllCollectBtn[0].activeSelf);
            // Its day is over (a day's wait takes long here): the next challenge of the server's cycle starts from nothing.
            PlayerPrefs.SetInt("ChalengeEndTime", game.Data.NowUnix);
            game.Do("wait 1", "hide ChallegeManager", "open ChallegeManager");
            Assert.Equal("win", PlayerPrefs.GetString("LastChalenge"));
            Assert.Equal("0", ch.NowIndexTxt.text);
        }
    }

    [Fact]
    public void APointsChallengesLastTierSteppedOverByAMatchsPointsCanBeCollected()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            // This forces the points challenge, with an hour left, so reopening the panel keeps it
            // rather than rolling to the next one.
            PlayerPrefs.SetString("LastChalenge", "tecpoint");
            PlayerPrefs.SetInt("ChalengeEndTime", game.Data.NowUnix + 3600);
            game.Do("hide ChallegeManager", "open ChallegeManager");
            ChallegeManager ch = game.Get<ChallegeManager>();
            // The tier labels show the targets checked.
            Assert.Equal(PlayerPrefs.GetString("ChallTarget"), string.Concat(ch.AllTarget.Select(t => t.text.Replace(" امتیاز", ","))));
            // One point short of the last target: a won match's points step over it.
            PlayerPrefs.SetInt("ChallengProgress", ch.Targets[4] - 1);
            game.Do("GuiManager.ShowPrematchMenu 0", "wait 1");
            MatchTests.ChooseFive(game);
            MatchTests.FindOpponent(game);
            for (int i = 0; i < 3; i++) MatchTests.Bout(game, true, i);
            MatchTests.WaitEndScreen(game);
            // The progress text shows the new total, now above the last target, and the fifth
            // collect button appears.
            Assert.True(int.Parse(ch.NowIndexTxt.text) > ch.Targets[4]);
            Assert.True(ch.AllCollectBtn[4].activeSelf);
        }
    }
}
