/*
 * Stores the card configuration in a Unity asset created from the Installers menu. When Zenject
 * runs the installer, each settings object is bound as an instance, so any class that injects one
 * of these types gets the object edited on the asset. CardSetupSettings holds the selectable card
 * sets. Each CardSet carries a card prefab, shared sprites and text prefixes, a list of category
 * sets with their own sprites and colours, and per-card settings.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;



[CreateAssetMenu(fileName = "CardsSettingsInstaller", menuName = "Installers/CardsSettingsInstaller")]
public class CardsSettingsInstaller : ScriptableObjectInstaller<CardsSettingsInstaller>
{
	public CardSpawner.Settings CardSpawnerSettings;

	public FilterSelector.Settings FilterSelectorSettings;

	public FilterManager.Settings FilterManagerSettings;

    public CardSetupSettings CardsSettings;

    /// <summary>
    /// Order has no meaning here. Each of the four types is bound once, so there is a single match
    /// whenever it is injected.
    /// </summary>
    public override void InstallBindings()
    {
		Container.BindInstance<CardSetupSettings>(CardsSettings);

		Container.BindInstance<FilterSelector.Settings>(FilterSelectorSettings);
		
		Container.BindInstance<FilterManager.Settings>(FilterManagerSettings);

		Container.BindInstance<CardSpawner.Settings>(CardSpawnerSettings);
    }
}





[System.Serializable]
public class CardSetupSettings
{
    public string selectedSet;

    public List<CardSet> cardSets = new List<CardSet>();

    public CardSet ReturnCardSet(string description)
    {
        return this.cardSets.FirstOrDefault(set => set.description == selectedSet);
    }
}



[System.Serializable]
public class CardSet : Info
{
	public GameObject cardModel;

	public CardCommonParts commonParts;

    public List<CategorySet> categorySets = new List<CategorySet>();

	public List<Card.Settings> cardSettings = new List<Card.Settings>();

	/// <summary>
	/// Searches the list in order by the description inherited from Info. With duplicate
	/// descriptions the first one wins, and null comes back when none match, so callers must check
	/// the result.
	/// </summary>
	public CategorySet ReturnCategorySet(string description)
	{
		return this.categorySets.FirstOrDefault(set => set.description == description);
	}
	
	[System.Serializable]
	public class CardCommonParts
	{
		public string unitTextPrefix;
		
		public string lessonTextPrefix;
		
		public string tasksTextPrefix;

		public string challengeTextPrefix;

		public Sprite backgroundOutline;

		public Sprite illustrationFrame;

		public Sprite titlePanel;

		public Sprite cardNumberPanel;

		public Sprite categoryPanel;

		public Sprite taskPanel;
	}

	[System.Serializable]
	public class CategorySet : Info
	{
		public CategoryParts categoryParts;

	}

	[System.Serializable]
	public class CategoryParts
	{
		public Sprite backgroundFront;
		
		public Sprite backgroundOutline;

		public Sprite backgroundBack;

		public Sprite backTextPanel;

		public Sprite inactive;

		public Color titleTextColor;

		public Color frontTextColor;

		public Color backTextColor;

		public Color miscTextColor;


	}
}
