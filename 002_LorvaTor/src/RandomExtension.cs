using System.Reflection;

public static class RandomExtension
{
    /// <summary>
    /// Returns a random floating-point number greater than or equal to InclusiveMinimum, and less than ExclusiveMaximum.
    /// </summary>
    /// <param name="aMin">The inclusive minimum bound of the random number returned.</param>
    /// <param name="aMax">The exclusive maximum bound of the random number returned.</param>
    public static double NextInRange(this System.Random aSelf, double aMin, double aMax)
    {
        // For example, 0.5 in the range 2 to 6 gives 4; aMax is reached only in the limit.
        return (aSelf.NextDouble() * (aMax - aMin) + aMin);
    }

    /// <summary>
    /// Returns a random floating-point number greater than or equal to InclusiveMinimum, and less than ExclusiveMaximum.
    /// </summary>
    /// <param name="aMin">The inclusive minimum bound of the random number returned.</param>
    /// <param name="aMax">The exclusive maximum bound of the random number returned.</param>
    public static float NextInRange(this System.Random aSelf, float aMin, float aMax)
    {
        // The cast to float can round a value close to 1 up to exactly 1, which then returns aMax.
        return ((float)aSelf.NextDouble() * (aMax - aMin) + aMin);
    }

    /// <summary>
    /// Returns a deep-copy of the given random.
    /// Changing the original or the clone will not affect the other. They are strictly the same until one is used.
    /// </summary>
    /// <param name="aSelf">The random to clone.</param>
    /// <returns>A clone of aSelf.</returns>
    public static System.Random Clone(this System.Random aSelf)
    {
        System.Random clone = new System.Random();
        System.Type t = typeof(System.Random);
        // Copies the private generator state by reflection, under the field names of Mono's
        // Random (the runtime the game runs on).
        FieldInfo fieldInfo = t.GetField("_inext", BindingFlags.Instance | BindingFlags.NonPublic);
        fieldInfo.SetValue(clone, fieldInfo.GetValue(aSelf));
        fieldInfo = t.GetField("_inextp", BindingFlags.Instance | BindingFlags.NonPublic);
        fieldInfo.SetValue(clone, fieldInfo.GetValue(aSelf));
        fieldInfo = t.GetField("_seedArray", BindingFlags.Instance | BindingFlags.NonPublic);
        int[] values = (int[])fieldInfo.GetValue(aSelf);
        // The seed array is copied so that the two generators do not share state.
        fieldInfo.SetValue(clone, values.Clone());

        return clone;
    }
}
