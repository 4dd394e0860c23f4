/*
 * Holds the active card filter and rebuilds the album whenever it changes. The two pin groups are
 * injected by id and start inactive, which turns the selector's raycast blocker on. Initialize
 * picks the category set that matches the selector's settings and hands it, together with this
 * manager, to the selector; selector items later call back into UpdateFilterType or
 * UpdateFilterCategory. Each update keeps the other filter value as it is. It then rebuilds the
 * collection, refreshes the album and sets up the pages, in that order.
 */
using Zenject;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class FilterManager : IInitializable
{
    public Settings settings;

    public FilterType activeFilterType;
    public string activeCategory = string.Empty;

    public PinGroup CategoryPinGroup { get; private set; }
    public PinGroup CollectedPinGroup { get; private set; }


    private readonly Collection _collection;
    private readonly Album _album;
    private FilterSelector filterSelector;


    [Inject]
    public FilterManager(Settings settings, Collection collection, Album album,
        [Inject(Id = "categoryPinGroup")] PinGroup categoryPinGroup,
        [Inject(Id = "collectedPinGroup")] PinGroup collectedPinGroup,
        FilterSelector filterSelector)
    {
        this.settings = settings;
        this.filterSelector = filterSelector;

        CategoryPinGroup = categoryPinGroup;
        CollectedPinGroup = collectedPinGroup;
        _collection = collection;
        _album = album;

        // Pins start inactive, and that keeps the selector's raycast blocker on until
        // ActivatePinGroups(true) is called.
        ActivatePinGroups(false);
    }

    [Inject]
    public void Initialize()
    {
        // Carries [Inject], so it runs as soon as this manager has been injected.
        var cardCategorySet = settings.ReturnCardCategorySet(filterSelector.settings);
        filterSelector.Init(this, cardCategorySet);
    }

    public void ActivatePinGroups(bool enable)
    {
        CategoryPinGroup.Activate(enable);
        CollectedPinGroup.Activate(enable);
        filterSelector.BlockRaycast(!enable);
    }

    public void UpdateFilterType(FilterType filterType)
    {
        activeFilterType = filterType;
        UpdateFilters();
    }

    public void UpdateFilterCategory(string category)
    {
        activeCategory = category;
        UpdateFilters();
    }

    public void UpdateFilters()
    {
        // The order matters: NumberOfPages is read only after the collection has been rebuilt for
        // the new filter.
        _collection.CreateCollection(activeFilterType, activeCategory);
        _album.Refresh();
        _album.albumUI.InitPages(_collection.NumberOfPages);
    }

    [System.Serializable]
    public class Settings
    {
        public List<CardCategorySet> cardCategorySets = new List<CardCategorySet>();

        public CardCategorySet ReturnCardCategorySet(FilterSelector.Settings filterSelectorSettings)
        {
            // SingleOrDefault returns null when no set matches, and it throws when two sets share
            // both the selector type and the description.
            return cardCategorySets.SingleOrDefault(set => set.filterSelectoryType == filterSelectorSettings.filterSelectoryType && set.description == filterSelectorSettings.description);
        }
    }
}
