/*
 * Registers Zenject factories for every scenario activity type. Each factory builds its object by
 * instantiating a prefab taken from the injected Settings. Settings arrives through Construct,
 * since ScenariosSettingsInstaller binds it as an instance. Zenject injects an installer before
 * calling InstallBindings, so the prefab fields can be read when the bindings are made. Each
 * activity contributes a panel factory plus one or more item factories, all from the same settings
 * block.
 */
using UnityEngine;
using Zenject;

public class ScenariosInstaller : MonoInstaller<ScenariosInstaller>
{
	/// <summary>
	/// Set by Construct. If nothing is bound for Settings, this stays null and InstallActivities
	/// fails on its first prefab read.
	/// </summary>
	Settings settings;

	[Inject]
	public void Construct(Settings settings) { this.settings = settings; }

	/// <summary>
	/// Besides the per-activity blocks that supply prefabs to InstallActivities, this holds debug,
	/// dialogue and NPC flags and dialogVariables, none of which are read in this class.
	/// </summary>
	[System.Serializable]
	public class Settings
	{
		public bool debugON;

		public bool dialogueSystemON;

		public bool showNpc;

		public DialogVariableBool[] dialogVariables;

		/// <summary>
		/// The misspelled name mulipleChoiceSettings is referenced both here and in
		/// ScenariosSettingsInstaller. Unity serializes fields by name, so renaming it would leave
		/// values already stored in assets behind. The initializers give each block an object even
		/// when Settings is built in code rather than deserialized.
		/// </summary>
		public MultipleChoiceSettings mulipleChoiceSettings = new MultipleChoiceSettings();

		public CorrectChoiceSettings correctChoiceSettings = new CorrectChoiceSettings();

		public CorrectChoiceImageSettings correctChoiceImageSettings = new CorrectChoiceImageSettings();

		public InteractiveImageSettings interactiveImageSettings = new InteractiveImageSettings();

		public SortingOrderSettings sortingOrderSetSettings = new SortingOrderSettings();

		public MatchingSettings matchingSettings = new MatchingSettings();

		public DownloadSettings downloadSettings = new DownloadSettings();

		public TrueFalseSettings trueFalseSettings = new TrueFalseSettings();

		public InputTextSettings InputTextSettings = new InputTextSettings();
		
		public MultipleChoiceReadingSettings multipleChoiceReadingSettings = new MultipleChoiceReadingSettings();

		public FillGapSettings fillGapSettings = new FillGapSettings();

		public SlidingPuzzleSettings slidingPuzzleSettings = new SlidingPuzzleSettings();

		public BombDefuseSettings bombDefuseSettings = new BombDefuseSettings();

		public JigsawPuzzleSettings jigsawPuzzleSettings = new JigsawPuzzleSettings();
	}

	public override void InstallBindings()
	{
		InstallActivities();
	}
	
