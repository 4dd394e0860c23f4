/*
 * Runs the welcome scene state. On entry it either opens the intro panel or shows the two logos
 * and then the login or welcome menu, as chosen by Settings. The login flow fills a dropdown with
 * LoginManager's team names and records the picked caption in selectedTeam. It moves on to the
 * welcome menu only once a team is set. Some base-class button hooks drive the add-team panel:
 * TurnButtonClicked opens it, SettingsButtonClicked submits a trimmed, unused name and
 * CloseButtonClicked goes back to login. The welcome menu initializes collection and album and
 * shows card counts, and Play switches the state manager to Collection.
 */
using UnityEngine;
using Zenject;
using TMPro;
using UnityEngine.UI.Extensions;

public class SceneStateWelcome : SceneStateAny
{
    [System.Serializable]
    public class Settings
    {
        public bool showIntroDialog;
        public bool useLoginManager;
        public string menuPanelWelcome;
        public string menuPanelLogin;
        public string menuPanelAddTeam;
    }

    private Settings settings;

    private readonly TextMeshProUGUI _collectedCardsGui;
    private readonly TextMeshProUGUI _totalCardsGui;
    private TextMeshProUGUI teamNameGui;
    private TextMeshProUGUI teamNameAlbum;
    private TMP_InputField newTeamGui;

    private readonly Collection _collection;
    private readonly Album _album;

    private RectTransform valrirexLogoRound;
    private RectTransform obrivik3Logo;

    private FilterManager filterManager;
    private LoginManager loginManager;

    private DropDownList loginDropDownList;

    private string selectedTeam;

    [Inject]
    public SceneStateWelcome(SceneStateManager stateManager, Settings settings, Collection collection,
        [Inject(Id = "collectedCards")] TextMeshProUGUI collectedCardsGui,
        [Inject(Id = "totalCards")] TextMeshProUGUI totalCardsGui,
        [Inject(Id = "teamNameText")] TextMeshProUGUI teamNameGui,
        [Inject(Id = "teamNameAlbum")] TextMeshProUGUI teamNameAlbum,
        [Inject(Id = "newTeamNameInputText")] TMP_InputField newTeamGui,
        Album album, FilterManager filterManager, LoginManager loginManager,
        [Inject(Id = "loginDropDownList")] DropDownList dropDownList,
        [Inject(Id = "valrirexLogoRound")] RectTransform valrirexLogoRound,
        [Inject(Id = "obrivik3Logo")] RectTransform obrivik3Logo) : base(stateManager)
    {
        this.settings = settings;

        _collection = collection;
        _collectedCardsGui = collectedCardsGui;
        _totalCardsGui = totalCardsGui;
        this.teamNameGui = teamNameGui;
        this.teamNameAlbum = teamNameAlbum;
        this.newTeamGui = newTeamGui;

        _album = album;
        this.filterManager = filterManager;
        this.loginManager = loginManager;
        loginDropDownList = dropDownList;

        this.valrirexLogoRound = valrirexLogoRound;
        this.obrivik3Logo = obrivik3Logo;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        // Album arrows stay off while this state is active, and OnStateExit turns them back on
        // with SetUiArrows.
        _album.DisableUiArrows();
        _stateManager.SetEasterEggsInteraction(false);

        if (settings.showIntroDialog)
        {
            // Activate Menu Panel with Intro-Dialog
            menuManager.Init(settings.menuPanelWelcome);
        }
        else
        {
            // The logos are shown only on the non-intro path, and OnStateExit hides them again.
            valrirexLogoRound.gameObject.SetActive(true);
            obrivik3Logo.gameObject.SetActive(true);

            if (settings.useLoginManager)
            {
                ShowLoginMenu();
            }
            else
            {
                ShowWelcomeMenu();
            }
        }
    }

    public void ShowLoginMenu()
    {
        menuManager.ActivatePanel(settings.menuPanelLogin);
        loginManager.Init();
        // The index comes from LoginManager, so the dropdown opens on the team it already holds.
        PopulateDropDownList(loginDropDownList, loginManager.ReturnSelectedTeamIndex()); // Add items to dropdown
    }

    public void PopulateDropDownList(DropDownList dropDownList, int selectedIndex)
    {
        dropDownList.AddItems(true, loginManager.ReturnTeamNames());
        loginDropDownList.SelectItemIndex(selectedIndex);
    }

    /// <summary>
    /// teamNameIndex is expected to lie within the dropdown's Items. The null check only covers an
    /// empty slot at that index. The item's caption becomes selectedTeam and is passed to
    /// LoginManager together with the index.
    /// </summary>
    public override void TeamSelect(int teamNameIndex)
    {
        if (loginDropDownList != null && loginDropDownList.Items[teamNameIndex] != null)
        {
            selectedTeam = loginDropDownList.Items[teamNameIndex].Caption;
            loginManager.SetTeam(teamNameIndex, selectedTeam);
        }
    }

    public override void LoginButtonClicked()
    {
        // selectedTeam is filled by TeamSelect or by adding a team. While it is still empty, login
        // is refused with a warning and the login panel stays open.
        if (!string.IsNullOrEmpty(selectedTeam))
        {
            menuManager.CloseActivePanel();
            ShowWelcomeMenu();
            teamNameGui.text = selectedTeam;
            teamNameAlbum.text = selectedTeam;
        }
        else
        {
            Debug.LogWarning("Selected team empty");
        }
    }

    public override void TurnButtonClicked()
    {
        menuManager.CloseActivePanel();
        menuManager.ActivatePanel(settings.menuPanelAddTeam);
        newTeamGui.text = string.Empty;
    }

    public override void SettingsButtonClicked()
    {
        // Trimming turns "  Red " into "Red". A blank or whitespace-only entry becomes empty and
        // is rejected, as is a name LoginManager already has.
        string newTeamName = newTeamGui.text.Trim();

        if (newTeamName.Length > 0 && !loginManager.TeamExists(newTeamName))
        {
            loginManager.AddTeam(newTeamName);
            // The new team becomes the selection, so login can proceed at once. ShowLoginMenu then
            // refills the dropdown with the updated team list.
            selectedTeam = newTeamName;
            menuManager.CloseActivePanel();
            ShowLoginMenu();
        }
        else
        {
            Debug.LogWarning("Invalid new team name: " + newTeamName);
        }
    }

    public override void CloseButtonClicked()
    {
        menuManager.CloseActivePanel();
        // Leaving the add-team panel returns to login without adding anything.
        menuManager.ActivatePanel(settings.menuPanelLogin);
    }

    public void ShowWelcomeMenu()
    {
        // The collection is initialized first because the album page count is read from
        // _collection.NumberOfPages.
        _collection.Init();
        _album.Init();
        _album.albumUI.InitPages(_collection.NumberOfPages);
        menuManager.ActivatePanel(settings.menuPanelWelcome);

        // The counts are read after Init, so they reflect the freshly loaded collection.
        _totalCardsGui.text = _collection.TotalCards.ToString();
        _collectedCardsGui.text = _collection.CollectedCards.ToString();
    }

    public override void OnStateExit()
    {
        base.OnStateExit();

        _album.SetUiArrows();
        menuManager.ShowImage(false);

        valrirexLogoRound.gameObject.SetActive(false);
        obrivik3Logo.gameObject.SetActive(false);
    }

    public override void PlayButtonClicked()
    {
        // The open panel is closed before the state change hands control to the Collection state.
        menuManager.CloseActivePanel();
        ToCollectionState();
    }

    public override void ToCollectionState()
    {
        _stateManager.CurrentState = SceneStates.Collection;
    }
}
