using System.Linq;
using Xunit;

public class ActivityRuleTests : ScenarioTest
{
    // Each activity's answer check, played as card 1's only task: right collects the card, wrong is one mistake.
    // Multiple choice with several correct options counts an extra wrong one beside them as wrong.
    [Theory]
    [InlineData(0, "mc1", "click Picture#2", false)]
    [InlineData(0, "mc2", "click Choice#1;click Choice#2;click Choice#3", false)]
    [InlineData(0, "mc2", "click Choice#1", false)]
    [InlineData(2, "cci1", "click Choice#1", false)]
    [InlineData(3, "ii1", "drag Source#1 Zone2;drag Source#1 Zone1", false)]
    [InlineData(3, "ii2", "drag Piece#1 Spot1;drag Piece#1 Spot2", true)]
    [InlineData(3, "ii2", "drag Piece#1 Spot2;drag Piece#1 Spot1", false)]
    [InlineData(5, "match1", "drag Match#1 Match#4;drag Match#2 Match#4;drag Match#3 Match#4", false)]
    [InlineData(7, "tf1", "click True#1;click True#2;click True#3", false)]
    [InlineData(8, "input1", "type Answer#1 iron;type Answer#2 pole", false)]
    [InlineData(14, "rebus1", "type Answer#1 rainbow", true)]
    [InlineData(14, "rebus1", "type Answer#1 rain bow", false)]
    [InlineData(15, "riddle1", "type Answer#1 elephant", false)]
    [InlineData(9, "read1", "click Option#2;click Option#4", false)]
    [InlineData(10, "fill1", "type Gap#1 sea;type Gap#2 lake", false)]
    [InlineData(12, "bomb1", "wait 5;click Wire#3", false)]
    [InlineData(13, "jigsaw1", "wait 46", false)]
    public void AnActivityCollectsTheCardOnlyWhenAnsweredRight(int taskType, string set, string commands, bool right)
    {
        PlayOnly(taskType, set);
        Do(commands.Split(';'));
        if (Show("ResponsePanel").Contains("Continue")) Do("click Continue");
        Assert.Equal(right ? Collected : OneMistake, Outcome());
        Assert.Equal(right, IsCollected(1));
    }

    // Unshuffled, Oak (id 0) is Match#1 and Acorn Match#4. Oak left unmatched, or pressed again after its match,
    // holds no match, though its own id is 0.
    [Theory]
    [InlineData("drag Match#2 Match#5;drag Match#3 Match#6")]
    [InlineData("drag Match#1 Match#4;drag Match#2 Match#5;drag Match#3 Match#6;click Match#1")]
    public void MatchingCountsAnUnmatchedItemAsWrong(string commands)
    {
        PlayOnly(5, "match1", ("ScenariosSettingsInstaller", "\"shuffleItems\": true", "\"shuffleItems\": false"));
        Do(commands.Split(';'));
        Do("click Continue");
        Assert.Equal(OneMistake, Outcome());
    }

    // An item with both text and a sprite shows both and can be dropped on. With the right column the one dragged,
    // each left item still holds the id of the right item dropped on it.
    [Fact]
    public void MatchingShowsTextWithASpriteAndTakesDragsFromTheRightColumn()
    {
        PlayOnly(5, "match1", ("ScenariosSettingsInstaller", "\"shuffleItems\": true", "\"shuffleItems\": false"),
            ("ScenariosSettingsInstaller", "{ \"id\": 0, \"text\": \"Oak\" }", "{ \"id\": 0, \"text\": \"Oak\", \"sprite\": \"acorn\" }"),
            ("ScenariosSettingsInstaller", "\"A\", \"separatorString\": \") \", \"interactable\": true", "\"A\", \"separatorString\": \") \", \"interactable\": false"),
            ("ScenariosSettingsInstaller", "\"1\", \"separatorString\": \") \", \"interactable\": false", "\"1\", \"separatorString\": \") \", \"interactable\": true"));
        Assert.Equal("image acorn  \"<b>A) </b>Oak\"", Parts("LeftColumn", "Match").First());
        Do("drag Match#4 Match#1", "drag Match#5 Match#2", "drag Match#6 Match#3", "click Continue");
        Assert.Equal(Collected, Outcome());
    }

