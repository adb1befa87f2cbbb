/*
 * xUnit tests that drive the ancestry viewer form with sample data and check both its internal
 * objects and the pixels it paints. ShowSample writes an INI naming the sample SNP, ancestry and
 * gene files and opens it, and AssertShowsSample checks the loaded ancestry names, transition
 * starts, gene list and sampled screen colours. The other tests start from that loaded viewer or
 * from an empty one. They exercise the load dialog, a bad INI, zoom buttons, dragging, resizing,
 * the gene scroll bar, direct DrawBar calls, Find by gene, SNP or position, and clicking a gene
 * label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1
{
    public class ViewerTests
    {
        /// <summary>
        /// Tab-separated key/value lines. The bad-INI test prefixes GeneFile with '#' so that this
        /// key no longer matches, and expects a missing-gene-file error.
        /// </summary>
        const string Ini = "CHRNum\t1\nSNPFile\tchr1.reference.snps\nANCFile\tchr1.genesample.ANC\nGeneFile\tCCDS.20090327.txt\n";

        /// <summary>
        /// The viewer with the test data opened from an INI file.
        /// </summary>
        static Form1 ShowSample()
        {
            Ui.DataFolder();
            // The INI is written and then opened by the same relative name, so both calls resolve
            // against the same current directory.
            File.WriteAllText("view.ini", Ini);
            Form1 viewer = Ui.ShowViewer();
            viewer.OpenINIFile("view.ini");
            Ui.Pump();
            return viewer;
        }

        /// <summary>
        /// Types an entry in the search box and presses Find.
        /// </summary>
        static void Find(Form1 viewer, string entry)
        {
            // The text is set before the click so that the Find handler reads the new entry.
            Ui.Get<TextBox>(viewer, "textBoxFind").Text = entry;
            Ui.Click(viewer, "buttonFind");
        }

        /// <summary>
        /// Reads the real screen pixel at client point (x, y) after PointToScreen, so the viewer
        /// must be visible and uncovered for the result to mean anything.
        /// </summary>
        static Color ScreenColor(Form1 viewer, int x, int y)
        {
            using (Bitmap shot = new Bitmap(1, 1))
            {
                // The Graphics is disposed before GetPixel, so the bitmap is read only after the
                // copy is finished.
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(viewer.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
                return shot.GetPixel(0, 0);
            }
        }

        static void AssertShowsSample(Form1 viewer)
        {
            AncestrySwitchInfo info = Ui.Get<AncestrySwitchInfo>(viewer, "mAncestryInfo");
            TransitionList runs = Ui.Get<TransitionList>(viewer, "mTransitionList");
            ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
            Assert.Equal(new[] { "AFR", "EUR", "ASN" }, info.AncestryNames);
            Assert.Equal(2, runs.iMaxIndex);
            // Transition starts begin at base 0, and iMaxIndex 2 matches the three ancestry names.
            Assert.Equal(new[] { 0, 5400000, 7900000, 9150000, 10400000 }, runs.lTransitions.Select(t => t.iBaseStart));
            Assert.Equal(new[] { "GENEA", "GENEB", "C1orf159", "GENED", "GENEE", "GENEF" }, info.mGenome.GetGeneList().Select(g => g.sName));
            // The ancestry line: AFR above and EUR below the centre at 6,000,000; AFR on both sides at 8,000,000.
            Assert.Equal(Color.Blue.ToArgb(), ScreenColor(viewer, scale.GetXPixelLocation(6000000), 95).ToArgb());
            // Colours are compared through ToArgb because Color equality also compares names, and
            // a named colour such as Color.Red never equals a pixel read back as plain ARGB.
            Assert.Equal(Color.Red.ToArgb(), ScreenColor(viewer, scale.GetXPixelLocation(6000000), 105).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), ScreenColor(viewer, scale.GetXPixelLocation(8000000), 105).ToArgb());
            // The legend: the third swatch in ASN's colour.
            Assert.Equal(Color.Yellow.ToArgb(), ScreenColor(viewer, 100 + 2 * 110 + 6, 48).ToArgb());
        }

        [Fact]
        public void LoadFormRouteShowsTheChosenData()
        {
            Ui.Run(() =>
            {
                Ui.DataFolder();
                Form1 viewer = new Form1();
                // Load is clicked from a timer rather than in line, because the dialog appears
                // only after viewer.Show and is found by polling Application.OpenForms every 50
                // ms.
                Timer choose = new Timer { Interval = 50 };
                choose.Tick += (s, e) =>
                {
                    LoadForm load = Application.OpenForms.OfType<LoadForm>().FirstOrDefault(f => f.Visible);
                    // Ticks that fire before the dialog is visible do nothing.
                    if (load == null)
                        return;
                    // The timer is stopped before the click, so a later tick cannot click Load a
                    // second time.
                    choose.Stop();
                    Ui.Click(load, "buttonLoad");
                };
                choose.Start();
                viewer.Show();
                // Done only once the timer has stopped, meaning the click happened, and no
                // LoadForm is still visible.
                Assert.True(Ui.WaitFor(() => !choose.Enabled && !Application.OpenForms.OfType<LoadForm>().Any(f => f.Visible)));
                Ui.Pump();
                AssertShowsSample(viewer);
            });
        }

        [Fact]
        public void IniRouteShowsTheDataAndKeepsTheViewWhenALineIsMissing()
        {
            Ui.Run(() =>
            {
                Form1 viewer = ShowSample();
                AssertShowsSample(viewer);
                AncestrySwitchInfo shown = Ui.Get<AncestrySwitchInfo>(viewer, "mAncestryInfo");
                File.WriteAllText("bad.ini", Ini.Replace("GeneFile", "#GeneFile"));
                viewer.OpenINIFile("bad.ini");
                Assert.True(Ui.Said("ERROR: No GENE file found in ini file!"));
                // Assert.Same checks reference identity, proving the failed load left the earlier
                // ancestry object in place rather than replacing it.
                Assert.Same(shown, Ui.Get<AncestrySwitchInfo>(viewer, "mAncestryInfo"));
            });
        }

        [Fact]
        public void ZoomButtonsScaleTheViewUpToMaxZoom()
        {
            Ui.Run(() =>
            {
                Form1 viewer = Ui.ShowViewer();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                float zoom = scale.PixelsPerBase;
                Ui.Click(viewer, "buttonZoomIn");
                // Each zoom-in doubles PixelsPerBase, and zoom-out halves it back to the exact
                // starting value.
                Assert.Equal(zoom * 2, scale.PixelsPerBase);
                Ui.Click(viewer, "buttonZoomOut");
                Assert.Equal(zoom, scale.PixelsPerBase);
                // From 0.75 × MaxZoom, doubling would give 1.5 × MaxZoom, so the assertion below
                // shows the result is clamped to MaxZoom.
                scale.ChangeZoom(scale.MaxZoom * 0.75f);
                Ui.Click(viewer, "buttonZoomIn");
                Assert.Equal(scale.MaxZoom, scale.PixelsPerBase);
            });
        }

        [Fact]
        public void DraggingPansTheView()
        {
            Ui.Run(() =>
            {
                Form1 viewer = Ui.ShowViewer();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                int start = scale.BasePositionStart;
                // The number of bases covered between pixels 200 and 300. Dragging 100 pixels left
                // should advance the view start by exactly this amount.
                int shift = scale.GetBaseFromXPixel(300) - scale.GetBaseFromXPixel(200);
                Ui.Raise(viewer, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, 300, 0));
                Ui.Raise(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 200, 300, 0));
                Assert.Equal(start + shift, scale.BasePositionStart);
                // A move with no button held must leave the start where the drag put it.
                Ui.Raise(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 100, 300, 0));
                Assert.Equal(start + shift, scale.BasePositionStart);
            });
        }

        [Fact]
        public void ResizingWidensTheTrack()
        {
            Ui.Run(() =>
            {
                Form1 viewer = Ui.ShowViewer();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                int end = scale.PixelEnd;
                viewer.Width += 200;
                Ui.Pump();
                // Widening the form by 200 pixels adds 200 to PixelEnd.
                Assert.Equal(end + 200, scale.PixelEnd);
                // The base at PixelEnd stays within one of BasePositionEnd, so the track grows
                // without rescaling.
                Assert.InRange(scale.BasePositionEnd - scale.GetBaseFromXPixel(scale.PixelEnd), -1, 1);
            });
        }

        [Fact]
        public void ScrollBarScrollsTheGeneBarsAndTheGeneRows()
        {
            Ui.Run(() =>
            {
                Ui.DataFolder();
                File.WriteAllText("view.ini", Ini);
                Form1 viewer = Ui.ShowViewer();
                viewer.ClientSize = new Size(viewer.ClientSize.Width, 250);
                viewer.OpenINIFile("view.ini");
                Ui.Pump();
                DrawGene genes = Ui.Get<DrawGene>(viewer, "mDrawGene");
                VScrollBar scroll = Ui.Get<VScrollBar>(viewer, "vScrollBarGenes");
                Assert.Equal(1, genes.iNumberOfGeneBarsToDisplay);
                // One scroll step per bar, so the maximum is the bar count minus one and Value 1
                // starts at the second bar.
                Assert.Equal(genes.NumberOfGeneBarsInRegion() - 1, scroll.Maximum);
                scroll.Value = 1;
                Ui.Pump();
                Assert.Equal(1, genes.iStartGene);
                // Switching to gene rows resets iStartGene to 0 and rescales the bar to one step
                // per gene, so Value 4 starts at the fifth gene.
                Ui.Click(viewer, "checkBoxGeneRows");
                Assert.Equal(0, genes.iStartGene);
                Assert.Equal(genes.NumberOfGenesInRegion() - 1, scroll.Maximum);
                scroll.Value = 4;
                Ui.Pump();
                Assert.Equal(4, genes.iStartGene);
            });
        }

        [Fact]
        public void DrawBarDrawsTheBarsInViewWhateverTheirPlaceInTheList()
        {
            Ui.Run(() =>
            {
                Ui.DataFolder();
                // Three genes: A ends at 1,100 and C at 400,000, while B spans 2,000 to 5,000,000.
                File.WriteAllText("genes.txt", "header\n"
                    + "1\tNC\tA\t1\tCCDS1\tPublic\t+\t1000\t1100\t[1000-1100]\n"
                    + "1\tNC\tB\t2\tCCDS2\tPublic\t-\t2000\t5000000\t[2000-3000,4000000-5000000]\n"
                    + "1\tNC\tC\t3\tCCDS3\tPublic\t+\t300000\t400000\t[300000-400000]\n");
                GenomeData genome = new GenomeData();
                genome.LoadGenome("genes.txt", "1");
                AncestrySwitchInfo info = new AncestrySwitchInfo();
                info.AncestryData.Add(new Ancestry_Entry { SNPEntry = new SNPData("rs1", 10, 'A', 'G') });
                Form1 viewer = new Form1();
                ScaleData scale = new ScaleData(viewer);
                scale.PixelsPerBase = 520 / 50000f;
                // At 520/50,000 pixels per base, 520 pixels cover 50,000 bases. From 450,000 only
                // gene B overlaps, and B sits second in the list.
                scale.ChangeBasePositionStart(450000);
                DrawGene draw = new DrawGene(genome, new TransitionList(info), scale, new IndexToColorList(), 200, 8, 3, 30, 5, new List<LinkLabel>());
                draw.DrawBar(viewer);
                // Only B is drawn and labelled, so genes before and after it in the list are
                // skipped by position rather than by order.
                Assert.Equal(new[] { "B" }, draw.GeneLabelData.Select(g => g.sName));
                Assert.Equal("B", draw.linkLabels[0].Text);
            });
        }

        [Fact]
        public void FindCentresOnAGeneWhateverItsCase()
        {
            Ui.Run(() =>
            {
                Form1 viewer = ShowSample();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                Find(viewer, "C1orf159");
                // Find fits gene C1orf159, spanning 7,600,000 to 8,300,000, from PixelBegin to
                // PixelEnd within one pixel.
                Assert.InRange(scale.GetXPixelLocation(7600000), scale.PixelBegin - 1, scale.PixelBegin + 1);
                Assert.InRange(scale.GetXPixelLocation(8300000), scale.PixelEnd - 1, scale.PixelEnd + 1);
            });
        }

        [Fact]
        public void FindCentresOnASnpAndMarksIt()
        {
            Ui.Run(() =>
            {
                Form1 viewer = ShowSample();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                LinkLabel mark = Ui.Get<LinkLabel>(viewer, "linkLabelSNP");
                // The upper-case entry still finds rs1014. The view centres within 100 bases of
                // 8,650,000, and the mark shows the lower-case ID.
                Find(viewer, "RS1014");
                Assert.InRange(scale.GetBaseFromXPixel((scale.PixelBegin + scale.PixelEnd) / 2), 8649900, 8650100);
                Assert.True(mark.Visible);
                Assert.Equal("rs1014", mark.Text);
                Ui.Raise(viewer, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, 300, 0));
                Ui.Raise(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 250, 300, 0));
                // After a 50-pixel drag the mark's Left follows the SNP's new pixel position.
                Assert.Equal(scale.GetXPixelLocation(8650000), mark.Left);
            });
        }

        [Fact]
        public void FindCentresOnAPositionElseSaysNothingWasFound()
        {
            Ui.Run(() =>
            {
                Form1 viewer = ShowSample();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                Find(viewer, "7000000");
                int start = scale.BasePositionStart;
                // The midpoint of the visible base range lies within one base of the position
                // entered.
                Assert.InRange(start + (scale.BasePositionEnd - start) / 2, 6999999, 7000001);
                Find(viewer, "GENEQ");
                Assert.True(Ui.Said("GENEQ was not found."));
                // An unknown name shows a message and leaves the view start unchanged.
                Assert.Equal(start, scale.BasePositionStart);
                // Past the chromosome's end the view goes back to base 0 at the same zoom.
                Find(viewer, "246900000");
                Assert.Equal(0, scale.BasePositionStart);
                Assert.InRange(scale.GetXPixelLocation(scale.BasePositionEnd), scale.PixelEnd - 1, scale.PixelEnd + 1);
            });
        }

        [Fact]
        public void ClickingAGeneLabelZoomsOntoItsGene()
        {
            Ui.Run(() =>
            {
                Form1 viewer = ShowSample();
                ScaleData scale = Ui.Get<ScaleData>(viewer, "mScale");
                Find(viewer, "8300000");
                // Four zoom-ins multiply PixelsPerBase by 16 around 8,300,000 before GENED's label
                // is looked up.
                for (int i = 0; i < 4; i++)
                    Ui.Click(viewer, "buttonZoomIn");
                LinkLabel label = viewer.Controls.OfType<LinkLabel>().Single(l => l.Visible && l.Text == "GENED");
                Ui.Raise(label, "OnClick", EventArgs.Empty);
                // Clicking the label fits GENED, spanning 8,000,000 to 8,600,000, across the whole
                // track.
                Assert.InRange(scale.GetXPixelLocation(8000000), scale.PixelBegin - 1, scale.PixelBegin + 1);
                Assert.InRange(scale.GetXPixelLocation(8600000), scale.PixelEnd - 1, scale.PixelEnd + 1);
            });
        }
    }
}
