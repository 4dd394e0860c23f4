/*
 * Serializable authored content for one card. CardUI prefers its commonParts and categoryParts
 * overrides to the set defaults, and Card rewrites taskCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CardData
{
    public int cardNumber;

    public string category;
    public string titleTxt;
    public string unitTxt;
    public string lessonTxt;
    public string sideTxt;
    public Texture2D printImage;

    [HideInInspector]
    public List<string> categoryTextValues;

    [TextArea]
    public string frontTxt;
    [TextArea]
    public string backTxt;

    public Sprite illustrationImage;

    public int taskCount;
    public string overrideTaskText;
    public bool overrideTextColors;

    public CardSet.CardCommonParts commonParts;
    public CardSet.CategoryParts categoryParts;


    /// <summary>
    /// Builds a new list from the number, unit and lesson on each call.
    /// </summary>
    public void UpdateCategoryTextValues()
    {
        categoryTextValues = new List<string>() { cardNumber.ToString(), unitTxt, lessonTxt };
    }
}
