/*
 * Describes one run of bases, from iBaseStart to iBaseEnd, that carries one pair of ancestry
 * indexes, along with the SNP where the run begins; TransitionList passes null for its leading run
 * from base 0.
 */
namespace WindowsFormsApplication1
{
    class TransitionInfo
    {
            private int _iBaseStart;
            private int _iBaseEnd;
            private int _anc_index1;
            private int _anc_index2;
            private SNPData _mSNP;

            public int iBaseStart { get { return _iBaseStart; } set { _iBaseStart = value; } }
            public int iBaseEnd { get { return _iBaseEnd; } set { _iBaseEnd = value; } }
            public int anc_index1 { get { return _anc_index1; } set { _anc_index1 = value; } }
            public int anc_index2 { get { return _anc_index2; } set { _anc_index2 = value; } }
            public SNPData mSNP { get { return _mSNP; } set { _mSNP = value; } }

            /// <summary>
            /// The arguments come in a different order from the properties: the two indexes first,
            /// then start and end.
            /// </summary>
            public TransitionInfo(int index1, int index2, int start, int end, SNPData snp)
            {
                iBaseStart = start; iBaseEnd = end; anc_index1 = index1; anc_index2 = index2; mSNP = snp;
            }
    }
}
