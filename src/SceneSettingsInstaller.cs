/*
 * Holds one settings object for each scene state class, plus the SceneInstaller and MenuManager
 * settings, and binds each into the Zenject container so the matching classes receive them by
 * injection.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "SceneSettingsInstaller", menuName = "Installers/SceneSettingsInstaller")]
public class SceneSettingsInstaller : ScriptableObjectInstaller<SceneSettingsInstaller>
{
	public SceneStateWelcome.Settings SceneStateWelcome;

	public SceneStateCollection.Settings SceneStateCollection;

	public SceneStateCard.Settings SceneStateCard;

	public SceneStateSettings.Settings SceneStateSettings;

	public SceneStateHelp.Settings SceneStateHelp;

	public SceneStateScenario.Settings SceneStateScenario;

	public SceneInstaller.Settings SceneInstaller;

	public MenuManager.Settings MenuManagerSettings;


	public override void InstallBindings()
	{
		Container.BindInstance<SceneStateWelcome.Settings>(this.SceneStateWelcome);
		
		Container.BindInstance<SceneStateCollection.Settings>(this.SceneStateCollection);
		
		Container.BindInstance<SceneStateCard.Settings>(this.SceneStateCard);
		
		Container.BindInstance<SceneStateSettings.Settings>(this.SceneStateSettings);
		
		Container.BindInstance<SceneStateHelp.Settings>(this.SceneStateHelp);
		
		Container.BindInstance<SceneStateScenario.Settings>(this.SceneStateScenario);
		
		Container.BindInstance<SceneInstaller.Settings>(this.SceneInstaller);

		// Unlike the typed calls above, BindInstances binds the object under its runtime type.
		// That type is MenuManager.Settings unless a derived object is stored in the field.
		Container.BindInstances(MenuManagerSettings);

	}
}
