/*
 * Collects its child pins once, marks the first pin active at Start, and lets a pin switch off all
 * the others. Activate only sets the flag that pins check before they react to clicks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PinGroup : MonoBehaviour
{
    List<Pin> pins;
    public ToggleGroup toggleGroup;

    public bool IsActive { get; private set; }

    public Pin ActivePin
    {
        get
        {
            var activePin = pins.FirstOrDefault(p => p.IsActive);
            // Falls back to the first pin when none is active; with no pins at all, pins[0]
            // throws.
            return activePin ?? pins[0];
        }
    }

    private void Awake()
    {
        CheckReferences();
    }

    private void Start()
    {
        if (pins.Any())
        {
            pins[0].Activate(true);
        }
    }

    public void Activate(bool enable)
    {
        IsActive = enable;
    }

    public void DeactivateOthers(Pin pin)
    {
        foreach (var p in pins)
        {
            if (p != pin)
            {
                p.Activate(false);
            }
        }
    }

    private void CheckReferences()
    {
        if (toggleGroup == null)
        {
            toggleGroup = GetComponent<ToggleGroup>();
        }

        // Looked up only once; later calls keep the first list.
        if (pins == null)
        {
            pins = new List<Pin>(GetComponentsInChildren<Pin>());
        }
    }
}