	/// <summary>
	/// Each prefab gets its own factory. FromComponentInNewPrefab makes every Create call
	/// instantiate a fresh copy of that prefab, inject it, and return the component of the bound
	/// type found on it, so each prefab must carry that component. The prefab reference is read
	/// when this method runs, so later changes to the settings fields do not redirect bindings that
	/// already exist.
	/// </summary>
	private void InstallActivities()
	{
		//Mutiple choice

		Container.BindFactory<TaskMultipleChoice, TaskMultipleChoice.Factory>().FromComponentInNewPrefab(settings.mulipleChoiceSettings.panelPrefab);

		// Each Factory type is bound exactly once. A second binding of the same Factory type would
		// give Zenject two matches when that factory is injected.
		Container.BindFactory<MultipleChoiceItem, MultipleChoiceItem.Factory>().FromComponentInNewPrefab(settings.mulipleChoiceSettings.itemPrefab);

		//Correct choice

		Container.BindFactory<ScenarioActivityCorrectChoice, ScenarioActivityCorrectChoice.Factory>().FromComponentInNewPrefab(settings.correctChoiceSettings.panelPrefab);

		Container.BindFactory<CorrectChoiceItem, CorrectChoiceItem.Factory>().FromComponentInNewPrefab(settings.correctChoiceSettings.itemPrefab);


		//Interactive image

		Container.BindFactory<ScenarioActivityInteractiveImage, ScenarioActivityInteractiveImage.Factory>().FromComponentInNewPrefab(settings.interactiveImageSettings.panelPrefab);

		Container.BindFactory<InteractiveImageItem, InteractiveImageItem.Factory>().FromComponentInNewPrefab(settings.interactiveImageSettings.itemPrefab);


		//Sorting order

		Container.BindFactory<ScenarioActivitySortingOrder, ScenarioActivitySortingOrder.Factory>().FromComponentInNewPrefab(settings.sortingOrderSetSettings.panelPrefab);

		Container.BindFactory<SortingOrderItem, SortingOrderItem.Factory>().FromComponentInNewPrefab(settings.sortingOrderSetSettings.itemPrefab);


		//Matching

		Container.BindFactory<TaskMatching, TaskMatching.Factory>().FromComponentInNewPrefab(settings.matchingSettings.panelPrefab);

		Container.BindFactory<MatchingItem, MatchingItem.Factory>().FromComponentInNewPrefab(settings.matchingSettings.itemPrefab);

		//Download

		Container.BindFactory<ScenarioActivityDownload, ScenarioActivityDownload.Factory>().FromComponentInNewPrefab(settings.downloadSettings.panelPrefab);

		Container.BindFactory<DownloadItem, DownloadItem.Factory>().FromComponentInNewPrefab(settings.downloadSettings.itemPrefab);

		//True false

		Container.BindFactory<TaskTrueFalse, TaskTrueFalse.Factory>().FromComponentInNewPrefab(settings.trueFalseSettings.panelPrefab);

		Container.BindFactory<TrueFalseItem, TrueFalseItem.Factory>().FromComponentInNewPrefab(settings.trueFalseSettings.itemPrefab);

		//select picture

		Container.BindFactory<TaskCorrectChoiceImage, TaskCorrectChoiceImage.Factory>().FromComponentInNewPrefab(settings.correctChoiceImageSettings.panelPrefab);

		Container.BindFactory<CorrectChoiceImageItem, CorrectChoiceImageItem.Factory>().FromComponentInNewPrefab(settings.correctChoiceImageSettings.itemPrefab);

		//taskinputtext

		Container.BindFactory<TaskInputText, TaskInputText.Factory>().FromComponentInNewPrefab(settings.InputTextSettings.panelPrefab);

		Container.BindFactory<InputTextItem, InputTextItem.Factory>().FromComponentInNewPrefab(settings.InputTextSettings.itemPrefab);

        //multiple choice reading

        Container.BindFactory<TaskMultipleChoiceReading, TaskMultipleChoiceReading.Factory>().FromComponentInNewPrefab(settings.multipleChoiceReadingSettings.panelPrefab);

        Container.BindFactory<MultipleChoiceReadingItem, MultipleChoiceReadingItem.Factory>().FromComponentInNewPrefab(settings.multipleChoiceReadingSettings.itemPrefab);

        // Multiple-choice reading needs a third prefab, subItemPrefab, with its own factory type.
        Container.BindFactory<MultipleChoiceReadingSubItem, MultipleChoiceReadingSubItem.Factory>().FromComponentInNewPrefab(settings.multipleChoiceReadingSettings.subItemPrefab);


		//fillgap

		Container.BindFactory<TaskFillGap, TaskFillGap.Factory>().FromComponentInNewPrefab(settings.fillGapSettings.panelPrefab);

		Container.BindFactory<FillGapItem, FillGapItem.Factory>().FromComponentInNewPrefab(settings.fillGapSettings.itemPrefab);

		// Plain text and gap items get separate factories, so they are instantiated from different
		// prefabs, plainTextPrefab and itemPrefab.
		Container.BindFactory<FillGapPlainTextItem, FillGapPlainTextItem.Factory>().FromComponentInNewPrefab(settings.fillGapSettings.plainTextPrefab);

		//slidingpuzzle

		Container.BindFactory<TaskSlidingPuzzle, TaskSlidingPuzzle.Factory>().FromComponentInNewPrefab(settings.slidingPuzzleSettings.panelPrefab);
			
		Container.BindFactory<SlidingPuzzleItem, SlidingPuzzleItem.Factory>().FromComponentInNewPrefab(settings.slidingPuzzleSettings.itemPrefab);

		//bombdefuse

		Container.BindFactory<TaskBombDefuse, TaskBombDefuse.Factory>().FromComponentInNewPrefab(settings.bombDefuseSettings.panelPrefab);

		// Bomb defuse uses four prefabs and four factories: panel, column, item and wire.
		Container.BindFactory<BombDefuseColumn, BombDefuseColumn.Factory>().FromComponentInNewPrefab(settings.bombDefuseSettings.columnPrefab);

		Container.BindFactory<BombDefuseItem, BombDefuseItem.Factory>().FromComponentInNewPrefab(settings.bombDefuseSettings.itemPrefab);

		Container.BindFactory<BombDefuseWire, BombDefuseWire.Factory>().FromComponentInNewPrefab(settings.bombDefuseSettings.wirePrefab);
		
		//jigsawpuzzle
		
		Container.BindFactory<TaskJigsawPuzzle, TaskJigsawPuzzle.Factory>().FromComponentInNewPrefab(settings.jigsawPuzzleSettings.panelPrefab);

		Container.BindFactory<JigsawPuzzleItem, JigsawPuzzleItem.Factory>().FromComponentInNewPrefab(settings.jigsawPuzzleSettings.itemPrefab);

		// The drop zone factory reads itemSlotPrefab, so the field name differs from the bound
		// type's name.
		Container.BindFactory<JigsawPuzzleDropZone, JigsawPuzzleDropZone.Factory>().FromComponentInNewPrefab(settings.jigsawPuzzleSettings.itemSlotPrefab);

	}

}
