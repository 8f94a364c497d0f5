/*
 * Works on the catalogue once five seconds of game time have loaded it: cards grouped by Level
 * must form six tiers whose rates never overlap, and a card copied with Clone must change on its
 * own while its rest deadline is measured against the game clock NowUnix.
 */
using System.Linq;
using Xunit;

/// <summary>The rules the card types carry: rating by tier, copies, rest on the game clock.</summary>
public class CardTests
{
    [Fact]
    public void CatalogueTiersRateAboveTheTierBelow()
    {
        using (var game = new Game())
        {
            game.Do("wait 5");
            var tiers = game.Data.AllWrestler.GroupBy(w => w.Level).OrderBy(g => g.Key).ToList();
            Assert.Equal(6, tiers.Count);
            for (int i = 1; i < tiers.Count; i++)
                Assert.True(tiers[i].Min(w => w.GetRate()) > tiers[i - 1].Max(w => w.GetRate()));
            foreach (string id in new[] { "c55", "p47", "up46", "l34", "ul22", "m14" })
                Assert.Contains(game.Data.AllWrestler, w => w.Id == id);
        }
    }

    [Fact]
    public void ACopyIsIndependentAndRestEndsOnTheGameClock()
    {
        using (var game = new Game())
        {
            game.Do("wait 5");
            Wrestler original = game.Data.AllWrestler.Find(w => w.Id == "l8");
            var copy = new Wrestler();
            copy.Clone(original);
            copy.TEC += 100;
            Assert.Equal(original.TEC + 100, copy.TEC);
            // So for this card, each 4 points of TEC add 1 to the rate.
            Assert.Equal(original.GetRate() + 25, copy.GetRate());
            copy.SetResetTime(7200);
            Assert.True(copy.GetResetTime() > game.Data.NowUnix);
            game.Do("wait 7200");
            Assert.True(copy.GetResetTime() <= game.Data.NowUnix);
            // A negative span sets the deadline before now, ending the rest at once.
            copy.SetResetTime(-10);
            Assert.True(copy.GetResetTime() < game.Data.NowUnix);
        }
    }
}
