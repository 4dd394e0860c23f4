/// <summary>
/// Two filter selector kinds; Pins is zero, so it is the default.
/// </summary>
public enum FilterSelectoryType 
{
    Pins, Toggles
}
