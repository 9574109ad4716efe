// Part of the stand-in of the game engine: WWW, a web request that a coroutine waits on.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
	/// <summary>
	/// A GET request started at construction; a coroutine yielding it waits until it is done.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly WebFetch m_Fetch = new WebFetch();

		public WWW(string url)
		{
			this.url = url;
			m_Fetch.Start(url, "GET", null, new Dictionary<string, string>());
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Fetch.IsDone; } }
		public override bool keepWaiting { get { return !m_Fetch.IsDone; } }
		public string error { get { return m_Fetch.IsDone ? m_Fetch.m_Error : null; } }
		public byte[] bytes { get { return m_Fetch.m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_Fetch.m_Bytes); } }
		public Dictionary<string, string> responseHeaders { get { return m_Fetch.m_ResponseHeaders; } }

		public Texture2D texture
		{
			get
			{
				Texture2D lTexture = new Texture2D(2, 2);
				lTexture.LoadImage(bytes);
				return lTexture;
			}
		}

		public void Dispose()
		{
			m_Fetch.Abort();
		}
	}
}
