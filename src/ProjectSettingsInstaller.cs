/*
 * Binds the ProjectInstaller settings held on this asset into the Zenject container, so injecting
 * ProjectInstaller.Settings yields this object.
 */
using UnityEngine;
using Zenject;


[CreateAssetMenu(fileName = "ProjectSettingsInstaller", menuName = "Installers/ProjectSettingsInstaller")]
public class ProjectSettingsInstaller : ScriptableObjectInstaller<ProjectSettingsInstaller>
{
	public ProjectInstaller.Settings ProjectInstallerSettings;

	public override void InstallBindings()
	{
		Container.BindInstance<ProjectInstaller.Settings>(ProjectInstallerSettings);
		
	
	}
}
