/*
 * Holds one gene's name, numbers, strand, span and exon list, and derives its introns once, in the
 * constructor, from the gaps between neighboring exons. The two range queries return the exons or
 * introns that overlap a view given in base positions, as new lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{
    class GeneData
    {
        private string _sName;
        private int _iId_num;
        private string _sCCDSNum;
        private int _iStart_pos;
        private int _iEnd_pos;
        private StrandDirection _eStrand;
        private List<GeneRegionData> _mExons;
        private List<GeneRegionData> _mIntrons;

        public string sName { get { return _sName; } set { _sName = value; } }
        public int iId_num { get { return _iId_num; } set { _iId_num = value; } }
        public string sCCDSNum { get { return _sCCDSNum; } set { _sCCDSNum = value; } }
        public int iStart_pos { get { return _iStart_pos; } set { _iStart_pos = value; } }
        public int iEnd_pos { get { return _iEnd_pos; } set { _iEnd_pos = value; } }
        public StrandDirection eStrand { get { return _eStrand; } set { _eStrand = value; } }
        public List<GeneRegionData> mExons { get { return _mExons; } set { _mExons = value; } }
        public List<GeneRegionData> mIntrons { get { return _mIntrons; } set { _mIntrons = value; } }
        
        //constructor function for GeneData, builds the introns with MakeIntrons
        public GeneData(string name, int id, StrandDirection strand, int start, int end, List<GeneRegionData> exons, string CCDSNum)
        {
            sName = name; iId_num = id; eStrand = strand; iStart_pos = start; iEnd_pos = end; sCCDSNum = CCDSNum;
            // The exon list is copied, so later changes to the caller's list don't reach this
            // gene. mExons must be set before MakeIntrons, which reads it. Setting mExons later
            // leaves mIntrons as built here.
            mExons = new List<GeneRegionData>(exons); mIntrons = MakeIntrons();
        }

        //build the introns lying between consecutive exons
        public List<GeneRegionData> MakeIntrons()
        {
            List<GeneRegionData> new_introns = new List<GeneRegionData>();
            // Exons are taken in list order, so they are expected to be sorted by position. n
            // exons give n-1 introns, and zero or one exon gives none. Example: exons 100-200 and
            // 300-400 give intron 201-299.
            for (int exon_num = 0; exon_num < mExons.Count - 1; exon_num++ )
            {
                GeneRegionData newIntron;
                newIntron.startPosition = mExons[exon_num].endPosition + 1;
                newIntron.endPosition = mExons[exon_num + 1].startPosition - 1;
                new_introns.Add(newIntron);
            }
            return new_introns;
        }


        //returns all the exons that lie within the current view
        public List<GeneRegionData> GetExonsInRange(int start_base, int end_base)
        {
            // Overlap is strict on both sides: an exon ending exactly at start_base, or starting
            // exactly at end_base, is left out.
            IEnumerable<GeneRegionData> query = mExons.Where(myExon => myExon.endPosition > start_base && myExon.startPosition < end_base);
            return new List<GeneRegionData>(query);
        }

        //returns all the introns that lie within the current view
        public List<GeneRegionData> GetIntronsInRange(int start_base, int end_base)
        {
            IEnumerable<GeneRegionData> query = mIntrons.Where(myIntron => myIntron.endPosition > start_base && myIntron.startPosition < end_base);
            return new List<GeneRegionData>(query);
        }

    }
}
