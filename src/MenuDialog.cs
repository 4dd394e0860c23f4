/*
 * Shows a list of dialog steps one at a time. Init stores the owning panel and settings and shows
 * the first step. Each ContinuePressed advances a shared step index and updates the text, sprite
 * and sound until the list runs out, and then it closes the panel. The continue button is disabled
 * on every step and re-enabled after a configured delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The MenuDialog can display dialog text in the form of chat bubbles
/// </summary>
public class MenuDialog : MonoBehaviour
{

    MenuPanel menuPanel;

    public Settings settings;

    /// <summary>
    /// Starts at -1 so that the first ContinuePressed moves it to index 0.
    /// </summary>
    int stepCounter = -1;
    public MenuPanelItem dialogText;

    public Image image;
    public SpriteRenderer spriteRenderer;
    public Button continueButton;

    public void Init(MenuPanel menuPanel, Settings settings){
        
        this.menuPanel = menuPanel;
        this.settings = settings;

        if(settings == null){
            return;
        }

        ContinuePressed();
    }

    public void ContinuePressed()
    {
        
        // The index is incremented before the check, so with three steps the fourth call (index 3)
        // closes the panel, and an empty list closes it during Init.
        if(ListContinues<DialogStep>(settings.dialogSteps, stepCounter += 1))
        {
            NextMessage();
        } else{
            menuPanel.ClosePanel();
        }
    }

    public void NextMessage()
    {
        continueButton.interactable = false;
        UpdateParts(settings.dialogSteps[stepCounter]);
        StartCoroutine(DelayButtonInteractionSeq(continueButton, settings.contineButtonEnableDelay));
    }

    void UpdateParts(DialogStep dialogStep)
    {
        dialogText.UpdateText(dialogStep.message, settings.typeWriterEffect);
        dialogText.UpdateSprite(dialogStep.sprite);
        PlaySound(dialogStep.audioClip);
    }

    public void PlaySound(AudioClip audioClip)
    {
        menuPanel.PlaySound(audioClip);
    }

    IEnumerator DelayButtonInteractionSeq(Button button, float delay){
        yield return new WaitForSeconds(delay);
        button.interactable = true;
    }

    [System.Serializable]
    public class Settings : Info {
        public float contineButtonEnableDelay;
        public bool typeWriterEffect;
        public List<DialogStep> dialogSteps = new List<DialogStep>();
    }

    [System.Serializable]
    public class DialogStep
    {
        public string message;
        public AudioClip audioClip;
        public Sprite sprite;
    }

    bool ListContinues<T>(List<T> list, int currentIndex){
        return (currentIndex < list.Count);
    }
}
