/*
 * Runs exhibition and training matches through tap strings and checks the prematch rules, powers,
 * onboarding steps and end-of-match rewards against the profile. The same helpers are shared with
 * EventTests. Tap builds tap strings from an object's index among live objects of its type.
 * WaitFor polls in one-second game waits. Bout picks a card by the round's target stat, taps a
 * technique if the panel opens, and waits until matchCount rises. Profile values are set and then
 * loaded through a Restart, after which the profile is read again from the new Player. Some tests
 * also seed UnityEngine.Random before a match.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Prematch, exhibition and training matches, onboarding and the end-of-match rewards.</summary>
public class MatchTests
{
    // The tap on a card or technique button: the i-th active object of its type.
    internal static string Tap<T>(T part, string call) where T : Component =>
        call.Replace("#", "#" + Array.IndexOf(UnityEngine.Object.FindObjectsOfType<T>(), part));

    /// <summary>
    /// This gives up after 120 one-second waits. The final assert checks the condition once more,
    /// so a condition true from the start costs no wait.
    /// </summary>
    internal static void WaitFor(Game game, Func<bool> done)
    {
        // The condition is checked before each wait, so it is evaluated at most 121 times in the
        // loop.
        for (int i = 0; i < 120 && !done(); i++) game.Do("wait 1");
        Assert.True(done());
    }

    // Five cards chosen in the prematch window, in the order it lists them.
    internal static void ChooseFive(Game game, int from = 0, int count = 5)
    {
        // Skip and Take pick a window of the listing, so ChooseFive(game, 0, 4) then
        // ChooseFive(game, 4, 1) selects the same five cards over two steps.
        foreach (WrestlerCard c in game.Get<PrematchWindow>().CreatRootP1.GetComponentsInChildren<WrestlerCard>().Skip(from).Take(count))
            game.Do(Tap(c, "WrestlerCard#.ISelectInCards"));
    }

    // The search panel's button and animation: the rival is asked for, found, and the match starts.
    internal static void FindOpponent(Game game) =>
        game.Do("open PrematchWindow.SelectOppPanel", "EncryptDecrypt.FindOneTeam", "wait 2", "PrematchWindow.PlayFindSound", "PrematchWindow.OpponentFinded");

    /// <summary>
    /// Target 0 is TEC, 1 is SPD and 2 is STA; any other value gives GEN.
    /// </summary>
    static long Stat(Wrestler w, int target) => target == 0 ? w.TEC : target == 1 ? w.SPD : target == 2 ? w.STA : w.GEN;

    // One bout: the best (or weakest) card for the round's stat is picked; a won bout plays technique tec.
    internal static void Bout(Game game, bool best, int tec = 0)
    {
        SquenceControler sc = SquenceControler.ins;
        // The bout count is read before tapping, because the bout is done when matchCount rises
        // past it.
        int played = sc.matchCount;
        WaitFor(game, () => sc.mydeck.CanSel);
        int target = sc.TargetWin.target;
        // Cards already played are hidden slots, so only active slots are candidates.
        var cards = Enumerable.Range(0, 5).Where(i => sc.mydeck.AllSlotObj[i].activeSelf).Select(i => sc.mydeck.AllSlot[i]);
        // On a tie, OrderBy and OrderByDescending keep slot order, so the lowest-index card among
        // equals is picked.
        WrestlerCard card = best ? cards.OrderByDescending(c => Stat(c.mydata, target)).First() : cards.OrderBy(c => Stat(c.mydata, target)).First();
        game.Do(Tap(card, "MyDeck.CardSelected WrestlerCard#"));
        // A bout can end without the technique panel opening, so this waits for whichever comes
        // first.
        WaitFor(game, () => sc.TecPanel.activeSelf || sc.matchCount > played);
        // tec indexes AllTecButtons directly, so a value of 3 or more needs that many technique
        // buttons.
        if (sc.TecPanel.activeSelf) game.Do(Tap(sc.AllTecButtons[tec], "WrestlerController.tec TecBtn#"));
        WaitFor(game, () => sc.matchCount > played);
    }

    internal static void WaitEndScreen(Game game) => WaitFor(game, () => game.Get<EndGameWindow>().gameObject.activeSelf);

    // The first bout won by the best card with the first technique, the other two lost by the weakest cards.
    internal static EndGameWindow WinTheFirstBoutOnly(Game game)
    {
        // The best card with technique 0 takes the first bout. The weakest cards are then played
        // to lose the other two.
        Bout(game, true, 0);
        Bout(game, false);
        Bout(game, false);
        WaitEndScreen(game);
        return game.Get<EndGameWindow>();
    }

    /// <summary>
    /// A hidden text counts as 0. A leading "+" is stripped, so "+200" gives 200, while "-81"
    /// parses as -81.
    /// </summary>
    internal static int Shown(Text t) => t.gameObject.activeInHierarchy ? int.Parse(t.text.TrimStart('+')) : 0;

    [Fact]
    public void AnExhibitionMatchIsWonByTapsAndTheProfileGetsTheRewardsShown()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            // Seeding UnityEngine.Random fixes any random picks the match makes, so the score and
            // counts below repeat.
            UnityEngine.Random.InitState(1);
            game.Do("wait 10", "GuiManager.ShowPrematchMenu 0", "wait 1");
            User me = game.Data.Profile;
            long coin = me.coin.GetLong();
            int energy = me.Energy.GetInt(), cup = me.Cup.GetInt(), point = me.Point.GetInt(), win = me.win.GetInt();
            ChooseFive(game);
            // The time is taken before the match, so cards rested during it have a reset time
            // later than this.
            int start = game.Data.NowUnix;
            FindOpponent(game);
            Assert.Equal("Tabriz Lions", game.Get<OpponentProfile>().nameTxt.text);
            for (int i = 0; i < 3; i++) Bout(game, true, i);
            WaitEndScreen(game);
            EndGameWindow end = game.Get<EndGameWindow>();
            Assert.Equal("پیروزی", end.CaptionTxt.text);
            Assert.Equal("9", end.P1ResultTxt.text);
            // Coins from the win and from the coach both land in the balance. Either one counts as
            // 0 if its text is hidden.
            Assert.Equal(coin + Shown(end.CoinTxt) + Shown(end.CoachCoinTxt), me.coin.GetLong());
            Assert.Equal(energy + Shown(end.EnergyTxt) + Shown(end.CoachEnergyTxt), me.Energy.GetInt());
            Assert.Equal(cup + Shown(end.CupTxt), me.Cup.GetInt());
            // Besides matching the shown gain, the absolute cup total is fixed at 81, and the
            // start panel shows the same number.
            Assert.Equal(81, me.Cup.GetInt());
            Assert.Equal("81", game.Get<GamerDataPanel>().CupTxt.text);
            Assert.Equal(point + Shown(end.PointTxt), me.Point.GetInt());
            // finalpointCount is the point total the window holds, and it must equal the shown
            // text.
            Assert.Equal(Shown(end.PointTxt), end.finalpointCount);
            Assert.Equal(win + 1, me.win.GetInt());
            Assert.Equal(1, me.Mypack.Count);
            // The five cards played were put to rest; one of the three double-reward offers is shown.
            Assert.Equal(5, me.MyCards.Count(c => c.GetResetTime() > start));
            // Exactly one of the three double-reward offers may be active.
            Assert.Equal(1, new[] { end.DoubleCoinObj, end.DoubleEnergyObj, end.DoublePointObj }.Count(o => o.activeSelf));
            // Each bout turned up the rival's card it played.
            AwayDeck away = SquenceControler.ins.awaydeck;
            // Each rival card index in selecindex has its animator in the state "sel " plus that
            // index.
            Assert.All(away.selecindex, i => Assert.Equal("sel " + i, away.AllCardAnim[i].state));
        }
    }

    [Fact]
    public void ADrawGivesWhatItsEndScreenShowsAndTakesNoWinAway()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            User me = game.Data.Profile;
            // A level-2 player meets the Caspian Bears; a trained first technique scores 6.
            me.level.Set(2);
            me.win.Set(4);
            me.Cup.Set(100);
            EncryptDecrypt.ins.UpdateTec(new Tecnique("Tec0", 2, 6, "سالتو"), 0);
            game.Restart();
            UnityEngine.Random.InitState(0);
            game.Do("wait 10");
            // The profile is read again from the new Player, because the earlier reference belongs
            // to the game before the restart.
            me = game.Data.Profile;
            long coin = me.coin.GetLong();
            int energy = me.Energy.GetInt(), point = me.Point.GetInt();
            game.Do("GuiManager.ShowPrematchMenu 0", "wait 1");
            ChooseFive(game);
            FindOpponent(game);
            EndGameWindow end = WinTheFirstBoutOnly(game);
            // The score is passed as the failure message, so a non-draw shows what the result was.
            Assert.True(end.CaptionTxt.text == "مساوی!", end.P1ResultTxt.text + ":" + end.P2ResultTxt.text);
            Assert.Equal(coin + Shown(end.CoinTxt), me.coin.GetLong());
            // A draw gives exactly 2 energy, and leaves wins, losses, cups and packs untouched.
            Assert.Equal(energy + 2, me.Energy.GetInt());
            Assert.Equal(point + Shown(end.PointTxt), me.Point.GetInt());
            Assert.Equal(4, me.win.GetInt());
            Assert.Equal(0, me.loss.GetInt());
            Assert.Equal(100, me.Cup.GetInt());
            Assert.Equal(0, me.Mypack.Count);
            // No double-reward offer is shown after a draw.
            Assert.False(end.DoubleCoinObj.activeSelf || end.DoubleEnergyObj.activeSelf || end.DoublePointObj.activeSelf);
        }
    }

    [Fact]
    public void ALossCostsTheCupsShownAndCountsALoss()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            User me = game.Data.Profile;
            // A level-6 player meets the Alborz Wolves, stronger on every stat.
            me.level.Set(6);
            me.Cup.Set(100);
            game.Restart();
            game.Do("wait 10");
            me = game.Data.Profile;
            long coin = me.coin.GetLong();
            int energy = me.Energy.GetInt(), point = me.Point.GetInt();
            game.Do("GuiManager.ShowPrematchMenu 0", "wait 1");
            ChooseFive(game);
            FindOpponent(game);
            // The best card is played each round, but with the default technique 0, and all three
            // bouts are still lost.
            for (int i = 0; i < 3; i++) Bout(game, true);
            WaitEndScreen(game);
            EndGameWindow end = game.Get<EndGameWindow>();
            Assert.Equal("شکست", end.CaptionTxt.text);
            Assert.Equal("-81", end.CupTxt.text);
            // 100 - 81 = 19. A loss changes no coin, energy or point, and hides those rows and the
            // pack panel.
            Assert.Equal(19, me.Cup.GetInt());
            Assert.Equal(1, me.loss.GetInt());
            Assert.Equal(0, me.win.GetInt());
            Assert.Equal(coin, me.coin.GetLong());
            Assert.Equal(energy, me.Energy.GetInt());
            Assert.Equal(point, me.Point.GetInt());
            Assert.False(end.CoinTxt.gameObject.activeInHierarchy || end.EnergyTxt.gameObject.activeInHierarchy || end.PackPanel.activeSelf);
        }
    }

    /// <summary>
    /// -1 stands for a key that was never written.
    /// </summary>
    static int Level => PlayerPrefs.GetInt("OnBoardingLevel", -1);

    [Fact]
    public void ANewPlayersOnboardingRunsThroughBothTrainingMatchesAndUnlocksTheMenus()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            // Registering with a name moves onboarding to level 1 and opens the prematch window
            // with no back button.
            game.Do("wait 10", "set RegWin.NameTxt Rostam", "RegWin.Sel 2", "RegWin.Submit", "wait 3");
            Assert.Equal(1, Level);
            Assert.False(game.Get<PrematchWindow>().BackBtn.activeSelf);
            ChooseFive(game);
            // The training match is found without FindOneTeam or the search wait; the rival deck
            // still holds five cards.
            game.Do("open PrematchWindow.SelectOppPanel", "PrematchWindow.OpponentFinded");
            Assert.Equal(5, SquenceControler.ins.awaydeck.MyWrestler.Count);
            for (int i = 0; i < 3; i++) Bout(game, true, i);
            WaitEndScreen(game);
            Assert.Equal(3, Level);
            // The balance is fixed at 1500 after the first training match, and onboarding jumps to
            // level 3.
            Assert.Equal(1500, game.Data.Profile.coin.GetLong());
            // Level 2 reached, the bar fills against level 2's 65 XP.
            Assert.Equal(7f / 65, game.Get<GamerDataPanel>().FillIm.fillAmount, 3);
            game.Do("hide EndGameWindow", "GuiManager.StartMenu", "wait 2");
            Assert.True(game.Get<OnBoarding>().PackHelp1.activeSelf);
            // The training pack is opened and its gems, coins and three cards revealed one tap each.
            game.Do("OnBoarding.ShowPackHelpNext", "Pack.ShowWin", "PackInfoWin.OpenPack", "wait 2");
            // Each tap is followed by a one-second wait, giving each reveal time to finish before
            // the next.
            for (int i = 0; i < 6; i++) game.Do("PackOpenController.GiveCard", "wait 1");
            // The first five cards are the starting deck. The pack's cards follow them and are
            // sorted here, so their order does not matter.
            Assert.Equal(new[] { "c36", "c40", "c41" }, game.Data.Profile.MyCards.Skip(5).Select(w => w.Id).OrderBy(id => id));
            game.Do("PackOpenController.DesableWin");
            Assert.Equal(4, Level);
            Assert.True(game.Get<OnBoarding>().TrainHelp1.activeSelf);
            // A card is trained on another from the cards menu.
            MyCardsMenu menu = game.Get<MyCardsMenu>();
            // The first card is trained, fed by the first card the pack gave.
            Wrestler target = game.Data.Profile.MyCards[0], fed = game.Data.Profile.MyCards[5];
            game.Do("GuiManager.ShowCardsMenu", "wait 1");
            // Cards are matched by GenId, because the menu builds its own card objects rather than
            // reusing the profile's order.
            game.Do(Tap(menu.CreatRootP1.GetComponentsInChildren<WrestlerCard>().First(c => c.mydata.GenId == target.GenId), "WrestlerCard#.ISelectInCards"));
            Assert.True(game.Get<OnBoarding>().TrainHelp3.activeSelf);
            game.Do("MyCardsMenu.ShowImprovePanel", "wait 1");
            game.Do(Tap(menu.trainPanel.CreatRoot.GetComponentsInChildren<WrestlerCard>().First(c => c.mydata.GenId == fed.GenId), "WrestlerCard#.ISelectInCards"));
            game.Do("TrainPanel.GotoFinalTrain", "wait 5", "UpgradeController.SaveChange");
            Assert.Equal(5, Level);
            // One training raises the target's UpgradeC to 1 and moves onboarding to the coach
            // step.
            Assert.Equal(1, game.Data.Profile.MyCards.Find(w => w.GenId == target.GenId).UpgradeC);
            Assert.True(game.Get<OnBoarding>().CoachHelp1.activeSelf);
            // A coach is hired from the technique menu's power tab.
            game.Do("GuiManager.ShowTecMenu", "TecManger.Change 1", "PowerManager.CoachSelected c0");
            Assert.Equal("c0", game.Data.Profile.Coach.Id);
            game.Do("GuiManager.StartMenu");
            // Onboarding moves to level 6 only once the start menu is shown again.
            Assert.Equal(6, Level);
            Assert.True(game.Get<OnBoarding>().TrainMatchHelp.activeSelf);
            game.Do("SquenceControler.GotoTrainMatch", "wait 1");
            Assert.True(game.Get<OnBoarding>().Match2SelectHelp.activeSelf);
            ChooseFive(game);
            // Choosing five cards in the second training match brings up the power help.
            Assert.True(game.Get<OnBoarding>().SelectPowerHelp1.activeSelf);
            game.Do("open PrematchWindow.SelectOppPanel", "PrematchWindow.OpponentFinded");
            Assert.Equal(5, SquenceControler.ins.awaydeck.MyWrestler.Count);
            for (int i = 0; i < 3; i++) Bout(game, true, i);
            WaitEndScreen(game);
            Assert.Equal(7, Level);
            game.Do("hide EndGameWindow", "GuiManager.StartMenu");
            // Returning to the start menu after the second training finishes onboarding at level
            // 8. The camp object hides, and the Grand Prize and exhibition buttons open.
            Assert.Equal(8, Level);
            GuiManager gui = game.Get<GuiManager>();
            Assert.False(game.Get<OnBoarding>().TrainCampObj.activeSelf);
            Assert.True(gui.GrandBtn.enabled && gui.ExhibionBtn.enabled && gui.ExhibionBtn.gameObject.activeSelf);
            Assert.Equal(2, game.Data.Profile.Mypack.Count);
        }
    }

    // A player past onboarding whose coach (of the level given) has the three powers, at percent.
    static void HireCoach(Game game, int coachLevel, int percent)
    {
        // The coach's level sets how many powers the prematch accepts. Each of p0, p1 and p2 is
        // stored at level 1 with the given percent.
        EncryptDecrypt.ins.UpdatePower(new Power("c0", coachLevel, 5));
        foreach (string id in new[] { "p0", "p1", "p2" }) EncryptDecrypt.ins.UpdatePower(new Power(id, 1, percent));
    }

    [Fact]
    public void ThePrematchListsCardsByRatingStartsOnlyWithFiveAndTakesPowersUpToTheCoachsCount()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            HireCoach(game, 2, 5);
            game.Do("GuiManager.ShowPrematchMenu 0", "wait 1");
            PrematchWindow pre = game.Get<PrematchWindow>();
            // The listing holds only the five starting cards, and their ratings must run from
            // highest to lowest.
            long[] rates = pre.CreatRootP1.GetComponentsInChildren<WrestlerCard>().Select(c => c.mydata.GetRate()).ToArray();
            Assert.Equal(5, rates.Length);
            Assert.Equal(rates.OrderByDescending(r => r), rates);
            ChooseFive(game, 0, 4);
            // The lower panel stays hidden with four cards selected and appears at the fifth.
            Assert.False(pre.DownPanel.activeSelf);
            ChooseFive(game, 4, 1);
            Assert.True(pre.DownPanel.activeSelf);
            // A level-2 coach takes two powers: the first two are chosen, a third is refused until one is let go.
            Assert.Equal(new[] { "p0", "p1" }, pre.SelectedPower.Select(p => p.Id));
            // A third selection is refused while two are held.
            game.Do(Tap(pre.SelectablePower[2], "PowerBtn#.Iselected"));
            Assert.Equal(2, pre.SelectedPower.Count);
            // Letting p0 go frees a place, so p2 is accepted, giving p1 then p2.
            game.Do(Tap(pre.SelectablePower[0], "PowerBtn#.Iselected"), Tap(pre.SelectablePower[2], "PowerBtn#.Iselected"));
            Assert.Equal(new[] { "p1", "p2" }, pre.SelectedPower.Select(p => p.Id));
        }
    }

    [Fact]
    public void APowerTakenInABoutRaisesThatBoutsCardOnlyAndCanBeLetGo()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            // A level-1 coach takes one power, and 50 percent makes the raise large enough to see.
            HireCoach(game, 1, 50);
            game.Do("GuiManager.ShowPrematchMenu 0", "wait 1");
            ChooseFive(game);
            FindOpponent(game);
            SquenceControler sc = SquenceControler.ins;
            WaitFor(game, () => sc.mydeck.CanSel);
            string power = Tap(sc.mydeck.AllPower[0], "PowerBtn#.Iselected");
            // Two taps select the power and let it go again. A third tap selects it for the bout.
            game.Do(power, power);
            Assert.False(sc.IsSelectPower);
            game.Do(power);
            Assert.True(sc.IsSelectPower);
            WrestlerCard card = sc.mydeck.AllSlot[0];
            // The raise is half the card's rating, rounded: a rating of 42 gives 21.
            long tec = card.mydata.TEC, up = Mathf.RoundToInt(card.mydata.GetRate() * 0.5f);
            game.Do(Tap(card, "MyDeck.CardSelected WrestlerCard#"));
            WaitFor(game, () => sc.TecPanel.activeSelf || sc.matchCount > 0);
            // The bout's p1 carries the raised TEC while the card's own data keeps the old value.
            // The raise applies to this bout only.
            Assert.Equal(tec + up, sc.p1.TEC);
            Assert.Equal(tec, card.mydata.TEC);
        }
    }

    [Fact]
    public void TheSecondTrainingStepKeepsItsMenuLocksAndAHelpClosedEarlyLeavesTimeRunning()
    {
        using (var game = new Game("2024-05-15T10:00"))
        {
            game.Do("wait 10");
            // Setting level 6 before registering places the player at the second training step.
            PlayerPrefs.SetInt("OnBoardingLevel", 6);
            game.Do("set RegWin.NameTxt Rostam", "RegWin.Sel 2", "RegWin.Submit", "wait 3");
            GuiManager gui = game.Get<GuiManager>();
            // At this step the Grand Prize button stays disabled and the exhibition button hidden.
            Assert.False(gui.GrandBtn.enabled);
            Assert.False(gui.ExhibionBtn.gameObject.activeSelf);
            // The help is closed after half a second, before its animation ends. Time scale must
            // still be 1, so the game keeps running.
            game.Do("set TutorialPanel.IsForUp true", "open TutorialPanel", "wait 0.5", "TutorialPanel.HideMessage", "wait 3");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(game.Get<TutorialPanel>().gameObject.activeSelf);
            // With the helper animator cleared, opening and hiding the panel still closes it.
            game.Get<TutorialPanel>().HelperAnim = null;
            game.Do("open TutorialPanel", "wait 2", "TutorialPanel.HideMessage", "wait 3");
            Assert.False(game.Get<TutorialPanel>().gameObject.activeSelf);
        }
    }
}
