/*
 * Pin image inside a PinGroup that works as a radio choice for a filter item. Awake finds the
 * group on its grandparent transform. Toggle acts only when this pin is off and the group is
 * active: the pin turns red, the other pins turn blue, and the item's filter is applied. Init must
 * have linked the item before the first click.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;

public class Pin : MonoBehaviour
{
    public bool IsActive { get; private set; }

    //Sprites
    public Sprite BluePin;
    public Sprite RedPin;

    private Image _image;
    private PinGroup _group;

    //Refs
    private FilterManager _filterManager;
    private SceneStateManager _sceneManager;
    private FilterSelectorItem filterSelectorItem;

    [Inject]
    public void Construct(FilterManager filterManager)
    {
        _filterManager = filterManager;
    }

    public void Init(FilterSelectorItem filterSelectorItem, bool enable)
    {
        this.filterSelectorItem = filterSelectorItem;
        gameObject.SetActive(enable);
    }


    private void Awake()
    {
        _image = GetComponent<Image>();
        IsActive = false;
        // The pin must sit exactly two levels below the PinGroup object.
        _group = transform.parent.parent.GetComponent<PinGroup>();
    }

    public void Toggle()
    {
        // Clicking the pin that is already active does nothing, so the same filter is not applied
        // again.
        if (!IsActive && _group.IsActive)
        {
            Activate(true);
            _group.DeactivateOthers(this);
            filterSelectorItem.ApplyFilter();
        }
    }

    public void Activate(bool enable)
    {
        _image.sprite = enable ? RedPin : BluePin;
        IsActive = enable;
    }
}
