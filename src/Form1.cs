using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The viewer: draws one chromosome's ancestry line, its genes hatched in their ancestries'
    /// colours, a legend and the SNP names in view. LoadForm or an INI file chooses the data.
    /// </summary>
    public partial class Form1 : Form
    {
        private LoadForm mLoadForm;
        private AncestrySwitchInfo mAncestryInfo;
        private TransitionList mTransitionList;
        private ScaleData mScale;
        private IndexToColorList mColors;
        private DrawTransitionLine mDrawTransitionLine;
        private DrawGene mDrawGene;
        private DisplaySNPName mDisplaySNPName;
        private List<LinkLabel> geneLabels = new List<LinkLabel>();
        private Font mSNPFont = new Font("Arial", 7);
        private int iDragBase;
        private bool bDrawing;

        public Form1()
        {
            InitializeComponent();
            // An empty view until data is loaded, so every control works from the start.
            ShowData(new AncestrySwitchInfo());
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            buttonLoadForm_Click(sender, e);
        }

        private void buttonLoadForm_Click(object sender, EventArgs e)
        {
            // One LoadForm is kept, so its choices and its polling thread last between openings.
            if (mLoadForm == null)
                mLoadForm = new LoadForm();
            if (mLoadForm.ShowDialog(this) == DialogResult.OK)
                ShowData(new AncestrySwitchInfo(mLoadForm.sSNPFile, mLoadForm.sGeneFile, mLoadForm.sCHR, mLoadForm.sGENEANCFile));
        }

        private void buttonOpenINI_Click(object sender, EventArgs e)
        {
            if (openFileDialogINI.ShowDialog(this) == DialogResult.OK)
                OpenINIFile(openFileDialogINI.FileName);
        }

        internal void OpenINIFile(string filename)
        {
            AncestrySwitchInfo info = new AncestrySwitchInfo();
            info.LoadINIFile(filename);
            // LoadINIFile matches the SNPs only when every file loaded; otherwise it has shown its
            // message, and the view that is there stays.
            if (info.AncestryData.Count == 0 || info.AncestryData[0].SNPEntry == null)
                return;
            info.CreateAncestryIndexes();
            info.OrderTransitions();
            ShowData(info);
        }

        private void ShowData(AncestrySwitchInfo info)
        {
            mAncestryInfo = info;
            mTransitionList = new TransitionList(info);
            mScale = new ScaleData(this);
            mColors = new IndexToColorList();
            mDrawTransitionLine = new DrawTransitionLine(mTransitionList, mScale, mColors, 100, 10, true);
            // A new DrawGene starts with no label data, so the labels of the last view go.
            foreach (LinkLabel label in geneLabels)
                Controls.Remove(label);
            geneLabels = new List<LinkLabel>();
            // The gene rows start below the SNP names, which take one line per character.
            int yStart = 122 + info.mSNPList.iMaxNameLength * mSNPFont.Height + 20;
            mDrawGene = new DrawGene(info.mGenome, mTransitionList, mScale, mColors, yStart, 8, 3, 30, (ClientSize.Height - yStart) / 30, geneLabels);
            mDisplaySNPName = new DisplaySNPName(66, mScale, linkLabelSNP);
            vScrollBarGenes.Value = 0;
            Invalidate();
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            // DrawBar hides and shows the gene labels, which repaints their area, during the drawing
            // and after it; the labels cover that area, and drawing for it would start it again.
            Rectangle labelArea = Rectangle.Empty;
            foreach (LinkLabel label in geneLabels)
                if (label.Visible)
                    labelArea = labelArea.IsEmpty ? label.Bounds : Rectangle.Union(labelArea, label.Bounds);
            if (bDrawing || labelArea.Contains(e.ClipRectangle))
                return;
            bDrawing = true;
            mDrawTransitionLine.Draw(this);
            // The scroll bar spans the rows in view, in whichever layout is on.
            int rows = checkBoxGeneRows.Checked ? mDrawGene.NumberOfGenesInRegion() : mDrawGene.NumberOfGeneBarsInRegion();
            vScrollBarGenes.Maximum = Math.Max(0, rows - 1);
            vScrollBarGenes.LargeChange = Math.Max(1, mDrawGene.iNumberOfGenesToDisplay);
            if (checkBoxGeneRows.Checked)
            {
                foreach (LinkLabel label in geneLabels)
                    label.Visible = false;
                mDrawGene.Draw(this);
            }
            else
                mDrawGene.DrawBar(this);
            // The legend: each ancestry name beside its colour.
            for (int k = 0; k <= mTransitionList.iMaxIndex; k++)
            {
                e.Graphics.FillRectangle(mColors.GetSolidBrush(k), 100 + k * 110, 42, 12, 12);
                e.Graphics.DrawRectangle(Pens.Black, 100 + k * 110, 42, 12, 12);
                e.Graphics.DrawString(mAncestryInfo.AncestryNames[k], Font, Brushes.Black, 115 + k * 110, 41);
            }
            int lastNameX = int.MinValue / 2;
            foreach (SNPData snp in mAncestryInfo.mSNPList.GetSNPsInRange(mScale.BasePositionStart, mScale.BasePositionEnd))
            {
                int x = mScale.GetXPixelLocation(snp.iPosition);
                e.Graphics.DrawLine(Pens.Black, x, 112, x, 120);
                // A name is drawn only where it has room beside the last name drawn.
                if (x - lastNameX >= mSNPFont.Height)
                {
                    e.Graphics.DrawString(snp.sVertName, mSNPFont, Brushes.Black, x - 5, 122);
                    lastNameX = x;
                }
            }
            mDisplaySNPName.Draw(this);
            bDrawing = false;
        }

        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            mScale.ChangeZoom(Math.Min(mScale.PixelsPerBase * 2, mScale.MaxZoom));
            Invalidate();
        }

        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            mScale.ChangeZoom(mScale.PixelsPerBase / 2);
            Invalidate();
        }

        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            iDragBase = mScale.GetBaseFromXPixel(e.X);
        }

        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // The base taken at the mouse press stays under the pointer.
            mScale.ChangeBasePositionStart(mScale.BasePositionStart + iDragBase - mScale.GetBaseFromXPixel(e.X));
            Invalidate();
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // The layout inside InitializeComponent resizes the form before any scale exists.
            if (mScale == null)
                return;
            mScale.ChangeScreenSize(ClientSize.Height, Width);
            Invalidate();
        }

        private void vScrollBarGenes_ValueChanged(object sender, EventArgs e)
        {
            mDrawGene.iStartGene = vScrollBarGenes.Value;
            Invalidate();
        }

        private void checkBoxGeneRows_CheckedChanged(object sender, EventArgs e)
        {
            vScrollBarGenes.Value = 0;
            Invalidate();
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            string text = textBoxFind.Text.Trim();
            GeneData gene = mAncestryInfo.mGenome.GetGeneByName(text);
            SNPData snp = mAncestryInfo.mSNPList.FindSNPbyName(text);
            int position;
            if (gene != null)
                ZoomToGene(gene);
            else if (snp != null)
            {
                mScale.ChangeBasePositionCenter(snp.iPosition);
                mDisplaySNPName.SetCurrentSNP(snp);
            }
            else if (int.TryParse(text, out position))
                mScale.ChangeBasePositionCenter(position);
            else
                MessageBox.Show(text + " was not found.");
            Invalidate();
        }

        public void GeneLabel_Click(object sender, EventArgs e)
        {
            // GeneLabelData is index-aligned with the labels, so a label's index names its gene.
            ZoomToGene(mDrawGene.GeneLabelData[geneLabels.IndexOf((LinkLabel)sender)]);
            Invalidate();
        }

        private void ZoomToGene(GeneData gene)
        {
            // The gene fills the track, and the view is centred on it.
            mScale.ChangeZoom(Math.Min((float)(mScale.PixelEnd - mScale.PixelBegin) / (gene.iEnd_pos - gene.iStart_pos + 1), mScale.MaxZoom));
            mScale.ChangeBasePositionCenter((gene.iStart_pos + gene.iEnd_pos) / 2);
        }
    }
}
