/*
 * Binds the ProgressManager settings stored on this asset into the Zenject container, so any class
 * injecting ProgressManager.Settings receives this object.
 */
using UnityEngine;
using Zenject;



[CreateAssetMenu(fileName = "ProgressSettingsInstaller", menuName = "Installers/ProgressSettingsInstaller")]
public class ProgressSettingsInstaller : ScriptableObjectInstaller<ProgressSettingsInstaller>
{
    public ProgressManager.Settings ProgressManagerSettings;

    public override void InstallBindings()
    {
        Container.BindInstance<ProgressManager.Settings>(ProgressManagerSettings);
    }
}
