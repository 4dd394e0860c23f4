/*
 * Serializable sorting-order data holding stem text, an image, two strings, and a list of
 * SortingOrderItem infos.
 */
using static ActivityItem;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SortingOrderSet : ActivityItemSet
{
    public string stemText;
    public Sprite stemImage;
    public string orderCharacter;
    public string separatorCharacter;

    /// <summary>
    /// A new set starts with an empty list rather than null.
    /// </summary>
    public List<SortingOrderItem.Info> items = new List<SortingOrderItem.Info>();
}
