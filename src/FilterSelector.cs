/*
 * Unity component that builds the filter UI from a card category set and passes item choices on to
 * the FilterManager. When no groups are assigned, they are taken from the children. Initialize
 * hides every group, and a group shows itself when InitGroups pairs it with a category group by
 * index. Awake runs InitGroups, which reads the set stored by Init, so FilterManager's Init call
 * must come first. ApplyFilters sends Category entries to the category filter and every other type
 * to the type filter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using Zenject;

public class FilterSelector : MonoBehaviour, IInitializable
{
    [HideInInspector]
    public Settings settings;

    public List<FilterSelectorGroup> filterSelectorGroups = new List<FilterSelectorGroup>();

    CardCategorySet cardCategorySet;

    public GameObject raycastBlocker;

    FilterManager filterManager;

    [Inject]
    public void Construct(Settings settings)
    {
        this.settings = settings;
    }

    [Inject]
    public void Initialize()
    {
        foreach (FilterSelectorGroup group in filterSelectorGroups)
        {
            group.gameObject.SetActive(false);
        }
    }

    private void Awake()
    {
        CheckReferences();
        InitGroups();
    }

    public void Init(FilterManager filterManager, CardCategorySet cardCategorySet)
    {
        CheckReferences();
        this.filterManager = filterManager;
        this.cardCategorySet = cardCategorySet;
    }

    private void InitGroups()
    {
        // Pairing goes by position: group 0 gets categoryGroups[0], and so on. If the counts
        // differ, no group is initialized.
        if (filterSelectorGroups.Count == cardCategorySet.categoryGroups.Count)
        {
            for (int index = 0; index < filterSelectorGroups.Count; index++)
            {
                filterSelectorGroups[index].Init(cardCategorySet.categoryGroups[index]);
            }
        }
        else
        {
            Debug.LogWarning("Category Groups and Filter Selector Groups count do not match");
        }
    }

    public void ApplyFilters(CardCategory cardCategory)
    {
        // A Category entry changes only the category string and keeps the active filter type.
        if (cardCategory.filterType == FilterType.Category)
        {
            filterManager.UpdateFilterCategory(cardCategory.category);
        }
        else
        {
            filterManager.UpdateFilterType(cardCategory.filterType);
        }
    }

    /// <summary>
    /// FilterManager passes true while the pin groups are inactive and false once they are active.
    /// </summary>
    public void BlockRaycast(bool enable)
    {
        raycastBlocker.SetActive(enable);
    }

    private void CheckReferences()
    {
        // The list is filled from children only when it is empty; an assigned list is kept.
        if (!filterSelectorGroups.Any())
        {
            filterSelectorGroups = new List<FilterSelectorGroup>(GetComponentsInChildren<FilterSelectorGroup>());
        }
    }

    [System.Serializable]
    public class Settings
    {
        public FilterSelectoryType filterSelectoryType;
        public string description;
    }
}
