/*
 * Binds the task-list settings that TaskInstaller.Construct receives, along with the TaskManager
 * settings, so both types resolve to the objects edited on this asset.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "TaskSettingsInstaller", menuName = "Installers/TaskSettingsInstaller")]
public class TaskSettingsInstaller : ScriptableObjectInstaller<TaskSettingsInstaller>
{
	public TaskInstaller.Settings TaskListInstallerSettings;

	public TaskManager.Settings TaskManagerSettings;


	public override void InstallBindings()
	{
		Container.BindInstance<TaskInstaller.Settings>(TaskListInstallerSettings);
		
		Container.BindInstance<TaskManager.Settings>(TaskManagerSettings);
	}
}
