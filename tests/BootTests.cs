/*
 * Boots the game through the Game harness, lets game time pass with wait commands and checks the
 * text that show prints: the first test finds GameController active with P1PointTxt listed, and
 * the second finds conditional buttons and panels inactive until the player's segment is set.
 */
using Xunit;

public class BootTests
{
    [Fact]
    public void TheSceneRunsAsGameTimePasses()
    {
        using (var game = new Game())
        {
            string shown = game.Do("wait 5", "show GameController");
            Assert.Contains("GameController (active)", shown);
            Assert.Contains("P1PointTxt", shown);
        }
    }

    [Fact]
    public void PartsTheCodeShowsOnlyOnAConditionStartHidden()
    {
        using (var game = new Game())
        {
            // Read before any wait, while the loading bar is still filling.
            Assert.True(game.Get<loading>().Fill.fillAmount < 1);
            string shown = game.Do("wait 10", "msgctrl.TecInfo", "show msgctrl", "show RemoteConfigue", "show GuiManager");
            Assert.Contains("TrayAgainError (inactive)", shown);
            Assert.Contains("UpdateBtn (inactive)", shown);
            Assert.Contains("ChalDeactive (inactive)", shown);
            Assert.Contains("DailyDiscountBtn (inactive)", shown);
            game.Do("set Segmenation.MySegment BigFish", "GuiManager.ActiveMenuBtn");
            Assert.True(game.Get<GuiManager>().DailyDiscountBtn.activeSelf);
            // The crowd's flashlights appear at their places.
            game.Do("ThingsCreator.StartCreat", "wait 20");
        }
    }
}
