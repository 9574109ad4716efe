/*
 * Serializable definition of one corporation: its type and game variant, sprites, passive effects,
 * actions, starting effects, a forced action, localization ids, tags and AI resource bonuses. The
 * type and variant are stored as plain integers and turned back into enum members on every read.
 * When a stored number matches no member, the read falls back to a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvaTor;

[Serializable]
    public class TM_CorporationDataInfo
    {
		public ECorporationType CorporationType
        {
            get
            {
                // Scans all ECorporationType members for one whose integer equals the stored
                // value; a number with no such member reads as Beginner.
                List<ECorporationType> corporationTypeValues = ((ECorporationType[])Enum.GetValues(typeof(ECorporationType))).ToList();
                if (corporationTypeValues.Exists(v => (int)v == CorporationTypeValue))
                {
                    return corporationTypeValues.Find(v => (int)v == CorporationTypeValue);
                }
                else
                {
                    return ECorporationType.Beginner;
                }
            }
        }

        public EGameVariant GameVariant
        {
            get
            {
                // Same lookup for the variant, with BaseGame as the fallback.
                List<EGameVariant> gameVariantTypeValues = ((EGameVariant[])Enum.GetValues(typeof(EGameVariant))).ToList();
                if (gameVariantTypeValues.Exists(v => (int)v == GameVariantValue))
                {
                    return gameVariantTypeValues.Find(v => (int)v == GameVariantValue);
                }
                else
                {
                    return EGameVariant.BaseGame;
                }
            }
        }
        /// <summary>
        /// The constructor sets this; CorporationType resolves it on each read.
        /// </summary>
        [SerializeField]int CorporationTypeValue;
        [SerializeField]
        int GameVariantValue;
        [Header("Sprites")]
        public Sprite CorporationSprite;
        public Sprite CorporationCardLogo;
        public Sprite PlayerTabIcon;
        public Sprite PlayerTrayIcon;

        public bool ShowPassiveEffects;
        public bool ShowActions;
        public bool ShowStartingEffects;
        public bool ShowForcedAction;
        public List<TM_CardEffect> Effects;
        public List<TM_CardAction> Actions;
        public List<TM_CardEffect> StartingEffects;
        public TM_CardAction ForcedAction;

        public string CorporationNameLocalizationId;
        public string CorporationFlavorTextLocalizationID;
        public string CorporationStartingMoneyLocalizationID;
        public string CorporationEffectOrActionLocalizationID;        
        
        public bool ResourceBonusesFoldout;
        public List<ETagType> Tags = new List<ETagType>();

        //AI Settings
        [Header("Resource Bonuses")]
        public List<AIResourceBonus> ResourceBonuses = new List<AIResourceBonus>();

        /// <summary>
        /// Per-resource weighting for AI settings: a resource type, whether it is production, and a
        /// float bonus value.
        /// </summary>
        [Serializable]
        public class AIResourceBonus
        {
            public EResourceType ResourceType;
            public bool IsProduction;
            public float BonusValue;
        }


        public TM_CorporationDataInfo (ECorporationType aCorporationType)
        {
            CorporationTypeValue = (int)aCorporationType;
        }

        /// <summary>
        /// Counts the entries in Effects whose IgnoreEffectInCount is false. A null or empty list
        /// gives 0, and three effects with one ignored give 2.
        /// </summary>
        public int CountEffects()
        {
            int count = 0;
            if (Effects != null && Effects.Count > 0)
            {
                for (int i = 0; i < Effects.Count; i++)
                {
                    if (Effects[i].IgnoreEffectInCount == false)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
