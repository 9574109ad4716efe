using System;
using System.Text;
using Newtonsoft.Json.Linq;
using RentaBex.Common.Plugin.Domain;
using TorsaNix.OAuth2;
using UnityEngine.Networking;

namespace TorsaNix.Web
{
	/// <summary>
	/// The HTTP calls of the REST services, made through the engine's web request, which completes
	/// on the frame loop: every callback runs on the main thread.
	/// </summary>
	internal static class WebCall
	{
		/// <summary>
		/// Starts a call; aDone gets the finished request. A body is sent with its content type, a
		/// token as a bearer authorization.
		/// </summary>
		public static UnityWebRequest Send(string aMethod, string aUrl, string aBody, string aContentType, string aToken, Action<UnityWebRequest> aDone)
		{
			UnityWebRequest lRequest = new UnityWebRequest(aUrl, aMethod);
			if (aBody != null)
			{
				lRequest.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(aBody));
				lRequest.SetRequestHeader("Content-Type", aContentType);
			}
			if (!string.IsNullOrEmpty(aToken))
			{
				lRequest.SetRequestHeader("Authorization", "Bearer " + aToken);
			}
			lRequest.SendWebRequest().completed += aOperation => aDone(lRequest);
			return lRequest;
		}

		/// <summary>
		/// The error of a finished request, or null if it succeeded: "no_response" (status 0) when
		/// nothing answered, else the status with the error fields of the JSON body, if any. An
		/// OAuth call's error is an OAuthError, any other an ApiResponseError.
		/// </summary>
		public static T ErrorOf<T>(UnityWebRequest aRequest) where T : WebError, new()
		{
			if (aRequest.responseCode == 0 || aRequest.isNetworkError)
			{
				return new T { status = 0, error = "no_response: " + aRequest.error };
			}
			if (aRequest.responseCode < 400)
			{
				return null;
			}
			T lError = new T { status = (int)aRequest.responseCode, error = "http_" + aRequest.responseCode };
			try
			{
				JObject lBody = JObject.Parse(aRequest.downloadHandler.text);
				lError.error = (string)lBody["error"] ?? lError.error;
				string lDescription = (string)lBody["error_description"] ?? string.Empty;
				if (lError is OAuthError lOAuth)
				{
					lOAuth.error_description = lDescription;
				}
				if (lError is ApiResponseError lApi)
				{
					lApi.error_code = (string)lBody["error_code"] ?? string.Empty;
					lApi.error_description = lDescription;
				}
			}
			catch (Exception)
			{
				// A body that is not a JSON object leaves the status alone to describe the error.
			}
			return lError;
		}
	}
}
