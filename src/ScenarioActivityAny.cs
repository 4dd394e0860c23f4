/*
 * Serves as the base for every scenario activity panel. Zenject injects the scenario and task
 * managers through Construct. Subclasses build their content in a CreateSet method and show the
 * stem through UpdateStem, which switches the text and image panels. On continue, subclasses call
 * ReportAnswer before ContinueDialog, which resumes the scenario and removes the panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public abstract class ScenarioActivityAny : MonoBehaviour, IScenarioActivity
{
	#region variables

	#region serialized

	#region ui

	public GameObject stemImagePanel;
	public GameObject stemTextPanel;
	public Transform itemParent;
	public TextMeshProUGUI stemText;
	public Image stemImage;
	public Button continueButton;

	#endregion ui

	#endregion serialized

	#region injected

	[HideInInspector]
	public ScenarioManager scenarioManager;
	[HideInInspector]
	public TaskManager taskManager;

	#endregion injected

	#endregion variables

	#region initialisation

	/// <summary>
	/// Subclasses that need more dependencies declare their own Construct and call this one first.
	/// Every method that touches scenarioManager depends on it having run.
	/// </summary>
	[Inject]
	public void Construct(ScenarioManager scenarioManager, TaskManager taskManager)
	{
		this.scenarioManager = scenarioManager;
		this.taskManager = taskManager;
	}

	#endregion initialisation

	#region utility

	#region task

	/// <summary>
	/// sets the continue button interactable TRUE or FALSE
	/// </summary>
	/// <param name="enable">If set to <c>true</c> result.</param>
	public virtual void SetContinueButton(bool enable)
	{
		continueButton.interactable = enable;
	}

	public virtual void ContinueButton()
	{
		PlayClickSound();
	}

	/// <summary>
	/// Continues the dialog.
	/// </summary>
	public virtual void ContinueDialog()
	{
		scenarioManager.ContinueScenario();
		// Unity defers Destroy until the end of the frame, so code that runs after
		// ContinueScenario in the same call still finds this object alive.
		Destroy(this.gameObject);
	}

	#region used in TaskTile / TaskSetTile

	/// <summary>
	/// Plays the click sound.
	/// </summary>
	public void PlayClickSound()
	{
		scenarioManager.PlayClickSound();
	}

	/// <summary>
	/// Reports if user answered correctly
	/// </summary>
	/// <param name="answer"></param>
	public virtual void ReportAnswer(bool answer)
	{
		// Subclasses call this before ContinueDialog, so the answer is recorded while the panel
		// still exists.
		scenarioManager.AddTaskAnswer(answer);
	}



	public virtual void CreateSet()
	{

	}

	#endregion used in TaskTile / TaskSetTile

	#region select

	/// <summary>
	/// General function for selecting items 
	/// </summary>
	/// <param name="activityItem">Selectable item.</param>
	public abstract void SelectedItem(ActivityItem activityItem);

	#endregion select

	#endregion task

	#region stem

	/// <summary>
	/// A panel left without a reference is skipped. The result tells the caller which of the two
	/// panels is visible.
	/// </summary>
	public StemType UpdateStem(string txt, Sprite sprite)
	{
		StemType stemType = CheckStemType(txt, sprite);

		if (stemTextPanel != null)
		{
			stemTextPanel.SetActive(stemType == StemType.Text || stemType == StemType.Both);
		}

		if (stemImagePanel != null)
		{
			stemImagePanel.SetActive(stemType == StemType.Image || stemType == StemType.Both);
		}

		if (stemType == StemType.Both)
		{
			UpdateStemText(txt);
			UpdateStemImage(sprite);
		}
		else if (stemType == StemType.Text)
		{
			UpdateStemText(txt);
		}
		else if (stemType == StemType.Image)
		{
			UpdateStemImage(sprite);
		}

		return stemType;
	}

	/// <summary>
	/// An empty string counts as no text. Text "Q1" with no sprite gives Text, and a sprite with an
	/// empty string gives Image.
	/// </summary>
	public StemType CheckStemType(string txt, Sprite sprite)
	{
		if (sprite == null && string.IsNullOrEmpty(txt))
		{
			return StemType.None;
		}
		else if (sprite == null)
		{
			return StemType.Text;
		}
		else if (string.IsNullOrEmpty(txt))
		{
			return StemType.Image;
		}

		return StemType.Both;
	}

	public void UpdateStemText(string txt)
	{
		if (stemText != null)
		{
			stemText.text = txt;
		}
	}

	public void UpdateStemImage(Sprite sprite)
	{
		if (stemImage != null)
		{
			stemImage.sprite = sprite;
			// Keeps the sprite's proportions inside the image rectangle instead of stretching it.
			stemImage.preserveAspect = true;
		}
	}

	#endregion stem

	#endregion utility

}
