namespace WindowsFormsApplication1
{
    /// <summary>
    /// Struct store the start and end position of a gene wihtin a genome.
    /// </summary>
    internal struct GeneRegionData
    {
        #region Public Member Variables

        /// <summary>
        /// Starting position on the genome of this gene.
        /// </summary>
        public int startPosition;

        /// <summary>
        /// Ending position in the genome of this gene.
        /// </summary>
        public int endPosition;

        #endregion
    }
}
