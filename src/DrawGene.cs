/*
 * Paints the genes that overlap the current ScaleData base window straight onto a Form1, colouring
 * every exon and intron slice by the two ancestry indexes of the transitions covering it. Draw
 * gives each gene its own row and writes its name as plain text. DrawBar gives each GeneBar its
 * own row, so several genes that are far apart can share a line, and it places clickable
 * LinkLabels beside them. Both methods read the window and the pixel mapping from the shared
 * ScaleData and use iStartGene as a scroll offset. They clamp that offset against what is in range
 * before painting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace WindowsFormsApplication1
{
    class DrawGene
    {
        private GenomeData mGenomeData;
        private TransitionList mTransitionData;
        private ScaleData mScale;
        private IndexToColorList mColors;
        private GeneBarList mGeneBarList;
        /// <summary>
        /// Pixel y of the first row's centre line. Rectangles for anc_index1 are drawn above this
        /// line and rectangles for anc_index2 below it.
        /// </summary>
        private int iYStart;
        private int iExonPixelHeight;
        private int iIntronPixelHeight;
        /// <summary>
        /// Vertical step in pixels from one row's centre line to the next.
        /// </summary>
        private int iPixelsBetweenGenes;
        /// <summary>
        /// Maximum number of gene rows Draw paints, starting at iStartGene.
        /// </summary>
        public int iNumberOfGenesToDisplay { get; set; }
        /// <summary>
        /// Gene shown by each LinkLabel, at the same index as in linkLabels. DrawBar appends an
        /// entry with every new label and overwrites entry i when it reuses linkLabels[i].
        /// </summary>
        public List<GeneData> GeneLabelData;
        /// <summary>
        /// Supplied by the caller. DrawBar grows it and adds each new label to the form's controls.
        /// </summary>
        public List<LinkLabel> linkLabels;
        /// <summary>
        /// Index of the first gene (Draw) or gene bar (DrawBar) to paint. Both methods share it, so
        /// the offset carries over between the two modes until the next draw clamps it.
        /// </summary>
        public int iStartGene {get; set;}
        public int iNumberGenesInRange { get; set;}
        private int iNumberGeneBarsInRange;
        private bool bColorAsBar;
        /// <summary>
        /// Maximum number of bar rows DrawBar paints. Draw also uses it in its scroll-reset test.
        /// </summary>
        public int iNumberOfGeneBarsToDisplay { get; set; }

        public DrawGene(GenomeData genome, TransitionList transitions, ScaleData scale, IndexToColorList colors,
                        int y_Start, int exon_height, int intron_height, int pixels_between_genes, int number_genes_to_display, List<LinkLabel> labels) {
            mGenomeData = genome;
            mTransitionData = transitions;
            mColors = colors;
            mScale = scale;
            iYStart = y_Start;
            iExonPixelHeight = exon_height;
            iIntronPixelHeight = intron_height;
            iPixelsBetweenGenes = pixels_between_genes;
            iNumberOfGenesToDisplay = number_genes_to_display;
            iNumberOfGeneBarsToDisplay = number_genes_to_display;
            iStartGene = 0;
            iNumberGenesInRange = 0;
            // Grouping is computed once here from the genome's gene list. A gene joins a bar only
            // if it starts more than 100000 bases after that bar's last gene ends, and nothing in
            // this class rebuilds the grouping later.
            mGeneBarList = new GeneBarList(mGenomeData, 100000);
            bColorAsBar = true;
            GeneLabelData = new List<GeneData>();
            linkLabels = labels;
        }

        /// <summary>
        /// Counts genes overlapping the current window without updating iNumberGenesInRange.
        /// </summary>
        public int NumberOfGenesInRegion() {
            return mGenomeData.GetGenesInRange(mScale.BasePositionStart, mScale.BasePositionEnd).Count;
        }

        /// <summary>
        /// Counts only bars that have at least one gene inside the window, because
        /// GetGeneBarsInRange filters out bars whose genes all fall outside it.
        /// </summary>
        public int NumberOfGeneBarsInRegion() {
            return mGeneBarList.GetGeneBarsInRange(mScale.BasePositionStart, mScale.BasePositionEnd).Count;
        }

        /// <summary>
        /// Draws through CreateGraphics rather than a Paint handler, and disposes the Graphics at
        /// the end. Drawing made this way is not kept when the form repaints itself.
        /// </summary>
        public void Draw(Form1 myForm) {
            HatchBrush colorA, colorB;
            int iNumberOfGenesToDraw;
            Graphics g = myForm.CreateGraphics();
            List<GeneData> genes = mGenomeData.GetGenesInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
            iNumberGenesInRange = genes.Count;
            //Scroll to beginning if less genes in range than can be displayed
            if (iNumberGenesInRange <= iNumberOfGeneBarsToDisplay)
                iStartGene = 0;
            else if (iNumberGenesInRange < iStartGene)
                iStartGene = iNumberGenesInRange;
            // Example: with 12 genes in range, iStartGene 5 and 4 rows, genes 5 to 8 are drawn.
            // With 3 in range, the start resets to 0 and genes 0 to 2 are drawn. A start of 20 is
            // pulled back to 12, which draws nothing.
            iNumberOfGenesToDraw = Math.Min(iStartGene + iNumberOfGenesToDisplay, genes.Count);
            int ycoord = iYStart;
            for (int j = iStartGene; j < iNumberOfGenesToDraw; j++) {
                // Font and brush are made for each gene and disposed at the end of the same
                // iteration.
                Font newFont = new Font("Arial", 10);
                SolidBrush myBrush = new SolidBrush(Color.Black);
                // Name goes at the left edge, 8 pixels above the row's centre line.
                g.DrawString(genes[j].sName, newFont, myBrush, 0f, ycoord - 8);
                List<GeneRegionData> exons = genes[j].GetExonsInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
                List<GeneRegionData> introns = genes[j].GetIntronsInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
                foreach (GeneRegionData regionRec in exons) {
                    // Each exon is split into slices by the transitions overlapping it, so one
                    // exon can show several ancestry colour pairs.
                    List<TransitionInfo> transitions = mTransitionData.GetTransitionsInRange(regionRec.startPosition, regionRec.endPosition);
                    foreach (TransitionInfo transitionRec in transitions) {
                        // Intersects the transition with the exon so a slice never spills past the
                        // exon. A transition over bases 100–500 on an exon over 300–900 gives
                        // 300–500.
                        int base_start = Math.Max(transitionRec.iBaseStart, regionRec.startPosition);
                        int base_end = Math.Min(transitionRec.iBaseEnd, regionRec.endPosition);
                        // The +1 makes the last base's pixel part of the slice. Both ends are then
                        // clipped to the drawing area.
                        int xStart = RectHelper.ClipMin(mScale.PixelBegin, mScale.GetXPixelLocation(base_start));
                        int xEnd = RectHelper.ClipMax(mScale.PixelEnd, mScale.GetXPixelLocation(base_end) + 1);
                        // When both ends land on the same pixel, for example both clipped to
                        // PixelEnd, the slice is widened to one pixel so it stays visible.
                        if (xEnd == xStart)
                            xEnd = xStart + 1;
                        // Strand is shown by hatch direction: Backward genes get an upward hatch
                        // on top and a downward hatch below, and other genes get the reverse.
                        if (genes[j].eStrand == StrandDirection.Backward) {
                            // These exon brushes come from the colour list and are not disposed
                            // here, unlike the intron brushes made below.
                            colorA = mColors.GetUpwardDiagBrush(transitionRec.anc_index1);
                            colorB = mColors.GetDownwardDiagBrush(transitionRec.anc_index2);
                        }
                        else {
                            colorA = mColors.GetDownwardDiagBrush(transitionRec.anc_index1);
                            colorB = mColors.GetUpwardDiagBrush(transitionRec.anc_index2);
                        }
                        // Positive height builds the rectangle above ycoord and negative builds it
                        // below (see MakeRectangle). Exons use iExonPixelHeight, while introns use
                        // iIntronPixelHeight, which tells them apart.
                        Rectangle myRect_up = RectHelper.MakeRectangle(xStart, xEnd, ycoord, iExonPixelHeight);
                        Rectangle myRect_down = RectHelper.MakeRectangle(xStart, xEnd, ycoord, -iExonPixelHeight);
                        g.FillRectangle(colorA, myRect_up);
                        g.FillRectangle(colorB, myRect_down);
                    }
                }
                foreach (GeneRegionData regionRec in introns) {
                    List<TransitionInfo> transitions = mTransitionData.GetTransitionsInRange(regionRec.startPosition, regionRec.endPosition);
                    foreach (TransitionInfo transitionRec in transitions) {
                        int base_start = Math.Max(transitionRec.iBaseStart, regionRec.startPosition);
                        int base_end = Math.Min(transitionRec.iBaseEnd, regionRec.endPosition);
                        int xStart = RectHelper.ClipMin(mScale.PixelBegin, mScale.GetXPixelLocation(base_start));
                        int xEnd = RectHelper.ClipMax(mScale.PixelEnd, mScale.GetXPixelLocation(base_end) + 1);
                        if (xEnd == xStart)
                            xEnd = xStart + 1;

                        if (genes[j].eStrand == StrandDirection.Backward) {
                            // Intron slices use hatch brushes made on the spot with a black
                            // background. Each pair is disposed right after it fills its two
                            // rectangles.
                            colorA = new HatchBrush(HatchStyle.DarkUpwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index1), Color.Black);
                            colorB = new HatchBrush(HatchStyle.DarkDownwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index2), Color.Black);
                        }
                        else {
                            colorA = new HatchBrush(HatchStyle.DarkDownwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index1), Color.Black);
                            colorB = new HatchBrush(HatchStyle.DarkUpwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index2), Color.Black);
                        }
                        Rectangle myRect_up = RectHelper.MakeRectangle(xStart, xEnd, ycoord, iIntronPixelHeight);
                        Rectangle myRect_down = RectHelper.MakeRectangle(xStart, xEnd, ycoord, -iIntronPixelHeight);
                        g.FillRectangle(colorA, myRect_up);
                        g.FillRectangle(colorB, myRect_down);
                        colorA.Dispose();
                        colorB.Dispose();
                    }
                }
                ycoord = ycoord + iPixelsBetweenGenes;
                newFont.Dispose();
                myBrush.Dispose();
            }
            g.Dispose();
        }

        /// <summary>
        /// Every existing label is hidden first. Labels are then reused by index, and only the ones
        /// placed during this call are shown again, so stale labels from an earlier view stay
        /// hidden.
        /// </summary>
        public void DrawBar(Form1 myForm) {
            for (int i = 0; i < linkLabels.Count; i++) {
                linkLabels[i].Visible = false;
            }
            HatchBrush color0, color1;
            Graphics g = myForm.CreateGraphics();
            // Index in linkLabels of the next label to place, which also counts labels placed so
            // far in this call.
            int labelnumber = 0;
            int ycoord = iYStart;
            Rectangle myRect_up;
            Rectangle myRect_down;
            List<GeneBar> geneBars = mGeneBarList.GetGeneBarsInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
            Font newFont = new Font("Arial", 10);
            SolidBrush myBrush = new SolidBrush(Color.Black);
            iNumberGeneBarsInRange = geneBars.Count;
            //Scroll to beginning if less gene bars in range than can be displayed
            if (iNumberGeneBarsInRange <= iNumberOfGeneBarsToDisplay)
                iStartGene = 0;
            if (iNumberGeneBarsInRange < iStartGene)
                iStartGene = iNumberGeneBarsInRange;            
            int iNumberOfGeneBarsToDraw = Math.Min(iStartGene + iNumberOfGeneBarsToDisplay, iNumberGeneBarsInRange);
            for (int i = iStartGene; i < iNumberOfGeneBarsToDraw; i++) {
                // Every gene of the bar that overlaps the window is drawn on this one row.
                List<GeneData> genesList = geneBars[i].GetGenesInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
                

                foreach (GeneData geneRec in genesList) {
                
                    List<GeneRegionData> exons = geneRec.GetExonsInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
                    List<GeneRegionData> introns = geneRec.GetIntronsInRange(mScale.BasePositionStart, mScale.BasePositionEnd);
                    foreach (GeneRegionData regionRec in exons) {
                        List<TransitionInfo> transitions = mTransitionData.GetTransitionsInRange(regionRec.startPosition, regionRec.endPosition);
                        foreach (TransitionInfo transitionRec in transitions) {
                            int base_start = Math.Max(transitionRec.iBaseStart, regionRec.startPosition);
                            int base_end = Math.Min(transitionRec.iBaseEnd, regionRec.endPosition);
                            int xStart = RectHelper.ClipMin(mScale.PixelBegin, mScale.GetXPixelLocation(base_start));
                            int xEnd = RectHelper.ClipMax(mScale.PixelEnd, mScale.GetXPixelLocation(base_end) + 1);
                            if (xEnd == xStart)
                                xEnd = xStart + 1;
                            // Colouring, slicing and strand hatching follow the same rules as in
                            // Draw.
                            if (geneRec.eStrand == StrandDirection.Backward) {
                                color0 = mColors.GetUpwardDiagBrush(transitionRec.anc_index1);
                                color1 = mColors.GetDownwardDiagBrush(transitionRec.anc_index2);
                            }
                            else {
                                color0 = mColors.GetDownwardDiagBrush(transitionRec.anc_index1);
                                color1 = mColors.GetUpwardDiagBrush(transitionRec.anc_index2);
                            }
                            myRect_up = RectHelper.MakeRectangle(xStart, xEnd, ycoord, iExonPixelHeight);
                            myRect_down = RectHelper.MakeRectangle(xStart, xEnd, ycoord, -iExonPixelHeight);
                            g.FillRectangle(color0, myRect_up);
                            g.FillRectangle(color1, myRect_down);
                        }
                    }
                    foreach (GeneRegionData regionRec in introns) {
                        List<TransitionInfo> transitions = mTransitionData.GetTransitionsInRange(regionRec.startPosition, regionRec.endPosition);
                        foreach (TransitionInfo transitionRec in transitions) {
                            int base_start = Math.Max(transitionRec.iBaseStart, regionRec.startPosition);
                            int base_end = Math.Min(transitionRec.iBaseEnd, regionRec.endPosition);
                            int xStart = RectHelper.ClipMin(mScale.PixelBegin, mScale.GetXPixelLocation(base_start));
                            int xEnd = RectHelper.ClipMax(mScale.PixelEnd, mScale.GetXPixelLocation(base_end) + 1);
                            if (xEnd == xStart)
                                xEnd = xStart + 1;

                            if (geneRec.eStrand == StrandDirection.Backward) {
                                color0 = new HatchBrush(HatchStyle.DarkUpwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index1), Color.Black);
                                color1 = new HatchBrush(HatchStyle.DarkDownwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index2), Color.Black);
                            }
                            else {
                                color0 = new HatchBrush(HatchStyle.DarkDownwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index1), Color.Black);
                                color1 = new HatchBrush(HatchStyle.DarkUpwardDiagonal, mColors.GetColorFromIndex(transitionRec.anc_index2), Color.Black);
                            }
                            myRect_up = RectHelper.MakeRectangle(xStart, xEnd, ycoord, iIntronPixelHeight);
                            myRect_down = RectHelper.MakeRectangle(xStart, xEnd, ycoord, -iIntronPixelHeight);
                            g.FillRectangle(color0, myRect_up);
                            g.FillRectangle(color1, myRect_down);
                            color0.Dispose();
                            color1.Dispose();
                        }
                    }
                    // Labels are only placed at or above this pixels-per-base scale.
                    if (mScale.PixelsPerBase >= .001) {
                        // Label is placed to the left of the gene start, allowing 10 pixels per
                        // name character. Example: a 5-character name on a gene starting at pixel
                        // 400 gives 350. If the gene starts left of PixelBegin, the position is
                        // PixelBegin minus 50 instead.
                        int xPosit = Math.Max(mScale.GetXPixelLocation(geneRec.iStart_pos)-geneRec.sName.Length*10,mScale.PixelBegin-geneRec.sName.Length*10);
                        // No label exists yet at this index, so one is created, wired to the
                        // form's click handler and added to the form and to both lists.
                        if (linkLabels.Count <= labelnumber) {
                            LinkLabel newLabel = new LinkLabel();
                            newLabel.Visible = true;
                            newLabel.Click += new System.EventHandler(myForm.GeneLabel_Click);
                            newLabel.Text = geneRec.sName;
                            newLabel.Location = new Point(xPosit, ycoord - 8);
                            newLabel.AutoSize = true;
                            linkLabels.Add(newLabel);
                            myForm.Controls.Add(newLabel);
                            GeneLabelData.Add(geneRec);
                        }
                        else {
                            LinkLabel moveLabel = linkLabels[labelnumber];
                            moveLabel.Text = geneRec.sName;
                            // Point is a struct, so the changed copy has to be assigned back to
                            // Location to move the label.
                            Point p = linkLabels[labelnumber].Location;
                            p.X = xPosit;
                            p.Y = ycoord - 8;
                            linkLabels[labelnumber].Location = p;
                            linkLabels[labelnumber].Visible = true;
                            // Keeps this index pointing at the gene now shown by the reused label.
                            GeneLabelData[labelnumber] = geneRec;
                        }
                        labelnumber++;
                    }
                }
                // Advances once per bar, not once per gene.
                ycoord = ycoord + iPixelsBetweenGenes;
            }
            newFont.Dispose();
            myBrush.Dispose();
            g.Dispose();
        }

    }
}
