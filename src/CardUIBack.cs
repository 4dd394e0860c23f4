/*
 * Fills the card's back face: after the shared content it sets the illustration frame, back
 * background, text panel, back text colour and back text, again preferring the card's own parts to
 * the set defaults.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Serializable]
public class CardUIBack : CardUI
{
    public TextMeshProUGUI backTxt;
    public Image backgroundBack;
    public Image illustrationFrame;
    public Image textPanel;

    public override void UpdateContent(CardData cardData)
    {
        base.UpdateContent(cardData);

        // Inline form of SpriteOrDefault: the card's frame if assigned, otherwise the set's.
        UpdateSprite(illustrationFrame, cardData.commonParts.illustrationFrame != null ? cardData.commonParts.illustrationFrame : cardSet.commonParts.illustrationFrame);
        UpdateSprite(backgroundBack, SpriteOrDefault(cardData.categoryParts.backgroundBack, categoryParts.backgroundBack));
        UpdateSprite(textPanel, SpriteOrDefault(cardData.categoryParts.backTextPanel, categoryParts.backTextPanel));

        UpdateTextColor(backTxt, cardData.overrideTextColors ? cardData.categoryParts.backTextColor : categoryParts.backTextColor); 

        UpdateText(backTxt, cardData.backTxt);
    }
}
