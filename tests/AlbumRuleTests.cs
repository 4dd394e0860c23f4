/*
 * Checks the album's and login's rules through parameterised filters, the toggle-style filter
 * selector, refused team names, an empty team list, sound saved across restarts, warnings about
 * missing files, a collection saved for another card count, and panels and desk objects that must
 * be ignored. Calling Start again within a test keeps the same save folder, so the second start
 * reads what the first one saved. Tests use the readers from AlbumTest and GameTest, as the job
 * tests do.
 */
using System.IO;
using System.Linq;
using Xunit;

public class AlbumRuleTests : AlbumTest
{
    // Collection and PageSpawner: Special cards only once collected, one card a page, the last spread hides the right arrow.
    [Theory]
    [InlineData(new[] { 7 }, "All", "Page 7|")]
    [InlineData(new[] { 1, 7 }, "NotCollected", "Page 5|")]
    [InlineData(new int[0], "Collected", "|")]
    public void EachFilterRecountsThePagesUpToTheLastSpread(int[] collected, string pin, string lastPages)
    {
        // For example, with only card 7 saved, All shows that Special card as well, and the last
        // spread holds page 7 with an empty right page.
        SaveCollection(collected);
        Start();
        OpenAlbum();
        Do("click " + pin);
        // Up to four turns are taken, stopping as soon as the right arrow hides.
        for (int i = 0; i < 4 && Visible("RightArrow"); i++) Do("click RightArrow", "wait 1");
        Assert.Equal(lastPages, Pages());
        Assert.Equal("RightArrow is hidden", Do("click RightArrow"));
        // With no cards, the only spread is the first and hides the left arrow. Any other last
        // spread was reached by turning and shows it.
        Assert.Equal(lastPages != "|", Visible("LeftArrow"));
    }

    [Fact]
    public void FilterTogglesReplaceThePinsAndFilterAlike()
    {
        // filterSelectoryType 1 replaces the pin images with checkboxes. They filter the same way,
        // as the Science result shows.
        Start(("CardsSettingsInstaller", "\"FilterSelectorSettings\": {\"filterSelectoryType\": 0", "\"FilterSelectorSettings\": {\"filterSelectoryType\": 1"));
        OpenAlbum();
        Do("click Science");
        string filters = Show("Filters");
        Assert.DoesNotContain("image Pin", filters);
        Assert.Contains("Science  [x]", filters);
        Assert.Contains("AnyCategory  [ ]", filters);
        Assert.Equal(new[] { "Magnet", "Rainbow", "Volcano" }, Titles("Album"));
    }

    [Theory]
    [InlineData("")]
    [InlineData("   ")]
    [InlineData("Owls")]
    public void AddTeamRefusesEmptyBlankAndExistingNames(string name)
    {
        Start();
        string teams = Saved("teams");
        Do("click AddTeam", "type NewTeamName " + name, "click Confirm");
        // The warning repeats the trimmed name, so the blank entry logs as empty. The add panel
        // stays open and teams.json is unchanged.
        Assert.Contains("Warning: Invalid new team name: " + name.Trim(), Log);
        Assert.Contains("AddTeamPanel", Show("Menu"));
        Assert.Equal(teams, Saved("teams"));
    }

    [Fact]
    public void LoginWithoutASelectedTeamIsRefused()
    {
        Start(("GameSettingsInstaller", "\"teams\": [\"Foxes\", \"Owls\"]", "\"teams\": []"));
        Do("click Login");
        Assert.Contains("Warning: Selected team empty", Log);
        Assert.Contains("LoginPanel", Show("Menu"));
        // Refusing the login writes no team collection, only sound.json and teams.json. GetFiles
        // lists files only, so the settings folder that Start copied is not counted.
        Assert.Equal(new[] { "sound.json", "teams.json" }, Directory.GetFiles(Data).Select(Path.GetFileName).Order());
    }

