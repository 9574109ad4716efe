// Part of the stand-in of the game engine: the HTTP transfer shared by WWW and UnityWebRequest (real HTTP on a background thread).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Networking
{
	/// <summary>
	/// One HTTP request run on a worker thread; the main thread polls IsDone.
	/// </summary>
	internal sealed class WebFetch
	{
		#region Fields
		/// <summary>
		/// Runs one HTTP request on a thread-pool worker queued by Start; the worker fills the
		/// response fields and sets m_Done last, so callers poll IsDone before reading them. Abort
		/// stops a request still in flight.
		/// </summary>
		private volatile bool m_Done;
		private HttpWebRequest m_Request;
		public byte[] m_Bytes = new byte[0];
		public string m_Error;
		public bool m_NetworkError;
		public long m_ResponseCode;
		public Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		#endregion

		public bool IsDone
		{
			get { return m_Done; }
		}

		public void Start(string aUrl, string aMethod, byte[] aBody, Dictionary<string, string> aHeaders)
		{
			ThreadPool.QueueUserWorkItem(_ => Run(aUrl, aMethod, aBody, aHeaders));
		}

		private void Run(string aUrl, string aMethod, byte[] aBody, Dictionary<string, string> aHeaders)
		{
			try
			{
				m_Request = (HttpWebRequest)WebRequest.Create(aUrl);
				m_Request.Method = aMethod;
				foreach (KeyValuePair<string, string> lHeader in aHeaders)
				{
					if (string.Equals(lHeader.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						m_Request.ContentType = lHeader.Value;
					}
					else
					{
						m_Request.Headers[lHeader.Key] = lHeader.Value;
					}
				}
				if (aBody != null)
				{
					using (Stream lStream = m_Request.GetRequestStream())
					{
						lStream.Write(aBody, 0, aBody.Length);
					}
				}
				HttpWebResponse lResponse;
				try
				{
					lResponse = (HttpWebResponse)m_Request.GetResponse();
				}
				catch (WebException lException) when (lException.Response is HttpWebResponse)
				{
					lResponse = (HttpWebResponse)lException.Response;
				}
				using (lResponse)
				{
					m_ResponseCode = (long)lResponse.StatusCode;
					foreach (string lKey in lResponse.Headers.AllKeys)
					{
						m_ResponseHeaders[lKey] = lResponse.Headers[lKey];
					}
					using (MemoryStream lBuffer = new MemoryStream())
					{
						lResponse.GetResponseStream().CopyTo(lBuffer);
						m_Bytes = lBuffer.ToArray();
					}
					if (m_ResponseCode >= 400)
					{
						m_Error = "HTTP/1.1 " + m_ResponseCode + " " + lResponse.StatusDescription;
					}
				}
			}
			catch (Exception lException)
			{
				m_NetworkError = true;
				m_Error = lException.Message;
			}
			m_Done = true;
		}

		public void Abort()
		{
			HttpWebRequest lRequest = m_Request;
			if (lRequest != null && !m_Done)
			{
				lRequest.Abort();
			}
		}
	}
}
