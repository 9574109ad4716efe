/*
 * Names the stream framing: zlib-wrapped, raw deflate or gzip; the values are explicit rather than
 * zero-based.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