    [Fact]
    public void SliderAtItsMinimumMutesAndTheNextStartLoadsTheSavedSound()
    {
        Start();
        OpenAlbum();
        // Sliding Master to -35 mutes it and keeps -20 as its volume. Moving VO from -35 to -8
        // leaves it unmuted at -8.
        Do("click Settings", "slide MasterVolume -20", "slide MasterVolume -35", "slide VOVolume -35", "slide VOVolume -8");
        Assert.Equal(-80, Mixer("Master"));
        Assert.Equal(-8, Mixer("VO"));
        Assert.Contains("MasterMuted  image Muted\n", Show("SettingsPanel") + "\n");
        Assert.Contains("\"VOMuted\":false,\"VOVolume\":-8,\"MasterMuted\":true,\"MasterVolume\":-20", Saved("sound"));
        // The second start reads sound.json, so Master starts muted at -80 and VO at -8.
        Start();
        Assert.Equal(-80, Mixer("Master"));
        Assert.Equal(-8, Mixer("VO"));
        OpenAlbum();
        // Unmuting Master restores its stored -20, and both sliders show their saved values.
        Do("click Settings", "click MuteMaster");
        Assert.Equal(-20, Mixer("Master"));
        string panel = Show("SettingsPanel");
        Assert.Contains("MasterVolume  slider -20", panel);
        Assert.Contains("VOVolume  slider -8", panel);
    }

    [Fact]
    public void ResetAfterAMuteAloneIsSavedForTheNextStart()
    {
        Start();
        OpenAlbum();
        Do("click Settings", "click MuteMusic", "click Reset");
        // Music starts at 0, so the reset after the lone mute was saved.
        Start();
        Assert.Equal(0, Mixer("Music"));
    }

    [Fact]
    public void FirstStartLogsTheMissingFilesAndSavesDefaultsTheNextStartReads()
    {
        Start();
        Login();
        foreach (var file in new[] { "sound", "teams", "Foxes" })
            Assert.Contains($"Warning: {Path.Combine(Data, file)}.json not exists", Log);
        // The log is cleared so that only the second start's warnings are checked.
        Log.Clear();
        Start();
        Login();
        Assert.DoesNotContain(Log, line => line.EndsWith("not exists"));
    }

    [Fact]
    public void ACollectionSavedForAnotherCardCountStartsOver()
    {
        // This save lists only two cards. After login, the collection starts over with nothing
        // collected, and the file is rewritten up to card 9.
        File.WriteAllText(Path.Combine(Data, "Foxes.json"), "{\"CardsSaveData\":[{\"CardNumber\":1,\"Name\":\"\",\"Collected\":true},{\"CardNumber\":2,\"Name\":\"\",\"Collected\":true}]}");
        Start();
        Login();
        Assert.Contains("CollectedCards  \"0\"", Show("WelcomePanel"));
        Assert.Empty(Collected());
        Assert.Contains("\"CardNumber\":9", Saved("Foxes"));
    }

    [Fact]
    public void DeskObjectsDoNothingOutsideTheAlbumAndCardViews()
    {
        Start();
        Login();
        // On the welcome screen, in help and in settings, the pen, plant and Bobo change nothing,
        // and settings stays open.
        Do("click Pen", "click Pen", "click Pen", "press Plant", "wait 2", "release Plant", "click Bobo");
        Do("click Play", "wait 1", "click Help", "click Pen", "click Pen", "click Pen", "click Bobo");
        Do("click Close", "click Settings", "click Pen", "click Pen", "click Pen", "wait 2");
        Assert.Empty(Collected());
        Assert.Equal("Bobo  image BoboSmiling", Show("Bobo"));
        Assert.Contains("SettingsPanel", Show("Menu"));
    }

    [Fact]
    public void WhileANotCollectedCardIsInFrontOnlyItsPanelActs()
    {
        Start();
        OpenAlbum();
        // While card 2 sits in front, clicking card 1 does not replace it.
        Do("click Card#2", "wait 1", "click Card#1", "wait 1");
        Assert.EndsWith("turned 0, 0, 180", Place("Card"));
        // A not-collected card has no Turn or Print button.
        Assert.Equal("no active object named Turn", Do("click Turn"));
        Assert.Equal("no active object named Print", Do("click Print"));
        // Pins, Help and Settings are ignored while the not-collected panel is up: the pin keeps
        // its blue image and both arrows stay hidden.
        Do("click Science", "click Help", "click Settings");
        Assert.Contains("CardNotCollectedPanel", Show("Menu"));
        Assert.Contains("Science  image PinBlue", Show("Filters"));
        Assert.Equal(new[] { "Honey Bee" }, Titles("FrontTransform"));
        Assert.False(Visible("LeftArrow") || Visible("RightArrow"));
    }
}
