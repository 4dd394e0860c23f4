/*
 * Serializable data for a jigsaw activity: stem text and image, puzzle type, display options and
 * per-piece info.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class JigsawPuzzleSet : ActivityItem.InfoAny
{
    public string stemText;
    public Sprite stemImage;
    public PuzzleType puzzleType;
    public bool hideDrops;
    public float imageSizeModifier;

    /// <summary>
    /// Starts as an empty list, never null, on construction.
    /// </summary>
    public List<JigsawPuzzleItem.Info> items = new List<JigsawPuzzleItem.Info>();
}
