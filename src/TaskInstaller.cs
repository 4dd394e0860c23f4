/*
 * Scene installer that receives its Settings, a list of TaskList entries bound by
 * TaskSettingsInstaller, through Construct.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class TaskInstaller : MonoInstaller
{
	Settings settings;

	[Inject]
	public void Construct(Settings settings)
	{
		this.settings = settings;
	}
	
	[System.Serializable]
	public class Settings
	{
		public List<TaskList> taskLists = new List<TaskList>();
	}

	public override void InstallBindings()
	{

	}
}
