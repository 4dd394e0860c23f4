/*
 * Drives the scenario state for one card. On entry it takes the card from the state arguments and
 * starts that card's scenario if the scenario manager has one; otherwise it collects the card at
 * once. The scenario comes back through ReturnToCardFromScenario, and both paths run the
 * DisplayCard coroutine, which plays the collected or not-collected feedback and, on success,
 * moves to the card state. A failed attempt shows a feedback panel with the mistake count. A
 * settings overlay can be opened over the running scenario.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SceneStateScenario : SceneStateAny
{
    private readonly Settings _settings;
    private readonly Image _menuImage;
    private readonly Image _blurImage;
    private readonly GameObject _scenarioMenu;
    private readonly TextMeshProUGUI _scenarioText;
    private Card _card;
    private readonly GameObject _hoverParticles;
    private readonly GameObject _unlockedParticles;
    private readonly AudioSource _audioSource;
    private readonly AudioClip _collectedAudio;
    private readonly AudioClip notCollectedAudio;
    private readonly FilterManager _filterManager;
    private readonly Album _album;
    private readonly SceneStateManager.CardAtFrontSignal _cardAtFront;
    /// <summary>
    /// Wraps the same object as _scenarioMenu; every open or close check for the settings overlay
    /// goes through this field.
    /// </summary>
    private RectTransform settingsMenu;

    [Inject]
    public SceneStateScenario(SceneStateManager stateManager, Settings settings, FilterManager filterManager,
        Album album,
        [Inject(Id = "menuImage")] Image menuImage,
        [Inject(Id = "blurImage")] Image blurImage,
        [Inject(Id = "scenarioMenu")] RectTransform scenarioMenu,
        [Inject(Id = "scenarioText")] TextMeshProUGUI scenarioText,
        [Inject(Id = "hoverParticles")] Transform hoverParticles,
        [Inject(Id = "unlockedParticles")] Transform unlockedParticles,
        [Inject(Id = "sfx")] AudioSource audioSource, Card.Settings.Audio audioClips,
        SceneStateManager.CardAtFrontSignal cardAtFront) :
        base(stateManager)
    {
        _settings = settings;
        _menuImage = menuImage;
        _blurImage = blurImage;
        _scenarioMenu = scenarioMenu.gameObject;
        settingsMenu = scenarioMenu;
        _scenarioText = scenarioText;
        _hoverParticles = hoverParticles.gameObject;
        _unlockedParticles = unlockedParticles.gameObject;
        _audioSource = audioSource;
        _cardAtFront = cardAtFront;
        _collectedAudio = audioClips.Collected;
        notCollectedAudio = audioClips.NotCollected;
        _filterManager = filterManager;
        _album = album;
    }

    public override void OnStateEnter()
    {
        // Index 0 holds the state the change came from, added by SendStateArguments, so the card
        // must be the first argument the sender queued.
        _card = (Card) _arguments[1];
        _stateManager.SetEasterEggsInteraction(false);
        // Calling PlayButtonClicked here starts the scenario as soon as the state is entered, with
        // no click needed.
        PlayButtonClicked();
    }

    public override void OnStateExit()
    {
        _unlockedParticles.SetActive(false);
    }


    public override void ToCardState(Card card)
    {
        base.ToCardState(card);

        _stateManager.CurrentState = SceneStates.Card;
        _cardAtFront.Fire();
    }

    public override void ToCollectionState()
    {
        _card.MoveToAlbum();
        _stateManager.CurrentState = SceneStates.Collection;
    }

    public override void PlayButtonClicked()
    {
        if (_stateManager.scenarioManager.HasScenario(_card.CollectorsNumber.ToString()))
        {
            _stateManager.SetEasterEggsInteraction(false);
            _stateManager.scenarioManager.Init(this, _card.cardData.cardNumber.ToString(),
                _card.cardData.categoryTextValues);
        }
        else
        {
            // A card with no scenario is collected at once, with the same animation a completed
            // scenario gets.
            ReturnToCardSimple(true);
        }
    }

    public void ReturnToCardSimple(bool collect)
    {
        _stateManager.SetEasterEggsInteraction(true);
        // The coroutine is started on the card, so it runs on that card's GameObject.
        _card.StartCoroutine(DisplayCard(collect));
    }

    public void ReturnToCardFromScenario(bool collect, int mistakes, bool completed)
    {
        _stateManager.SetEasterEggsInteraction(true);
        _card.StartCoroutine(DisplayCard(collect));
        // After a failure DisplayCard does not leave this state, so this panel is what lets the
        // user move on.
        if (!collect)
        {
            menuManager.ActivatePanel(_settings.menuPanelFeedbackDescription);
            string feedbackString = menuManager.activePanel.ReturnMenuItemTextstring(_settings.menuPanelFeedbackTextDescription);
            // The marker string in the feedback text is swapped for the count. With a marker of
            // "#" and 3 mistakes, "# mistakes" becomes "3 mistakes". An incomplete scenario shows
            // the fixed incomplete text instead.
            feedbackString = feedbackString.Replace(_settings.menuPanelFeedbackMistakeCharacter,
                mistakes.ToString());
            menuManager.activePanel.UpdateMenuItem(_settings.menuPanelFeedbackTextDescription,
                completed ? feedbackString : _settings.menuPanelFeedbackIncompleteText, false);
        }
    }
    /// <summary>
    /// Closes the scenario's settings menu while it is open; otherwise only acts while a panel is
    /// open. Closing the feedback panel is the way back to the card after a failed attempt.
    /// </summary>
    public override void CloseButtonClicked()
    {
        if (settingsMenu.gameObject.activeInHierarchy)
        {
            CloseSettingsMenu();
        }
        else if (menuManager.activePanel != null)
        {
            menuManager.CloseActivePanel();
            ToCardState(_card);

        }
    }
    private void CloseSettingsMenu()
    {
        ShowSettingsPanel(false);
    }

    public IEnumerator DisplayCard(bool collect)
    {
        _album.DisableUiArrows();
        _filterManager.ActivatePinGroups(false);
        _hoverParticles.SetActive(false);
        if (collect)
        {
            _unlockedParticles.SetActive(true);
        }

        _audioSource.PlayOneShot(collect ? _collectedAudio : notCollectedAudio);
        _card.StartCollectAnimation(collect);
        // The 2.8 and 1.2 second waits add up to four seconds. Collected is set between them, and
        // it is only ever turned on, never off, so a failed retry keeps an earlier collection.
        yield return new WaitForSeconds(2.8f);

        _card.Collected = collect ? collect : _card.Collected;

        yield return new WaitForSeconds(1.2f);

        if (collect)
        {
            ToCardState(_card);
        }
    }

    public override void SettingsButtonClicked()
    {
        // The overlay opens only while the scenario manager's GameObject is active and the overlay
        // isn't already shown.
        if (_stateManager.scenarioManager.gameObject.activeSelf && !settingsMenu.gameObject.activeSelf)
            ShowSettingsPanel(true);
    }

    public override void ToSettingsState()
    {
        _stateManager.CurrentState = SceneStates.Settings;
    }

    private void ShowSettingsPanel(bool enable)
    {
        _blurImage.enabled = enable;
        _menuImage.enabled = enable;
        settingsMenu.gameObject.SetActive(enable);
        // The background sprite is assigned on both opening and closing.
        _menuImage.sprite = _settings.Background;
    }

    [Serializable]
    public class Settings
    {
        public Sprite Background;
        public string CollectedCardText;
        public string NotCollectedCardText;
        public string PlayCardText;
        public string menuPanelFeedbackDescription;
        public string menuPanelFeedbackTextDescription;
        public string menuPanelFeedbackMistakeCharacter;
        public string menuPanelFeedbackIncompleteText;
    }
}
