/// <summary>
/// Six scene states plus None; Welcome, not None, is the default.
/// </summary>
public enum SceneStates
{
    Welcome, Collection, Card, Settings, Help, Scenario, None
}
