/*
 * Plays each kind of scenario task through player commands and checks its layout, its input
 * handling and how the scenario ends. ScenarioTest reaches a scenario the way a user does: login,
 * album, the card, then Play on the card's panel. PlayOnly first rewrites TaskSettingsInstaller so
 * that card 1 runs one task of a chosen type and set. Parts and Texts read the shown tree by
 * picking the lines of named objects under a parent. Outcome waits out the reveal and reads either
 * the collected title or the feedback text. Most single-task tests end with Continue and expect
 * Collected.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// What the scenario side's tests share: a card's scenario opened as a user opens it, card 1's task list cut down
/// to one task, the texts of the named parts shown, and how a scenario ended.
/// </summary>
public abstract class ScenarioTest : GameTest
{
    /// <summary>
    /// Expected outcome texts that Outcome returns.
    /// </summary>
    protected const string Collected = "Collected!", OneMistake = "You made 1 mistakes.";

    /// <summary>
    /// This edit switches the scenarios to dialogue mode.
    /// </summary>
    protected static readonly (string, string, string) Dialogue =
        ("ScenariosSettingsInstaller", "\"dialogueSystemON\": false", "\"dialogueSystemON\": true");

    /// <summary>
    /// A settings edit giving card 1 a task list of just this task; the shipped list is renamed out of the way.
    /// </summary>
    protected static (string, string, string) Only(int taskType, string set) => ("TaskSettingsInstaller", "{ \"description\": \"1\", \"tasks\": [",
        $"{{ \"description\": \"1\", \"tasks\": [{{ \"taskType\": {taskType}, \"description\": \"{set}\", \"message\": \"Go\" }}] }}, {{ \"description\": \"old\", \"tasks\": [");

    /// <summary>
    /// Logs in, opens the album, clicks the card and Play on its panel.
    /// </summary>
    protected void Play(int card = 1)
    {
        // Unlike OpenAlbum, Play does not wait after the menu's Play. The "wait 2" lets the card
        // reach the front before its panel's Play is clicked.
        Login();
        Do("click Play", "click Card#" + card, "wait 2", "click Play");
    }

    protected void PlayOnly(int taskType, string set, params (string, string, string)[] edits)
    {
        // The single-task edit goes first, and any other edits follow in the order Start applies
        // them.
        Start(edits.Prepend(Only(taskType, set)).ToArray());
        Play();
    }

    /// <summary>
    /// After the card's reveal: the collected panel's title, or the feedback text.
    /// </summary>
    protected string Outcome()
    {
        // "wait 4.5" lets the card's reveal finish.
        Do("wait 4.5");
        string menu = Show("Menu");
        // The first quoted text after the collected panel's Title or after FeedbackText is taken;
        // it is an empty string when neither appears.
        return Regex.Match(menu, "(?:CardCollectedPanel\\s+Title|FeedbackText)  \"([^\"]*)\"").Groups[1].Value;
    }

    /// <summary>
    /// [^}]* keeps the match inside one card's JSON object. The doubled braces in the interpolated
    /// string give a literal "}".
    /// </summary>
    protected bool IsCollected(int card) => Regex.IsMatch(Saved("Foxes"), $"\"CardNumber\":{card},[^}}]*\"Collected\":true");

    /// <summary>
    /// The shown lines (after the name) of the objects with this name under `under`, in order.
    /// </summary>
    protected string[] Parts(string under, string name) => Show(under).Split('\n').Select(l => l.Trim())
        .Where(l => l == name || l.StartsWith(name + "  ")).Select(l => l.Substring(name.Length).Trim()).ToArray();

    /// <summary>
    /// The quoted texts of those objects.
    /// </summary>
    protected string[] Texts(string under, string name) => Parts(under, name).Select(p => Regex.Match(p, "\"(.*)\"").Groups[1].Value).ToArray();

    /// <summary>
    /// Single fails the test unless exactly one BoboScenarios line is shown.
    /// </summary>
    protected string Bobo => Parts("ScenarioManager", "BoboScenarios").Single();

    /// <summary>
    /// The sliding puzzle's tiles in board order, e.g. "image magnet3 hidden".
    /// </summary>
    protected string[] Board() => Parts("Board", "Tile").Select(p => p.Replace("  button", "")).ToArray();

    /// <summary>
    /// In a tile such as "image magnet3 hidden", "image magnet" takes twelve characters, so index
    /// 12 is the digit. The board is solved when the digits read 1 to 4 in board order.
    /// </summary>
    protected bool Solved() => Board().Select(t => t.Substring(12, 1)).SequenceEqual(new[] { "1", "2", "3", "4" });
}

public class ScenarioJobTests : ScenarioTest
{
    [Fact]
    public void Job9TaskListShowsEachTaskCountsMistakesAndCollectsWhenAllAreRight()
    {
        Start();
        Play();
        // The current task line shows card, unit, lesson and the bold task number.
        Assert.Equal("\"Card 1\\nUnit Nature\\nLesson Trees\\n<b>Task 1</b>\"", Parts("ScenarioManager", "CurrentTask").Single());
        Assert.Equal(new[] { "\"Look at the pictures: which animal eats acorns?\"", "image icon_task" },
            Parts("DialogPanel", "TaskText").Concat(Parts("DialogPanel", "TaskIcon")));
        // The second run differs only in Choice#1 and the answer "tree", so Picture#2 and
        // "elephant" are the two counted mistakes.
        Do("click Picture#2", "click Continue");
        Assert.EndsWith("<b>Task 2</b>", Texts("ScenarioManager", "CurrentTask").Single());
        Assert.Equal("Mark each sentence True or False.", Texts("DialogPanel", "TaskText").Single());
        Do("click True#1", "click False#2", "click True#3", "click Continue", "click PreMatch", "click Continue");
        Assert.EndsWith("<b>Challenge </b>", Texts("ScenarioManager", "CurrentTask").Single());
        Assert.Equal("image icon_riddle", Parts("DialogPanel", "TaskIcon").Single());
        Do("type Answer#1 elephant", "click Continue");
        Assert.Equal("You made 2 mistakes.", Outcome());
        Assert.False(IsCollected(1));
        Do("click Close");
        // After a failed run, Close returns to the not-collected panel, and its Play starts the
        // card over.
        Assert.Contains("CardNotCollectedPanel", Show("Menu"));

        Do("click Play", "click Choice#1", "click Continue", "click True#1", "click False#2", "click True#3", "click Continue",
            "click PreMatch", "click Continue", "type Answer#1 tree", "click Continue");
        Assert.Equal(Collected, Outcome());
        Assert.True(IsCollected(1));
    }

    [Fact]
    public void Job10DialogueModeRunsTheCardsConversationAndCollectsAtItsEnd()
    {
        Start(Dialogue);
        Play(3);
        // Dialogue lines reach the log with the speaker's name, so the last line is the latest one
        // said.
        Assert.Equal("Bobo: Who lives in the river, and who in the sea?", Log.Last());
        Assert.Contains("InteractiveImagePanel", Show("ResponsePanel"));
        // The first drag moves Trout into Zone1, so Source#1 then names the Dolphin.
        Do("drag Source#1 Zone1", "drag Source#1 Zone2", "click Continue");
        Assert.Equal("Bobo: Thank you! The card is yours.", Log.Last());
        // Once the conversation ends, the response panel shows no children.
        Assert.Equal("ResponsePanel", Show("ResponsePanel"));
        Do("wait 2");
        Assert.Equal(Collected, Outcome());
        Assert.True(IsCollected(3));
    }

    [Fact]
    public void Job12EscapePausesHidesTheLinesAndLeavingCollectsNothing()
    {
        PlayOnly(5, "match1");
        // Only lines ending in exactly "Line" match, so hidden lines, which end in "hidden", are
        // not counted.
        int Lines() => Regex.Matches(Show("Columns"), "Line\\n|Line$").Count;
        Assert.Equal(12, Lines());
        Do("key Escape");
        Assert.Contains("Question  \"Leave the scenario? Nothing is collected.\"", Show("ConfirmationPanel"));
        // Escape stops time and shows half of the lines. A second Escape closes the question,
        // restores time and shows all twelve.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(6, Lines());
        Do("key Escape");
        Assert.StartsWith("no active object", Show("ConfirmationPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(12, Lines());
        Do("key Escape", "click Resume");
        Assert.StartsWith("no active object", Show("ConfirmationPanel"));
        // Leave ends with the feedback text, time running and nothing saved.
        Do("key Escape", "click Leave");
        Assert.Equal("You left before the end: no card this time.", Outcome());
        Assert.Equal(1, Time.timeScale);
        Assert.False(IsCollected(1));
    }

    [Fact]
    public void Job13ScenarioSettingsMenuOpensAndCloses()
    {
        Start();
        Play();
        Do("click ScenarioSettings");
        Assert.Equal("\"Scenario settings: MenuClose goes back to the scenario.\"", Parts("ScenarioMenu", "ScenarioText").Single());
        // The settings menu brings up the blur and menu images.
        Assert.Equal(new[] { "image blur", "image ScenarioMenuBackground" }, Parts("ScenarioManager", "BlurImage").Concat(Parts("ScenarioManager", "MenuImage")));
        Do("click MenuClose");
        Assert.StartsWith("no active object", Show("ScenarioMenu"));
        // Closing hides the blur again and shows the task's panel.
        Assert.Equal("image blur hidden", Parts("ScenarioManager", "BlurImage").Single());
        Assert.Contains("MultipleChoicePanel", Show("ResponsePanel"));
    }

    [Fact]
    public void Job14MultipleChoiceLettersOptionsAndOneCorrectMakesThemExclusive()
    {
        PlayOnly(0, "mc1");
        // Each choice has a bold letter and an empty checkbox.
        Assert.Equal(new[] { "[ ]  \"<b>A.</b>\"", "[ ]  \"<b>B.</b>\"", "[ ]  \"<b>C.</b>\"" }, Parts("Options", "Choice"));
        Assert.Equal(new[] { "image squirrel  button", "image shark  button", "image spider  button" }, Parts("Options", "Picture"));
        Do("click Choice#1", "click Choice#2");
        // Clicking a second choice clears the first, since the task has one correct answer.
        Assert.Equal(new[] { "[ ]", "[x]", "[ ]" }, Parts("Options", "Choice").Select(p => p.Substring(0, 3)));
        Do("click Picture#1");
        // Clicking a picture checks its own choice.
        Assert.Equal(new[] { "[x]", "[ ]", "[ ]" }, Parts("Options", "Choice").Select(p => p.Substring(0, 3)));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job15CorrectChoiceShowsItsChoicesAndMovesOnWithoutAnAnswer()
    {
        PlayOnly(1, "cc1");
        Assert.Equal(new[] { "Sunflowers", "Lavender", "Clover" }, Texts("Choices", "Choice"));
        Do("click Choice#2");
        // Choices are exclusive here too; this task needs no typed answer.
        Assert.Equal(new[] { "[ ]", "[x]", "[ ]" }, Parts("Choices", "Choice").Select(p => p.Substring(0, 3)));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job16CorrectChoiceImageShowsItsStemAndLetteredExclusiveChoices()
    {
        PlayOnly(2, "cci1");
        Assert.Equal("What do bees keep in this honeycomb?", Texts("Stem", "StemText").Single());
        Assert.Equal("image honeycomb", Parts("StemPicture", "StemImage").Single());
        // Choices here are lettered with "A) ".
        Assert.Equal(new[] { "<b>A) </b>Milk", "<b>B) </b>Honey", "<b>C) </b>Silk" }, Texts("Choices", "Choice"));
        Do("click Choice#1", "click Choice#2");
        Assert.Equal(new[] { "[ ]", "[x]", "[ ]" }, Parts("Choices", "Choice").Select(p => p.Substring(0, 3)));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job17InteractiveImageKeepsDropsOnTheirTargetsAndShowsTheirMessages()
    {
        PlayOnly(3, "ii1");
        Assert.Equal(new[] { "Trout", "Dolphin" }, Texts("Sources", "Source"));
        // Continue is refused before any source is placed.
        Assert.Equal("Continue is disabled", Do("click Continue"));
        Do("drag Source#1 Zone1");
        Assert.Equal("Trout swim in cold, fresh river water.", Texts("Message", "MessageText").Single());
        // A placed source sits in its zone after the target's label.
        Assert.Equal(new[] { "River", "Trout" }, Texts("Zone1", "Target").Concat(Texts("Zone1", "Source")));
        Do("drag Source#1 Zone2");
        Assert.Equal("Dolphins swim in the salty sea.", Texts("Message", "MessageText").Single());
        Assert.Equal(new[] { "Dolphin" }, Texts("Zone2", "Source"));
        Do("wait 3");
        // After "wait 3" the message is gone.
        Assert.StartsWith("no active object", Show("Message"));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job18SortingOrderSwapsAndRelabelsByPosition()
    {
        PlayOnly(4, "sort1");
        Assert.Equal("Put the life of a honey bee in order.", Texts("Stem", "StemText").Single());
        // Labels follow position, so swapping two steps renumbers both.
        Assert.Equal(new[] { "1. Larva", "2. Egg", "3. Bee", "4. Pupa" }, Texts("Steps", "Step"));
        Do("drag Step#1 Step#2", "drag Step#3 Step#4");
        Assert.Equal(new[] { "1. Egg", "2. Larva", "3. Pupa", "4. Bee" }, Texts("Steps", "Step"));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job19MatchingJoinsEachLeftItemToTheRightOneDraggedTo()
    {
        PlayOnly(5, "match1");
        string[] texts = Texts("Columns", "Match");
        // The first ten characters are the bold label, such as "<b>A) </b>". The items are
        // compared sorted, and the drags below find each by its text.
        Assert.Equal(new[] { "<b>A) </b>", "<b>B) </b>", "<b>C) </b>", "<b>1) </b>", "<b>2) </b>", "<b>3) </b>" }, texts.Select(t => t.Substring(0, 10)));
        string[] items = texts.Select(t => t.Substring(10)).ToArray();
        Assert.Equal(new[] { "Apple tree", "Oak", "Pine" }, items.Take(3).Order());
        Assert.Equal(new[] { "Acorn", "Apple", "Cone" }, items.Skip(3).Order());
        Assert.Contains("PreMatch  button", Show("MatchingPanel(Clone)"));
        var fruit = new[] { ("Oak", "Acorn"), ("Pine", "Cone"), ("Apple tree", "Apple") };
        foreach (var (tree, food) in fruit)
            Do($"drag Match#{Array.IndexOf(items, tree) + 1} Match#{Array.IndexOf(items, food) + 1}");
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job20DownloadLabelsItsLinksAndOpensTheClickedOne()
    {
        PlayOnly(6, "dl1");
        Assert.Equal(new[] { "Downloads", "A. Bee poster", "B. Flower worksheet" }, Texts("Links", "LinksTitle").Concat(Texts("Links", "Link")));
        // The link click writes to the console, which is captured and then restored in finally so
        // later output is not redirected.
        var screen = new StringWriter();
        var console = Console.Out;
        Console.SetOut(screen);
        try { Do("click Link#2"); }
        finally { Console.SetOut(console); }
        Assert.Equal("Would open URL: https://example.org/flower-worksheet.pdf", screen.ToString().Trim());
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job21TrueOrFalseTakesOneMarkPerStatement()
    {
        PlayOnly(7, "tf1");
        Assert.Equal(new[] { "An oak grows from an acorn.", "Oaks lose their leaves in spring.", "Trees make their food from sunlight." }, Texts("Statements", "Statement"));
        Do("click False#1", "click True#1");
        // A statement keeps one mark: True clears the False clicked before it.
        Assert.Equal(new[] { "[x]", "[ ]" }, Parts("Statements", "True").Take(1).Concat(Parts("Statements", "False").Take(1)));
        Do("click False#2", "click True#3", "click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job22InputTextShowsItsSubSetHeaderAndTakesMatchingAnswers()
    {
        PlayOnly(8, "input1");
        Assert.Equal("Task", Texts("InputTextPanel(Clone)", "Header").Single());
        Assert.Equal(new[] { "A magnet pulls things made of which metal?", "What are the two ends of a magnet called?" }, Texts("Questions", "Question"));
        Do("type Answer#1 IRON", "type Answer#2 poles");
        // Answers stay as typed. "IRON" still counts, as the Collected outcome shows.
        Assert.Equal(new[] { "input \"IRON\"", "input \"poles\"" }, Parts("Questions", "Answer"));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job23ReadingNumbersTheGapsAndLettersEachGapsOptions()
    {
        PlayOnly(9, "read1");
        Assert.Equal("The Sun warms the river and its water <b>1)</b> ____ into the air. High in the sky the water cools and makes <b>2)</b> ____ , and then it falls back as rain.",
            Texts("Stem", "StemText").Single());
        Assert.Equal(new[] { "1)", "2)" }, Texts("Gaps", "Number"));
        // Letters restart at a) for each gap.
        Assert.Equal(new[] { "a)", "b)", "a)", "b)" }, Texts("Gaps", "Letter"));
        Assert.Equal(new[] { "evaporates", "freezes", "stones", "clouds" }, Texts("Gaps", "Option"));
        // Option#1 replaces Option#2 within the first gap, and Option#4 is marked in the second.
        Do("click Option#2", "click Option#1", "click Option#4");
        Assert.Equal(new[] { "[x]", "[ ]", "[ ]", "[x]" }, Parts("Gaps", "Option").Select(p => p.Substring(0, 3)));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job24FillGapsPassFocusOnWhenFullAndBackOnBackspace()
    {
        PlayOnly(10, "fill1");
        Assert.Equal(new[] { "A river flows down from the hills into the", ". Its water comes from", "and melting snow." }, Texts("ResponsePanel", "FillGapPlainText(Clone)"));
        Assert.Equal(new[] { "___", "____" }, Texts("ResponsePanel", "Blanks"));
        // "sea" fills the three-character gap and passes focus to the next one. Backspace in the
        // empty gap moves back and deletes the "a".
        Do("type Gap#1 sea", "key Backspace");
        Assert.Equal(new[] { "input \"se\"", "input \"\"" }, Parts("ResponsePanel", "Gap"));
        Do("type Gap#1 sea", "type Gap#2 rain", "click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job25SlidingPuzzleSlidesTilesNextToTheHiddenOneUntilSolved()
    {
        PlayOnly(11, "slide1");
        Assert.Equal("image magnet", Parts("StemPicture", "StemImage").Single());
        string[] board = Board();
        // The board is 2x2 with indices row*2+col. Xor 3 gives the diagonal tile and xor 1 the
        // side neighbour; for example, hidden 2 gives 1 and 3.
        int hidden = Array.FindIndex(board, t => t.EndsWith("hidden"));
        Do($"click Tile#{(hidden ^ 3) + 1}");
        // The diagonal tile cannot move, so the board is unchanged.
        Assert.Equal(board, Board());
        Do($"click Tile#{(hidden ^ 1) + 1}");
        Assert.Equal(board[hidden ^ 1], Board()[hidden]);
        // The side neighbour swaps places with the hidden tile.
        Assert.Equal(board[hidden], Board()[hidden ^ 1]);
        Solve();
        // Every one of nine shuffles must be solvable.
        for (int deal = 0; deal < 9; deal++)
        {
            Do("click Shuffle");
            Solve();
        }
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job26BombWrongWiresAreCutAwayAndTheRightOnesLeftDefuseIt()
    {
        PlayOnly(12, "bomb1");
        Assert.Equal(new[] { "A. Iron nail", "B. Wooden spoon", "C. Paper clip", "D. Glass marble", "1. sticks", "2. sticks", "3. does not stick", "4. does not stick" },
            Texts("Columns", "Label"));
        Do("click Wire#3");
        // The first click, before the wait, leaves all four wires.
        Assert.Equal(4, Parts("Wires", "Wire").Length);
        Do("wait 5", "click Wire#3", "click Wire#2");
        Assert.Equal(new[] { "image wire1", "image wire4" }, Parts("Wires", "Wire"));
        // The labels at the ends of the cut wires go blank.
        Assert.Equal(new[] { "A. Iron nail", "", "", "D. Glass marble", "1. sticks", "", "", "4. does not stick" }, Texts("Columns", "Label"));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job27JigsawPiecesDraggedIntoTheirSlotsInTime()
    {
        PlayOnly(13, "jigsaw1");
        // The jigsaw's timer starts at 00:45.
        Assert.Equal("00:45", Texts("Timer", "Time").Single());
        string[] sentence = { "A rainbow shows", "when sunlight", "shines through rain." };
        Assert.Equal(sentence.Order(), Texts("Tray", "Piece").Order());
        for (int place = 1; place <= 3; place++)
            Do($"drag Piece#{Array.IndexOf(Texts("Tray", "Piece"), sentence[place - 1]) + 1} Place#{place}");
        Assert.Empty(Texts("Tray", "Piece"));
        Assert.Equal(sentence, Texts("ResponsePanel", "Piece"));
        Do("click Continue");
        Assert.Equal(Collected, Outcome());
    }

    [Fact]
    public void Job32ScenarioEventsSetTheNpcsMoodAndUnknownNamesOnlyWarn()
    {
        Start();
        Play(5);
        Assert.Equal("image bobo_smiling", Bobo);
        // After "wait 46" the rebus shows and Bobo turns sceptical; the right answer makes it
        // happy.
        Do("wait 46");
        Assert.Equal("Rebus", Texts("ResponsePanel", "Header").Single());
        Assert.Equal("image bobo_sceptical", Bobo);
        Do("type Answer#1 rainbow", "click Continue");
        Assert.Equal("image bobo_happy", Bobo);
        // An unknown state name only logs a warning and leaves Bobo's mood unchanged.
        Assets.Get<ScenarioActivityEvents>("NpcEvents").NpcChangeState("Angry");
        Assert.Contains("Warning: Angry not exists in state", Log);
        Assert.Equal("image bobo_happy", Bobo);
    }

    /// <summary>
    /// Moves the hidden tile round the 2x2 board: at most 12 moves run through every order it can reach, so a dealt
    /// order that cannot be slid back fails.
    /// </summary>
    void Solve()
    {
        // next maps the hidden tile's index to the tile to click, moving it round the board 0, 1,
        // 3, 2. For example, with hidden at 0, Tile#2 is clicked.
        int[] next = { 1, 3, 0, 2 };
        for (int move = 0; move < 12 && !Solved(); move++)
            Do($"click Tile#{next[Array.FindIndex(Board(), t => t.EndsWith("hidden"))] + 1}");
        Assert.True(Solved(), "the sliding puzzle was not solved");
    }
}
