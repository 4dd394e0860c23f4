/*
 * Serializable data for one column: a side, two strings, an interactable flag and items.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MatchingColumn
{
    public Side side;
    public string startString;
    public string separatorString;

    public bool interactable;
    /// <summary>
    /// New instances start with an empty list rather than null.
    /// </summary>
    public List<MatchingItem.Info> items = new List<MatchingItem.Info>();
}
