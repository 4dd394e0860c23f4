/// <summary>
/// Lets a scenario activity turn its continue button on or off.
/// </summary>
public interface IScenarioActivity
{
    void SetContinueButton(bool enable);
}
