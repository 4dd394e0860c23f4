/*
 * Owns the whole card collection. The constructor takes the card settings of the selected CardSet.
 * Init loads the save or writes a fresh all-uncollected one, then spawns every page and flattens
 * their cards into _cards. CreateCollection filters those cards into ActiveCards and spawns a new
 * page layout, ActiveCollection, which paging and the counters read. Init must run before any
 * page, count or filter call, and cards call SaveCollection whenever their Collected state
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using Zenject;

public class Collection
{
    [Serializable]
    public class SaveData
    {
        public List<Card.SaveData> CardsSaveData;

        public SaveData(List<Card.SaveData> cardsSaveData)
        {
            CardsSaveData = cardsSaveData;
        }

        /// <summary>
        /// Builds one uncollected entry per setting, numbered and named from its card data.
        /// </summary>
        public SaveData(List<Card.Settings> cardsSettings)
        {
            CardsSaveData = new List<Card.SaveData>();

            foreach (Card.Settings t in cardsSettings)
            {
                CardsSaveData.Add(new Card.SaveData(t.cardData.cardNumber, t.cardData.titleTxt, false));
            }
        }
    }

    public List<Page> ActiveCollection { get; private set; }
    private List<Card> ActiveCards;

    public readonly Transform transform;

    private List<Page> _entireCollection;
    private List<Card> _cards;

    private readonly PageSpawner _pageSpawner;
    private CardSet cardSet;
    private readonly List<Card.Settings> _cardsSettings;
    private readonly GameInstaller.Settings _gameSettings;
    private SaveData _saveData;
    private readonly SaveUtillity _saveUtillity;

    [Inject]
    public Collection(CardSetupSettings cardSetupSettings, GameInstaller.Settings gameSettings, PageSpawner pageSpawner, SaveUtillity saveUtillity, [Inject(Id = "collection")] Transform transform)
    {
        cardSet = cardSetupSettings.ReturnCardSet(cardSetupSettings.selectedSet);

        _cardsSettings = cardSet.cardSettings;
        _gameSettings = gameSettings;
        _pageSpawner = pageSpawner;
        _saveUtillity = saveUtillity;
        this.transform = transform;
    }

    public int NumberOfPages
    {
        // Rounds up; for example, 10 active cards at 4 per page gives 3 pages.
        get { return Mathf.CeilToInt((float)ActiveCards.Count / (float)_gameSettings.CardsPerPage); }
    }

    public int CollectedCards
    {
        get { return ActiveCollection.Sum(page => page.CollectedCards); }
    }

    public int TotalCards
    {
        get { return ActiveCollection.Sum(page => page.TotalCards); }
    }

    /// <summary>
    /// The null check comes first so that the count check below always has save data to read.
    /// </summary>
    public void Init()
    {
        _saveData = _saveUtillity.Load<SaveData>(SaveFileType.Collection);

        if (_saveData == null)
            ClearCollected();
        if (!SaveDataHasTheSameAmountOfCards()) //Clears the collected cards if the amount of cards and the amount of cards in the save data DONT match
            ClearCollected();

        CreateInitialCollection();
    }

    /// <summary>
    /// Compares the last entry's card number with the number of card settings, which assumes card
    /// numbers run 1..N in order; an empty save list makes Last throw.
    /// </summary>
    private bool SaveDataHasTheSameAmountOfCards()
    {
        return _saveData.CardsSaveData.Last().CardNumber == cardSet.cardSettings.Count();
    }
    
    /// <summary>
    /// Appends the original list times more times; 3 settings with times 2 gives 9, reusing the
    /// same Settings objects. It affects spawning only if called before CreateInitialCollection.
    /// </summary>
    public void MultiplyCardSet(int times)
    {
        List<Card.Settings> copyOfCardSettings = _cardsSettings.ToList();

        for (int i = 0; i < times; i++)
        {
            _cardsSettings.AddRange(copyOfCardSettings);
        }
    }

    /// <summary>
    /// Overwrites the save file immediately, discarding all collected flags.
    /// </summary>
    public void ClearCollected()
    {        
        _saveData = new SaveData(_cardsSettings);
        _saveUtillity.Save(_saveData, SaveFileType.Collection);
    }

    public void CreateInitialCollection()
    {
        _entireCollection = _pageSpawner.SpawnPages(_cardsSettings, _saveData.CardsSaveData);

        _cards = new List<Card>();

        foreach (var page in _entireCollection)
        {
            foreach (var card in page.Cards)
            {
                _cards.Add(card);
            }
        }

        CreateCollection(FilterType.All, string.Empty);
    }

    /// <summary>
    /// An empty category means any category. With the All filter, non-Special cards are kept,
    /// Special cards only when collected, and a named category keeps only its own cards. Other
    /// filters add the collected condition to the same rules.
    /// </summary>
    public void CreateCollection(FilterType collectedFilter, string category)
    {
        ActiveCards = new List<Card>();
        
        bool anyCategory = category == string.Empty;

        foreach (var card in _cards)
        {
            var isSpecialAndIsCollected = card.Category == "Special" && card.Collected;

            bool isSpecial = card.Category == "Special";

            if (collectedFilter == FilterType.All)
            {
                if ((anyCategory & !isSpecial) || (anyCategory && isSpecialAndIsCollected))
                    ActiveCards.Add(card);                
                
                else if (category == card.Category)
                    ActiveCards.Add(card);
            }
            else
            {
                // True for collected cards under the Collected filter; under any other non-All
                // filter it keeps uncollected cards.
                var collectedCondition = card.Collected == (collectedFilter == FilterType.Collected);

                if ((anyCategory & !isSpecial) || (anyCategory && isSpecialAndIsCollected))
                {
                    if (collectedCondition)
                    {
                        ActiveCards.Add(card);
                        // Skips the category check below, which would add the card a second time
                        // if its Category were also empty.
                        continue;
                    }
                }

                if (category == card.Category && collectedCondition)
                    ActiveCards.Add(card);
            }
        }

        ActiveCollection = _pageSpawner.SpawnPages(ActiveCards);
    }

    public List<Card> GetCardsForPage(int pageIndex)
    {
        // Returns a copy of the page's list, or an empty list for an out-of-range index, so
        // callers can modify the result freely.
        return pageIndex >= 0 && pageIndex < NumberOfPages
            ? new List<Card>(ActiveCollection[pageIndex].Cards)
            : new List<Card>();
    }

    public Album.PageCards GetCardsForPage(Album.PageIndeces pageIndeces)
    {
        return new Album.PageCards(GetCardsForPage(pageIndeces.Left), GetCardsForPage(pageIndeces.Right));
    }

    /// <summary>
    /// SetParent also records the collection transform as each card's album parent and resets its
    /// pose.
    /// </summary>
    public void ReturnCards(List<Card> cards)
    {
        foreach (var card in cards)
        {
            card.SetParent(transform);
        }
    }

    public void ReturnCards(Album.PageCards pageCards)
    {
        ReturnCards(pageCards.Left);
        ReturnCards(pageCards.Right);
    }
    
    public void SaveCollection()
    {
        _saveUtillity.Save(_saveData, SaveFileType.Collection);
    }

    public SaveData LoadCollection()
    {
        return _saveUtillity.Load<SaveData>(SaveFileType.Collection);
    }

    /// <summary>
    /// Searches every spawned card, not only the active ones, and returns null when none matches.
    /// </summary>
    public Card ReturnCardByCollectorsNumber(int collectorsNumber)
    {
        return _cards.FirstOrDefault(c => c.CollectorsNumber == collectorsNumber);
    }

    public Card ReturnCardByName(string cardName)
    {
        return _cards.FirstOrDefault(c => c.cardData.titleTxt == cardName);
    }
}
