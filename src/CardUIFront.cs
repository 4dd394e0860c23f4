/*
 * Fills the card's front face on top of the shared content: title and task panels, front
 * background, outline, text colours, the front text and a task line that Card may extend with
 * challenge info. The task line shows the card's task count unless an override text is set.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CardUIFront : CardUI
{
    public TextMeshProUGUI frontTxt;
    public TextMeshProUGUI taskTxt;
    public Image backgroundFront;
    public Image titlePanel;
    public Image taskPanel;

    public override void UpdateContent(CardData cardData)
    {
        base.UpdateContent(cardData);

        UpdateSprite(titlePanel, SpriteOrDefault(cardData.commonParts.titlePanel, cardSet.commonParts.titlePanel));
        UpdateSprite(taskPanel, SpriteOrDefault(cardData.commonParts.taskPanel, cardSet.commonParts.taskPanel));
        UpdateSprite(backgroundFront, SpriteOrDefault(cardData.categoryParts.backgroundFront, categoryParts.backgroundFront));
        // Replaces the outline set by the base method with a three-step fallback: the card's
        // common outline, then the card's category outline, then the set category's outline.
        UpdateSprite(backgroundOutline, SpriteOrDefault(cardData.commonParts.backgroundOutline, SpriteOrDefault(cardData.categoryParts.backgroundOutline, categoryParts.backgroundOutline)));

        UpdateTextColor(frontTxt, cardData.overrideTextColors ? cardData.categoryParts.frontTextColor : categoryParts.frontTextColor);
        UpdateTextColor(taskTxt, cardData.overrideTextColors ? cardData.categoryParts.miscTextColor : categoryParts.miscTextColor);

        UpdateText(frontTxt, cardData.frontTxt);
        // overrideTaskText wins when it is non-empty; otherwise a taskCount of 3 gives "3 "
        // followed by the card's or set's task prefix.
        UpdateText(taskTxt, StringOrDefault(cardData.overrideTaskText, cardData.taskCount + " " + StringOrDefault(cardData.commonParts.tasksTextPrefix, cardSet.commonParts.tasksTextPrefix)));
    }

    /// <summary>
    /// Appends to the task text that UpdateContent set. One challenge shows its own text; any other
    /// count shows the number and adds "s", for example ", 2 &lt;prefix&gt;s".
    /// </summary>
    public void UpdateChallengeText(CardData cardData, List<string> challengeTexts)
    {
        UpdateText(taskTxt, taskTxt.text + ", " + (challengeTexts.Count == 1 ? challengeTexts[0] : challengeTexts.Count.ToString()) + " " + StringOrDefault(cardData.commonParts.challengeTextPrefix, cardSet.commonParts.challengeTextPrefix) + (challengeTexts.Count != 1 ? "s" : string.Empty));
    }
}
