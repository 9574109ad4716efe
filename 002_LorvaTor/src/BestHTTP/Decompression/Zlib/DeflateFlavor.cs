/*
 * Names the three zlib deflate routines: stored, fast and slow block compression.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
