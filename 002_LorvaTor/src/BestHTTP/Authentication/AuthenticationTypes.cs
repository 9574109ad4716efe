/*
 * Enumerates HTTP authentication schemes; Unknown is the first value, so it is the default.
 */
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest
    }
}
