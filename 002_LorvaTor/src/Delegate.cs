/// <summary>
/// Encapsulates a method that returns a bool
/// </summary>
public delegate bool Predicate();
