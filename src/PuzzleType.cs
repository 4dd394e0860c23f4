/// <summary>
/// Puzzle content kind; Text is zero and so the default.
/// </summary>
public enum PuzzleType
{
    Text, Image
}
