// The scene "main" as the editor saved it: cameras, sound, the front and collection transforms, the album with its
// four pages and their slots, the desk (Bobo, Pen, Plant, Coffee), and the canvas with the logos, arrows, filters and
// the menu panels. Buttons, toggles, sliders and the team list call the game as the scene wires them; ZenjectBinding
// components bind what the code injects, by type and Id.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;

/// <summary>
/// Builds the scene in a fixed order. Build creates the context and the cameras, then the front
/// transform, the album, the collection, the desk and the canvas. Each part is a separate root
/// object, except the canvas children. Only Build is public. Host.LoadMain calls it and then
/// collects installers from the context and from every other root.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Builds the scene and returns its context object, which carries the project, game and scene installers.
    /// </summary>
    public static GameObject Build()
    {
        // ProjectInstaller, GameInstaller and SceneInstaller all sit on this one object.
        // Host.MonoInstallers therefore yields them before any installer found on the other roots.
        var context = Host.Make("SceneContext");
        context.AddComponent<ProjectInstaller>();
        context.AddComponent<GameInstaller>();
        context.AddComponent<SceneInstaller>();
        Host.Make<EventSystem>("EventSystem");
        // The "MainCamera" tag is what makes this camera Unity's Camera.main.
        Host.Make<Camera>("Main Camera").gameObject.tag = "MainCamera";
        // Passing an id makes Host.Make add a ZenjectBinding, so this camera is injectable under
        // Id "dialog". It starts disabled.
        Host.Make<Camera>("DialogCamera", null, "dialog").enabled = false;
        Host.Make<AudioSource>("SFX", null, "sfx");

        // Sits 3 units toward the camera (z -3). Its two particle children are created inactive
        // and bound by Id only.
        var front = Host.Make("FrontTransform");
        front.transform.localPosition = new Vector3(0, 0, -3);
        Host.Bind(front.transform, "frontTransform");
        Host.Bind(Host.Make("HoverParticles", front.transform, false).transform, "hoverParticles");
        Host.Bind(Host.Make("UnlockedParticles", front.transform, false).transform, "unlockedParticles");
        // The album is built before the canvas because Canvas wires the arrow buttons and
        // ClearCards to this very instance.
        var album = Album();
        // The cards that are on no page of the album wait here, out of the camera's view.
        var collection = Host.Make("Collection");
        // Placed 4 units below the origin (y -4).
        collection.transform.localPosition = new Vector3(0, -4, 0);
        Host.Bind(collection.transform, "collection");
        Desk();
        Canvas(album);
        return context;
    }

    /// <summary>
    /// Binds with the default empty Id, so Album is injectable by type alone.
    /// </summary>
    static Album Album()
    {
        var album = Host.Bind(Host.Make<Album>("Album"));
        album.gameObject.AddComponent<AudioSource>();
        // The two positions differ only in z: low is 0.5 and high is -0.7.
        Vector3 low = new Vector3(0.76f, -1.19f, 0.5f), high = new Vector3(0.76f, -1.19f, -0.7f);
        for (int i = 0; i < 4; i++)
        {
            // Pages 0 and 1 lie on the left, 2 and 3 on the right; 0 and 3 low, 1 and 2 high, as Album's flips leave them.
            var page = Host.Make<Animator>("Page" + i, album.transform, "page" + i + "Anim");
            // Worked example: Page0 and Page3 get z 0.5, while Page1 and Page2 get z -0.7.
            page.transform.localPosition = i == 0 || i == 3 ? low : high;
            // Pages 0 and 1 start at y 180, the same angle the left-page clips end at. Pages 2 and
            // 3 start at 0, matching the right-page clips.
            page.transform.localEulerAngles = new Vector3(0, i < 2 ? 180 : 0, 0);
            // Each page Animator is bound under "page" + i + "Anim", for example "page2Anim". Its
            // clips are stored under these four keys.
            page.AddClip("FlipToLeftPage", Turn("FlipToLeftPage", 180));
            page.AddClip("RotateToLeftPage", Turn("RotateToLeftPage", 180));
            page.AddClip("FlipToRightPage", Turn("FlipToRightPage", 0));
            page.AddClip("RotateToRightPage", Turn("RotateToRightPage", 0));
            var bone = Host.Make("Bone", page.transform);
            // The bone is bound as "page" + i. It holds a Left and a Right Slots/Slot path, giving
            // two sleeves per page and eight across the album.
            Host.Bind(bone.transform, "page" + i);
            foreach (var side in new[] { "Left", "Right" })
            {
                var slot = Host.Make("Slot", Host.Make("Slots", Host.Make(side, bone.transform).transform).transform);
                Host.Image("Sleeve", slot.transform, "Sleeve");
            }
        }
        // The two page-number texts live under the album, not on the canvas.
        var ui = Host.Make<AlbumUI>("PageNumbers", album.transform);
        ui.leftPageNumberText = Host.Text("LeftPageNumber", ui.transform);
        ui.rightPageNumberText = Host.Text("RightPageNumber", ui.transform);
        return album;
    }

    /// <summary>
    /// This is a 0.5-second clip that sets only the y angle; x and z stay 0. Example:
    /// Turn("FlipToLeftPage", 180) ends at (0, 180, 0).
    /// </summary>
    static AnimationClip Turn(string name, float y)
    {
        var clip = Host.Clip(name, 0.5f);
        clip.localEulerAngles = new Vector3(0, y, 0);
        return clip;
    }

    static void Desk()
    {
        var desk = Host.Make("Desk");
        // The desk root sits at (4, -2, 0). Hover uses it as Bobo's anchor point.
        desk.transform.localPosition = new Vector3(4, -2, 0);
        // Hover values: range 0.1, floatSpeed 0.2, stopDistance 0.01.
        var hover = Desk<Bobo>("Bobo", desk.transform, "BoboSmiling").AddComponent<Hover>();
        hover.enable = true;
        hover.range = 0.1f;
        hover.floatSpeed = 0.2f;
        hover.stopDistance = 0.01f;
        hover.anchorPoint = desk.transform;
        // The clip is named Write but is stored under the key "Pen". It carries the event name
        // "StopPen".
        Desk<Pen>("Pen", desk.transform, "Pen").AddComponent<Animator>().AddClip("Pen", Host.Clip("Write", 0.5f, "StopPen"));
        Desk<Plant>("Plant", desk.transform, "Plant").AddComponent<Animator>().AddClip("Plant", Host.Clip("Sway", 1f));
        var coffee = Desk<Coffee>("Coffee", desk.transform, "Coffee").AddComponent<Animator>();
        // The coffee clips are keyed c1 to c3. Only the last, PutDown, carries an event,
        // "CoffeeEmptied".
        coffee.AddClip("c1", Host.Clip("Lift", 0.3f));
        coffee.AddClip("c2", Host.Clip("Drink", 0.5f));
        coffee.AddClip("c3", Host.Clip("PutDown", 0.3f, "CoffeeEmptied"));
    }

    // A desk object bound by its type, with its sprite and sound.
    static GameObject Desk<T>(string name, Transform desk, string sprite) where T : MonoBehaviour
    {
        // Binds the component by type with no Id, so each of Bobo, Pen, Plant and Coffee is
        // injectable by its type. The GameObject is returned so callers can add more components.
        var go = Host.Bind(Host.Make<T>(name, desk)).gameObject;
        go.AddComponent<SpriteRenderer>().sprite = Assets.Get<Sprite>(sprite);
        go.AddComponent<AudioSource>();
        return go;
    }

    static void Canvas(Album album)
    {
        // The signal and sound components live on the canvas object. They are passed down so the
        // menu's buttons and sliders target these instances.
        var canvas = Host.Make<Canvas>("Canvas").transform;
        var signals = canvas.gameObject.AddComponent<SceneStateMachineSignals>();
        var sound = canvas.gameObject.AddComponent<SoundManagerSignals>();
        // Only the RectTransform is bound under the Id. The Image is added to the same object
        // afterwards.
        Host.Bind(Host.Make<RectTransform>("Logo", canvas), "obrivik3Logo").gameObject.AddComponent<Image>().sprite = Assets.Get<Sprite>("Logo");
        Host.Bind(Host.Make<RectTransform>("RoundLogo", canvas), "valrirexLogoRound").gameObject.AddComponent<Image>().sprite = Assets.Get<Sprite>("RoundLogo");
        // Starts empty and is bound as "teamNameAlbum" for code to fill.
        Host.Text("AlbumTeamName", canvas, "", "teamNameAlbum");
        // The click goes to the album's PreviousPage. The bound component is the arrow's Image,
        // under "leftArrow".
        Host.Bind(Host.Button("LeftArrow", canvas, album, "PreviousPage").gameObject.AddComponent<Image>(), "leftArrow");
        Host.Bind(Host.Button("RightArrow", canvas, album, "NextPage").gameObject.AddComponent<Image>(), "rightArrow");
        Host.Button("Settings", canvas, signals, "SettingsButtonClicked");
        Host.Button("Help", canvas, signals, "HelpButtonClicked");
        // Filters are created before the menu, so the menu and its blocker are drawn over them.
        Filters(canvas);
        Menu(canvas, signals, sound, album);
        // Drawn over the menu and its blocker.
        Host.Bind(Host.Button("Print", Host.Make("PrintHolder", canvas, false).transform, signals, "PrintButtonClicked"), "printButton");
        // Exit is the canvas's last child, so it is drawn above everything else on the canvas.
        Host.Button("Exit", canvas, signals, "ExitButtonClicked");
    }

    static void Filters(Transform canvas)
    {
        // FilterSelector is bound by type. Its raycast blocker is an active child.
        var selector = Host.Bind(Host.Make<FilterSelector>("Filters", canvas));
        selector.raycastBlocker = Host.Make("FilterBlocker", selector.transform);
        // The collected filter has three choices and the category filter has four.
        Group(selector.transform, "CollectedFilter", "collectedPinGroup", "All", "Collected", "NotCollected");
        Group(selector.transform, "CategoryFilter", "categoryPinGroup", "AnyCategory", "Nature", "Science", "Special");
    }

    // Each choice is a pin (Pins) or a toggle (Toggles) of the same name; the selector shows one of the two.
    static void Group(Transform selector, string name, string id, params string[] choices)
    {
        var group = Host.Make<FilterSelectorGroup>(name, selector);
        // The PinGroup is injected under the Id given, for example "collectedPinGroup".
        Host.Bind(group.gameObject.AddComponent<PinGroup>(), id);
        group.toggleGroup = group.gameObject.AddComponent<ToggleGroup>();
        group.groupLabelText = Host.Text("Label", group.transform);
        group.pointsParent = Host.Make("Points", group.transform).transform;
        // Each choice builds one FilterSelectorItem holding both a Pin and a Toggle, both named
        // after the choice.
        foreach (var choice in choices)
        {
            var item = Host.Make<FilterSelectorItem>("Filter", group.transform);
            item.filterTxt = Host.Text("Text", item.transform);
            var pin = Host.Make<Pin>(choice, item.transform);
            pin.BluePin = Assets.Get<Sprite>("PinBlue");
            pin.RedPin = Assets.Get<Sprite>("PinRed");
            // The pin starts showing its blue sprite. A click on its Button calls the pin's
            // Toggle.
            pin.gameObject.AddComponent<Image>().sprite = pin.BluePin;
            pin.gameObject.AddComponent<Button>().onClick.AddPersistentListener(pin, "Toggle");
            item.pin = pin;
            var toggle = Host.Make<Toggle>(choice, item.transform);
            item.filterSelectorButton = toggle.gameObject.AddComponent<FilterSelectorButton>();
            item.filterSelectorButton.toggle = toggle;
            // The toggle reaches FilterSelectorButton.Clicked through the PressHandler's OnPress
            // event.
            toggle.gameObject.AddComponent<PressHandler>().OnPress.AddPersistentListener(item.filterSelectorButton, "Clicked");
        }
    }

    static void Menu(Transform canvas, SceneStateMachineSignals signals, SoundManagerSignals sound, Album album)
    {
        // MenuManager is bound by type and plays through its own AudioSource.
        var menu = Host.Bind(Host.Make<MenuManager>("Menu", canvas));
        menu.audioSource = menu.gameObject.AddComponent<AudioSource>();
        // The blocker is the menu's first child and covers the screen. Every panel made after it
        // is drawn above it. It starts inactive.
        menu.menuBlocker = Host.Stretch(Host.Image("MenuBlocker", menu.transform)).gameObject;
        menu.menuBlocker.SetActive(false);

        var login = Panel(menu, "LoginPanel", "login");
        Host.Text("Title", login, "Choose your team");
        // Injected as "loginDropDownList". A changed selection calls TeamSelect on the scene's
        // signals.
        Host.Make<DropDownList>("Teams", login, "loginDropDownList").OnSelectionChanged.AddPersistentListener(signals, "TeamSelect");
        Host.Button("Login", login, signals, "LoginButtonClicked");
        Host.Button("AddTeam", login, signals, "TurnButtonClicked");

        var addTeam = Panel(menu, "AddTeamPanel", "addTeam");
        Host.Text("Title", addTeam, "Name the new team");
        // Bound as "newTeamNameInputText" so code can read the typed name.
        Host.Make<TMP_InputField>("NewTeamName", addTeam, "newTeamNameInputText");
        Host.Button("Confirm", addTeam, signals, "SettingsButtonClicked");
        Host.Button("Cancel", addTeam, signals, "CloseButtonClicked");

        var welcome = Panel(menu, "WelcomePanel", "welcome");
        // These texts are bound under Ids for code to write. The counts start at "0".
        Host.Text("TeamName", welcome, "", "teamNameText");
        Host.Text("CollectedLabel", welcome, "Cards collected");
        Host.Text("CollectedCards", welcome, "0", "collectedCards");
        Host.Text("TotalLabel", welcome, "of");
        Host.Text("TotalCards", welcome, "0", "totalCards");
        Host.Button("Play", welcome, signals, "PlayButtonClicked");
        Host.Button("Logout", welcome, signals, "LogoutButtonClicked");

        // The dialog is a child of the IntroPanel transform that Panel returns, so it shows and
        // hides with that panel.
        var dialog = Host.Make<MenuDialog>("Dialog", Panel(menu, "IntroPanel", "intro"));
        // The MenuPanelItem sits on the text object itself. Its text points to that object's
        // TextMeshProUGUI, while its image is the separate DialogImage.
        dialog.dialogText = Host.Text("DialogText", dialog.transform).gameObject.AddComponent<MenuPanelItem>();
        dialog.dialogText.description = "dialogText";
        dialog.dialogText.text = dialog.dialogText.GetComponent<TextMeshProUGUI>();
        dialog.dialogText.image = Host.Image("DialogImage", dialog.transform);
        // Continue calls the dialog's own ContinuePressed, not the scene signals.
        dialog.continueButton = Host.Button("Continue", dialog.transform, dialog, "ContinuePressed");

        var notCollected = Panel(menu, "CardNotCollectedPanel", "cardNotCollected");
        Host.Text("QuestionsLabel", notCollected, "Questions");
        Host.Text("Questions", notCollected, "", "questions");
        Host.Text("TimeLabel", notCollected, "Time");
        Host.Text("Time", notCollected, "", "time");
        Host.Button("Play", notCollected, signals, "PlayButtonClicked");
        Host.Button("Close", notCollected, signals, "CloseButtonClicked");

        var collected = Panel(menu, "CardCollectedPanel", "cardCollected");
        Host.Text("Title", collected, "Collected!");
        Host.Button("Turn", collected, signals, "TurnButtonClicked");
        Host.Button("Close", collected, signals, "CloseButtonClicked");

        var special = Panel(menu, "CardSpecialPanel", "cardSpecial");
        Host.Text("Title", special, "A special card, found on the desk!");
        Host.Button("Turn", special, signals, "TurnButtonClicked");
        Host.Button("Close", special, signals, "CloseButtonClicked");

        var help = Panel(menu, "HelpPanel", "help");
        Host.Text("Text", help, "Open a card to play its tasks; each right answer set collects it. Pins filter the album. Something on the desk may hide a card or two.");
        Host.Button("Close", help, signals, "CloseButtonClicked");

        // Four channels, each with a slider and a mute button.
        var settings = Panel(menu, "SettingsPanel", "settings");
        Channel(settings, sound, "Master", "master");
        Channel(settings, sound, "SFX", "sfx");
        Channel(settings, sound, "VO", "vo");
        Channel(settings, sound, "Music", "music");
        // Reset goes to the sound signals. ClearCards goes straight to the album built earlier.
        Host.Button("Reset", settings, sound, "ResetClicked");
        Host.Button("ClearCards", settings, album, "ClearCollectedCards");
        Host.Button("Logout", settings, signals, "LogoutButtonClicked");
        Host.Button("Close", settings, signals, "CloseButtonClicked");

        var feedback = Panel(menu, "FeedbackPanel", "feedback");
        // This is built like the dialog text: a MenuPanelItem on the text object, with the
        // description "feedbackText".
        var feedbackText = Host.Text("FeedbackText", feedback, "You made # mistakes.").gameObject.AddComponent<MenuPanelItem>();
        feedbackText.description = "feedbackText";
        feedbackText.text = feedbackText.GetComponent<TextMeshProUGUI>();
        Host.Button("Close", feedback, signals, "CloseButtonClicked");
    }

    /// <summary>
    /// Every menu panel starts inactive and is known to MenuManager by its description string. The
    /// transform is returned so callers can add children.
    /// </summary>
    static Transform Panel(MenuManager menu, string name, string description)
    {
        var panel = Host.Make<MenuPanel>(name, menu.transform);
        panel.description = description;
        panel.gameObject.SetActive(false);
        return panel.transform;
    }

    // A volume slider (-35 mutes, as SoundManager reads it) and its mute button, whose image shows the mute.
    static void Channel(Transform panel, SoundManagerSignals sound, string channel, string id)
    {
        // Bound under the Id with "Volume" appended, for example "masterVolume". The range runs
        // from -35 to 0.
        var slider = Host.Make<Slider>(channel + "Volume", panel, id + "Volume");
        slider.minValue = -35;
        slider.maxValue = 0;
        // The listener passes the slider itself as the argument. For "Master" the method called is
        // "MasterValueChanged".
        slider.onValueChanged.AddPersistentListener(sound, channel + "ValueChanged", slider);
        // For "Master" the button is "MuteMaster" and calls "MasterMuteClicked". Its child image
        // "MasterMuted" uses the "Muted" sprite and is bound as "muteMaster".
        var mute = Host.Button("Mute" + channel, panel, sound, channel + "MuteClicked");
        Host.Image(channel + "Muted", mute.transform, "Muted", "mute" + channel);
    }
}
