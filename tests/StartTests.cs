/*
 * Follows the game from the menu into the farm level: 0.1 s after Play the loading text reads 60%
 * with the menu still up, and 0.2 s later both are gone and the level stands with zero cash.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsOnTheMenuAndPlayLoadsTheLevel()
    {
        VR_GameSystem gs = Play.Start();
        Assert.Equal("Green Valley", Play.Text("GUI/Menu/FarmName"));
        Assert.Equal("clicked GUI/Menu/Play", Play.Do("click GUI/Menu/Play"));
        Play.Do("wait 0.1");
        Assert.Equal("60%", Play.Text("GUI/Loading"));
        Assert.True(Play.Shown("GUI/Menu"));
        Play.Do("wait 0.2");
        Assert.False(Play.Shown("GUI/Menu"));
        Assert.False(Play.Shown("GUI/Loading"));
        Assert.True(Play.Shown("Level/World/Tractor"));
        Assert.Equal(0, gs.missions.currentFarm);
        Assert.Equal("0", Play.Text("GUI/HUD/Cash"));
    }
}
