/*
 * Describes one filter option for cards: its filter type, a category key, display text, a text key
 * and an icon, plus the description and id inherited from Info.
 */
using UnityEngine;

[System.Serializable]
public class CardCategory : Info
{
    public FilterType filterType;

    public string category;
    public string categoryText;
    public string categoryTextkey;


    public Sprite iconSprite;



    /// <summary>
    /// Copies each field one by one, so the copy shares the same Sprite reference, but reassigning
    /// a field on one object leaves the other unchanged.
    /// </summary>
    public CardCategory(CardCategory cardCategory)
    {
        category = cardCategory.category;
        categoryText = cardCategory.categoryText;
        categoryTextkey = cardCategory.categoryTextkey;

        description = cardCategory.description;
        filterType = cardCategory.filterType;
        iconSprite = cardCategory.iconSprite;
        id = cardCategory.id;
    }
}
