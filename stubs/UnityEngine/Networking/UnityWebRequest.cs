// Part of the stand-in of the game engine: UnityWebRequest (real HTTP), completed on the frame loop.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal WebFetch m_Fetch;

		public byte[] data { get { return m_Fetch != null ? m_Fetch.m_Bytes : null; } }
		public string text { get { return m_Fetch != null ? Encoding.UTF8.GetString(m_Fetch.m_Bytes) : null; } }
	}

	public class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UploadHandlerRaw
	{
		internal readonly byte[] m_Data;

		public UploadHandlerRaw(byte[] data)
		{
			m_Data = data;
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	/// <summary>
	/// A web request: SendWebRequest starts it on a worker thread; its operation completes on
	/// the frame after the answer came.
	/// </summary>
	public class UnityWebRequest : IDisposable
	{
		#region Fields
		private static readonly List<UnityWebRequest> s_Running = new List<UnityWebRequest>();
		private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		private WebFetch m_Fetch;
		private UnityWebRequestAsyncOperation m_Operation;
		#endregion

		static UnityWebRequest()
		{
			EngineLoop.AfterUpdate += () =>
			{
				foreach (UnityWebRequest lRequest in s_Running.ToArray())
				{
					if (lRequest.m_Fetch.IsDone)
					{
						s_Running.Remove(lRequest);
						lRequest.m_Operation.Complete();
					}
				}
			};
		}

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
			downloadHandler = new DownloadHandlerBuffer();
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandlerRaw uploadHandler { get; set; }
		public bool isDone { get { return m_Fetch != null && m_Fetch.IsDone; } }
		public string error { get { return isDone ? m_Fetch.m_Error : null; } }
		public bool isNetworkError { get { return isDone && m_Fetch.m_NetworkError; } }
		public bool isHttpError { get { return isDone && m_Fetch.m_ResponseCode >= 400; } }
		public long responseCode { get { return isDone ? m_Fetch.m_ResponseCode : 0; } }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET");
		}

		public static UnityWebRequest Post(string uri, string postData)
		{
			UnityWebRequest lRequest = new UnityWebRequest(uri, "POST");
			// The body is the raw UTF-8 of postData, whereas Unity's Post with a string body
			// URL-encodes it first.
			lRequest.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? ""));
			lRequest.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
			return lRequest;
		}

		public void SetRequestHeader(string name, string value)
		{
			m_Headers[name] = value;
		}

		/// <summary>
		/// A second call starts another fetch here, whereas Unity throws InvalidOperationException
		/// when a request is sent twice.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			m_Fetch = new WebFetch();
			if (downloadHandler != null)
			{
				downloadHandler.m_Fetch = m_Fetch;
			}
			m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
			s_Running.Add(this);
			m_Fetch.Start(url, method, uploadHandler != null ? uploadHandler.m_Data : null, m_Headers);
			return m_Operation;
		}

		public void Abort()
		{
			if (m_Fetch != null)
			{
				m_Fetch.Abort();
			}
		}

		public void Dispose()
		{
			Abort();
		}
	}
}
