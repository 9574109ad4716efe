using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket.Extensions
{
    /// <summary>
    /// Common interface for each extension implementation.
    /// Sources: 
    ///  http://www.iana.org/assignments/websocket/websocket.xhtml
    ///  http://tools.ietf.org/html/draft-ietf-hybi-websocket-multiplexing-06
    ///  http://tools.ietf.org/html/draft-ietf-hybi-websocket-multiplexing-06
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// The HTTP request have to be modified to negotiate extensions
        /// </summary>
        void AddNegotiation(HTTPRequest request);

        /// <summary>
        /// The server sent back the negotiated extensions in the response, parsing and error checking needed
        /// </summary>
        bool ParseNegotiation(WebSocketResponse resp);
        
        /// <summary>
        /// Will be called before the header of the frame are sent, so extensions can change Reserved flags.
        /// </summary>
        byte GetFrameHeader(WebSocketFrame writer, byte inFlag);
        
        /// <summary>
        /// Will be called before the frame is sent out and any extensions can encode the payload and/or it's length.
        /// </summary>
        byte[] Encode(WebSocketFrame writer);

        /// <summary>
        /// Called before processing an incoming frame to make the reverse changes to the payload encoded by the server.
        /// </summary>
        byte[] Decode(byte header, byte[] data);
    }
}
