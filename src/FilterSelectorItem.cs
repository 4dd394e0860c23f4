/*
 * One filter entry. It keeps its own copy of a card category, shows its text and icon, and shows
 * either a pin or a toggle button depending on the selector's type. Init needs the group first,
 * because InitButton reads the selector's settings through it and ApplyFilter later goes through
 * the same group. The pin and the button both call ApplyFilter, which passes the stored category
 * up to the FilterSelector.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FilterSelectorItem : MonoBehaviour
{
    public Settings settings;

    public Pin pin;
    public TextMeshProUGUI filterTxt;
    public Image icon;
    public FilterSelectorButton filterSelectorButton;

    public FilterSelectorGroup filterSelectorGroup;


    [System.Serializable]
    public class Settings
    {
        public CardCategory cardCategory;
    }

    private void Awake()
    {
        CheckReferences();
    }

    public void Init(FilterSelectorGroup filterSelectorGroup, CardCategory cardCategory)
    {
        CheckReferences();
        this.filterSelectorGroup = filterSelectorGroup;

        // Copied so the item holds its own object and not the one in the shared category set;
        // UpdateFilterUI makes a second copy right after.
        settings.cardCategory = new CardCategory(cardCategory);
        UpdateFilterUI(cardCategory);
        InitButton(filterSelectorGroup.filterSelector.settings.filterSelectoryType);
    }

    private void InitButton(FilterSelectoryType filterSelectoryType)
    {
        // Only one of the pin and the button is shown for each selector type; for any other type
        // both are hidden.
        pin.Init(this, filterSelectoryType == FilterSelectoryType.Pins);
        filterSelectorButton.Init(this, filterSelectoryType == FilterSelectoryType.Toggles);
    }

    public void UpdateFilterUI(CardCategory cardCategory)
    {
        settings.cardCategory = new CardCategory(cardCategory);
        UpdateText(settings.cardCategory.categoryText);
        UpdateIcon(settings.cardCategory.iconSprite);
    }

    public void SetToggle(bool enable)
    {
        filterSelectorButton.toggle.isOn = enable;
    }

    public void ApplyFilter()
    {
        filterSelectorGroup.filterSelector.ApplyFilters(settings.cardCategory);
    }

    private void UpdateText(string txt)
    {
        if (filterTxt != null)
        {
            filterTxt.text = txt;
        }
    }

    private void UpdateIcon(Sprite sprite)
    {
        if (icon != null)
        {
            icon.sprite = sprite;

            // A null sprite hides the image, and a later non-null sprite does not enable it again
            // here.
            if (sprite == null)
            {
                icon.enabled = false;
            }
        }
    }

    private void CheckReferences()
    {
        if (filterSelectorButton == null)
        {
            filterSelectorButton = GetComponentInChildren<FilterSelectorButton>();
        }
    }
}
