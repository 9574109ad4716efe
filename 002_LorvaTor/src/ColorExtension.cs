using UnityEngine;

public static class ColorExtension
{
    /// <summary>
    /// Gets the hex code for the given Color.
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static string ToRGBHex(this Color c)
    {
        // Alpha is not included; only red, green and blue are written, as two hex digits each.
        return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
    }

    private static byte ToByte(float f)
    {
        f = Mathf.Clamp01(f);
        // Truncates rather than rounds, so 0.5 gives 127 (7F).
        return (byte)(f * 255);
    }
}
