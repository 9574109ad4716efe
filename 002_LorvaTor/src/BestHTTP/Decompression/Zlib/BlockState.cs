namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        /// <summary>
        /// Values run 0 to 3 in the order a deflate run passes through them.
        /// </summary>
        NeedMore = 0, // block not completed, need more input or more output
        BlockDone, // block flush performed
        FinishStarted, // finish started, need only more output at next deflate
        FinishDone // finish done, accept no more input or output
    }
}
