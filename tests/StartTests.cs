using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsOnTheMenuAndPlayLoadsTheLevel()
    {
        Play.Start();
        Assert.Equal("Green Valley", Play.Text("GUI/Menu/FarmName"));
        Assert.Equal("clicked GUI/Menu/Play", Play.Do("click GUI/Menu/Play"));
        Assert.Equal("10%", Play.Text("GUI/Loading"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("GUI/Menu"));
        Assert.False(Play.Shown("GUI/Loading"));
        Assert.True(Play.Shown("Level/World/Tractor"));
        Assert.Equal("0", Play.Text("GUI/HUD/Cash"));
    }
}