    // A wire end with both text and a sprite shows both, and the bomb is built.
    [Fact]
    public void BombItemShowsTextWithASprite()
    {
        PlayOnly(12, "bomb1", ("ScenariosSettingsInstaller", "\"texts\": [\"Iron nail\", \"sticks\"]", "\"texts\": [\"Iron nail\", \"sticks\"], \"sprites\": [\"acorn\", null]"));
        Assert.Equal("button (disabled)  image acorn", Parts("Columns", "BombDefuseItem(Clone)").First());
        Assert.Equal("A. Iron nail", Texts("Columns", "Label").First());
    }

    // A stem piece with the same text as the last one still gets its numbered gap.
    [Fact]
    public void ReadingNumbersAGapAfterAPieceLikeTheLast()
    {
        PlayOnly(9, "read1", ("ScenariosSettingsInstaller", "[\"The Sun warms the river and its water\"", "[\", and then it falls back as rain.\""));
        Assert.Equal(", and then it falls back as rain. <b>1)</b> ____ into the air. High in the sky the water cools and makes <b>2)</b> ____ , and then it falls back as rain.",
            Texts("Stem", "StemText").Single());
    }

    // A set with hideDrops hides a source dropped on a target.
    [Fact]
    public void InteractiveImageHidesDropsWhenItsSetSaysSo()
    {
        PlayOnly(3, "ii2");
        Assert.Equal(new[] { "Red", "Violet", "Outer edge of the bow", "Inner edge of the bow" }, Texts("ResponsePanel", "Piece"));
        Do("drag Piece#1 Spot1");
        Assert.Equal(new[] { "Violet", "Outer edge of the bow", "Inner edge of the bow" }, Texts("ResponsePanel", "Piece"));
    }

    [Fact]
    public void SlidingPuzzleLeftUnsolvedIsAMistake()
    {
        PlayOnly(11, "slide1");
        if (Solved()) Do($"click Tile#{(System.Array.FindIndex(Board(), t => t.EndsWith("hidden")) ^ 1) + 1}");
        Do("click Continue");
        Assert.Equal(OneMistake, Outcome());
    }

    [Fact]
    public void BombWireClicksWaitForTheTimerAndAWrongWireIsCutAway()
    {
        PlayOnly(12, "bomb1");
        Assert.Empty(Texts("Timer", "Time"));
        Do("wait 4.9", "click Wire#2");
        Assert.Equal(4, Parts("Wires", "Wire").Length);
        Do("wait 0.1");
        Assert.Equal("00:20", Texts("Timer", "Time").Single());
        Do("click Wire#2");
        Assert.Equal(new[] { "image wire1", "image wire3", "image wire4" }, Parts("Wires", "Wire"));
        Assert.Equal(new[] { "A. Iron nail", "", "C. Paper clip", "D. Glass marble" }, Texts("Columns", "Label").Take(4));
        Assert.StartsWith("no active object", Show("BlackBlock"));
    }

    // A correct wire cut and the timer running out both end the bomb: the black screen for 2 s (Escape does nothing
    // meanwhile), the NPC sceptical on the time-out, then the task is lost.
    [Theory]
    [InlineData("wait 5;click Wire#1", "image bobo_smiling")]
    [InlineData("wait 26", "image bobo_sceptical")]
    public void BombGoesOffOnACorrectWireOrWhenTheTimeIsUp(string commands, string bobo)
    {
        PlayOnly(12, "bomb1");
        Do(commands.Split(';'));
        Assert.Equal(bobo, Bobo);
        Assert.Equal("BlackBlock  image black", Show("BlackBlock"));
        Do("key Escape");
        Assert.StartsWith("no active object", Show("ConfirmationPanel"));
        Do("wait 1.9");
        Assert.Equal("BlackBlock  image black", Show("BlackBlock"));
        Assert.Equal(OneMistake, Outcome());
    }

