/*
 * Splits cards into pages of CardsPerPage cards each, using the page factory. There are two
 * SpawnPages overloads. One takes existing cards; the other takes matching lists of card settings
 * and save data. Both cut the input into consecutive slices, create one page per slice through
 * SpawnPage and number the pages from 0. In the settings overload, CardSpawner builds the cards.
 * It reads settings and save data at the same indexes, so the save data list must line up with the
 * settings and be at least as long.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class PageSpawner
{
    private readonly Page.Factory _pageFactory;
    private readonly CardSpawner _cardSpawner;
    private readonly GameInstaller.Settings _gameSettings;

    [Inject]
    public PageSpawner(Page.Factory pageFactory, CardSpawner cardSpawner, GameInstaller.Settings gameSettings)
    {
        _pageFactory = pageFactory;
        _cardSpawner = cardSpawner;
        _gameSettings = gameSettings;
    }

    public List<Page> SpawnPages(List<Card> cards)
    {
        var listOfPages = new List<Page>();

        // Example with 10 cards and 4 per page: ceil(10 / 4.0) = 3 pages. An empty list gives 0
        // pages and an empty result.
        var pageCount = Mathf.CeilToInt((float)cards.Count / _gameSettings.CardsPerPage);
        var cardsToUse = cards.Count;

        for (int i = 0; i < pageCount; i++)
        {
            // cardsToUse falls by CardsPerPage on each pass (10, 6, 2), so only the last page
            // takes the 2 cards left over, from index 8.
            Page newPage = (cardsToUse >= _gameSettings.CardsPerPage)
                ? SpawnPage(cards.GetRange(i * _gameSettings.CardsPerPage, _gameSettings.CardsPerPage))
                : SpawnPage(cards.GetRange(i * _gameSettings.CardsPerPage, cardsToUse));

            newPage.Initialize(i);
            listOfPages.Add(newPage);
            cardsToUse -= _gameSettings.CardsPerPage;
        }

        return listOfPages;
    }

    public Page SpawnPage(List<Card> cards)
    {
        Page newPage = _pageFactory.Create();

        // Keeps only the first CardsPerPage cards and logs how many were left out; SpawnPages
        // never passes more than that.
        if (cards.Count <= _gameSettings.CardsPerPage)
        {
            newPage.Add(cards);
        }
        else
        {
            newPage.Add(cards.GetRange(0, _gameSettings.CardsPerPage));
            Debug.Log("A page can only hold " + _gameSettings.CardsPerPage + " cards. The last " + (cards.Count - _gameSettings.CardsPerPage) + " card settings were ignored!");
        }

        return newPage;
    }

    public Page SpawnPage(List<Card.Settings> cardsSettings, List<Card.SaveData> cardsSaveData)
    {
        Page newPage = _pageFactory.Create();

        if (cardsSettings.Count <= _gameSettings.CardsPerPage)
        {
            newPage.Add(_cardSpawner.SpawnCards(cardsSettings, cardsSaveData));
        }
        else
        {
            // Save data is cut to the same count as the settings, so the pairs stay aligned by
            // index.
            newPage.Add(_cardSpawner.SpawnCards(cardsSettings.GetRange(0, _gameSettings.CardsPerPage), cardsSaveData.GetRange(0, _gameSettings.CardsPerPage)));
            Debug.Log("A page can only hold " + _gameSettings.CardsPerPage + " cards. The last " + (cardsSettings.Count - _gameSettings.CardsPerPage) + " card settings were ignored!");
        }

        return newPage;
    }

    public List<Page> SpawnPages(List<Card.Settings> cardsSettings, List<Card.SaveData> cardsSaveData)
    {
        var listOfPages = new List<Page>();

        // Same slicing as the card overload: 9 settings at 4 per page give pages of 4, 4 and 1.
        var pageCount = Mathf.CeilToInt((float)cardsSettings.Count / _gameSettings.CardsPerPage);
        var cardsToUse = cardsSettings.Count;

        for (int i = 0; i < pageCount; i++)
        {
            Page newPage = (cardsToUse >= _gameSettings.CardsPerPage)
                ? SpawnPage(cardsSettings.GetRange(i * _gameSettings.CardsPerPage, _gameSettings.CardsPerPage), cardsSaveData.GetRange(i * _gameSettings.CardsPerPage, _gameSettings.CardsPerPage))
                : SpawnPage(cardsSettings.GetRange(i * _gameSettings.CardsPerPage, cardsToUse), cardsSaveData.GetRange(i * _gameSettings.CardsPerPage, cardsToUse));

            newPage.Initialize(i);
            listOfPages.Add(newPage);
            cardsToUse -= _gameSettings.CardsPerPage;
        }

        return listOfPages;
    }
}
