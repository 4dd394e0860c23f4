/*
 * Holds up to a configured number of cards for one page, taking its capacity from injected game
 * settings and its index from Initialize; cards added past capacity are logged and skipped.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;
using Zenject;

public class Page
{
    private readonly List<Card> _cards = new List<Card>();

    [Inject]
    public Page(GameInstaller.Settings gameSettings)
    {
        MaximumCardsInPage = gameSettings.CardsPerPage;
    }

    public ReadOnlyCollection<Card> Cards
    {
        // Returns a read-only view of a fresh copy, so callers cannot change _cards; TotalCards
        // and CollectedCards each build a new copy too.
        get { return new List<Card>(_cards).AsReadOnly(); }
    }

    public int PageIndex { get; private set; }
    public int MaximumCardsInPage { get; private set; }

    public int TotalCards
    {
        get { return Cards.Count; }
    }

    public int CollectedCards
    {
        get { return Cards.Count(card => card.Collected); }
    }

    public void Initialize(int pageIndex)
    {
        PageIndex = pageIndex;
    }

    public void Add(List<Card> cards)
    {
        foreach (var card in cards)
        {
            Add(card);
        }
    }

    public void Add(Card card)
    {
        // With CardsPerPage of 9, the first nine cards are kept and assigned to this page; a tenth
        // only logs a message.
        if (_cards.Count < MaximumCardsInPage)
        {
            _cards.Add(card);
            card.AssignTo(this);
        }
        else
        {
            Debug.Log("Page " + PageIndex + " can not hold any more cards. Card settings with indeces equal to " +
                      MaximumCardsInPage + " and greater were ignored!");
        }
    }

    public class Factory : Factory<Page>
    {
    }
}
