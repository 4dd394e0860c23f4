/*
 * Binds the scenario, NPC conversation and scenario manager settings from this asset, then calls
 * AutoCount on the multiple-choice block.
 */
using UnityEngine;
using Zenject;


[CreateAssetMenu(fileName = "ScenariosSettingsInstaller", menuName = "Installers/ScenariosSettingsInstaller")]
public class ScenariosSettingsInstaller : ScriptableObjectInstaller<ScenariosSettingsInstaller>
{
	public ScenariosInstaller.Settings ScenariosInstallerSettings;

	public NpcConversation.Settings ConversationSettings;

	public ScenarioManager.Settings ScenarioManagerSettings;
	

	public override void InstallBindings()
	{
		Container.BindInstance<ScenariosInstaller.Settings>(ScenariosInstallerSettings);
		
		Container.BindInstance<NpcConversation.Settings>(ConversationSettings);
		
		Container.BindInstance<ScenarioManager.Settings>(ScenarioManagerSettings);
		
		// BindInstance keeps this same object, so whatever AutoCount changes is visible to
		// everyone injecting ScenariosInstaller.Settings. It runs each time InstallBindings runs.
		ScenariosInstallerSettings.mulipleChoiceSettings.AutoCount();

	}

}
