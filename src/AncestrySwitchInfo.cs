namespace WindowsFormsApplication1
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Class stores the ancestral information for a genome.
    /// </summary>
    internal class AncestrySwitchInfo
    {
        #region Private Member Variables

        /// <summary>
        /// Stores the list of the ancestry data that is loaded for the genome.
        /// </summary>
        private List<Ancestry_Entry> ancestryData;

        /// <summary>
        /// Stores the names of the ancestral populations.
        /// </summary>
        private List<string> ancestryNames;

        /// <summary>
        /// Holds a list of SNP data.
        /// </summary>
        private SNPList snpList;

        /// <summary>
        /// Holds the list of transition SNPs.
        /// </summary>
        private SNPList transitionSnpList;

        /// <summary>
        /// Geneome data.
        /// </summary>
        private GenomeData genome;

        /// <summary>
        /// Another mapping of ancestral ancestry names to indexes.
        /// </summary>
        private Dictionary<string, int> ancestryToIndex;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the list of ancestry data.
        /// </summary>
        public List<Ancestry_Entry> AncestryData
        {
            get
            {
                return ancestryData;
            }

            set
            {
                ancestryData = value;
            }
        }

        /// <summary>
        /// Gets or sets the ancestry names that are loaded.
        /// </summary>
        public List<string> AncestryNames
        {
            get
            {
                return ancestryNames;
            }

            set
            {
                ancestryNames = value;
            }
        }

        /// <summary>
        /// Gets or sets SNP data list.
        /// </summary>
        public SNPList mSNPList
        {
            get
            {
                return snpList;
            }

            set
            {
                snpList = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of transition SNPs
        /// </summary>
        public SNPList lTransitionSNPList
        {
            get
            {
                return transitionSnpList;
            }

            set
            {
                transitionSnpList = value;
            }
        }

        /// <summary>
        /// Gets or sets loaded gene data.
        /// </summary>
        public GenomeData mGenome
        {
            get
            {
                return genome;
            }

            set
            {
                genome = value;
            }
        }

        /// <summary>
        /// Gets or sets the ancestral names to index mappings. For example: AJ_0 = 0, AJ_1=1 and so on.
        /// </summary>
        public Dictionary<string, int> AncToIndex
        {
            get
            {
                return ancestryToIndex;
            }

            set
            {
                ancestryToIndex = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AncestrySwitchInfo"/> class.
        /// </summary>
        public AncestrySwitchInfo()
        {
            AncestryData = new List<Ancestry_Entry>();
            mSNPList = new SNPList();
            mGenome = new GenomeData();
            AncToIndex = new Dictionary<string, int>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AncestrySwitchInfo"/> class.
        /// </summary>
        /// <param name="SNPFile">SNP data file.</param>
        /// <param name="GeneFile">Gene data file.</param>
        /// <param name="Chromosone">Chromosone this genome is for.</param>
        /// <param name="ANCFile">The name of the ancenstry file.</param>
        public AncestrySwitchInfo(string SNPFile, string GeneFile, string Chromosone, string ANCFile)
        {
            AncestryData = new List<Ancestry_Entry>();
            mSNPList = new SNPList();
            mGenome = new GenomeData();
            AncToIndex = new Dictionary<string, int>();

            // The order of these steps matters. GetSNPEntries needs both the ancestry data and the
            // SNP list loaded. Indexes must exist before OrderTransitions compares them.
            LoadANC(ANCFile);
            mSNPList.LoadSNPs(SNPFile);
            mGenome.LoadGenome(GeneFile, Chromosone);

            GetSNPEntries();
            CreateAncestryIndexes();
            OrderTransitions();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads data for the current experiment based off information in an INI file.
        /// </summary>
        /// <param name="Filename">The ini file to use.</param>
        public void LoadINIFile(string Filename)
        {
            bool bLoadedSNP = false;
            bool bLoadedAnc = false;
            bool bLoadedGene = false;
            bool bgot_chr_num = false;
            string lChromosone = "1";

            // Reads the ini file.
            using (StreamReader sr = new StreamReader(Filename))
            {
                string str;
                while ((str = sr.ReadLine()) != null)
                {
                    // Split the line by tabs.
                    string[] arrs = str.Split('\t');
                    // A line with no tab still gives a single element, so lines of any shape can
                    // be read this far. For a recognised key, reading arrs[1] needs a tab followed
                    // by a value.
                    switch (arrs[0])
                    {
                        case "CHRNum":
                            // Get the chromosone number.
                            lChromosone = arrs[1];
                            bgot_chr_num = true;
                            continue;

                        case "SNPFile":
                            // Load the SNP data file.
                            mSNPList.LoadSNPs(arrs[1]);
                            bLoadedSNP = true;
                            continue;

                        case "ANCFile":
                            // Load the Ancestry file.
                            LoadANC(arrs[1], "ADMX1");
                            bLoadedAnc = true;
                            continue;

                        case "GeneFile":
                            // If we did not choose a chromosone, we cannot load a gene file.
                            if (!bgot_chr_num)
                            {
                                // A GeneFile line only loads when a CHRNum line appears earlier in
                                // the file. Otherwise the line is skipped and the gene data stays
                                // unloaded, which is reported at the end.
                                MessageBox.Show("ERROR: Attempted to load gene file before getting a Chromosone number!");
                                continue;
                            }

                            // Load the gene file.
                            mGenome.LoadGenome(arrs[1], lChromosone);
                            bLoadedGene = true;
                            // This break and the continue statements above both move on to the
                            // next line. A key that is not recognised is ignored.
                            break;
                    }
                }
            }

            // Test if there was an error.
            if (!bgot_chr_num)
            {
                MessageBox.Show("ERROR: No Chromosone chosen in ini file!");
            }

            // Only the first missing file among ANC, GENE and SNP is reported. The chromosome
            // message is shown separately and does not stop GetSNPEntries.
            if (!bLoadedAnc)
            {
                MessageBox.Show("ERROR: No ANC file found in ini file!");
            }
            else if (!bLoadedGene)
            {
                MessageBox.Show("ERROR: No GENE file found in ini file!");
            }
            else if (!bLoadedSNP)
            {
                MessageBox.Show("ERROR: No SNP file found in ini file!");
            }
            else
            {
                // Everything loaded fine.
                GetSNPEntries();
            }
        }

        /// <summary>
        /// Gets the SNP meta data (such as position) for each SNP in the map file.
        /// </summary>
        public void GetSNPEntries()
        {
            List<Ancestry_Entry> newlist = new List<Ancestry_Entry>();

            // position (i) for AncestryData
            int i = 0;

            // position (j) for SNPList
            int j = 0;
            while (i < AncestryData.Count)
            {
                // Scans forward from where the previous match was found rather than from zero, so
                // the matching assumes the ancestry file and the SNP map list SNPs in the same
                // order. A SNP that appears earlier in the map than the previous match is not
                // found and is dropped.
                while (j < mSNPList.iCount && AncestryData[i].SNPName != mSNPList.lSNPs[j].sName)
                {
                    ++j;
                }

                // Did we find it?
                if (j < mSNPList.iCount)
                {
                    // Found it.
                    Ancestry_Entry tmp = AncestryData[i];
                    // Ancestry_Entry is changed through the list element and later through
                    // AncestryData[i] members, so it behaves as a reference type here; the copied
                    // entry is the same object.
                    tmp.SNPEntry = mSNPList.lSNPs[j];
                    newlist.Add(tmp);
                }
                else
                {
                    // Reset back to start.
                    j = 0;
                }

                ++i;
            }

            // Reassign this to the lists we found that only matter.
            AncestryData = newlist;
        }

        /// <summary>
        /// Indexes the ancestry data.
        /// </summary>
        public void CreateAncestryIndexes()
        {
            // New index to create.
            int newindex = 0;

            // Go through all ancestry data.
            AncToIndex = new Dictionary<string, int>();
            for (int i = 0; i < AncestryData.Count; ++i)
            {
                // Is this new name not indexed?
                if (!AncToIndex.ContainsKey(AncestryData[i].ancestry_name1))
                {
                    // Index it.
                    AncToIndex.Add(AncestryData[i].ancestry_name1, newindex);
                    ++newindex;
                }

                // Save the index.
                AncestryData[i].ancestry_index1 = AncToIndex[AncestryData[i].ancestry_name1];

                // Is this new name not indexed?
                if (!AncToIndex.ContainsKey(AncestryData[i].ancestry_name2))
                {
                    // Index it.
                    AncToIndex.Add(AncestryData[i].ancestry_name2, newindex);
                    ++newindex;
                }

                // Save the index.
                AncestryData[i].ancestry_index2 = AncToIndex[AncestryData[i].ancestry_name2];
            }

            // The names are taken from the dictionary keys, on the assumption that the key order
            // matches the index order, so AncestryNames[k] is the name for index k.
            AncestryNames = new List<string>(AncToIndex.Keys);
        }

        /// <summary>
        /// Orders the ancestry ranges.
        /// </summary>
        public void OrderTransitions()
        {
            // Throws when no ancestry entries were loaded or all were dropped by GetSNPEntries,
            // because element zero is read before the loop.
            int current_index1 = AncestryData[0].ancestry_index1;
            int current_index2 = AncestryData[0].ancestry_index2;
            int lreplace_index1 = -1;
            int lreplace_index2 = -1;
            string lreplace_n1 = "";
            string lreplace_n2 = "";

            for (int x = 0; x < AncestryData.Count; ++x)
            {
                // Names and indexes are saved before the swap, because the swap overwrites the
                // first side before the second side is written.
                lreplace_n1 = AncestryData[x].ancestry_name1;
                lreplace_index1 = AncestryData[x].ancestry_index1;
                lreplace_n2 = AncestryData[x].ancestry_name2;
                lreplace_index2 = AncestryData[x].ancestry_index2;

                // Are both ancestries the same at this SNP?
                if (AncestryData[x].ancestry_index1 == AncestryData[x].ancestry_index2)
                {
                    current_index1 = AncestryData[x].ancestry_index1;
                    current_index2 = AncestryData[x].ancestry_index2;
                }
                else if (AncestryData[x].ancestry_index1 == current_index2 || AncestryData[x].ancestry_index2 == current_index1)
                {
                    // Order the transition properly.
                    AncestryData[x].ancestry_index1 = lreplace_index2;
                    AncestryData[x].ancestry_name1 = lreplace_n2;

                    AncestryData[x].ancestry_index2 = lreplace_index1;
                    AncestryData[x].ancestry_name2 = lreplace_n1;

                    // Get the new current indexes.
                    current_index1 = AncestryData[x].ancestry_index1;
                    current_index2 = AncestryData[x].ancestry_index2;
                }
            }
        }

        /// <summary>
        /// Loads the ANC file.
        /// </summary>
        /// <param name="Filename">The file to load.</param>
        /// <param name="subjectName">The subject name to keep.</param>
        public void LoadANC(string Filename, string subjectName)
        {
            // Temp data holders.
            string name = string.Empty;
            string n1 = string.Empty;
            string n2 = string.Empty;
            Ancestry_Entry tmp = new Ancestry_Entry();

            // Open the file to read.
            using (StreamReader sr = new StreamReader(Filename))
            {
                // Get rid of the title.
                string str = sr.ReadLine();

                // Read the data.
                while ((str = sr.ReadLine()) != null)
                {
                    // Split the line by tabs.
                    string[] arrs = str.Split('\t');

                    // There should be four arguments on this line.
                    if (arrs.Length != 4)
                    {
                        throw new ArgumentException("4 arguments were not found on this line!");
                    }

                    // Is this subject name we want?
                    if (arrs[1] == subjectName)
                    {
                        // Load all of the needed information.
                        name = arrs[0];
                        n1 = arrs[2];
                        n2 = arrs[3];

                        // Make a new ancestry entry.
                        tmp = new Ancestry_Entry();

                        // Save the data into it.
                        tmp.SNPName = name;
                        tmp.ancestry_name1 = n1;
                        tmp.ancestry_name2 = n2;

                        // Entries are appended to what is already loaded, so loading twice
                        // accumulates the rows of both loads.
                        AncestryData.Add(tmp);
                    }
                }
            }
        }

        /// <summary>
        /// Loads an ANC file.
        /// </summary>
        /// <param name="Filename">The ANC file to load.</param>
        public void LoadANC(string Filename)
        {
            // Temp data holders.
            string name = string.Empty;
            string n1 = string.Empty;
            string n2 = string.Empty;
            string firstsubject = string.Empty;
            Ancestry_Entry tmp = new Ancestry_Entry();

            bool gotfirst = false;

            // Open the file to read.
            using (StreamReader sr = new StreamReader(Filename))
            {
                // Get rid of the title.
                string str = sr.ReadLine();

                // Read the data.
                while ((str = sr.ReadLine()) != null)
                {
                    // Split the line by tabs.
                    string[] arrs = str.Split('\t');

                    // Get the first subject.
                    if (!gotfirst)
                    {
                        gotfirst = true;
                        // The subject is taken from the first data line after the title, and only
                        // that subject's rows are loaded. Unlike the two-argument overload, the
                        // column count is not checked, so a short line throws
                        // IndexOutOfRangeException.
                        firstsubject = arrs[1];
                    }

                    // If this record belongs to the first subject, load it.
                    if (arrs[1] == firstsubject)
                    {
                        // Load all of the needed information.
                        name = arrs[0];
                        n1 = arrs[2];
                        n2 = arrs[3];

                        // Make a new ancestry entry.
                        tmp = new Ancestry_Entry();

                        // Save the data into it.
                        tmp.SNPName = name;
                        tmp.ancestry_name1 = n1;
                        tmp.ancestry_name2 = n2;

                        AncestryData.Add(tmp);
                    }
                }
            }
        }
        #endregion
    }
}
