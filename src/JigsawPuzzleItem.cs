using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// One puzzle piece, showing text or a sprite. It is dragged from the tray into a drop zone, and
/// remembers the zone it sits in.
/// </summary>
public class JigsawPuzzleItem : ActivityItem, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public class Factory : Factory<JigsawPuzzleItem> { }

    [System.Serializable]
    public class Info : InfoAny
    {
        public string text;
        public Sprite sprite;
    }

    public Image image;
    public TextMeshProUGUI itemText;

    /// <summary>
    /// The zone holding this piece; null while it lies in the tray.
    /// </summary>
    [HideInInspector]
    public JigsawPuzzleDropZone dropZone;

    private TaskJigsawPuzzle taskJigsawPuzzle;

    void Awake()
    {
        CheckReferences();
    }

    public void Init(Info info, TaskJigsawPuzzle taskJigsawPuzzle, PuzzleType puzzleType, float imageSizeModifier)
    {
        base.Init(info, taskJigsawPuzzle);
        this.taskJigsawPuzzle = taskJigsawPuzzle;

        if (puzzleType == PuzzleType.Image)
        {
            UpdateSprite(info.sprite, imageSizeModifier);
            itemText.enabled = false;
        }
        else
        {
            itemText.text = info.text;
        }
    }

    /// <summary>
    /// A modifier of 0 (unset) keeps the sprite's native size.
    /// </summary>
    void UpdateSprite(Sprite sprite, float imageSizeModifier)
    {
        image.sprite = sprite;
        image.SetNativeSize();

        if (imageSizeModifier > 0f)
        {
            transform.localScale = Vector3.one * imageSizeModifier;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Raycasts go off for the drag so that the zones under the pointer get the enter events,
        // and the piece leaves its tray or zone to follow the pointer above the rest of the panel.
        image.raycastTarget = false;
        transform.SetParent(taskJigsawPuzzle.transform, true);
        taskJigsawPuzzle.SelectedItem(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        image.raycastTarget = true;
        taskJigsawPuzzle.DropItem();
    }

    void CheckReferences()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }

        if (itemText == null)
        {
            itemText = GetComponentInChildren<TextMeshProUGUI>();
        }
    }
}
