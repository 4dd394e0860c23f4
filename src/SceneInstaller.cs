/*
 * Sets up a scene around SceneStateManager. It binds the manager, one shared instance of each
 * scene state class, and a set of Zenject signals whose fires are routed to handler methods on
 * that manager. Settings is injected through Construct but has no fields and is not read here.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class SceneInstaller : MonoInstaller
{
	Settings _settings;

	[Inject]
	public void Construct(Settings settings)
	{
		this._settings = settings;
	}
	[System.Serializable]
	public class Settings
	{
	}


	public override void InstallBindings()
	{
		// Exposes SceneStateManager under its own type and under every interface it implements,
		// all sharing one instance. If it implements Zenject interfaces such as IInitializable,
		// Zenject calls it through them.
		Container.BindInterfacesAndSelfTo<SceneStateManager>().AsSingle();
		InstallStates();
		
		InstallSignals();

	}

	/// <summary>
	/// With AsSingle, each state is created once per container and the same object goes to every
	/// requester, so a state's fields keep their values between visits.
	/// </summary>
	private void InstallStates()
	{
		Container.Bind<SceneStateWelcome>().AsSingle();
		
		Container.Bind<SceneStateCollection>().AsSingle();
		
		Container.Bind<SceneStateCard>().AsSingle();

		Container.Bind<SceneStateSettings>().AsSingle();
		
		Container.Bind<SceneStateHelp>().AsSingle();
		
		Container.Bind<SceneStateScenario>().AsSingle();

	}

	/// <summary>
	/// A signal has to be declared before it can be fired. Each BindSignal...To call makes a fire
	/// invoke the named method on a SceneStateManager taken from the container.
	/// </summary>
	private void InstallSignals()
	{
		Container.DeclareSignal<SceneStateManager.PlayButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.PlayButtonClickedSignal>().To<SceneStateManager>(x => x.PlayButtonClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.CardClickedSignal>();
		// The extra type argument gives the payload. Here a Card reaches CardClicked, and further
		// down a List<object> reaches SendStateArguments. The other signals carry no data.
		Container.BindSignal<Card, SceneStateManager.CardClickedSignal>().To<SceneStateManager>(x => x.CardClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.CloseButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.CloseButtonClickedSignal>().To<SceneStateManager>(x => x.CloseButtonClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.ExitButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.ExitButtonClickedSignal>().To<SceneStateManager>(x => x.ExitButtonClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.SettingsButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.SettingsButtonClickedSignal>().To<SceneStateManager>(x => x.SettingsButtonClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.HelpButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.HelpButtonClickedSignal>().To<SceneStateManager>(x => x.HelpButtonClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.TurnButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.TurnButtonClickedSignal>().To<SceneStateManager>(x => x.TurnButtonClicked).AsSingle();
	
		Container.DeclareSignal<SceneStateManager.StateChangeArgumentsSignal>();
		Container.BindSignal<List<object>, SceneStateManager.StateChangeArgumentsSignal>().To<SceneStateManager>(x => x.SendStateArguments).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.CardAtFrontSignal>();
		Container.BindSignal<SceneStateManager.CardAtFrontSignal>().To<SceneStateManager>(x => x.CardAtFront).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.LoginButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.LoginButtonClickedSignal>().To<SceneStateManager>(x => x.LoginButtonClicked).AsSingle();
		
		Container.DeclareSignal<SceneStateManager.PrintButtonClickedSignal>();
		Container.BindSignal<SceneStateManager.PrintButtonClickedSignal>().To<SceneStateManager>(x => x.PrintButtonClicked).AsSingle();

	}
	

}
