/*
 * Serializable pair of a bonus type and the resource value attached to it.
 */
using System;

namespace LorvaTor
{
    [Serializable]
    public class TM_GlobalResourceBonus
    {
        public int          ResourceValue;
        public EBonusType   BonusType;
    }
}
