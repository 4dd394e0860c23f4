/*
 * Project-level installer. When scenarios are enabled, it creates the scenarios prefab unless an
 * active object with the prefab's name already exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class ProjectInstaller : MonoInstaller<ProjectInstaller> 
{
	private Settings settings;

	[Inject]
	public void Construct(Settings settings)
	{
		this.settings = settings;
	}

	public override void InstallBindings()
	{
		if (settings.enableScenarios)
		{
			CheckScenariosPrefab();
		}
	}

	private void CheckScenariosPrefab()
	{
		// Nothing is created when no prefab is assigned.
		if (settings != null && settings.scenariosPrefab == null) return;
		// GameObject.Find matches active objects by name, so an active object with the prefab's
		// name stops a new instance.
		if (GameObject.Find(settings.scenariosPrefab.name)) return;
		Instantiate(settings.scenariosPrefab);
	}

    [System.Serializable]
    public class Settings
    {
		public bool enableScenarios;
		public GameObject scenariosPrefab;
    }
}
