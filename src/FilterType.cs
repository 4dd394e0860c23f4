/// <summary>
/// Filter choices; All is zero, so an unset value means All.
/// </summary>
public enum FilterType {
    All, Collected, NotCollected, Category
}
