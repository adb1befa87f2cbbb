/*
 * Loads SNPs from a tab-separated file into an in-memory list and answers position-range and name
 * lookups over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WindowsFormsApplication1
{
    class SNPList
    {
        enum LoadSNPState
        {
            Start,
            Loading,
            End,
            Error
        }

        public List<SNPData> lSNPs { get; set; }
        public int iCount { get; set; }
        public int iMaxNameLength { get; set; }
        public string sFilename { get; set; }

        public SNPList() {
            lSNPs = new List<SNPData>();
            iCount = 0;
            iMaxNameLength = 0;
            sFilename = "";
        }

        /// <summary>
        /// Appends to lSNPs and does not clear it, while iCount is set to the number of lines read
        /// by this call alone. After a second load, iCount is smaller than lSNPs.Count. On an empty
        /// file, both the header read and the loop get null and iCount becomes 0.
        /// </summary>
        public void LoadSNPs(string Filename) {
            int counter;
            String line;
            string[] fields;
            string name;
            int pos;
            char letter0;
            char letter1;
            counter = 0;
            name = "";
            pos = 0;
            sFilename = Filename;
            
            // Read the file line by line.
            using (System.IO.StreamReader file = new System.IO.StreamReader(Filename)) {
                // Drop the headers
                line = file.ReadLine(); //To skip the header.
                while ((line = file.ReadLine()) != null) {
                    // Each data line needs exactly four tab-separated fields: name, integer
                    // position, and two fields of one character each. Int32.Parse and Char.Parse
                    // throw on anything else, and SNPs read before a bad line stay in lSNPs while
                    // iCount is left unchanged.
                    fields = line.Split('\t');
                    if (fields.Length != 4)
                        throw new ArgumentException("4 arguments were not found on this line!");
                    name = fields[0];
                    pos = Int32.Parse(fields[1]);
                    letter0 = Char.Parse(fields[2]);
                    letter1 = Char.Parse(fields[3]);
                    counter++;
                    lSNPs.Add(new SNPData(name, pos, letter0, letter1));
                    // Longest name seen across every load, for callers that size display space.
                    if (name.Length > iMaxNameLength) {
                        iMaxNameLength = name.Length;
                    }
                }
            }

            iCount = counter;
        }

        public List<SNPData> GetSNPsInRange(int start_base, int end_base) {
            // Both bounds are exclusive, so a SNP exactly at start_base or end_base is not
            // returned.
            IEnumerable<SNPData> snpsInRange = lSNPs.Where(mySNP => mySNP.iPosition > start_base && mySNP.iPosition < end_base);
            return new List<SNPData>(snpsInRange);
        }

        //Case insensitive. Returns null if snp not found
        public SNPData FindSNPbyName(string name) {
            // Ordinal case-insensitive comparison returns the first SNP whose name matches. A null
            // name throws at ToLower.
            name = name.ToLower();
            foreach (SNPData snp in lSNPs) {
                if (string.Equals(snp.sName, name, StringComparison.OrdinalIgnoreCase))
                    return snp;
            }
            return null;
        }
    }
}
