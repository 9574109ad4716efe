using System;
using Newtonsoft.Json;

namespace LorvaTor.SaveModule
{
    /// <summary>
    /// Generic base save class.
    /// Inherit from this class to create a serializable save object.
    /// </summary>
    [Serializable]
    public class BaseSave
    {
        public string SaveFileName;
        public float LastSaveTime;

        /// <summary>
        /// Serializes the runtime type of this object, so fields added by subclasses are written
        /// too.
        /// </summary>
        public virtual string Serialize(JsonSerializerSettings aSettings)
        {
            return JsonConvert.SerializeObject(this, aSettings);
        }
        public virtual T Deserialize<T>(string aSerializedData, JsonSerializerSettings aSettings)
        {
            return (T)Convert.ChangeType(JsonConvert.DeserializeObject<BaseSave>(aSerializedData, aSettings), typeof(T));
        }
    }
}
