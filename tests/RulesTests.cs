/*
 * Checks the data rules under the viewer on small hand-built inputs: how ancestry entries become
 * runs, how genes pack into bars, how SNP names are matched against a map file, how ancestry pairs
 * keep their sides, and what LoadINIFile reports when a key is missing. Only the SNP and INI tests
 * read files, from the folder Ui copies in.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace WindowsFormsApplication1
{
    public class RulesTests
    {
        static Ancestry_Entry Entry(string snp, int position, string ancestry1, string ancestry2)
        {
            return new Ancestry_Entry { SNPName = snp, SNPEntry = new SNPData(snp, position, 'A', 'G'), ancestry_name1 = ancestry1, ancestry_name2 = ancestry2 };
        }

        /// <summary>
        /// Gives every entry its ancestry indexes, as OpenINIFile does before ordering.
        /// </summary>
        static AncestrySwitchInfo Indexed(params Ancestry_Entry[] entries)
        {
            AncestrySwitchInfo info = new AncestrySwitchInfo();
            info.AncestryData.AddRange(entries);
            info.CreateAncestryIndexes();
            return info;
        }

        [Fact]
        public void TransitionListMergesEachRunOfOnePairAndEndsItBeforeTheNext()
        {
            // The runs come out as 0–99, 100–299 (s1 and s2 merged), 300–399 and 400–247000000: a
            // first run covers the bases before s1, each run ends one base before the next starts,
            // and the last reaches 247000000. C's index 2 is the highest, so iMaxIndex is 2; with
            // no entries it is -1.
            TransitionList runs = new TransitionList(Indexed(
                Entry("s1", 100, "A", "B"), Entry("s2", 200, "A", "B"), Entry("s3", 300, "C", "C"), Entry("s4", 400, "A", "B")));
            Assert.Equal(new[] { 0, 100, 300, 400 }, runs.lTransitions.Select(t => t.iBaseStart));
            Assert.Equal(new[] { 99, 299, 399, 247000000 }, runs.lTransitions.Select(t => t.iBaseEnd));
            Assert.Equal(new[] { 0, 0, 2, 0 }, runs.lTransitions.Select(t => t.anc_index1));
            Assert.Equal(2, runs.iMaxIndex);
            // 150 to 301 lies inside the run from 100 and just reaches into the one from 300.
            Assert.Equal(new[] { 100, 300 }, runs.GetTransitionsInRange(150, 301).Select(t => t.iBaseStart));
            Assert.Equal(-1, new TransitionList(new AncestrySwitchInfo()).iMaxIndex);
        }

        [Fact]
        public void GeneBarListPacksFirstFitKeepingTheGapAndSkipsBarsWithNothingInRange()
        {
            GenomeData genome = new GenomeData();
            List<GeneRegionData> exons = new List<GeneRegionData>();
            genome.GetGeneList().Add(new GeneData("G1", 1, StrandDirection.Forward, 100000, 150000, exons, ""));
            genome.GetGeneList().Add(new GeneData("G3", 3, StrandDirection.Forward, 250000, 255000, exons, ""));
            genome.GetGeneList().Add(new GeneData("G2", 2, StrandDirection.Forward, 250001, 260000, exons, ""));
            // With a gap of 100000, G3 starts exactly 100000 after G1 ends and opens a second bar,
            // while G2, one base later, fits on bar 0 beside G1.
            GeneBarList bars = new GeneBarList(genome, 100000);
            Assert.Equal(new[] { "G1", "G2" }, bars.GetGeneBar(0).GetGenesInRange(0, 1000000).Select(g => g.sName));
            Assert.Equal(new[] { "G3" }, bars.GetGeneBar(1).GetGenesInRange(0, 1000000).Select(g => g.sName));
            // No gene covers 160000 to 240000, so no bar is returned; 252000 to 253000 lies inside
            // both G2 and G3, one on each bar.
            Assert.Empty(bars.GetGeneBarsInRange(160000, 240000));
            Assert.Equal(2, bars.GetGeneBarsInRange(252000, 253000).Count);
        }

        [Fact]
        public void GetSNPEntriesKeepsTheSnpsFoundInMapOrderAndDropsTheRest()
        {
            Ui.DataFolder();
            AncestrySwitchInfo info = new AncestrySwitchInfo();
            info.mSNPList.LoadSNPs("chr1.reference.snps");
            // The entries come in with position 0; GetSNPEntries gives the matched ones the map
            // file's SNPData and drops rs1001 and rsX, leaving the rest in their own order.
            info.AncestryData.AddRange(new[] { Entry("rs1003", 0, "A", "B"), Entry("rs1001", 0, "A", "B"), Entry("rsX", 0, "A", "B"), Entry("rs1002", 0, "A", "B") });
            info.GetSNPEntries();
            Assert.Equal(new[] { "rs1003", "rs1002" }, info.AncestryData.Select(a => a.SNPName));
            Assert.Equal(new[] { 5900000, 5650000 }, info.AncestryData.Select(a => a.SNPEntry.iPosition));
        }

        [Fact]
        public void OrderTransitionsKeepsEachAncestryOnItsSide()
        {
            // s2 and s5 come as B,A and are flipped to A,B; s4 comes as B,C and becomes C,B, so B
            // stays second as in s1 and s2, and C first as in s3. ancestry_index1 follows the
            // name: 0 for A, 2 for C.
            AncestrySwitchInfo info = Indexed(Entry("s1", 1, "A", "B"), Entry("s2", 2, "B", "A"), Entry("s3", 3, "C", "C"), Entry("s4", 4, "B", "C"), Entry("s5", 5, "B", "A"));
            info.OrderTransitions();
            Assert.Equal(new[] { "A", "A", "C", "C", "A" }, info.AncestryData.Select(a => a.ancestry_name1));
            Assert.Equal(new[] { "B", "B", "C", "B", "B" }, info.AncestryData.Select(a => a.ancestry_name2));
            Assert.Equal(new[] { 0, 0, 2, 2, 0 }, info.AncestryData.Select(a => a.ancestry_index1));
        }

        /// <summary>
        /// Each row blanks one key by turning it into "#"; the expected messages, in order, are
        /// split at '|'. A missing CHRNum gives three, since the gene file then cannot load.
        /// </summary>
        [Theory]
        [InlineData("CHRNum", "ERROR: Attempted to load gene file before getting a Chromosone number!|ERROR: No Chromosone chosen in ini file!|ERROR: No GENE file found in ini file!")]
        [InlineData("ANCFile", "ERROR: No ANC file found in ini file!")]
        [InlineData("SNPFile", "ERROR: No SNP file found in ini file!")]
        public void LoadINIFileNamesWhatTheFileLacksAndMatchesNothing(string missing, string messages)
        {
            Ui.Run(() =>
            {
                Ui.DataFolder();
                string ini = "CHRNum\t1\nSNPFile\tchr1.reference.snps\nANCFile\tchr1.genesample.ANC\nGeneFile\tCCDS.20090327.txt\n";
                File.WriteAllText("view.ini", ini.Replace(missing + "\t", "#\t"));
                AncestrySwitchInfo info = new AncestrySwitchInfo();
                info.LoadINIFile("view.ini");
                Assert.Equal(messages.Split('|'), Ui.Messages);
                // After any error no SNP is matched, which is the case OpenINIFile checks for
                // before it shows data.
                Assert.All(info.AncestryData, a => Assert.Null(a.SNPEntry));
            });
        }
    }
}
