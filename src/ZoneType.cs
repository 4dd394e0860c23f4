/// <summary>
/// Zone roles: None, Source or Target; None is the default value.
/// </summary>
public enum ZoneType
{
    None, Source,Target
}
