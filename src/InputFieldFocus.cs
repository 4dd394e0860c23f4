/// <summary>
/// Focus placement relative to a fill character, last character, or no focus.
/// </summary>
public enum InputFieldFocus
{
    BeforeFillCharacter,
    AfterFillCharacter,
    LastCharacter,
    DoNotFocus
}
