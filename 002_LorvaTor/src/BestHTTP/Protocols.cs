/*
 * Declares the callback types an HTTPRequest uses for completion, upload and download progress,
 * redirects, header enumeration and pre-send changes, plus the internal retry-cause enum and the
 * supported protocol kinds.
 */
using System;
using System.Collections.Generic;

using BestHTTP.Core;


namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    /// <summary>
    /// Unlike the other callbacks it returns a bool, so the handler has a say on redirectUri.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    internal enum RetryCauses
    {
        None,
             
        Reconnect,
             
        Authenticate,
             
        ProxyAuthenticate
    }
    
    public enum SupportedProtocols
    {   
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents
    }
}
