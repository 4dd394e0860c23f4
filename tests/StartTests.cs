/*
 * Starts the game, then checks that the login panel lists Foxes (starred) and Owls, and that the
 * saved team and sound data hold Foxes and an unmuted master.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheLoginMenuAndWritesTheSaveFiles()
    {
        Start();
        string login = Show("LoginPanel");
        Assert.Contains("0:Foxes*", login);
        Assert.Contains("1:Owls", login);
        Assert.Contains("Foxes", Saved("teams"));
        Assert.Contains("\"MasterMuted\":false", Saved("sound"));
    }
}
