/*
 * Bit tests on int masks, with Enum extension twins that turn an enum into its number through
 * GetHashCode, which gives the underlying value for int-backed enums. Flags are handled both as
 * masks and as bit offsets, where offset n means the value 1 << n. GetUnityDisplayNames and
 * ForEachValidFlags read an enum type's defined values, either to map bit positions to names or to
 * call back once per set flag.
 */
namespace LorvaTor
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;

    public static class BitMaskHelper
    {
        public const string UNDEFINED_FLAG_NAME = "<undefined>";

        /// <summary>
        /// Check if the passed value has the passed flags.
        /// </summary>
        public static bool HasFlags(int aValue, int aFlagsToCheck)
        {
            // Every bit of aFlagsToCheck must be set: value 6 (110) has flags 4 but not 5 (101),
            // and flags 0 always pass.
            return (aValue & aFlagsToCheck) == aFlagsToCheck;
        }

        /// <summary>
        /// Returns the number of flags that the value contains within it.
        /// </summary>
        public static int GetBinaryValueAmount(int aValue)
        {
            int amount = 0;

            while (aValue != 0)
            {
                // Subtracting one flips the lowest set bit and the zeros below it, so the AND
                // clears exactly that bit; 12 (1100) becomes 8, then 0, counting 2. Negative
                // values end too, with -1 counting 32.
                aValue &= aValue - 1;
                amount++;
            }
            return amount;
        }

        /// <summary>
        /// Returns true if the value is a single flag.
        /// </summary>
        public static bool IsSingleFlag(int aValue)
        {
            // Zero has no bits and is not a single flag.
            return GetBinaryValueAmount(aValue) == 1;
        }

        /// <summary>
        /// Returns the hightest value single bit flag. (assuming the enum only contains single bit flags in ascending value order) 
        /// </summary>
        public static int GetMaxFlagInt(Type aEnumType)
        {
            // GetValues orders values by their unsigned magnitude, so the backward scan meets the
            // largest single-bit value first and skips combined values; the unboxing cast requires
            // an int-backed enum.
            IList enums = Enum.GetValues(aEnumType);

            for (int i = enums.Count - 1; i >= 0; i--)
            {
                int value = (int)enums[i];
                if (IsSingleFlag(value))
                    return value;
            }

            return 0;
        }

        public static void ForEachValidFlags<TEnum>(int aBitMask, Action<TEnum> aAction)
            where TEnum : struct, IConvertible, IFormattable, IComparable
        {
            Type type = typeof(TEnum);
            int max = GetMaxFlagInt(type);
            // Walks powers of two up to the largest defined flag; the i > 0 test stops the loop if
            // doubling overflows. For mask 5 and an enum of 1, 2 and 4, the action gets 1 and 4.
            for (int i = 1; i > 0 && i <= max; i *= 2)
            {
                if (!HasFlags(aBitMask, i))
                    continue;

                TEnum value = (TEnum)Enum.ToObject(type, i);
                // Bits set in the mask that no enum member defines are skipped.
                if (!Enum.IsDefined(type, value))
                    continue;

                aAction(value);
            }
        }

        /// <summary>
        /// Add passed flag offset (baseFlagValue * Mathf.Pow(2, aOffset))
        /// </summary>
        public static void AddOffsetFlag(ref int aBitMask, int aOffset)
        {
            // Shift counts on int use only their low five bits, so offset 32 sets bit 0 again;
            // offset 3 ORs in 8.
            aBitMask = aBitMask | (1 << aOffset);
        }

        /// <summary>
        /// Removes passed flag offset (baseFlagValue * Mathf.Pow(2, aOffset))
        /// </summary>
        public static void RemoveOffsetFlag(ref int aBitMask, int aOffset)
        {
            aBitMask = aBitMask & (~(1 << aOffset));
        }

        /// <summary>
        /// Returns true, if the bit mask aSelf contains the passed in offset flag
        /// </summary>
        public static bool HasOffsetFlag(int aBitMask, int aOffset)
        {
            int value = 1 << aOffset;
            return HasFlags(aBitMask, value);
        }

        /// <summary>
        /// Returns true, if bit mask aSelf has the flag at offset aMaxOffset set
        /// </summary>
        public static bool HasAnyOffsetFlag(int aBitMask, int aMaxOffset)
        {
            // Only the single bit at aMaxOffset is tested; lower bits are not consulted.
            return (aBitMask & (1 << aMaxOffset)) != 0;
        }

        /// <summary>
        /// Returns true if aFlagsToCheck are contained within aSelf enum.
        /// </summary>
        public static bool HasFlags(this Enum aSelf, Enum aFlagsToCheck)
        {
            return HasFlags(aSelf.GetHashCode(), aFlagsToCheck.GetHashCode());
        }

        /// <summary>
        /// Returns true if aFlagsToCheck are contained within aSelf enum.
        /// </summary>
        public static bool HasFlags(this Enum aSelf, int aFlagsToCheck)
        {
            return HasFlags(aSelf.GetHashCode(), aFlagsToCheck);
        }

        /// <summary>
        /// Returns the number of flags that aSelf contains within it.
        /// </summary>
        public static int GetBinaryValueAmount(this Enum aSelf)
        {
            return GetBinaryValueAmount(aSelf.GetHashCode());
        }

        /// <summary>
        /// Returns true if aSelf is a single flag.
        /// </summary>
        public static bool IsSingleFlag(this Enum aSelf)
        {
            return IsSingleFlag(aSelf.GetHashCode());
        }

        /// <summary>
        /// Returns true, if the bit mask aSelf contains the passed in offset flag
        /// </summary>
        public static bool HasOffsetFlag(this Enum aSelf, Enum aOffset)
        {
            // The second enum's numeric value is used as a bit position, not as a mask.
            return HasOffsetFlag(aSelf.GetHashCode(), aOffset.GetHashCode());
        }

        /// <summary>
        /// Returns true, if the bit mask aSelf contains the passed in offset flag
        /// </summary>
        public static bool HasOffsetFlag(this Enum aSelf, int aOffset)
        {
            return HasOffsetFlag(aSelf.GetHashCode(), aOffset);
        }

        /// <summary>
        /// Returns true, if bit mask aSelf has the flag at offset aMaxOffset set
        /// </summary>
        public static bool HasAnyOffsetFlag(this Enum aSelf, Enum aMaxOffset)
        {
            return HasAnyOffsetFlag(aSelf.GetHashCode(), aMaxOffset.GetHashCode());
        }

        /// <summary>
        /// Returns true, if bit mask aSelf has the flag at offset aMaxOffset set
        /// </summary>
        public static bool HasAnyOffsetFlag(this Enum aSelf, int aMaxOffset)
        {
            return (aSelf.GetHashCode() & (1 << aMaxOffset)) != 0;
        }

        /// <summary>
        /// Returns display names of all flags. UNDEFINED_FLAG_NAME is used for any flags missing between the powers of two. 
        /// </summary>
        public static string[] GetUnityDisplayNames(Type aEnumType)
        {
            IList values = Enum.GetValues(aEnumType);
            List<string> displayNames = new List<string>(values.Count);

            int offsetFlag = 0;
            for (int i = 0; i < values.Count; i++)
            {
                Enum value = values[i] as Enum;
                int flag = value.GetHashCode();
                // Zero and combined values take no slot, so the result holds one entry per bit
                // position up to the highest flag.
                if (!IsSingleFlag(flag))
                    continue;

                // offsetFlag accumulates the flags seen, and the loop below pads with the
                // undefined name until the bit at the next free slot is set. For an enum of A = 1
                // and C = 4, A fills slot 0; offsetFlag then becomes 5, slot 1 gets the undefined
                // name, and C lands in slot 2.
                offsetFlag += flag;
                string name = Enum.GetName(aEnumType, value);

                //Adding undefined flag to missing offsets (due not being a power of two)
                while (!HasOffsetFlag(offsetFlag, displayNames.Count))
                    displayNames.Add(BitMaskHelper.UNDEFINED_FLAG_NAME);

                displayNames.Add(name);
            }

            return displayNames.ToArray();
        }
    }


}
