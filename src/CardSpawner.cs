/*
 * Creates cards through the Zenject factory, initializes each with its settings, its save entry
 * and these shared spawner settings, then parents it under the collection transform. Settings
 * holds the rendering mode, face rotations and animation speeds that every Card reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class CardSpawner
{
    [Serializable]
    public class Settings
    {
        public bool singleTexture;
        public Vector3 HoverScale;
        public float Z_ROTATION_OF_BACK_FACE;
        public float Z_ROTATION_OF_FRONT_FACE = 180f;
        public float cardScaleSpeed = 2f;
        public float cardZoomInSpeed = 4f;
        public float collectedTransparency = 1f;
        public float notCollectedTransparency = 0.4f;
    }

    private Card.Factory _cardFactory;
    private Transform _cardsParent;

    public Settings settings;

    [Inject]
    public void Construct(Card.Factory cardFactory, [Inject(Id = "collection")] Transform collection, Settings settings)
    {
        _cardFactory = cardFactory;
        _cardsParent = collection;
        this.settings = settings;
    }

    /// <summary>
    /// Initialize runs before SetParent because SetParent reads the front-face rotation from the
    /// settings that Initialize stores on the card.
    /// </summary>
    public Card SpawnCard(Card.Settings cardSettings, Card.SaveData cardSaveData)
    {
        var card = _cardFactory.Create();
        card.Initialize(cardSettings, cardSaveData, settings);
        card.SetParent(_cardsParent);
        return card;
    }

    /// <summary>
    /// Pairs settings and save entries by position, so cardsSaveData needs at least as many entries
    /// as cardsSettings.
    /// </summary>
    public List<Card> SpawnCards(List<Card.Settings> cardsSettings, List<Card.SaveData> cardsSaveData)
    {
        return cardsSettings.Select((t, index) => SpawnCard(t, cardsSaveData[index])).ToList();
    }
}
