using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// One entry in a matching column. It shows text, an image or both, and remembers the item it was
/// last connected to.
/// </summary>
public class MatchingItem : ActivityItem
{
    //UI
    public TextMeshProUGUI itemText;
    public Image itemImage;
    public Button button;
    
    //Variables
    public string startString;
    public string separatorString;
    public Side side;
    private StemType stemType;
    public MatchingHandler matchingHandler;    
    /// <summary>
    /// Info id of the item this one was matched to, -1 while it is not matched. The answer check
    /// compares it with this item's own info.id.
    /// </summary>
    [HideInInspector]
    public int matchedId = -1; 
    
    private string text;
    private Sprite sprite;    
    private string originalText;
    
    //References
    private MatchingColumn matchingColumn;
    private MatchingItem connectedItem;
    private TaskMatching taskMatching;

    //External references
    
    [Inject]
    public void Construct()
    {
    }

    //Functions

    void Awake()
    {
        CheckReferences();
    }

    public void Init(Info info, TaskMatching taskMatching, MatchingColumn matchingColumn)
    {
        base.Init(info, taskMatching);
        
        text = info.text;
        sprite = info.sprite;
        
        this.taskMatching = taskMatching;
        this.matchingColumn = matchingColumn;
        side = matchingColumn.side;
        startString = matchingColumn.startString;
        separatorString = matchingColumn.separatorString;
        
        stemType = scenarioActivityAny.CheckStemType(info.text, info.sprite);
        
        UpdateStem(stemType);
    }

    private void UpdateStem(StemType stemType)
    {
        if (stemType == StemType.Text || stemType == StemType.Both)
        {
            InitText(matchingColumn, taskMatching, text, side);
            // Both shows its sprite beside the label.
            if (stemType == StemType.Both)
            {
                UpdateSprite(sprite);
            }
        }
        else if (stemType == StemType.Image)
        {
            InitImage(matchingColumn, taskMatching, sprite, side);
            // Image items hide their label and disable the Button component. Their interactivity
            // then comes from itemImage.raycastTarget.
            itemText.enabled = false;
            button.enabled = false;
        }
    }

    private void InitText(MatchingColumn matchingColumn, TaskMatching taskMatching, string txt, Side side)
    {
        // The handler takes the column's flag, so items in a non-interactable column can only act
        // as drop targets.
        button.interactable = matchingColumn.interactable;
        originalText = txt;
        UpdateText();
        matchingHandler.Init(taskMatching.transform, taskMatching, side, button.interactable);     
    }

    private void InitImage(MatchingColumn matchingColumn, TaskMatching taskMatching, Sprite sprite, Side side)
    {
        // The handler reads the column value here, before UpdateSprite turns raycastTarget on for
        // a non-null sprite.
        itemImage.raycastTarget = matchingColumn.interactable;
        matchingHandler.Init(taskMatching.transform, taskMatching, side, itemImage.raycastTarget);    
        UpdateSprite(sprite);
    }

    private StemType CheckMatchType(Info info)
    {
        // A null sprite gives Text even when the text is empty. A sprite with non-empty text gives
        // Both.
        return (info.sprite == null) ? StemType.Text : 
               (string.IsNullOrEmpty(info.text)) ? StemType.Image : 
               StemType.Both;
    }

    public void MatchWithItem(MatchingItem matchingItem)
    {
        connectedItem = matchingItem;
        // Only this item records the connection. The other item's connectedItem is left unchanged.
        matchingHandler.MatchLineTo(matchingItem.matchingHandler);
    }

    public void ClearConnectedItem()
    {
        // The item it was dragged onto drops the match too, unless another item matched it since.
        if (connectedItem != null && connectedItem.matchedId == info.id)
        {
            connectedItem.matchedId = -1;
        }
        connectedItem = null;
        matchedId = -1;
    }

    public void UpdateText()
    {
        if (itemText == null)
        {
            return;
        }
        // Convert.ToChar(string) needs exactly one character and throws FormatException otherwise.
        var asciiStart = System.Convert.ToChar(startString);
        // The letter advances with the sibling index, e.g. startString "A", index 2, separator ")"
        // gives "<b>C)</b>" before the text. Reordering therefore needs UpdateText again.
        itemText.text = "<b>" + (char)(asciiStart + transform.GetSiblingIndex()) + separatorString + "</b>" + originalText; 
    }

    public void UpdateSprite(Sprite sprite)
    {
        if (itemImage != null && sprite != null)
        {
            itemImage.sprite = sprite;
            itemImage.preserveAspect = true;
            itemImage.raycastTarget = true;
        }
    }
    
    //References
    
    private void CheckReferences()
    {
        if (matchingHandler == null)
        {
            matchingHandler = GetComponentInChildren<MatchingHandler>();
        }
    }

    //Factory
    public class Factory : Factory<MatchingItem>
    {
        //Variables
        
        //References
    }
    
    [System.Serializable]
    public class Info : InfoAny
    {
        public string text;
        public Sprite sprite;
    }
}
