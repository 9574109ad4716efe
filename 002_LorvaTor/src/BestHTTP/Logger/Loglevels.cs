/*
 * Log severities ordered from All (0) through None (5), stored in a byte.
 */
namespace BestHTTP.Logger
{
    public enum Loglevels : byte
    {
        All = 0,

        Information,

        Warning,

        Error,

        Exception,

        None
    }
}
