/*
 * Serializable configuration for a global resource track: its minimum and maximum, starting
 * amount, an increase multiplier that defaults to 1, and a list of bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor
{
    [Serializable]
    public class TM_GlobalResourceData
    {
        public int              MinValue;
        public int              MaxValue;
        public int              InitialAmount;

        public int IncreaseMultiplier = 1;

        [SerializeField]
        public List <TM_GlobalResourceBonus>          Bonuses;
    }
}
