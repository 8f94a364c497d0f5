/*
 * Checks techniques and powers through the technique menu: energy put into a technique's XP,
 * buying and levelling techniques, picking a coach, and timed power and coach upgrades. Panels are
 * reached by commands such as "TecPanel#n", where n is a panel index. TecIndex finds that index by
 * technique id because buying re-sorts the panels. WithCoach opens the power tab with coach c0
 * picked and sets energy to an exact amount. The asserts start from 150 energy and 50 gems.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Techniques, the coach and the three powers, from the technique menu.</summary>
public class PowerTests
{
    /// <summary>
    /// Looks up the panel's index by its data id, so a test must call it again after anything that
    /// re-sorts the panels.
    /// </summary>
    static int TecIndex(string id) =>
        Object.FindObjectsOfType<TecPanel>().ToList().FindIndex(p => p.MyData.Id == id);

    // The power tab open with coach c0 picked: PowerPanel#0 is the coach, #1 to #3 the powers p0 to p2.
    static Game WithCoach(int energy)
    {
        var game = new Game();
        game.Do("wait 10", "GuiManager.ShowTecMenu", "TecManger.Change 1", "PowerManager.CoachSelected c0");
        // Adds only the difference to reach the given energy. From 150, WithCoach(150) adds 0 and
        // WithCoach(1000) adds 850.
        EncryptDecrypt.ins.AddEnergyToServer(energy - game.Data.Profile.Energy.GetInt());
        return game;
    }

    [Fact]
    public void EnergySpentOnATechniqueShowsInItsXpAndAnUpgradeRaisesItOnce()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "GuiManager.ShowTecMenu");
            string tec = "TecPanel#" + TecIndex("Tec0");
            // Upgrade 1 puts 10 energy into Tec0: energy goes from 150 to 140 and XP shows 10/120.
            Assert.Contains("ProgressTxt: \"10/120\"", game.Do(tec + ".Upgrade 1", "show " + tec));
            Assert.Contains("EnergyTxt: \"140\"", game.Do("show GamerDataPanel"));
            Assert.Equal(10, game.Data.Profile.MyTec.Find(t => t.Id == "Tec0").TecXp);
            // UpgradeFull fills the remaining 110 XP and NowUpgrade levels Tec0 up. This leaves
            // 150 - 120 = 30 energy, level 2 with 4 points, a bar restarted at 0/180 and the
            // upgrade button hidden.
            game.Do(tec + ".UpgradeFull", tec + ".ShowUpgradeWin", "UpgradeTecWin.NowUpgrade");
            Tecnique t0 = game.Data.Profile.MyTec.Find(t => t.Id == "Tec0");
            Assert.Equal(2, t0.Level);
            Assert.Equal(4, t0.Point);
            Assert.Equal(30, game.Data.Profile.Energy.GetInt());
            string shown = game.Do("show TecPanel#" + TecIndex("Tec0"));
            Assert.Contains("ProgressTxt: \"0/180\"", shown);
            Assert.Contains("NowUpgradeBtn (inactive)", shown);
        }
    }

    [Fact]
    public void ALockedTechniqueIsBoughtAndItsLevelTwoPointsMatchTheTable()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "GuiManager.ShowTecMenu");
            // This brings energy to exactly 2000. Buying costs 350 and the level-2 upgrade 750,
            // leaving 900, and level 2 gives 8 points.
            EncryptDecrypt.ins.AddEnergyToServer(2000 - 150);
            game.Do("TecPanel#" + TecIndex("Tec5") + ".BuyTec");
            Assert.Equal(1, game.Data.Profile.MyTec.Find(t => t.Id == "Tec5").Level);
            string tec = "TecPanel#" + TecIndex("Tec5");
            game.Do(tec + ".UpgradeFull", tec + ".UpgradeNow");
            Tecnique t5 = game.Data.Profile.MyTec.Find(t => t.Id == "Tec5");
            Assert.Equal(2, t5.Level);
            Assert.Equal(8, t5.Point);
            Assert.Equal(2000 - 350 - 750, game.Data.Profile.Energy.GetInt());
        }
    }

    [Fact]
    public void AfterABuyAndTheReSortEachTechniquePanelShowsItsOwnXpAndBar()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "GuiManager.ShowTecMenu");
            // The bought panel's name is taken before the buy. After the re-sort it names another
            // panel, which must show its own 0/120 and bar rather than Tec4's values.
            string tec0 = "TecPanel#" + TecIndex("Tec0") + ".Upgrade 1", bought = "TecPanel#" + TecIndex("Tec4");
            game.Do(tec0, tec0, tec0);
            EncryptDecrypt.ins.AddEnergyToServer(2000);
            game.Do(bought + ".BuyTec");
            Assert.Contains("ProgressTxt: \"30/120\"", game.Do("show TecPanel#" + TecIndex("Tec0")));
            Assert.Contains("ProgressTxt: \"0/1000\"", game.Do("show TecPanel#" + TecIndex("Tec4")));
            string other = game.Do("show " + bought);
            Assert.Contains("ProgressTxt: \"0/120\"", other);
            Assert.Contains("UpgradeBar\n", other);
        }
    }

    [Fact]
    public void TooLittleEnergyForATechniqueShowsTheMessageAndChangesNothing()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "GuiManager.ShowTecMenu");
            string tec = "TecPanel#" + TecIndex("Tec3");
            // Tec3 costs more than 150 energy, so only the energy message shows. The level stays
            // -1 and the energy stays 150.
            Assert.Contains("NeedEnergyMSG\n", game.Do(tec + ".BuyTec", "show " + tec));
            Assert.Equal(-1, game.Data.Profile.MyTec.Find(t => t.Id == "Tec3").Level);
            Assert.Equal(150, game.Data.Profile.Energy.GetInt());
        }
    }

    [Fact]
    public void APickedCoachAndItsPowersAreKeptAfterARestart()
    {
        using (var game = new Game())
        {
            game.Do("wait 10", "GuiManager.ShowTecMenu", "TecManger.Change 1");
            Assert.Contains("SelectCoachPanel\n", game.Do("show PowerManager"));
            // Picking coach c2 survives the restart. The picker is hidden, the coach panel shows
            // its name, and coach c2's stored values and the three powers p0 to p2 are kept.
            game.Do("PowerManager.CoachSelected c2");
            game.Restart();
            game.Do("wait 10", "GuiManager.ShowTecMenu", "TecManger.Change 1");
            Assert.Contains("SelectCoachPanel (inactive)", game.Do("show PowerManager"));
            Assert.Contains("MyName: \"جامبولانت تدیف\"", game.Do("show PowerPanel#0"));
            Assert.Contains("UpgradeName: \"بمب روحیه\"", game.Do("show PowerPanel#2"));
            Power coach = game.Data.Profile.Coach;
            Assert.Equal("c2", coach.Id);
            Assert.Equal(1, coach.Level);
            Assert.Equal(5, coach.Coach_Reward);
            Assert.Equal(1, coach.Coach_NowMatchCount);
            Assert.Equal(0.1f, coach.Coach_Rest);
            Assert.Equal(0.2f, coach.Coach_Train);
            Assert.Equal(20, EncryptDecrypt.ins.PowerManagerr.CoachPanel.Coach_NowTrain);
            Assert.Equal(new[] { "p0", "p1", "p2" }, game.Data.Profile.Mypower.Select(p => p.Id));
        }
    }

    [Fact]
    public void APowerUpgradeLeftToRunOutLevelsUpOnceForItsEnergyOnly()
    {
        using (var game = WithCoach(150))
        {
            // The power upgrade spends all 150 energy and, left to run out, raises p0 to level 2
            // with percent 8. It costs no gems.
            game.Do("PowerPanel#1.Upgrade", "wait 20");
            Power p0 = game.Data.Profile.Mypower[0];
            Assert.Equal(2, p0.Level);
            Assert.Equal(8, p0.Percent);
            Assert.False(p0.InUpgrade);
            Assert.Equal(0, game.Data.Profile.Energy.GetInt());
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
            // Turning panel 0 off and on runs its enable handling again, which must not level the
            // power up a second time.
            EncryptDecrypt.ins.PowerPanels[0].enabled = false;
            EncryptDecrypt.ins.PowerPanels[0].enabled = true;
            game.Do("wait 5");
            Assert.Equal(2, game.Data.Profile.Mypower[0].Level);
        }
    }

    [Fact]
    public void FinishingTheCoachEarlyCostsTheGemsShownAndLetsPowersGoHigher()
    {
        using (var game = WithCoach(1000))
        {
            // With 1000 energy, the coach upgrade is started and left 97 seconds. Finishing then
            // costs 46 gems (50 - 46 = 4) and raises the coach to level 2. That lifts its match
            // count to 2 and the powers' maximum level to 5.
            game.Do("PowerPanel#0.Upgrade", "wait 97");
            Assert.Contains("FinishPriceTxt: \"46\"", game.Do("show PowerPanel#0"));
            game.Do("PowerPanel#0.FinishNow", "wait 5");
            Assert.Equal(2, game.Data.Profile.Coach.Level);
            Assert.False(game.Data.Profile.Coach.InUpgrade);
            Assert.Equal(4, game.Data.Profile.gem.GetInt());
            Assert.Equal(2, game.Data.Profile.Coach.Coach_NowMatchCount);
            Assert.Equal(5, EncryptDecrypt.ins.CoachPanel.Coach_NowMaxLevel);
        }
    }

    [Fact]
    public void PowerUpgradeRefusalsShowTheirMessageAndChangeNothing()
    {
        using (var game = WithCoach(100))
        {
            // 100 energy is too little, so only the message shows and the energy stays 100.
            Assert.Contains("NeedEnergyMSG\n", game.Do("PowerPanel#1.Upgrade", "show PowerPanel#1"));
            Assert.Equal(100, game.Data.Profile.Energy.GetInt());
            EncryptDecrypt.ins.AddEnergyToServer(2000);
            // With 2100 energy, p0's upgrade costs 150 (leaving 1950). p1 is refused while p0 is
            // still running.
            game.Do("PowerPanel#1.Upgrade", "PowerPanel#2.Upgrade");
            Assert.Contains("مربی نمیتواند همزمان دو نیروی خود را ارتقاء دهد", game.Do("show msgctrl"));
            Assert.Equal(1950, game.Data.Profile.Energy.GetInt());
            Assert.Equal(1, game.Data.Profile.Mypower[1].Level);
            // After p0 finishes, its next upgrade costs 300 (1950 to 1650) and reaches level 3. A
            // further upgrade is refused until the coach is upgraded.
            game.Do("wait 20", "PowerPanel#1.Upgrade", "wait 60", "PowerPanel#1.Upgrade");
            Assert.Equal(3, game.Data.Profile.Mypower[0].Level);
            Assert.Contains("نیاز به ارتقاء مربی", game.Do("show msgctrl"));
            Assert.Equal(1650, game.Data.Profile.Energy.GetInt());
        }
    }

    [Fact]
    public void APowerUpgradeRunsOnAcrossARestartAndLevelsUpOnce()
    {
        using (var game = WithCoach(150))
        {
            // The power upgrade is started and the game restarted 3 seconds in. The timer keeps
            // running across restarts, so p0 reaches level 2 exactly once and no gems are charged.
            game.Do("PowerPanel#1.Upgrade", "wait 3");
            game.Restart();
            game.Do("wait 30");
            Assert.Equal(2, game.Data.Profile.Mypower[0].Level);
            game.Restart();
            game.Do("wait 30");
            Assert.Equal(2, game.Data.Profile.Mypower[0].Level);
            Assert.Equal(50, game.Data.Profile.gem.GetInt());
        }
    }
}
