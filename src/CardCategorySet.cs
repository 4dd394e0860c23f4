/*
 * Serializable data tree for the filter menus: a set is chosen by selector type and description,
 * and it holds ordered groups of ordered card categories.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CardCategorySet : Info
{
    public FilterSelectoryType filterSelectoryType;
    public List<CategoryGroup> categoryGroups = new List<CategoryGroup>();

}

[System.Serializable]
public class CategoryGroup : Info
{
    public string groupText;
    public List<CardCategory> cardCategories = new List<CardCategory>();
}
