// The fourteen activity types' prefabs (panels, items, sub-items, text pieces, bomb columns and wires, jigsaw
// slots, interactive image sources and targets, timers), registered under the names ScenariosSettingsInstaller uses,
// and the ScenarioActivityEvents asset their events call. A user types the plain names of the parts: Continue,
// Choice, Picture, Source, Step, Match, PreMatch, Link, True, False, Answer, Option, Gap, Tile, Shuffle, Wire,
// Piece, Place (with #N for the N-th one shown).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ActivityPrefabs
{
    static ScenarioActivityEvents npcEvents;

    public static void Register()
    {
        npcEvents = ScriptableObject.CreateInstance<ScenarioActivityEvents>();
        npcEvents.npcName = "BoboScenarios";
        Assets.Register("NpcEvents", npcEvents);

        // Multiple choice: lettered options, each a toggle and a picture that flips it.
        var multipleChoice = Panel<TaskMultipleChoice>("MultipleChoicePanel", "Options");
        multipleChoice.gridParent = multipleChoice.itemParent;
        multipleChoice.textPanel = Host.Text("Question", multipleChoice.transform);
        multipleChoice.textPanel.transform.SetSiblingIndex(0);
        multipleChoice.toggleGroup = multipleChoice.itemParent.gameObject.AddComponent<ToggleGroup>();
        var multipleChoiceItem = Item<MultipleChoiceItem>("MultipleChoiceItem");
        multipleChoiceItem.toggle = Toggle("Choice", multipleChoiceItem.transform, multipleChoiceItem, "ItemClick");
        multipleChoiceItem.itemText = multipleChoiceItem.toggle.gameObject.AddComponent<TextMeshProUGUI>();
        multipleChoiceItem.image = Host.Image("Picture", multipleChoiceItem.transform);
        multipleChoiceItem.image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(multipleChoiceItem, "UpdateImageStatus");

        // Correct choice: text choices, Continue only moves on.
        Panel<ScenarioActivityCorrectChoice>("CorrectChoicePanel", "Choices");
        var correctChoiceItem = Item<CorrectChoiceItem>("CorrectChoiceItem");
        correctChoiceItem.toggle = Toggle("Choice", correctChoiceItem.transform, null, null);
        correctChoiceItem.text = correctChoiceItem.toggle.gameObject.AddComponent<TextMeshProUGUI>();

        // Correct choice image: a stem picture and lettered choices.
        var correctChoiceImage = Panel<TaskCorrectChoiceImage>("CorrectChoiceImagePanel", "Choices");
        correctChoiceImage.toggleGroup = correctChoiceImage.itemParent.gameObject.AddComponent<ToggleGroup>();
        var correctChoiceImageItem = Item<CorrectChoiceImageItem>("CorrectChoiceImageItem");
        correctChoiceImageItem.toggle = Toggle("Choice", correctChoiceImageItem.transform, correctChoiceImageItem, "ItemClick");
        correctChoiceImageItem.itemText = correctChoiceImageItem.toggle.gameObject.AddComponent<TextMeshProUGUI>();

        // Interactive image: sources (under Sources) dragged onto targets (under Targets, named zoneIdentifier + id).
        var interactiveImage = Panel<ScenarioActivityInteractiveImage>("InteractiveImagePanel", "Sources");
        interactiveImage.targetParent = Host.Make("Targets", interactiveImage.transform).transform;
        var message = Host.Make<InteractiveImageMessagePanel>("Message", interactiveImage.transform);
        message.messageText = Host.Text("MessageText", message.transform);
        InteractivePiece("InteractiveImageItem", "Piece");
        InteractivePiece("InteractiveSource", "Source");
        InteractivePiece("InteractiveTarget", "Target");

        // Sorting order: steps dragged over each other swap places.
        Panel<ScenarioActivitySortingOrder>("SortingOrderPanel", "Steps");
        var sortingItem = Item<SortingOrderItem>("SortingOrderItem");
        var step = Host.Make<SortingHandler>("Step", sortingItem.transform);
        step.image = step.gameObject.AddComponent<Image>();
        step.sortingOrderItem = sortingItem;
        sortingItem.sortingHandler = step;
        sortingItem.itemImage = step.image;
        sortingItem.itemText = step.gameObject.AddComponent<TextMeshProUGUI>();

        // Matching: left items dragged onto right ones; PreMatch joins every pair.
        var matching = Panel<TaskMatching>("MatchingPanel", "Columns");
        matching.columnTransforms.Add(Host.Make("LeftColumn", matching.itemParent).transform);
        matching.columnTransforms.Add(Host.Make("RightColumn", matching.itemParent).transform);
        matching.playButton = Host.Button("PreMatch", matching.transform, matching, "PreMatchItems");
        var matchingItem = Item<MatchingItem>("MatchingItem");
        matchingItem.button = matchingItem.gameObject.AddComponent<Button>();
        var match = Host.Make<MatchingHandler>("Match", matchingItem.transform);
        match.image = match.gameObject.AddComponent<Image>();
        match.matchingItem = matchingItem;
        matchingItem.matchingHandler = match;
        matchingItem.itemImage = match.image;
        matchingItem.itemText = match.gameObject.AddComponent<TextMeshProUGUI>();
        foreach (var side in new[] { Side.left, Side.right })
            match.lineRendererPoints.Add(new MatchingHandler.LinePoints { side = side, lineRenderer = Host.Make<LineRenderer>(side + "Line", match.transform) });

        // Download: lettered links (the list's title is its first child, so the first link is A).
        var download = Panel<ScenarioActivityDownload>("DownloadPanel", "Links");
        Host.Text("LinksTitle", download.itemParent, "Downloads");
        var downloadItem = Item<DownloadItem>("DownloadItem");
        downloadItem.urlLink = Host.Make<UrlLink>("Link", downloadItem.transform);
        downloadItem.urlLink.gameObject.AddComponent<Button>().onClick.AddPersistentListener(downloadItem.urlLink, "OpenLink");
        downloadItem.text = downloadItem.urlLink.gameObject.AddComponent<TextMeshProUGUI>();

        // True or false: a True and a False toggle per statement, one group per statement.
        Panel<TaskTrueFalse>("TrueFalsePanel", "Statements");
        var trueFalseItem = Item<TrueFalseItem>("TrueFalseItem");
        var answers = trueFalseItem.gameObject.AddComponent<ToggleGroup>();
        answers.allowSwitchOff = true;
        trueFalseItem.text = Host.Text("Statement", trueFalseItem.transform);
        trueFalseItem.toggleTrue = Toggle("True", trueFalseItem.transform, trueFalseItem, "UpdateToggleStatus");
        trueFalseItem.toggleFalse = Toggle("False", trueFalseItem.transform, trueFalseItem, "UpdateToggleStatus");
        foreach (var toggle in new[] { trueFalseItem.toggleTrue, trueFalseItem.toggleFalse })
        {
            toggle.onValueChanged.AddPersistentListener(trueFalseItem, "ItemClick");
            toggle.group = answers;
        }

        // Input text (task, rebus, riddle): the sub-type's header, a question and an answer field per item.
        var inputText = Panel<TaskInputText>("InputTextPanel", "Questions");
        inputText.headerText = Host.Text("Header", inputText.transform);
        inputText.headerText.transform.SetSiblingIndex(0);
        var inputTextItem = Item<InputTextItem>("InputTextItem");
        inputTextItem.text = Host.Text("Question", inputTextItem.transform);
        inputTextItem.textMeshInputField = Host.Make<TMP_InputField>("Answer", inputTextItem.transform);

        // Multiple choice reading: numbered gaps in the stem, lettered options per gap.
        Panel<TaskMultipleChoiceReading>("MultipleChoiceReadingPanel", "Gaps").stemTextPanel.SetActive(true);
        var readingItem = Item<MultipleChoiceReadingItem>("MultipleChoiceReadingItem");
        readingItem.toggleGroup = readingItem.gameObject.AddComponent<ToggleGroup>();
        readingItem.itemOrderText = Host.Text("Number", readingItem.transform);
        readingItem.subItemParent = Host.Make("Options", readingItem.transform).transform;
        var readingSubItem = Item<MultipleChoiceReadingSubItem>("MultipleChoiceReadingSubItem");
        readingSubItem.subItemOrderText = Host.Text("Letter", readingSubItem.transform);
        readingSubItem.toggle = Toggle("Option", readingSubItem.transform, readingSubItem, "ItemClick");
        readingSubItem.subItemText = readingSubItem.toggle.gameObject.AddComponent<TextMeshProUGUI>();

        // Fill the gaps: plain text pieces and gaps; a full gap passes the focus on.
        Panel<TaskFillGap>("FillGapPanel", "Text");
        var fillGapItem = Item<FillGapItem>("FillGapItem");
        fillGapItem.backgroundText = Host.Text("Blanks", fillGapItem.transform);
        fillGapItem.textMeshInputField = Host.Make<TMP_InputField>("Gap", fillGapItem.transform);
        fillGapItem.textMeshInputField.onValueChanged.AddPersistentListener(fillGapItem, "FocusNextInputField");
        var plainText = Item<FillGapPlainTextItem>("FillGapPlainText");
        plainText.plainText = plainText.gameObject.AddComponent<TextMeshProUGUI>();

        // Sliding puzzle: tiles on a two-column board, one hidden; a tile next to the hidden one slides.
        var sliding = Panel<TaskSlidingPuzzle>("SlidingPuzzlePanel", "Board");
        var slidingManager = sliding.itemParent.gameObject.AddComponent<SlidingManager>();
        slidingManager.gridLayoutGroup = sliding.itemParent.gameObject.AddComponent<GridLayoutGroup>();
        slidingManager.gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        slidingManager.gridLayoutGroup.constraintCount = 2;
        // Cells this close let a clicked tile arrive (and take its new place) in the frame of the click.
        slidingManager.gridLayoutGroup.cellSize = new Vector2(0.05f, 0.05f);
        slidingManager.moveSpeed = 50;
        slidingManager.slideSound = Assets.Get<AudioClip>("slide");
        Host.Button("Shuffle", sliding.transform, sliding, "Shuffle").onClick.AddPersistentListener(npcEvents, "NpcPlaySoundByName", "Winking");
        var tile = Item<SlidingPuzzleItem>("SlidingPuzzleItem");
        tile.slidingHandler = tile.gameObject.AddComponent<SlidingHandler>();
        tile.slidingHandler.slidingPuzzleItem = tile;
        tile.image = Host.Image("Tile", tile.transform);
        tile.image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(tile.slidingHandler, "Clicked");

        // Bomb defuse: two columns of labelled wire ends, a wire per item, a timer; cut wires by clicking them.
        var bomb = Panel<TaskBombDefuse>("BombDefusePanel", "Columns");
        bomb.timer = Timer(bomb.transform, bomb);
        bomb.bombDefuseWireManager = Host.Make<BombDefuseWireManager>("Wires", bomb.transform);
        bomb.bombDefuseWireManager.wiresParent = bomb.bombDefuseWireManager.transform;
        Item<BombDefuseColumn>("BombDefuseColumn");
        var bombItem = Item<BombDefuseItem>("BombDefuseItem");
        bombItem.button = bombItem.gameObject.AddComponent<Button>();
        bombItem.itemImage = bombItem.gameObject.AddComponent<Image>();
        bombItem.itemText = Host.Text("Label", bombItem.transform);
        var end = Host.Make<BombDefuseMatchingHandler>("End", bombItem.transform);
        end.image = bombItem.itemImage;
        end.bombDefuseItem = bombItem;
        bombItem.bombDefuseMatchingHandler = end;
        foreach (var side in new[] { Side.left, Side.right })
            end.lineRendererPoints.Add(new BombDefuseMatchingHandler.LinePoints { side = side, lineRenderer = Host.Make<LineRenderer>(side + "Line", end.transform) });
        var wire = Item<BombDefuseWire>("BombDefuseWire");
        wire.image = Host.Image("Wire", wire.transform);

        // Jigsaw puzzle: pieces in the tray dragged into the slots, within the time.
        var jigsaw = Panel<TaskJigsawPuzzle>("JigsawPuzzlePanel", "Tray");
        jigsaw.dropZoneParent = Host.Make("Slots", jigsaw.transform).transform;
        Timer(jigsaw.transform, jigsaw);
        var piece = Item<JigsawPuzzleItem>("JigsawPuzzleItem");
        piece.gameObject.AddComponent<Image>();
        Host.Text("Piece", piece.transform);
        var slot = Item<JigsawPuzzleDropZone>("JigsawPuzzleSlot");
        slot.gameObject.AddComponent<Image>();
        Host.Text("Place", slot.transform, "____");
    }

    static GameObject Prefab(string name)
    {
        var prefab = Host.Make(name);
        Assets.Register(name, prefab);
        return prefab;
    }

    static T Item<T>(string name) where T : Component => Prefab(name).AddComponent<T>();

    /// <summary>
    /// The parts every activity panel has: stem text and picture panels (hidden until UpdateStem shows them), the
    /// item parent and Continue (which also cheers the NPC up).
    /// </summary>
    static T Panel<T>(string name, string items) where T : ScenarioActivityAny
    {
        var activity = Item<T>(name);
        activity.stemTextPanel = Host.Make("Stem", activity.transform, false);
        activity.stemText = Host.Text("StemText", activity.stemTextPanel.transform);
        activity.stemImagePanel = Host.Make("StemPicture", activity.transform, false);
        activity.stemImage = Host.Image("StemImage", activity.stemImagePanel.transform);
        activity.itemParent = Host.Make(items, activity.transform).transform;
        activity.continueButton = Host.Button("Continue", activity.transform, npcEvents, "NpcChangeState", "Happy");
        activity.continueButton.onClick.AddPersistentListener(activity, "ContinueButton");
        return activity;
    }

    static Toggle Toggle(string name, Transform parent, Object target, string method)
    {
        var toggle = Host.Make<Toggle>(name, parent);
        if (target != null) toggle.onValueChanged.AddPersistentListener(target, method);
        return toggle;
    }

    static void InteractivePiece(string name, string part)
    {
        var item = Item<InteractiveImageItem>(name);
        item.gameObject.AddComponent<Image>();
        item.itemText = Host.Text(part, item.transform);
    }

    /// <summary>
    /// A countdown in seconds whose end calls the activity's TimeUp and makes the NPC sceptical.
    /// </summary>
    static Timer Timer(Transform parent, Object activity)
    {
        var timer = Host.Make<Timer>("Timer", parent);
        timer.miliseconds = true;
        timer.timerTxt = Host.Text("Time", timer.transform);
        timer.TimeUpEvents.AddPersistentListener(activity, "TimeUp");
        timer.TimeUpEvents.AddPersistentListener(npcEvents, "NpcChangeState", "Sceptical");
        return timer;
    }
}
