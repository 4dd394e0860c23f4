using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// One panel of the MenuManager, found by description. It can hold a MenuDialog and MenuPanelItems
/// whose texts are changed by description.
/// </summary>
public class MenuPanel : MonoBehaviour
{
    public string description;
    public MenuDialog menuDialog;
    public List<MenuPanelItem> menuPanelItems = new List<MenuPanelItem>();

    MenuManager menuManager;

    #region Classes

    /// <summary>
    /// Matched to a panel by description. menuDialog is the description of a MenuDialog.Settings
    /// in MenuManager.Settings; empty means no dialog.
    /// </summary>
    [System.Serializable]
    public class MenuSet : Info
    {
        public string menuDialog;
    }

    #endregion

    #region Init

    [Inject]
    public void Construct(MenuManager menuManager)
    {
        this.menuManager = menuManager;
        // Runs from injection, since an inactive panel does not wake before it is first shown.
        CheckReferences();
    }

    /// <summary>
    /// Shows the panel with its own content. The set's only content is its dialog, which
    /// MenuManager passes to InitDialog afterwards, so the dialog is hidden until then.
    /// </summary>
    public void Init(MenuSet menuSet)
    {
        gameObject.SetActive(true);
        if (menuDialog != null)
        {
            menuDialog.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The dialog is shown before its Init, because its first step starts a coroutine on it.
    /// </summary>
    public void InitDialog(MenuDialog.Settings settings)
    {
        menuDialog.gameObject.SetActive(true);
        menuDialog.Init(this, settings);
    }

    #endregion

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        menuManager.ClosePanel(this);
    }

    public void PlaySound(AudioClip audioClip)
    {
        menuManager.PlaySound(audioClip);
    }

    #region MenuItems

    /// <summary>
    /// Returns the item's text as authored, not as last updated, so a placeholder in it can be
    /// replaced again each time the panel opens.
    /// </summary>
    public string ReturnMenuItemTextstring(string itemDescription)
    {
        return ReturnMenuItem(itemDescription).AuthoredText;
    }

    public void UpdateMenuItem(string itemDescription, string text, bool typeWriterEffect)
    {
        ReturnMenuItem(itemDescription).UpdateText(text, typeWriterEffect);
    }

    /// <summary>
    /// Throws when no item has the description.
    /// </summary>
    MenuPanelItem ReturnMenuItem(string itemDescription)
    {
        return menuPanelItems.First(item => item.description == itemDescription);
    }

    #endregion

    #region Checks

    void CheckReferences()
    {
        // References set in the inspector are kept; otherwise they are found in the children,
        // inactive ones included.
        if (menuDialog == null)
        {
            menuDialog = GetComponentInChildren<MenuDialog>(true);
        }

        if (!menuPanelItems.Any())
        {
            menuPanelItems = GetComponentsInChildren<MenuPanelItem>(true).ToList();
        }
    }

    #endregion
}
