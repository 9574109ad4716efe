/*
 * Attribute for fields and parameters whose only state is an enum type, kept for an inspector
 * drawer to read.
 */
namespace LorvaTor
{
    using UnityEngine;
    using System;

    /// <summary>
    /// Unity PropertyAttribute that interprets a enum as a bitmask. This will open
    /// a 'Foldout Mask field' in the Unity inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public class BitMaskAttribute
        : PropertyAttribute
    {
        private System.Type m_EnumType;
        public System.Type EnumType
        {
            get { return m_EnumType; }
            set
            {
                // A non-enum type is ignored and the previous type stays, which is null after the
                // parameterless constructor.
                if (!value.IsEnum)
                    return;

                m_EnumType = value;
            }
        }

        public BitMaskAttribute() { }
        public BitMaskAttribute(System.Type aEnumType)
        {
            EnumType = aEnumType;
        }
    }
}