    [Fact]
    public void EscapeHelpAndCardClicksAreRefusedOutsideTheirStates()
    {
        Start();
        Login();
        Do("click Play");
        Assert.Equal("", Do("key Escape"));
        Assert.Equal("Menu", Show("Menu"));
        Do("click Card#1", "wait 2", "click Play");
        Assert.Equal("", Do("click Help", "click Card#2"));
        Assert.Equal("Menu", Show("Menu"));
        Assert.Contains("Title  \"Oak Tree\"", Show("FrontTransform"));
        Assert.Contains("MultipleChoicePanel", Show("ResponsePanel"));
        Do("key Escape", "click Leave", "key Escape");
        Assert.Contains("FeedbackPanel", Show("Menu"));
        Assert.StartsWith("no active object", Show("ConfirmationPanel"));
    }

    [Fact]
    public void InputTextTakesTheHeaderStemAndCaseRuleOfItsSubSet()
    {
        PlayOnly(14, "rebus1", ("ScenariosSettingsInstaller", "\"headerText\": \"Rebus\", \"caseSensitive\": false", "\"headerText\": \"Rebus\", \"caseSensitive\": true"));
        Assert.Equal("Rebus", Texts("ResponsePanel", "Header").Single());
        Assert.Equal("image rebus_rainbow", Parts("ResponsePanel", "StemImage").Single());
        Assert.Equal("rain + bow =", Texts("ResponsePanel", "Question").Single());
        Do("type Answer#1 Rainbow", "click Continue");
        Assert.Equal(OneMistake, Outcome());
    }

    // With the caret put after a gap's text, the Backspace after a full gap acts on the next gap: the focus moved on.
    // Backspace at an empty gap's start goes back to the previous gap, taking its last character.
    [Fact]
    public void FillGapFocusMovesOnWhenAGapIsFullAndBackOnBackspaceAtTheStart()
    {
        PlayOnly(10, "fill1", ("ScenariosSettingsInstaller", "\"inputFieldFocus\": 0", "\"inputFieldFocus\": 1"));
        Do("type Gap#2 rain", "type Gap#1 sea", "key Backspace");
        Assert.Equal(new[] { "input \"sea\"", "input \"rai\"" }, Parts("ResponsePanel", "Gap"));
        Do("key Backspace", "key Backspace", "key Backspace");
        Assert.Equal(new[] { "input \"sea\"", "input \"\"" }, Parts("ResponsePanel", "Gap"));
        Do("key Backspace");
        Assert.Equal(new[] { "input \"se\"", "input \"\"" }, Parts("ResponsePanel", "Gap"));
        Do("key Backspace");
        Assert.Equal(new[] { "input \"s\"", "input \"\"" }, Parts("ResponsePanel", "Gap"));
    }

    // Tasks and challenges are counted apart in the header; a card with two challenges numbers them.
    [Fact]
    public void HeaderNumbersTasksAndChallengesApart()
    {
        Start();
        Play(5);
        string Header() => Texts("ScenarioManager", "CurrentTask").Single().Split("\\n").Last() + " " + Parts("DialogPanel", "TaskIcon").Single();
        Assert.Equal("<b>Challenge 1</b> image icon_jigsaw", Header());
        Do("click Continue");
        Assert.Equal("<b>Challenge 2</b> image icon_rebus", Header());
        Do("click Continue");
        Assert.Equal("<b>Task 1</b> image icon_task", Header());
    }

    // A piece dropped on a full slot takes it: the piece there swaps into the dragged piece's old slot, or goes back
    // to the tray when the dragged piece came from the tray. A piece dropped off the slots goes back to the tray.
    [Fact]
    public void JigsawSlotHoldsOnePieceAndSwapsOrReturnsTheOther()
    {
        PlayOnly(13, "jigsaw1");
        string[] t = Texts("Tray", "Piece");
        // The tray's pieces, then the slots' (the tray comes first in the panel).
        string Pieces() => string.Join("|", Texts("Tray", "Piece")) + " / " + string.Join("|", Texts("ResponsePanel", "Piece").Skip(Texts("Tray", "Piece").Length));
        Do("drag Piece#1 Place#1", "drag Piece#1 Place#2", "drag Piece#2 Place#2");
        Assert.Equal($"{t[2]} / {t[1]}|{t[0]}", Pieces());
        Do("drag Piece#1 Place#1");
        Assert.Equal($"{t[1]} / {t[2]}|{t[0]}", Pieces());
        Do("drag Piece#3 Continue");
        Assert.Equal($"{t[1]}|{t[0]} / {t[2]}", Pieces());
    }
}
