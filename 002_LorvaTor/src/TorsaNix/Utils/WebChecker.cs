using System;
using System.Collections;
using UnityEngine;

namespace TorsaNix.Utils
{
	/// <summary>
	/// Tells whether an address answers, for features that need the network.
	/// </summary>
	public static class WebChecker
	{
		/// <summary>
		/// A coroutine that fetches aUrl, then calls aOnSuccess if it answered without error, else
		/// aOnFailure.
		/// </summary>
		public static IEnumerator WebRequest(Action aOnSuccess, Action aOnFailure, string aUrl)
		{
			WWW lRequest = new WWW(aUrl);
			yield return lRequest;
			bool lAnswered = string.IsNullOrEmpty(lRequest.error);
			lRequest.Dispose();
			if (lAnswered)
			{
				if (aOnSuccess != null)
				{
					aOnSuccess();
				}
			}
			else if (aOnFailure != null)
			{
				aOnFailure();
			}
		}
	}
}
