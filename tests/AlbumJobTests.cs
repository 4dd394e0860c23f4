/*
 * Drives the card album through player commands and checks what the player sees: the intro dialog,
 * adding and choosing teams, turning spreads, pin filters, bringing a card to the front, printing,
 * sound settings, clearing the collection, desk objects, logout and exit, and the floating mascot.
 * AlbumTest builds readers on top of GameTest's Show, Saved and Do. It can write a saved
 * collection before Start, reads the saved JSON back with regular expressions, and pulls titles,
 * page numbers, visibility and mixer values out of the text that show prints. A test may seed a
 * save, then calls Start, usually OpenAlbum, then alternates Do commands with asserts. Its "wait"
 * commands let timed transitions finish before the next read.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

/// <summary>
/// What the album side's tests read: the saved collection, the card titles and page numbers shown, the mixer.
/// </summary>
public abstract class AlbumTest : GameTest
{
    /// <summary>
    /// Team Foxes' collection file as an earlier session saved it, with the given cards collected.
    /// </summary>
    protected void SaveCollection(params int[] collected) => File.WriteAllText(Path.Combine(Data, "Foxes.json"),
        "{\"CardsSaveData\":[" + string.Join(",", Enumerable.Range(1, 9).Select(n =>
            $"{{\"CardNumber\":{n},\"Name\":\"\",\"Collected\":{(collected.Contains(n) ? "true" : "false")}}}")) + "]}");

    /// <summary>
    /// The numbers of the cards team Foxes' saved collection marks collected.
    /// </summary>
    protected int[] Collected() => Regex.Matches(Saved("Foxes"), "\"CardNumber\":(\\d+),[^}]*\"Collected\":true")
        .Select(m => int.Parse(m.Groups[1].Value)).ToArray();

    /// <summary>
    /// The titles of the cards under the named object, each card once.
    /// </summary>
    protected string[] Titles(string name) => Regex.Matches(Show(name), "Title  \"([^\"]*)\"").Select(m => m.Groups[1].Value).Distinct().ToArray();

    /// <summary>
    /// The open spread's page numbers, "left|right".
    /// </summary>
    protected string Pages() => string.Join("|", Regex.Matches(Show("PageNumbers"), "(Left|Right)PageNumber(  \"([^\"]*)\")?").Select(m => m.Groups[3].Value));

    /// <summary>
    /// Only the first line of the output is checked, which is the object's own line, so hidden
    /// children do not count; the object is visible unless that line ends with "hidden".
    /// </summary>
    protected bool Visible(string name) => !Show(name).Split('\n')[0].EndsWith("hidden");

    /// <summary>
    /// GetFloat returns false for a name the mixer does not expose, and the Assert turns that into
    /// a failure rather than letting the default 0 pass an equality check.
    /// </summary>
    protected static float Mixer(string channel)
    {
        Assert.True(Assets.Get<AudioMixer>("MainMixer").GetFloat(channel, out float value));
        return value;
    }
}

/// <summary>
/// Each test is named for the job of the game it checks. xUnit builds a new instance for every
/// test, so each one gets its own save folder and log.
/// </summary>
public class AlbumJobTests : AlbumTest
{
    [Fact]
    public void Job2IntroDialogShowsEachStepAfterItsDelayAndClosesAfterTheLast()
    {
        // Both edits go to the SceneSettingsInstaller copy: the first turns the intro dialog on,
        // the second points the welcome menu at it. Start asserts that each from-text is in the
        // shipped file.
        Start(("SceneSettingsInstaller", "\"showIntroDialog\": false", "\"showIntroDialog\": true"),
              ("SceneSettingsInstaller", "\"menuPanelWelcome\": \"welcome\"", "\"menuPanelWelcome\": \"intro\""));
        foreach (var (text, sprite) in new[] { ("Hello! I am Bobo", "BoboSmiling"), ("Open a card", "BoboHappy"), ("Some cards hide", "BoboWinking") })
        {
            // Right after a step appears, Continue is refused until its delay has passed; "wait 1"
            // then lets the next click go through.
            Assert.Equal("Continue is disabled", Do("click Continue"));
            string dialog = Show("Dialog");
            Assert.Contains(text, dialog);
            Assert.Contains("DialogImage  image " + sprite, dialog);
            Do("wait 1", "click Continue");
        }
        // After the third step's Continue, the intro panel has left the menu.
        Assert.DoesNotContain("IntroPanel", Show("Menu"));
    }

    [Fact]
    public void Job3AddedTeamIsSelectedAndLogsInWithItsOwnCollection()
    {
        Start();
        // Cancel leaves the login panel up and adds nothing.
        Do("click AddTeam", "click Cancel");
        Assert.Contains("LoginPanel", Show("Menu"));
        Do("click AddTeam", "type NewTeamName Bears", "click Confirm");
        // The asterisk marks the selected team: Bears is appended at index 2 and selected, and
        // teams.json stores the same index.
        Assert.Contains("0:Foxes 1:Owls 2:Bears*", Show("Teams"));
        Assert.Equal("{\"selectedTeamIndex\":2,\"teams\":[\"Foxes\",\"Owls\",\"Bears\"]}", Saved("teams"));
        Do("click Login");
        Assert.Contains("TeamName  \"Bears\"", Show("WelcomePanel"));
        // Logging in as a new team writes its own collection file with the cards uncollected.
        Assert.Contains("\"Collected\":false", Saved("Bears"));
    }

    [Fact]
    public void Job4PlayOpensTheAlbumAtItsFirstSpread()
    {
        Start();
        OpenAlbum();
        Assert.DoesNotContain("Panel", Show("Menu"));
        // With no save, the first spread lists these five titles. Titles drops repeats, so a title
        // shown twice counts once.
        Assert.Equal(new[] { "Oak Tree", "Honey Bee", "River", "Magnet", "Rainbow" }, Titles("Album"));
        Assert.Equal("Page 1|Page 2", Pages());
        // On the first spread the left arrow is hidden and the right one shown. The missing
        // FilterBlocker means the pins take clicks.
        Assert.False(Visible("LeftArrow"));
        Assert.True(Visible("RightArrow"));
        Assert.DoesNotContain("FilterBlocker", Show("Filters"));
    }

    [Fact]
    public void Job5ArrowsTurnToTheNextAndPreviousSpreads()
    {
        Start();
        OpenAlbum();
        // Each turn moves two pages. "wait 1" lets the turn finish before the page numbers are
        // read.
        Do("click RightArrow", "wait 1");
        Assert.Equal("Page 3|Page 4", Pages());
        Assert.True(Visible("LeftArrow") && Visible("RightArrow"));
        Do("click RightArrow", "wait 1");
        Assert.Equal("Page 5|Page 6", Pages());
        // With no save, pages 5 and 6 are the last spread, so the right arrow hides.
        Assert.False(Visible("RightArrow"));
        Assert.Contains("Volcano", Titles("Album"));
        // Oak Tree is off the open spread but still listed under Collection.
        Assert.Contains("Oak Tree", Titles("Collection"));
        // Two turns back return to the first spread, which hides the left arrow again.
        Do("click LeftArrow", "wait 1", "click LeftArrow", "wait 1");
        Assert.Equal("Page 1|Page 2", Pages());
        Assert.False(Visible("LeftArrow"));
        Assert.Contains("Oak Tree", Titles("Album"));
    }

    [Fact]
    public void Job6PinsShowOnlyTheMatchingCards()
    {
        // Cards 1 and 7 are saved as collected; every other card is not.
        SaveCollection(1, 7);
        Start();
        OpenAlbum();
        Do("click Collected");
        // Only the two collected cards remain, so one spread holds them and no right arrow is
        // needed.
        Assert.Equal(new[] { "Oak Tree", "Golden Pen" }, Titles("Album"));
        Assert.Equal("Page 1|Page 2", Pages());
        Assert.False(Visible("RightArrow"));
        // Nature applies on top of Collected, leaving one card, so the right page number is blank
        // and Pages gives "Page 1|".
        Do("click Nature");
        Assert.Equal(new[] { "Oak Tree" }, Titles("Album"));
        Assert.Equal("Page 1|", Pages());
        // NotCollected keeps the Nature category.
        Do("click NotCollected");
        Assert.Equal(new[] { "Honey Bee", "River" }, Titles("Album"));
        // All still keeps Nature, which brings back the right arrow.
        Do("click All");
        Assert.Equal(new[] { "Oak Tree", "Honey Bee", "River" }, Titles("Album"));
        Assert.True(Visible("RightArrow"));
        // The active pin of each group shows the red image: All among the collected pins, Nature
        // among the categories.
        Assert.Contains("All  image PinRed", Show("CollectedFilter"));
        Assert.Contains("Nature  image PinRed", Show("CategoryFilter"));
    }

    [Fact]
    public void Job7ACardComesToTheFrontTurnsAndGoesBack()
    {
        SaveCollection(1);
        Start();
        OpenAlbum();
        // The clicked card moves under FrontTransform and the collected panel opens.
        Do("click Card#1", "wait 1");
        Assert.Equal(new[] { "Oak Tree" }, Titles("FrontTransform"));
        Assert.Contains("CardCollectedPanel", Show("Menu"));
        // The card arrives turned 180 degrees about Z. Turn flips it to 0, and clicking the card
        // flips it back.
        Assert.EndsWith("turned 0, 0, 180", Place("Card"));
        Do("click Turn", "wait 1");
        Assert.EndsWith("turned 0, 0, 0", Place("Card"));
        Do("click Card#1", "wait 1");
        Assert.EndsWith("turned 0, 0, 180", Place("Card"));
        // Close sends the card back to the album and empties FrontTransform.
        Do("click Close", "wait 1");
        Assert.Empty(Titles("FrontTransform"));
        Assert.Contains("Oak Tree", Titles("Album"));
        Assert.DoesNotContain("Panel", Show("Menu"));
        Do("click Card#2", "wait 1");
        Assert.Equal(new[] { "Honey Bee" }, Titles("FrontTransform"));
        // Card 2 is not collected, so its panel shows the question count and the time instead.
        string panel = Show("CardNotCollectedPanel");
        Assert.Contains("Questions  \"4\"", panel);
        Assert.Contains("Time  \"4'\"", panel);
    }

    [Fact]
    public void Job8PrintSendsTheCardsImageToThePrinter()
    {
        Start();
        OpenAlbum();
        // Print writes the first numbered file into the printer folder inside the save folder.
        Do("click Card#1", "wait 1", "click Print");
        byte[] png = File.ReadAllBytes(Path.Combine(Data, "printer", "print-0001.png"));
        // These are the first four bytes of the PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        Assert.Contains("Printing OakTreePrint to default printer", Log);
    }

    [Fact]
    public void Job11PlayOnACardWithoutAScenarioCollectsIt()
    {
        Start();
        OpenAlbum();
        // The Science pin changes which card is third on the spread; here it is Volcano.
        Do("click Science", "click Card#3", "wait 1");
        Assert.Equal(new[] { "Volcano" }, Titles("FrontTransform"));
        // "wait 4.5" covers the reveal. The save then marks card 6 alone as collected.
        Do("click Play", "wait 4.5");
        Assert.Contains("CardCollectedPanel", Show("Menu"));
        Assert.Equal(new[] { 6 }, Collected());
    }

    [Fact]
    public void Job28SlidersMutesAndResetSetTheMixerAndAreSaved()
    {
        Start();
        OpenAlbum();
        // The slider sets the SFX channel to its value directly. Muting Music drives that channel
        // to -80 and shows the Muted image.
        Do("click Settings", "slide SFXVolume -12", "click MuteMusic");
        // Appending "\n" lets the match work when the muted line comes last, while the newline
        // keeps "Muted" from matching a longer image name.
        Assert.Contains("MusicMuted  image Muted\n", Show("SettingsPanel") + "\n");
        Assert.Equal(-12, Mixer("SFX"));
        Assert.Equal(-80, Mixer("Music"));
        Assert.Contains("\"MusicMuted\":true", Saved("sound"));
        Assert.Contains("\"SFXVolume\":-12", Saved("sound"));
        // Reset puts both channels and their sliders back to 0 and clears the mute in sound.json.
        Do("click Reset");
        Assert.Equal(0, Mixer("SFX"));
        Assert.Equal(0, Mixer("Music"));
        Assert.Contains("SFXVolume  slider 0", Show("SettingsPanel"));
        Assert.Contains("\"MusicMuted\":false,\"MusicVolume\":0,\"SFXMuted\":false,\"SFXVolume\":0", Saved("sound"));
        Do("click Close");
        Assert.DoesNotContain("Panel", Show("Menu"));
        // The FilterBlocker is gone once settings closes, so the pins work again.
        Assert.DoesNotContain("FilterBlocker", Show("Filters"));
    }

    [Fact]
    public void Job29ClearCardsUncollectsEveryCardAndReturnsToTheAlbum()
    {
        SaveCollection(1, 7);
        Start();
        OpenAlbum();
        Do("click Settings", "click ClearCards", "wait 1");
        Assert.Empty(Collected());
        // No Uncollected object is reported hidden any more.
        Assert.DoesNotContain("Uncollected hidden", Show("Album"));
        Assert.Equal(new[] { "Oak Tree", "Honey Bee", "River", "Magnet", "Rainbow" }, Titles("Album"));
        Assert.DoesNotContain("Panel", Show("Menu"));
        Assert.DoesNotContain("FilterBlocker", Show("Filters"));
    }

    [Fact]
    public void Job30HelpOpensItsPanelAndCloseReturnsToTheAlbum()
    {
        Start();
        OpenAlbum();
        Do("click Help");
        Assert.Contains("Pins filter the album", Show("HelpPanel"));
        // While help is open, the FilterBlocker covers the pins.
        Assert.Contains("FilterBlocker", Show("Filters"));
        Do("click Close");
        Assert.DoesNotContain("Panel", Show("Menu"));
        Assert.DoesNotContain("FilterBlocker", Show("Filters"));
    }

    [Fact]
    public void Job31DeskObjectsCollectTheirCardsAndBoboChangesMood()
    {
        Start();
        OpenAlbum();
        // Three quick clicks on the pen, then "wait 2", bring the Golden Pen card to the front
        // with the special panel.
        Do("click Pen", "click Pen", "click Pen", "wait 2");
        Assert.Equal(new[] { "Golden Pen" }, Titles("FrontTransform"));
        Assert.Contains("CardSpecialPanel", Show("Menu"));
        // A quick press and release of the plant collects nothing new, so only card 7 is saved.
        Do("click Close", "wait 1", "press Plant", "release Plant", "wait 2");
        Assert.Equal(new[] { 7 }, Collected());
        // Holding the plant for 1.5 seconds brings the Desk Plant forward.
        Do("press Plant", "wait 1.5", "release Plant", "wait 2");
        Assert.Equal(new[] { "Desk Plant" }, Titles("FrontTransform"));
        // Six coffee clicks split by a half-second pause bring the Coffee Cup. The desk cards are
        // numbered 7, 8 and 9.
        Do("click Close", "wait 1", "click Coffee", "click Coffee", "click Coffee", "wait 0.5", "click Coffee", "click Coffee", "click Coffee", "wait 2");
        Assert.Equal(new[] { "Coffee Cup" }, Titles("FrontTransform"));
        Assert.Equal(new[] { 7, 8, 9 }, Collected());
        // Each click on Bobo moves it to another mood image.
        Do("click Bobo");
        Assert.Equal("Bobo  image BoboRelieved", Show("Bobo"));
        Do("click Bobo");
        Assert.Equal("Bobo  image BoboSceptical", Show("Bobo"));
    }

    [Fact]
    public void Job33LogoutReloadsAtTheLoginAndExitEndsTheProgram()
    {
        Start();
        OpenAlbum();
        Do("click Settings", "click Logout");
        Assert.Contains("LoginPanel", Show("Menu"));
        // After logout the team name label shows no text, only its name.
        Assert.Equal("AlbumTeamName", Show("AlbumTeamName"));
        // No quit is requested before Exit.
        Assert.False(Engine.QuitRequested);
        Do("click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Job34TheSceneGetsOneScenariosObject()
    {
        Start();
        // Exactly one Scenarios clone exists after a start, and still one after the logout reload.
        Assert.Single(Show().Split('\n'), line => line == "Scenarios(Clone)");
        Do("select Teams 0", "click Login", "click Logout");
        Assert.Single(Show().Split('\n'), line => line == "Scenarios(Clone)");
    }

    [Fact]
    public void Job35BoboFloatsBetweenItsTwoTargets()
    {
        Start();
        // Each show runs a frame.
        var heights = Enumerable.Range(0, 150).Select(_ => float.Parse(Place("Bobo").Split(", ")[1], CultureInfo.InvariantCulture)).ToList();
        // Bobo's height stays between about -2.1 and -1.9 over 150 frames.
        Assert.InRange(heights.Min(), -2.101f, -2.09f);
        Assert.InRange(heights.Max(), -1.91f, -1.899f);
        // The top is reached before the bottom, so Bobo rises first.
        Assert.True(heights.IndexOf(heights.Max()) < heights.IndexOf(heights.Min()));
    }
}
