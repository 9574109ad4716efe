/// <summary>
/// String helpers for texts shown in fixed-size fields.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// Returns the string unchanged when it fits in aMaxLength characters; otherwise cuts it so
    /// that it ends with aEllipsis and still fits.
    /// </summary>
    public static string GetOverflowSafeSubstring(this string aSelf, int aMaxLength, string aEllipsis)
    {
        if (aSelf.Length <= aMaxLength)
        {
            return aSelf;
        }

        return aSelf.Substring(0, System.Math.Max(0, aMaxLength - aEllipsis.Length)) + aEllipsis;
    }
}
