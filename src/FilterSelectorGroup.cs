/*
 * One labelled group of filter items in the selector. Init activates the group, finds its toggle
 * group and items among its children if they are not set, sets the label, and then pairs each item
 * with the category at the same index. An item whose category is All, or Category with an empty
 * category string, has its toggle switched on, so the unfiltered choice starts out selected. The
 * nested Factory lets Zenject create groups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Zenject;


public class FilterSelectorGroup : MonoBehaviour
{
    public TextMeshProUGUI groupLabelText;

    public FilterSelector filterSelector;

    public ToggleGroup toggleGroup;

    public Transform pointsParent;
    List<Transform> points = new List<Transform>();
    List<FilterSelectorItem> filterSelectorItems = new List<FilterSelectorItem>();

    [Inject]
    public void Construct(FilterSelector filterSelector)
    {
        this.filterSelector = filterSelector;
    }

    private void Awake()
    {
        CheckReferences();
    }

    public void Init(CategoryGroup categoryGroup)
    {
        // Activated before anything else, so the group shows even when the item count does not
        // match.
        gameObject.SetActive(true);
        CheckReferences();
        InitItems(categoryGroup);
    }

    private void InitItems(CategoryGroup categoryGroup)
    {
        UpdateGroupText(categoryGroup.groupText);

        if (filterSelectorItems.Count == categoryGroup.cardCategories.Count)
        {
            for (int index = 0; index < filterSelectorItems.Count; index++)
            {
                filterSelectorItems[index].Init(this, categoryGroup.cardCategories[index]);
                EnableIfAll(filterSelectorItems[index]);
            }
        }
        else
        {
            // If the counts differ, no item is initialized, but the group stays visible with only
            // its label set.
            Debug.LogWarning("Card Categories and Filter Selector Items count do not match in Group: " + categoryGroup.description);
        }

    }

    private void UpdateGroupText(string groupText)
    {
        if (groupLabelText != null)
        {
            groupLabelText.text = groupText;
        }
    }

    private void EnableIfAll(FilterSelectorItem filterSelectorItem)
    {
        var cardCategory = filterSelectorItem.settings.cardCategory;

        // For example, an All entry matches, and so does Category with category "". Category with
        // "Tools" does not, so its toggle keeps its current state.
        if (cardCategory.filterType == FilterType.All || (cardCategory.filterType == FilterType.Category && cardCategory.category == string.Empty))
        {
            filterSelectorItem.SetToggle(true);
        }
    }

    private void CheckReferences()
    {
        if (toggleGroup == null)
        {
            toggleGroup = GetComponentInChildren<ToggleGroup>();
        }

        // Items are looked up only once; a list that is not empty is kept.
        if (!filterSelectorItems.Any())
        {
            filterSelectorItems = new List<FilterSelectorItem>(GetComponentsInChildren<FilterSelectorItem>());
        }

        foreach (Transform point in pointsParent)
        {
            points.Add(point);
        }
    }

    public class Factory : Factory<FilterSelectorGroup> { }
}
