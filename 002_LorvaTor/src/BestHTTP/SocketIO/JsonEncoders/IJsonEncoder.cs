/*
 * Pluggable JSON codec for Socket.IO that turns a JSON string into a list of objects and back.
 */
using System.Collections.Generic;

using BestHTTP.JSON;
using BestHTTP.SocketIO.Transports;

namespace BestHTTP.SocketIO.JsonEncoders
{
    public interface IJsonEncoder
    {
        List<object> Decode(string json);

        string Encode(List<object> obj);
    }
}
