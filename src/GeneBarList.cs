/*
 * Groups the genome's genes into rows (bars) of genes spaced far enough apart to share a line, and
 * returns the bars that have a gene inside a base window.
 */
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{
    class GeneBarList
    {
        private List<GeneBar> lGeneBarList;
        private GenomeData mGenome;

        public GeneBarList(GenomeData genome, int min_base_distance_between_entries) {
            lGeneBarList = new List<GeneBar>();
            mGenome = genome;
            MakeGeneBarList(min_base_distance_between_entries);
        }

        public List<GeneBar> GetGeneBarsInRange(int start_base, int end_base) {
            // Span overlap alone is not enough, because the window may sit in a gap between two
            // genes of the same bar. Each candidate is therefore checked for an actual gene in
            // range.
            IEnumerable<GeneBar> geneBarsInRange = lGeneBarList.Where(myGeneBar => myGeneBar.iEndBase > start_base && myGeneBar.iStartBase < end_base);
            List<GeneBar> toReturn = new List<GeneBar>();
            foreach (GeneBar bar in geneBarsInRange) {
                if (bar.GetGenesInRange(start_base, end_base).Count != 0)
                    toReturn.Add(bar);
            }
            return toReturn;
        }

        public GeneBar GetGeneBar(int index) {
            return lGeneBarList[index];
        }
        /**This method goes through the genome's list and creates bars (homogenous group) of non-overlapping genes 
         * whose locations are at least specified distance apart
         * **/
        public void MakeGeneBarList(int min_base_distance_between_entries) {
            //Get List
            List<GeneData> geneList = mGenome.GetGeneList();
            // First-fit placement in the order GetGeneList returns the genes: each goes into the
            // first bar whose last gene ends more than the minimum distance before the gene
            // starts. Example with 100000: a bar ending at 50000 accepts a gene starting at 150001
            // but not one at 150000, which then tries later bars or opens a new one.
            foreach (GeneData gene in geneList) {
                int j = 0;
                bool placed = false;
                while (j < lGeneBarList.Count && !placed) {
                    if (gene.iStart_pos > lGeneBarList[j].iLastEntryBaseEnd + min_base_distance_between_entries) {
                        lGeneBarList[j].AddEntry(gene);
                        placed = true;
                    }
                    j++;
                }
                if (!placed) {
                    GeneBar newBar = new GeneBar();
                    lGeneBarList.Add(newBar);
                    newBar.AddEntry(gene);
                }
            }
        }
    }
}
