namespace BestHTTP.Forms
{
    /// <summary>
    /// Automatic is 0 and therefore the default; its comment equates it with UrlEncoded, which is
    /// 1.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// Same as UrlEncoded.
        /// </summary>
        Automatic,

        /// <summary>
        /// Default form encoding.
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// With multi-part form, the client will send binary file content too, like the Unity implementation of the class.
        /// </summary>
        Multipart,

        /// <summary>
        /// It will serialize the form as a simple post binary data.
        /// </summary>
        RawJSon,

        /// <summary>
        /// It will send the form as UnityYWWW.form.
        /// </summary>
        Unity
    }
}
