/*
 * Holds the log mask and per-type colours as inspector-editable serialized fields and copies both
 * into the static Logger when Initialize runs.
 */
using System;
using UnityEngine;

namespace LorvaTor.LoggerModule
{
    public class LoggerModule : BaseModule
    {
        #region Custom inspector attributes

        [BitMask]
        public ELogType LogMaskValue;
        #endregion

        public bool EditLogTypeColors;

        /// <summary>
        /// A concrete, non-generic subclass gives Unity's serializer a type it can store for the
        /// logTypeColors field.
        /// </summary>
        [Serializable]
        public class ElogTypeColorDictionary : AbstractSerializableDictionary<ELogType, Color>
        {
            public ElogTypeColorDictionary() : base("Key", "Value", "New Key")
            {
            }
        }

        [SerializeField] public ElogTypeColorDictionary logTypeColors = new ElogTypeColorDictionary();

        public LoggerModule() : base()
        {
        }

        protected override void Initialize()
        {
            Logger.LogMask = LogMaskValue;
            // The entries are copied, so later edits to logTypeColors reach Logger only if
            // Initialize runs again.
            Logger.SetLogTypeColors(logTypeColors);
        }

        public override string GetModuleDescription()
        {
            return "Module used to log all information by log types. ";
        }
    }
}
