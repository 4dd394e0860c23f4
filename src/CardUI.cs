/*
 * Base for a card face canvas. Construct picks the selected CardSet, and Awake finds the canvas
 * and caches the child texts and images. UpdateContent sets each text, sprite and colour,
 * preferring the card's own value and falling back to the set's common parts or the category parts
 * matched by unitTxt. The update helpers skip null targets and empty values, so prefab content
 * stays in place. CardUIFront and CardUIBack override UpdateContent and call this version first.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Zenject;

public class CardUI : MonoBehaviour 
{
    public Canvas canvas;
    public TextMeshProUGUI cardNumberTxt;
    public TextMeshProUGUI titleTxt;
    public TextMeshProUGUI unitTxt;
    public TextMeshProUGUI lessonTxt;

    public Image backgroundOutline;
    public Image illustrationImage;
    public Image cardNumberPanel;
    public Image categoryPanel;

    public Image inactive;

    /// <summary>
    /// Filled by InitChildLists during Awake; SetTransparency iterates both lists.
    /// </summary>
    private List<TextMeshProUGUI> texts;
    private List<Image> images;

    [HideInInspector]
    public CardSetupSettings cardSetupSettings;
    [HideInInspector]
    public CardSet cardSet;
    [HideInInspector]
    public CardSet.CategorySet categorySet;
    /// <summary>
    /// Reassigned on each UpdateContent from the category set named by the card's unitTxt, so
    /// subclasses read it only after calling the base method.
    /// </summary>
    [HideInInspector]
    public CardSet.CategoryParts categoryParts; //Dynamic data


    [Inject]
    public void Construct(CardSetupSettings cardSetupSettings)
    {
        this.cardSetupSettings = cardSetupSettings;
        cardSet = cardSetupSettings.ReturnCardSet(cardSetupSettings.selectedSet);
    }

    private void Awake()
    {
        CheckReferences();
    }

    public virtual void ActivateCanvas(bool enable)
    {
        if (canvas != null)
            canvas.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Sprites and prefixes fall back field by field. Colours switch all at once:
    /// overrideTextColors picks either the card's category parts or the set's, with no per-field
    /// fallback.
    /// </summary>
    public virtual void UpdateContent(CardData cardData)
    {
        categoryParts = cardSet.ReturnCategorySet(cardData.unitTxt).categoryParts;
       
        UpdateText(unitTxt, StringOrDefault(cardData.commonParts.unitTextPrefix, cardSet.commonParts.unitTextPrefix) + cardData.unitTxt);
        UpdateText(lessonTxt, StringOrDefault(cardData.commonParts.lessonTextPrefix, cardSet.commonParts.lessonTextPrefix) + cardData.lessonTxt);

        UpdateSprite(backgroundOutline, SpriteOrDefault(cardData.commonParts.backgroundOutline, cardSet.commonParts.backgroundOutline));
        UpdateSprite(cardNumberPanel, SpriteOrDefault(cardData.commonParts.cardNumberPanel, cardSet.commonParts.cardNumberPanel));
        UpdateSprite(categoryPanel, SpriteOrDefault(cardData.commonParts.categoryPanel, cardSet.commonParts.categoryPanel));
        UpdateSprite(inactive, SpriteOrDefault(cardData.categoryParts.inactive, categoryParts.inactive));

        UpdateTextColor(titleTxt, cardData.overrideTextColors ? cardData.categoryParts.titleTextColor : categoryParts.titleTextColor);
        UpdateMiscTextsColor(cardData.overrideTextColors ? cardData.categoryParts.miscTextColor : categoryParts.miscTextColor);

        UpdateText(cardNumberTxt, cardData.cardNumber.ToString());
        UpdateText(titleTxt, cardData.titleTxt);
        UpdateSprite(illustrationImage, cardData.illustrationImage);
    }

    /// <summary>
    /// A null or empty string leaves the current text unchanged, so this helper cannot clear a
    /// label.
    /// </summary>
    public void UpdateText(TextMeshProUGUI uiText, string txt)
    {
        if (uiText != null && !string.IsNullOrEmpty(txt))
            uiText.text = txt;
    }

    public void UpdateSprite(Image uiImage, Sprite sprite)
    {
        if (uiImage != null && sprite != null)
            uiImage.sprite = sprite;
    }

    public void UpdateMiscTextsColor(Color color)
    {
        UpdateTextColor(cardNumberTxt, color);
        UpdateTextColor(unitTxt, color);
        UpdateTextColor(lessonTxt, color);
    }

    public void UpdateTextColor(TextMeshProUGUI text, Color color)
    {
        if (text != null)
            text.color = color;
    }

    /// <summary>
    /// The inactive overlay is shown only while the card is not collected.
    /// </summary>
    public void ShowCollected(bool enable)
    {
        inactive.enabled = !enable;
    }

    /// <summary>
    /// Takes a snapshot of the children; GetComponentsInChildren without includeInactive skips
    /// inactive objects, and children added later are missed until this runs again.
    /// </summary>
    public void InitChildLists()
    {
        texts = GetComponentsInChildren<TextMeshProUGUI>().ToList();
        images = GetComponentsInChildren<Image>().ToList();
    }

    /// <summary>
    /// Keeps each colour's RGB and replaces only its alpha; for example, 0.4 fades every cached
    /// text and image equally.
    /// </summary>
    public void SetTransparency(float alpha)
    {
        foreach (var t in images)
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, alpha);
        }

        foreach (var t in texts)
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, alpha);
        }
    }

    public string StringOrDefault(string value, string fallback)
    {
        return string.IsNullOrEmpty(value) ? fallback : value;
    }

    /// <summary>
    /// Unity's overloaded != treats destroyed sprites as null, so they fall back as well.
    /// </summary>
    public Sprite SpriteOrDefault(Sprite value, Sprite fallback)
    {
        return value != null ? value : fallback;
    }

    private void CheckReferences()
    {
        if (canvas == null)
            canvas = GetComponentInChildren<Canvas>();

        InitChildLists();
    }
}
