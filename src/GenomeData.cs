using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Holds all loaded genes for one chromosome, plus the same genes split by strand, each sorted
    /// by start base after loading.
    /// </summary>
    class GenomeData
    {
        //store from left to right for gene display purposes
        private List<GeneData> GeneList;
        private List<GeneData> ForwardStrand;
        private List<GeneData> BackwardStrand;
        
        //returns all the genes that lie within the current view
        public List<GeneData> GetGenesInRange(int start_base, int end_base)
        {
            // Returns genes overlapping the view at all, not only those fully inside; touching an
            // edge doesn't count.
            IEnumerable<GeneData> query = GeneList.Where(myGene => myGene.iEnd_pos > start_base && myGene.iStart_pos < end_base);
            return new List<GeneData>(query); 
        }

        //return a list of all the genes
        public List<GeneData> GetGeneList()
        {
            return GeneList;
        }

        //constructor function for GenomeData class, creates the empty gene lists
        public GenomeData()
        {
            GeneList = new List<GeneData>();
            ForwardStrand = new List<GeneData>();
            BackwardStrand = new List<GeneData>();
        }

        public GeneData GetGeneByName(string name)
        {
            foreach (GeneData gene in GeneList)
            {
                // Case is ignored on both sides, as in SNPList.FindSNPbyName; the first match wins.
                if (string.Equals(gene.sName, name, StringComparison.OrdinalIgnoreCase))
                    return gene;
            }
            return null;
        }
        
        /// <summary>
        /// Keeps rows for one chromosome marked Public only, then sorts every list by start base;
        /// the lists are rebuilt, so earlier references to them go stale.
        /// </summary>
        public void LoadGenome(string Filename, string myChromosone)
        {
            using(StreamReader sr = new StreamReader(Filename))
            {
                // The first line is read and thrown away as a header row.
                string text = sr.ReadLine();
                
                //read a row in, if it is null we're done
                while ((text = sr.ReadLine()) != null)
                {
                    string[] strList = text.Split('\t');
                    
                    //0 is chromosone, 2 is name, 3 is id, 4 is CCDSNum, 5 is public/private key, 6 is strand, 7 is start base
                    // 8 is end base, 9 is the exon start-end ranges
                    if(strList[0] == myChromosone && strList[5] == "Public")
                    {
                        List<GeneRegionData> myExons = new List<GeneRegionData>();
                        string myName = strList[2];
                        int myId = int.Parse(strList[3]);
                        string myCCDSNum = strList[4];
                        StrandDirection myStrand;
                        if (strList[6] == "+") myStrand = StrandDirection.Forward;
                        else myStrand = StrandDirection.Backward;
                        int myStartBase = int.Parse(strList[7]);
                        int myEndBase = int.Parse(strList[8]);
                        // The exon field looks like "[a-b,c-d]"; a missing column, bad number or
                        // exon without a dash throws and stops the load.
                        strList[9] = strList[9].Trim(new Char[] { '[', ']' });
                        string[] exonStarts = strList[9].Split(',');
                        //make exon list
                        foreach (string exon in exonStarts)
                        {
                            string[] starts = exon.Split('-');
                            GeneRegionData newExon;
                            newExon.startPosition = int.Parse(starts[0]);
                            newExon.endPosition = int.Parse(starts[1]);
                            myExons.Add(newExon);
                        }
                        
                        GeneData newGene = new GeneData(myName, myId, myStrand, myStartBase, myEndBase, myExons, myCCDSNum);

                        GeneList.Add(newGene);

                        //add the gene to the forward or backward strand list
                        if (myStrand == StrandDirection.Forward)
                            ForwardStrand.Add(newGene);
                        else
                            BackwardStrand.Add(newGene);
                    }
                }
            }

            //set lists to be in right order
            IOrderedEnumerable<GeneData> sortedGeneList = GeneList.OrderBy(gene => gene.iStart_pos);
            GeneList = new List<GeneData>(sortedGeneList);
            IOrderedEnumerable<GeneData> sortedForwardStrand = ForwardStrand.OrderBy(gene => gene.iStart_pos);
            ForwardStrand = new List<GeneData>(sortedForwardStrand);
            IOrderedEnumerable<GeneData> sortedBackwardStrand = BackwardStrand.OrderBy(gene => gene.iStart_pos);
            BackwardStrand = new List<GeneData>(sortedBackwardStrand);
        }

    }
}
