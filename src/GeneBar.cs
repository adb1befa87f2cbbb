/*
 * Holds one row of genes along with its base span. GeneBarList only adds a gene that starts after
 * the previous one ends, so the span runs from the first gene added to the last.
 */
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{
    class GeneBar
    {
        List<GeneData> lGeneBar;
        public int iLastEntryBaseEnd;
        private bool bFirstEntry;
        public int iStartBase;
        public int iEndBase;

        public GeneBar() {
            lGeneBar = new List<GeneData>();
            iLastEntryBaseEnd = 0;
            bFirstEntry = true;
            iStartBase = iEndBase = 0;
        }

        /// <summary>
        /// iStartBase is set only by the first entry, while iEndBase and iLastEntryBaseEnd always
        /// follow the latest entry.
        /// </summary>
        public void AddEntry(GeneData toAdd) {
            lGeneBar.Add(toAdd);
            iLastEntryBaseEnd = toAdd.iEnd_pos;
            if (bFirstEntry) {
                bFirstEntry = false;
                iStartBase = toAdd.iStart_pos;
            }
            iEndBase = toAdd.iEnd_pos;
        }

        public List<GeneData> GetGenesInRange(int start_base, int end_base) {
            // Strict overlap test: a gene ending exactly at start_base, or starting exactly at
            // end_base, is left out.
            IEnumerable<GeneData> genesInRange = lGeneBar.Where(myGene => myGene.iEnd_pos > start_base && myGene.iStart_pos < end_base);
            return new List<GeneData>(genesInRange); 
        }
    }
}
