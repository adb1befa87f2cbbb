/*
 * Turns ancestry rows into runs that each keep one index pair, with each run ending one base
 * before the next begins. It also records the largest index seen.
 */
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{
    class TransitionList
    {
        public List<TransitionInfo> lTransitions;
        public int iMaxIndex;

        public TransitionList(AncestrySwitchInfo info)
        {
            int current_anc_index1 = -1, current_anc_index2 = -1;
            iMaxIndex = -1;
            lTransitions = new List<TransitionInfo>();
            List<Ancestry_Entry> Ancestry_Data = info.AncestryData;

            if (Ancestry_Data.Count > 0)
            {
                // A leading run from base 0 uses the first row's pair. The loop below also adds a
                // run for row 0, because the current pair starts at -1, so the first two runs
                // share a pair. Example: pair (0,1) at 500 and 900, then (1,1) at 1500, gives
                // (0,1) 0-499, (0,1) 500-1499 and (1,1) 1500-247000000.
                lTransitions.Add(new TransitionInfo(Ancestry_Data[0].ancestry_index1, Ancestry_Data[0].ancestry_index2, 0, 0, null));
            }

            for (int i = 0; i < Ancestry_Data.Count; i++)
            {
                if (current_anc_index1 != Ancestry_Data[i].ancestry_index1 || current_anc_index2 != Ancestry_Data[i].ancestry_index2)
                {
                    current_anc_index1 = Ancestry_Data[i].ancestry_index1;
                    current_anc_index2 = Ancestry_Data[i].ancestry_index2;
                    lTransitions.Add(new TransitionInfo(current_anc_index1, current_anc_index2, Ancestry_Data[i].SNPEntry.iPosition, 0, Ancestry_Data[i].SNPEntry));
                }
                // iMaxIndex stays -1 when there are no rows.
                if (current_anc_index1 > iMaxIndex) iMaxIndex = current_anc_index1;
                if (current_anc_index2 > iMaxIndex) iMaxIndex = current_anc_index2;
            }
            for (int i = 0; i < lTransitions.Count - 1; i++)
            {
                lTransitions[i].iBaseEnd = lTransitions[i + 1].iBaseStart - 1;
            }
            //the last transition runs to a fixed chromosome end
            if (lTransitions.Count > 0) lTransitions[lTransitions.Count - 1].iBaseEnd = 247000000;
        }

        //returns all the transitions that lie within the current view
        public List<TransitionInfo> GetTransitionsInRange(int start_base, int end_base)
        {
            // Overlap is strict, as in the gene region queries.
            IEnumerable<TransitionInfo> query = lTransitions.Where(myTransition => myTransition.iBaseEnd > start_base && myTransition.iBaseStart < end_base);
            return new List<TransitionInfo>(query);
        }
    }
}
