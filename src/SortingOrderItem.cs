/*
 * One entry in a sorting-order activity. Its label is a position character, then a separator, then
 * its text. Init copies the text and the set's prefix and separator, writes the label and connects
 * the drag handler to the activity. UpdateOrder moves the item among its siblings and rewrites the
 * label to match the new position.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SortingOrderItem : ActivityItem
{
    public class Factory : Factory<SortingOrderItem> { }

    [System.Serializable]
    public class Info : InfoAny
    {
        public Sprite sprite;
        public string text;
        public int sortOrder; //used only for sorting order activity
    }

    public TextMeshProUGUI itemText;
    public Button button;
    public Image itemImage;

    public string originalText; //original text
    public string startString; //prefix string
    public string separatorString; //separator character

    public SortingHandler sortingHandler; //component for drag and drop

    [Inject]
    public void Construct()
    {

    }

    void Awake()
    {
        // Filling sortingHandler here lets Init call it when the prefab did not assign it.
        CheckReferences();
    }

    public void Init(Info info, ScenarioActivitySortingOrder scenarioActivitySortingOrder, SortingOrderSet sortingOrderSet)
    {
        base.Init(info,scenarioActivitySortingOrder);

        originalText = info.text; //set original text
        startString = sortingOrderSet.orderCharacter; //add prefix from set        
        separatorString = sortingOrderSet.separatorCharacter; //add separator character from set

        UpdateText();

        sortingHandler.Init(scenarioActivitySortingOrder.transform, scenarioActivitySortingOrder);
    }

    public void UpdateOrder(int index)
    {
        transform.SetSiblingIndex(index);

        UpdateText();
    }

    public void UpdateText()
    {
        if (itemText == null)
            return;

        // Convert.ToChar needs a one-character string. The label character is that character plus
        // the sibling index, e.g. startString "A", separator ". " and index 2 give "C. " before
        // the text.
        char start = Convert.ToChar(startString);       
        itemText.text = ((char)(start + transform.GetSiblingIndex())).ToString()+ separatorString + originalText; //order number based on sibling index + separator character + text
    }

    public void UpdateSprite(Sprite sprite)
    {
        if(itemImage != null)
        {
            itemImage.sprite = sprite;
        }
    }

    void CheckReferences()
    {
        if(sortingHandler == null)
        {
            sortingHandler = GetComponentInChildren<SortingHandler>();
        }
    }
}
