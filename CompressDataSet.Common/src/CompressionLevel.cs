namespace CompressDataSet.Common
{
    /// <summary>
    /// Indicates whether a compression operation should emphasize speed or compression efficiency
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>
        /// Best compression ratio; more CPU time
        /// </summary>
        BestCompression = 0, // Best compression

        /// <summary>
        /// Normal compression optimization
        /// </summary> 
        DefaultCompression,  // Default compression

        /// <summary>
        /// Emphasize speed over compression ratio
        /// </summary>
        BestSpeed,           // Fastest compression, compressed file size may be larger

        /// <summary>
        /// No compression
        /// </summary>
        NoCompression
    }
}
