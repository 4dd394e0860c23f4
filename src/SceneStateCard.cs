/*
 * Drives the scene while a single card is shown up close. On entry it takes the previous state and
 * the card from the stored arguments, hides the pin groups and album arrows, brings the card
 * forward unless it came from a scenario, and shows the print button only when printing is enabled
 * and the card has a print image. Exit closes the menu panel and restores the pins and arrows.
 * Turning and clicking flip only collected cards, and CardAtFront picks the menu panel once the
 * front face shows. Close returns to the collection and Play starts the card's scenario.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using LCPrinter;

public class SceneStateCard : SceneStateAny
{
    [Serializable]
    public class Settings
    {
        public bool showParticles;
        public bool enablePrinting;
        public string menuPanelCardCollectedDescription;
        public string menuPanelCardNotCollectedDescription;
        public string menuPanelCardSpecialDescription;
        public string cardCategorySpecialDescription;
    }

    private Settings _settings;
    private readonly TextMeshProUGUI _time;
    private readonly TextMeshProUGUI _questions;
    private readonly GameObject _particles;
    private Card _card;

    private readonly FilterManager _filterManager;
    private readonly Album _album;

    private Button printButton;

    /// <summary>
    /// Particles arrive as a Transform, and only its GameObject is kept for toggling.
    /// </summary>
    [Zenject.Inject]
    public SceneStateCard(SceneStateCard.Settings settings, SceneStateManager stateManager, FilterManager filterManager, [Zenject.Inject(Id = "time")] TextMeshProUGUI time, [Zenject.Inject(Id = "questions")] TextMeshProUGUI questions, [Zenject.Inject(Id = "hoverParticles")] Transform particles, [Zenject.Inject(Id = "printButton")] Button printButton, Album album) : base(stateManager)
    {
        _settings = settings;        
        _time = time;
        _questions = questions;
        _album = album;
        _filterManager = filterManager;
        _particles = particles.gameObject;

        this.printButton = printButton;
    }
    
    public override void OnStateEnter()
    {
        base.OnStateEnter();

        // A list with fewer than two entries throws here, and the casts fail if the entries have
        // other types.
        _card = (Card)_arguments[1];
        _filterManager.ActivatePinGroups(false);
        _album.DisableUiArrows();
        // When the previous state is Scenario, MoveToFront is skipped.
        if ((SceneStates)_arguments[0] != SceneStates.Scenario)
        {
            _card.MoveToFront();
        }        
        SetPrintButton();
        _stateManager.SetEasterEggsInteraction(true);
    }

    void SetPrintButton()
    {
        // The button's parent object is shown or hidden as a whole, not just the button.
        printButton.transform.parent.gameObject.SetActive(_settings.enablePrinting && _card.cardData.printImage != null);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        menuManager.CloseActivePanel();
        _filterManager.ActivatePinGroups(true);
        _album.SetUiArrows();       
    }

    public override void ToCollectionState()
    {
        _particles.SetActive(false);
        _card.MoveToAlbum();
        _stateManager.CurrentState = SceneStates.Collection;
    }

    public override void ToScenarioState(Card card)
    {
        base.ToScenarioState(card);
        _stateManager.CurrentState = SceneStates.Scenario;
    }

    public override void CloseButtonClicked()
    {
        ToCollectionState();
    }

    public override void PlayButtonClicked()
    {
        _card.FlipToFront();
        ToScenarioState(_card);
    }

    public override void TurnButtonClicked()
    {
        FlipCard();
    }

    public override void PrintButtonClicked()
    {
        if(_card.cardData.printImage != null)
        {
            Debug.Log("Printing " + _card.cardData.printImage.name + " to default printer");
            // EncodeToPNG needs the texture to be readable, or it throws.
            Print.PrintTexture(_card.cardData.printImage.EncodeToPNG(), 1, null);
        }
        else
        {
            Debug.LogWarning("Missing print file for card " + _card.cardData.titleTxt);
        }        
    }

    private void FlipCard()
    {
        // An uncollected card cannot be turned and stays on the face it already shows.
        if (_card.Collected)
        {
            if (_card.IsAtFrontFace)
            {
                _card.FlipToBack();                
            }
            else
            {
                _card.FlipToFront();                
            }
        }
    }

    public override void CardAtFront()
    {
        // Runs when the card shows its front face; particles appear only if settings.showParticles
        // is set.
        _particles.SetActive(_settings.showParticles);

        if (_card.Collected)
        {
            ActivateCollectedCardMenu();
        }
        else
        {
            menuManager.ActivatePanel(_settings.menuPanelCardNotCollectedDescription);
            // An uncollected card shows its question count and duration, e.g. Seconds 90 is shown
            // as 90'.
            _questions.text = _card.Questions.ToString();
            _time.text = _card.Seconds.ToString() + "'";
        }
    }

    void ActivateCollectedCardMenu()
    {
        // The category is compared to the setting as an exact string: a match opens the special
        // panel, and anything else opens the normal collected panel.
        menuManager.ActivatePanel(_card.Category == _settings.cardCategorySpecialDescription ?
            _settings.menuPanelCardSpecialDescription :
            _settings.menuPanelCardCollectedDescription);
    }

    public override void CardClicked(Card card)
    {
        // Clicks on any card other than the one on display are ignored.
        if (card == _card)
        {
            FlipCard();
        }
    }
}
