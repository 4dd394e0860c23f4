/// <summary>
/// The side of a matching column or item; cast to int it indexes two-entry arrays (left 0, right 1).
/// </summary>
public enum Side { left, right }
