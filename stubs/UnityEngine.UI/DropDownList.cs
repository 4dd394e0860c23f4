// Stand-in for Unity UI Extensions' DropDownList: a list of captioned items; selecting one raises OnSelectionChanged.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    [Serializable]
    public class DropDownListItem
    {
        public string Caption;

        public DropDownListItem(string caption = "") => Caption = caption;
    }

    public class DropDownList : MonoBehaviour
    {
        [Serializable] public class SelectionChangedEvent : UnityEvent<int> { }
        public List<DropDownListItem> Items = new List<DropDownListItem>();
        public SelectionChangedEvent OnSelectionChanged = new SelectionChangedEvent();
        public DropDownListItem SelectedItem { get; private set; }

        public void ResetItems()
        {
            Items.Clear();
            SelectedItem = null;
        }

        // Adds one item per caption, the list emptied first when resetItems is set.
        public void AddItems(bool resetItems, params string[] captions)
        {
            if (resetItems) ResetItems();
            foreach (var c in captions) Items.Add(new DropDownListItem(c));
        }

        // Also the player's hook: an index outside the list clears the selection and raises nothing.
        public void SelectItemIndex(int index)
        {
            SelectedItem = index >= 0 && index < Items.Count ? Items[index] : null;
            if (SelectedItem != null) OnSelectionChanged.Invoke(index);
        }
    }
}
