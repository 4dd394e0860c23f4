using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// One piece of an interactive image. A Source is dragged, a Target takes drops, and None only
/// shows its text or picture. A source remembers the target it was last dropped on.
/// </summary>
public class InteractiveImageItem : ActivityItem, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    public class Factory : Factory<InteractiveImageItem> { }

    [System.Serializable]
    public class Info : InfoAny
    {
        public ZoneType zoneType;
        public string text;
        public Sprite sprite;
        /// <summary>
        /// Shown in the message panel when this source is dropped and the set has showMessages on.
        /// </summary>
        public string message;
    }

    public TextMeshProUGUI itemText;
    public Image itemImage;
    public ZoneType zoneType;

    /// <summary>
    /// The target this source lies on; null until it is dropped on one.
    /// </summary>
    [HideInInspector]
    public InteractiveImageItem placedOn;

    private ScenarioActivityInteractiveImage scenarioActivityInteractiveImage;

    void Awake()
    {
        CheckReferences();
    }

    public void Init(Info info, ScenarioActivityInteractiveImage scenarioActivityInteractiveImage)
    {
        base.Init(info, scenarioActivityInteractiveImage);
        this.scenarioActivityInteractiveImage = scenarioActivityInteractiveImage;
        zoneType = info.zoneType;

        if (itemText != null)
        {
            itemText.text = info.text;
        }

        UpdateSprite(info.sprite);
    }

    public string ReturnMessage()
    {
        return ((Info)info).message;
    }

    /// <summary>
    /// Keeps the source on the target, scaled by sizeModifier when it is above zero, or hides it
    /// when hide is set. A hidden source can not be dragged again.
    /// </summary>
    public void PlaceOn(InteractiveImageItem target, bool hide, float sizeModifier)
    {
        placedOn = target;
        transform.SetParent(target.transform, false);
        transform.localPosition = Vector3.zero;

        if (sizeModifier > 0)
        {
            transform.localScale = new Vector3(sizeModifier, sizeModifier, 1f);
        }

        gameObject.SetActive(!hide);
    }

    public void UpdateSprite(Sprite sprite)
    {
        if (itemImage != null && sprite != null)
        {
            itemImage.sprite = sprite;
            itemImage.preserveAspect = true;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (zoneType != ZoneType.Source)
        {
            return;
        }
        // Lets pointer-enter events reach the target under the dragged source.
        itemImage.raycastTarget = false;
        scenarioActivityInteractiveImage.SelectedItem(this);
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (zoneType != ZoneType.Source)
        {
            return;
        }
        itemImage.raycastTarget = true;
        scenarioActivityInteractiveImage.DropItem();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (zoneType == ZoneType.Target && scenarioActivityInteractiveImage != null)
        {
            scenarioActivityInteractiveImage.PointerEnter(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (zoneType == ZoneType.Target && scenarioActivityInteractiveImage != null)
        {
            scenarioActivityInteractiveImage.PointerExit(this);
        }
    }

    void CheckReferences()
    {
        if (itemImage == null)
        {
            itemImage = GetComponentInChildren<Image>();
        }
    }
}
