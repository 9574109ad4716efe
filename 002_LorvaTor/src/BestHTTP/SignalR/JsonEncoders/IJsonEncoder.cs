using System.Collections.Generic;

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// Encode accepts any object, while DecodeMessage returns a string-keyed dictionary.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        /// Encode a given object to a jsoned string.
        /// </summary>
        string Encode(object obj);

        /// <summary>
        /// Decodes a json string back to an object.
        /// </summary>
        IDictionary<string, object> DecodeMessage(string json);
    }
}
