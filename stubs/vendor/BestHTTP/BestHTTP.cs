// Stand-in of the BestHTTP library's classes that its first-commit files (the delegate and
// interface declarations under 002_LorvaTor/src/BestHTTP) name. No game code sends requests
// through BestHTTP, so these are the types only, without the library's transport.
using System;

namespace BestHTTP
{
	internal abstract class ConnectionBase
	{
	}

	public class HTTPRequest
	{
		public HTTPRequest(Uri uri)
		{
			Uri = uri;
		}

		public Uri Uri { get; private set; }
	}

	public class HTTPResponse
	{
		public int StatusCode { get; internal set; }
		public string DataAsText { get; internal set; }
	}
}

namespace BestHTTP.Core
{
}

namespace BestHTTP.ServerSentEvents
{
	public class EventSource
	{
	}

	public class Message
	{
		public string Id { get; set; }
		public string Event { get; set; }
		public string Data { get; set; }
	}
}

namespace BestHTTP.SignalR
{
	public class Connection
	{
	}
}

namespace BestHTTP.SignalR.Authentication
{
	public interface IAuthenticationProvider
	{
	}
}

namespace BestHTTP.SignalR.Hubs
{
	public class Hub
	{
	}
}

namespace BestHTTP.SignalR.Messages
{
	public struct ClientMessage
	{
	}

	public class ResultMessage
	{
	}

	public class FailureMessage
	{
	}

	public class ProgressMessage
	{
	}

	public class MethodCallMessage
	{
	}
}

namespace BestHTTP.SignalR.Transports
{
	public enum TransportStates
	{
		Initial,
		Connecting,
		Reconnecting,
		StartRequest,
		Started,
		Closing,
		Closed
	}

	public abstract class TransportBase
	{
	}
}

namespace BestHTTP.SocketIO
{
	public class Socket
	{
	}

	public class Packet
	{
	}
}

namespace BestHTTP.WebSocket
{
	public class WebSocket
	{
	}

	public class WebSocketResponse
	{
	}
}

namespace BestHTTP.WebSocket.Frames
{
	public class WebSocketFrame
	{
	}

	public class WebSocketFrameReader
	{
	}
}
