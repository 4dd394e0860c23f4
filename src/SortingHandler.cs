/*
 * Handles drag-and-drop input for one sorting item. Starting a drag marks its item as selected in
 * the activity, hovering over it while another item is held triggers a swap, and ending the drag
 * clears the selection. Awake fills missing references from children and the parent, and Init
 * later replaces the root with the activity's transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SortingHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler
{
    public Image image;
    public Transform rootTransform; //the root transform parent of the item
    public SortingOrderItem sortingOrderItem;

    private ScenarioActivitySortingOrder scenarioActivitySortingOrder;

    void Awake()
    {
        CheckReferences();
    }

    public void Init(Transform rootTransform, ScenarioActivitySortingOrder scenarioActivitySortingOrder)
    {
        this.rootTransform = rootTransform;
        this.scenarioActivitySortingOrder = scenarioActivitySortingOrder;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The dragged image stops blocking raycasts, so pointer-enter events reach the items
        // beneath it.
        image.raycastTarget = false;
       
        scenarioActivitySortingOrder.SelectedItem(sortingOrderItem);
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover events can arrive before Init has set the activity, so those are skipped.
        if (scenarioActivitySortingOrder != null)
        {
            scenarioActivitySortingOrder.PointerEnter(sortingOrderItem);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        image.raycastTarget = true;

        scenarioActivitySortingOrder.ClearItem();
    }

    void CheckReferences()
    {
        if(image == null)
        {
            image = GetComponentInChildren<Image>();
        }

        if (sortingOrderItem == null)
        {
            sortingOrderItem = GetComponentInChildren<SortingOrderItem>();
        }

        if(rootTransform == null)
        {
            rootTransform = transform.parent;
        }
    }
}
