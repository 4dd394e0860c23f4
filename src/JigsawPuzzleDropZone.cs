using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// One slot of the puzzle. It expects the piece made from its own item info and holds at most one
/// piece at a time.
/// </summary>
public class JigsawPuzzleDropZone : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public class Factory : Factory<JigsawPuzzleDropZone> { }

    public Image image;

    [HideInInspector]
    public JigsawPuzzleItem item;

    private JigsawPuzzleItem.Info expectedInfo;
    private TaskJigsawPuzzle taskJigsawPuzzle;

    void Awake()
    {
        CheckReferences();
    }

    /// <summary>
    /// With hideDrop the slot's image turns fully transparent; it still takes the pointer.
    /// </summary>
    public void Init(TaskJigsawPuzzle taskJigsawPuzzle, JigsawPuzzleItem.Info expectedInfo, bool hideDrop)
    {
        this.taskJigsawPuzzle = taskJigsawPuzzle;
        this.expectedInfo = expectedInfo;

        if (hideDrop && image != null)
        {
            Color color = image.color;
            color.a = 0f;
            image.color = color;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (taskJigsawPuzzle != null)
        {
            taskJigsawPuzzle.PointerEnter(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (taskJigsawPuzzle != null)
        {
            taskJigsawPuzzle.PointerExit(this);
        }
    }

    /// <summary>
    /// Puts the piece in the middle of this slot. The caller clears the piece's previous zone.
    /// </summary>
    public void SetItem(JigsawPuzzleItem jigsawPuzzleItem)
    {
        item = jigsawPuzzleItem;
        item.dropZone = this;
        item.transform.SetParent(transform, false);
        item.transform.localPosition = Vector3.zero;
    }

    public bool IsCorrect()
    {
        return item != null && item.info == expectedInfo;
    }

    void CheckReferences()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }
    }
}
