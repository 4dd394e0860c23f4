/// <summary>
/// Stem content: None (the default), Text, Image or Both.
/// </summary>
public enum StemType
{
    None, Text, Image, Both
}
