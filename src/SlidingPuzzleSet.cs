/*
 * Serializable sliding-puzzle data holding stem text, an image, and a list of SlidingPuzzleItem
 * infos.
 */
using static ActivityItem;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SlidingPuzzleSet : InfoAny
{
    public string stemText;
    public Sprite stemImage;
    public List<SlidingPuzzleItem.Info> items = new List<SlidingPuzzleItem.Info>();
}
