/*
 * Shows one menu panel at a time. Panels come from the inspector list, or, if that list is empty,
 * from child MenuPanel components, including inactive ones. Activating a panel closes the previous
 * one and initialises the new one with the menu set whose description matches. It attaches a
 * dialog when the set names one that has at least one step, and it turns on the menu blocker.
 * ClosePanel clears the active panel and hides the blocker. The injected settings hold the menu
 * sets and dialog settings, both looked up by description.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class MenuManager : MonoBehaviour
{
    public List<MenuPanel> menuPanels = new List<MenuPanel>();
    public MenuPanel introPanel;
    public Image image;
    public SpriteRenderer spriteRenderer;
    public AudioSource audioSource;
    public GameObject menuBlocker;
    public bool showImage;

    [HideInInspector]
    public MenuPanel activePanel;

    Settings settings;

    #region Classes

    [System.Serializable]
    public class Settings
    {
        /// <summary>
        /// Menu sets are matched to panels by description. The first set with a given description
        /// wins.
        /// </summary>
        public List<MenuPanel.MenuSet> menuSets = new List<MenuPanel.MenuSet>();
        public List<MenuDialog.Settings> menuDialogSets = new List<MenuDialog.Settings>();

        public MenuPanel.MenuSet ReturnMenuSet(string description)
        {
            return menuSets.FirstOrDefault(set => set.description == description);
        }

        public MenuDialog.Settings ReturnMenuDialogSettings(string description)
        {
            return menuDialogSets.FirstOrDefault(set => set.description == description);
        }
    }

    #endregion

    #region Init

    [Inject]
    public void Construct(Settings settings)
    {
        this.settings = settings;
        CheckReferences();
    }

    public void Init(string menuPanelDescription)
    {
        gameObject.SetActive(true);
        ShowImage(showImage);
        ActivatePanel(menuPanelDescription);
    }

    public void ActivatePanel(string description)
    {
        // An unknown description does nothing, and the currently open panel stays open.
        MenuPanel menuPanel = ReturnMenuPanel(description);
        if (menuPanel == null)
        {
            return;
        }

        if (activePanel != null)
        {
            // The old panel is closed before the field is replaced, so it is never left open
            // behind the new one.
            activePanel.ClosePanel();
        }

        activePanel = menuPanel;
        InitMenuPanel(activePanel);
        ShowMenuBlocker(true);
    }

    #endregion

    void InitMenuPanel(MenuPanel menuPanel)
    {
        // menuSet is null when no set matches. The panel is still initialised with null, and the
        // dialog step is skipped.
        MenuPanel.MenuSet menuSet = settings.ReturnMenuSet(menuPanel.description);
        menuPanel.Init(menuSet);
        if (menuSet != null)
        {
            InitMenuDialog(menuPanel, menuSet);
        }
    }

    void InitMenuDialog(MenuPanel menuPanel, MenuPanel.MenuSet menuSet)
    {
        // A dialog is attached only when the set names a dialog, settings with that description
        // exist, and those settings hold at least one step.
        if (!string.IsNullOrEmpty(menuSet.menuDialog))
        {
            MenuDialog.Settings menuSettings = settings.ReturnMenuDialogSettings(menuSet.menuDialog);
            if (menuSettings != null)
            {
                if (menuSettings.dialogSteps.Any())
                {
                    menuPanel.InitDialog(menuSettings);
                }
            }
        }
    }

    #region SetActive

    public void ShowImage(bool enable)
    {
        if (image != null)
        {
            image.enabled = enable;
        }

        if (spriteRenderer != null)
        {
            spriteRenderer.enabled = enable;
        }
    }

    public void ClosePanel(MenuPanel menuPanel)
    {
        activePanel = null;
        ShowMenuBlocker(false);
    }

    public void CloseActivePanel()
    {
        // Throws a NullReferenceException when no panel is active.
        activePanel.ClosePanel();
    }

    public void ShowMenuBlocker(bool enable)
    {
        menuBlocker.SetActive(enable);
    }

    #endregion

    #region PlaySound

    public void PlaySound(AudioClip audioClip)
    {
        if (audioSource != null && audioClip != null)
        {
            audioSource.PlayOneShot(audioClip);
        }
    }

    #endregion

    #region Private

    #region Checks

    public MenuPanel ReturnMenuPanel(string description)
    {
        // Returns the first panel with a matching description, or null.
        return menuPanels.FirstOrDefault(menuPanel => menuPanel.description == description);
    }

    void CheckReferences()
    {
        if (!menuPanels.Any())
        {
            // Runs from Construct. A list filled in the inspector is kept, and only an empty one
            // is replaced by the child panels.
            menuPanels = GetComponentsInChildren<MenuPanel>(true).ToList();
        }
    }

    #endregion

    #endregion
}
