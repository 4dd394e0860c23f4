/*
 * Base component for activity items; Init stores the item's info and its owning scenario activity
 * for subclasses to use.
 */
using UnityEngine;

[System.Serializable]
public abstract class ActivityItem : MonoBehaviour 
{
	public class InfoAny : Info { }

	public InfoAny info;

	public ScenarioActivityAny scenarioActivityAny;

	public virtual void Init(InfoAny info, ScenarioActivityAny scenarioActivityAny)
	{
		this.info = info;
		this.scenarioActivityAny = scenarioActivityAny;
	}

}
