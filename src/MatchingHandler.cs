/*
 * Turns pointer and drag events on one matching item into calls on its TaskMatching, and draws
 * that item's connection line. A drag on an interactable item makes it the task's current item.
 * Pointer entry on a non-interactable item asks the task to match it with that current item, and
 * ending the drag clears the current item. Each handler owns one LineRenderer, chosen by side.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchingHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerDownHandler
{
	//Variables
    public Image image;
    public Transform rootTransform;
    public MatchingItem matchingItem;
    public LineRenderer activeLineRenderer;
    public List<LinePoints> lineRendererPoints = new List<LinePoints>();
    public bool interactable;
    
    //References
    private TaskMatching taskMatching;

	//Functions
    void Awake()
    {
        CheckReferences();
    }

	//Initialize matching handler
    public void Init(Transform rootTransform, TaskMatching taskMatching, Side side, bool interactable)
    {
        this.rootTransform = rootTransform;
        this.taskMatching = taskMatching;
        this.interactable = interactable;
        SetLineRendererSide(side);
    }

    public void SetLineRendererSide(Side side)
    {
        // A renderer assigned in the inspector is kept; otherwise the first LinePoints entry with
        // the given side supplies it.
        if (activeLineRenderer == null &&  lineRendererPoints != null)
        {
            activeLineRenderer = lineRendererPoints.FirstOrDefault(l => l.side == side).lineRenderer;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        // Turned off for the length of the drag and restored in OnEndDrag.
        image.raycastTarget = false;
        taskMatching.SelectedItem(matchingItem);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Only non-interactable handlers report entry, so only those act as drop targets for a
        // dragged item.
        if (interactable)
        {
            return;
        }
        if (taskMatching != null)
        {
            taskMatching.PointerEnter(matchingItem);
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        // Pressing an interactable item drops its current line and match, so a new drag starts
        // unmatched.
        ClearLine();
        matchingItem.ClearConnectedItem();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        image.raycastTarget = true;
        taskMatching.ClearItem();
    }

    public void MatchLineTo(MatchingHandler matchingHandler)
    {
        // Runs from this handler's anchor to the partner's anchor, taking both positions from the
        // renderers' transforms.
        activeLineRenderer.SetPositions(new Vector3[]{activeLineRenderer.transform.position, matchingHandler.activeLineRenderer.transform.position});
    }

    public void ClearLine()
    {
        activeLineRenderer.SetPositions(new Vector3[]{Vector3.zero, Vector3.zero});
    }

    public void ShowLine(bool enable)
    {
        activeLineRenderer.gameObject.SetActive(enable);
    }
    
    //Reference check

    private void CheckReferences()
    {
        // Runs from Awake, so these fallbacks are in place before Init, which then replaces
        // rootTransform.
        if (image == null)
        { 
            image = GetComponentInChildren<Image>();
        }

        if (matchingItem == null)
        {
            matchingItem = GetComponentInChildren<MatchingItem>();
        }

        if (rootTransform == null)
        {
            rootTransform = transform.parent;
        }
    }
    
    [System.Serializable]
    public class LinePoints
    {
        public int id;
        public Side side; 
        public LineRenderer lineRenderer;
    }
}
