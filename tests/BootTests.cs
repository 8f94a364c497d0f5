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
}
