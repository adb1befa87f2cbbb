namespace WindowsFormsApplication1
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonLoadForm = new System.Windows.Forms.Button();
            this.buttonOpenINI = new System.Windows.Forms.Button();
            this.buttonZoomIn = new System.Windows.Forms.Button();
            this.buttonZoomOut = new System.Windows.Forms.Button();
            this.checkBoxGeneRows = new System.Windows.Forms.CheckBox();
            this.textBoxFind = new System.Windows.Forms.TextBox();
            this.buttonFind = new System.Windows.Forms.Button();
            this.vScrollBarGenes = new System.Windows.Forms.VScrollBar();
            this.linkLabelSNP = new System.Windows.Forms.LinkLabel();
            this.openFileDialogINI = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // buttonLoadForm
            // 
            this.buttonLoadForm.Location = new System.Drawing.Point(10, 10);
            this.buttonLoadForm.Name = "buttonLoadForm";
            this.buttonLoadForm.Size = new System.Drawing.Size(90, 23);
            this.buttonLoadForm.TabIndex = 0;
            this.buttonLoadForm.Text = "Load Data...";
            this.buttonLoadForm.UseVisualStyleBackColor = true;
            this.buttonLoadForm.Click += new System.EventHandler(this.buttonLoadForm_Click);
            // 
            // buttonOpenINI
            // 
            this.buttonOpenINI.Location = new System.Drawing.Point(105, 10);
            this.buttonOpenINI.Name = "buttonOpenINI";
            this.buttonOpenINI.Size = new System.Drawing.Size(90, 23);
            this.buttonOpenINI.TabIndex = 1;
            this.buttonOpenINI.Text = "Open INI...";
            this.buttonOpenINI.UseVisualStyleBackColor = true;
            this.buttonOpenINI.Click += new System.EventHandler(this.buttonOpenINI_Click);
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.Location = new System.Drawing.Point(200, 10);
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Size = new System.Drawing.Size(70, 23);
            this.buttonZoomIn.TabIndex = 2;
            this.buttonZoomIn.Text = "Zoom In";
            this.buttonZoomIn.UseVisualStyleBackColor = true;
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.Location = new System.Drawing.Point(275, 10);
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Size = new System.Drawing.Size(70, 23);
            this.buttonZoomOut.TabIndex = 3;
            this.buttonZoomOut.Text = "Zoom Out";
            this.buttonZoomOut.UseVisualStyleBackColor = true;
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // checkBoxGeneRows
            // 
            this.checkBoxGeneRows.AutoSize = true;
            this.checkBoxGeneRows.Location = new System.Drawing.Point(355, 14);
            this.checkBoxGeneRows.Name = "checkBoxGeneRows";
            this.checkBoxGeneRows.Size = new System.Drawing.Size(110, 17);
            this.checkBoxGeneRows.TabIndex = 4;
            this.checkBoxGeneRows.Text = "One gene per row";
            this.checkBoxGeneRows.UseVisualStyleBackColor = true;
            this.checkBoxGeneRows.CheckedChanged += new System.EventHandler(this.checkBoxGeneRows_CheckedChanged);
            // 
            // textBoxFind
            // 
            this.textBoxFind.Location = new System.Drawing.Point(480, 12);
            this.textBoxFind.Name = "textBoxFind";
            this.textBoxFind.Size = new System.Drawing.Size(150, 20);
            this.textBoxFind.TabIndex = 5;
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(635, 10);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(60, 23);
            this.buttonFind.TabIndex = 6;
            this.buttonFind.Text = "Find";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // vScrollBarGenes
            // 
            this.vScrollBarGenes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBarGenes.Location = new System.Drawing.Point(650, 130);
            this.vScrollBarGenes.Name = "vScrollBarGenes";
            this.vScrollBarGenes.Size = new System.Drawing.Size(17, 420);
            this.vScrollBarGenes.TabIndex = 7;
            this.vScrollBarGenes.ValueChanged += new System.EventHandler(this.vScrollBarGenes_ValueChanged);
            // 
            // linkLabelSNP
            // 
            this.linkLabelSNP.AutoSize = true;
            this.linkLabelSNP.Location = new System.Drawing.Point(100, 66);
            this.linkLabelSNP.Name = "linkLabelSNP";
            this.linkLabelSNP.Size = new System.Drawing.Size(0, 13);
            this.linkLabelSNP.TabIndex = 8;
            // 
            // openFileDialogINI
            // 
            this.openFileDialogINI.Filter = "INI files (*.ini)|*.ini|All files (*.*)|*.*";
            this.openFileDialogINI.RestoreDirectory = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.linkLabelSNP);
            this.Controls.Add(this.vScrollBarGenes);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.textBoxFind);
            this.Controls.Add(this.checkBoxGeneRows);
            this.Controls.Add(this.buttonZoomOut);
            this.Controls.Add(this.buttonZoomIn);
            this.Controls.Add(this.buttonOpenINI);
            this.Controls.Add(this.buttonLoadForm);
            this.Name = "Form1";
            this.Text = "Ancestry Viewer";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonLoadForm;
        private System.Windows.Forms.Button buttonOpenINI;
        private System.Windows.Forms.Button buttonZoomIn;
        private System.Windows.Forms.Button buttonZoomOut;
        private System.Windows.Forms.CheckBox checkBoxGeneRows;
        private System.Windows.Forms.TextBox textBoxFind;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.VScrollBar vScrollBarGenes;
        private System.Windows.Forms.LinkLabel linkLabelSNP;
        private System.Windows.Forms.OpenFileDialog openFileDialogINI;
    }
}
