namespace WindowsFormsApplication1
{
    /// <summary>
    /// Direction, including Forward and Backward, that a gene strand lies on.
    /// </summary>
    internal enum StrandDirection
    {
        /// <summary>
        /// Gene strand is positioned forwards.
        /// </summary>
        Forward = 0,

        /// <summary>
        /// Gene strand is positioned backwards.
        /// </summary>
        Backward = 1,
    }
}
