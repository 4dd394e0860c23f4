/*
 * Toggle button for one filter item. Init puts it in the group's ToggleGroup so the toggles switch
 * each other off, and shows or hides it; a click applies the item's filter.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterSelectorButton : MonoBehaviour
{
    public Toggle toggle;
    public FilterSelectorItem filterSelectorItem;

    public void Init(FilterSelectorItem filterSelectorItem, bool enable)
    {
        this.filterSelectorItem = filterSelectorItem;
        toggle.group = filterSelectorItem.filterSelectorGroup.toggleGroup;

        gameObject.SetActive(enable);
    }

    [System.Serializable]
    public class Settings { }

    public void Clicked()
    {
        filterSelectorItem.ApplyFilter();
    }
}
