/*
 * Serializable data for an image activity: source and target prefabs, display and message-panel
 * options, and a list of per-item info records.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InteractiveImageSet : ActivityItemSet
{
    public GameObject interactiveImageSourcePrefab;
    public GameObject interactiveImageTargetPrefab;
    public string zoneIdentifier;
    public bool hideDrops;
    public float imageSizeModifier;
    public bool showMessages;
    public InteractiveImageMessagePanel.Settings interactiveImageMessagePanelSettings;

    /// <summary>
    /// Starts as an empty list, so a newly constructed set holds zero items rather than null.
    /// </summary>
    public List<InteractiveImageItem.Info> items = new List<InteractiveImageItem.Info>();
}
