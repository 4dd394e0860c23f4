using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text with an optional image on a MenuPanel, found by description. The text can be revealed
/// character by character.
/// </summary>
public class MenuPanelItem : MonoBehaviour
{
    public string description;
    public TextMeshProUGUI text;
    public Image image;
    /// <summary>
    /// Seconds between two characters of the typewriter effect.
    /// </summary>
    public float typeWriterDelay = 0.03f;

    string authoredText;
    Coroutine typeWriter;

    /// <summary>
    /// The text the item had before its first UpdateText.
    /// </summary>
    public string AuthoredText
    {
        get { return authoredText ?? text.text; }
    }

    /// <summary>
    /// A new text stops a reveal still running. An inactive item cannot run the reveal, so it gets
    /// the full text at once.
    /// </summary>
    public void UpdateText(string newText, bool typeWriterEffect)
    {
        if (authoredText == null)
        {
            authoredText = text.text;
        }

        if (typeWriter != null)
        {
            StopCoroutine(typeWriter);
            typeWriter = null;
        }

        if (typeWriterEffect && gameObject.activeInHierarchy)
        {
            typeWriter = StartCoroutine(TypeWriterSeq(newText));
        }
        else
        {
            text.text = newText;
        }
    }

    /// <summary>
    /// A null sprite hides the image, so a step without a sprite shows no old one.
    /// </summary>
    public void UpdateSprite(Sprite sprite)
    {
        if (image == null)
        {
            return;
        }

        image.sprite = sprite;
        image.enabled = sprite != null;
    }

    IEnumerator TypeWriterSeq(string newText)
    {
        for (int i = 0; i < newText.Length; i++)
        {
            text.text = newText.Substring(0, i);
            yield return new WaitForSeconds(typeWriterDelay);
        }
        text.text = newText;
        typeWriter = null;
    }
}
