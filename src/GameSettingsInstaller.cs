/*
 * Binds the game, save, sound and login settings stored on this Unity asset into the Zenject
 * container as instances, so classes that inject any of those four types receive the values edited
 * in the inspector.
 */
using UnityEngine;
using Zenject;



[CreateAssetMenu(fileName = "GameSettingsInstaller", menuName = "Installers/GameSettingsInstaller")]
public class GameSettingsInstaller : ScriptableObjectInstaller<GameSettingsInstaller>
{
    public GameInstaller.Settings GameSettings;

	public SaveUtillity.Settings SaveSettings;

	public SoundManager.Settings SoundSettings;

	public LoginManager.Settings LoginSettings;


    public override void InstallBindings()
    {
		Container.BindInstance<GameInstaller.Settings>(GameSettings);
		
		Container.BindInstance<SaveUtillity.Settings>(SaveSettings);
		
		Container.BindInstance<SoundManager.Settings>(SoundSettings);
		
		Container.BindInstance<LoginManager.Settings>(LoginSettings);

    }
}
