namespace BestHTTP
{
    /// <summary>
    /// Specifies the HTTP methods allowed for an HTTP request.
    /// </summary>
    /// <see cref="https://tools.ietf.org/html/rfc2616#section-9"/>
    public enum HTTPMethods : byte
    {
        // The Workflow
        // The data flow is sender->(proxy->)gateway->server. The response server->(gateway->)(proxy->)sender.

        /// <summary>
        /// The GET method means retrieve whatever information (in the form of an entity) is identified by the Request-URI.
        /// </summary>
        Get = 0,

        /// <summary>
        /// The HEAD method is identical to GET except that the server MUST NOT return a message-body in the response. The metainformation
        /// contained in the HTTP headers in response to a HEAD request SHOULD be identical to the information sent in response to a GET request.
        /// </summary>
        Head,

        /// <summary>
        /// The POST method is used to request that the origin server accept the entity enclosed in the request as a new subordinate of the resource identified by
        /// the Request-URI in the Request-Line. POST is designed to allow a uniform method to cover the following: Annotation of existing resources; Posting a message
        /// to a bulletin board, newsgroup, mailing list, or similar group of articles; Providing a block of data, such as the result of submitting a form, to a data-handling process; Extending a database through an append operation.
        /// </summary>
        Post,

        /// <summary>
        /// The PUT method requests that the enclosed entity be stored under the supplied Request-URI. If the Request-URI refers to an already existing
        /// resource, the enclosed entity SHOULD be considered as a modified version of the one residing on the origin server.
        /// </summary>
        Put,

        /// <summary>
        /// The DELETE method requests that the origin server delete the resource identified by the Request-URI.
        /// </summary>
        Delete,

        /// <summary>
        /// This method is commonly used for setting watermarks or appending texts at the end of a remote file.
        /// </summary>
        /// <see cref="http://tools.ietf.org/html/rfc5789"/>
        Patch,

        /// <summary>
        /// Extremely similar to a PUT operation, the fundamental difference being that the enclosed entity is considered to 
        /// only represent partial content.
        /// Not present in original HTTP/1.1 specifications.
        /// </summary>
        Merge
    }
}
