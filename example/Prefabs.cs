// The project's prefabs, built by the host as the editor would have saved them, and registered as assets under the
// names the settings use.
public static class Prefabs
{
    public static void Register()
    {
        CardPrefab.Register();
        ActivityPrefabs.Register();
        ScenariosPrefab.Register();
    }
}
