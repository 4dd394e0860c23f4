/// <summary>
/// Three kinds of save file: collection, sound settings and teams.
/// </summary>
public enum SaveFileType
{
    Collection, SoundSettings, Teams
}
