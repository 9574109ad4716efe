/// <summary>
/// Holds the single key for the install source attribute.
/// </summary>
public static class InstallSourceAttributes
{
    public const string SOURCE = "source";
}
