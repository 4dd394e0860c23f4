/*
 * Serializable data holding two strings and a list of download item entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DownloadSet : ActivityItemSet
{
    public string startString;
    public string orderString;
    /// <summary>
    /// Starts as an empty list, not null.
    /// </summary>
    public List<DownloadItem.Info> items = new List<DownloadItem.Info>();
}
