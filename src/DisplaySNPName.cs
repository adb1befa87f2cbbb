/*
 * Shows the chosen SNP's name as a link label at a fixed vertical offset, with its x pixel
 * position taken from the shared scale. Draw only moves the label after SetCurrentSNP has set
 * Visible, so the label follows scale changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WindowsFormsApplication1
{
    class DisplaySNPName
    {
        private SNPData mCurrentSNP = null;
        private int iYPosition = 0;
        public bool Visible { get; set; } = false;
        private ScaleData mScale = null;
        private LinkLabel linkLabelSNP = null;
        public String htmlLink = "";

        public DisplaySNPName(int y_position,  
		              ScaleData scale,
                              LinkLabel SNPLabel)
        {
            mCurrentSNP = null;
            Visible = false;
            mScale = scale;
            iYPosition = y_position;
            linkLabelSNP = SNPLabel;

            // The label stays hidden until a SNP is set.
            linkLabelSNP.Visible = false;
            htmlLink = "";
        }

        public void SetCurrentSNP(SNPData newSNP)
        {
            mCurrentSNP = newSNP;
            linkLabelSNP.Visible = true;
            // A newly chosen SNP's link shows as unvisited.
            linkLabelSNP.LinkVisited = false;
            linkLabelSNP.Text = newSNP.sName;
            linkLabelSNP.Location = new
                Point(mScale.GetXPixelLocation(mCurrentSNP.iPosition), iYPosition);

            htmlLink = "www.foo.com";
            Visible = true;
        }

        public void Draw(Form1 myForm)
        {
            // This guard keeps Draw from reading mCurrentSNP while it is still null.
            if (Visible == true)
                linkLabelSNP.Location = new
                Point(mScale.GetXPixelLocation(mCurrentSNP.iPosition), iYPosition);
        }
    }
}
