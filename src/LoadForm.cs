/*
 * A Windows Forms dialog that gathers input files and options, either to launch the external
 * GEDI-ADMX program through cmd.exe or to confirm a gene, SNP and ANC file set for the viewer and
 * close with DialogResult.OK. The constructor presets paths under the current directory and sets
 * each selection flag only when that file exists; the file-picker and option handlers then update
 * the same path fields and flags. A thread started in the constructor polls once a second and
 * marshals checkAndEnableFiles and checkGEDI_ADMXProcess onto the form's thread. Both read the
 * shared path fields, so the view and load buttons follow the files on disk. btnRunGEDIADMX_Click
 * deletes stale outputs, starts the process and sets bRunningGEDI_ADMX, which the poller clears
 * once that process has exited.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace WindowsFormsApplication1
{
    public partial class LoadForm : Form
    {
        public LoadForm()
        {
            InitializeComponent();
            // Flanking defaults to 10 and founders to 7; these texts go into the -flanking and
            // -nr_founders arguments exactly as shown. Flanking stays hidden until an IMP SNP file
            // is chosen in btnImp_SNP_Click.
            cboFlanking.Text = "10";
            cboNr_Founders.Text = "7";
            cboFlanking.Visible = false;

            // The general dialog is shared by every GEDI-ADMX input picker and the exclusion
            // pickers, so it accepts any file type; RestoreDirectory puts the working directory
            // back after browsing, which matters because default paths and GEDI-ADMX.exe are
            // looked up relative to it.
            this.openFileDialog.Filter = "All files (*.*)|*.*";
            this.openFileDialog.FilterIndex = 1;
            this.openFileDialog.RestoreDirectory = true;

            this.openFileDialogSNP.Filter = "SNP reference files (*.snps)|*.snps|All files (*.*)|*.*";
            this.openFileDialogSNP.FilterIndex = 1;
            this.openFileDialogSNP.RestoreDirectory = true;

            this.openFileDialogANC.Filter = "ANC files (*.anc)|*.anc|All files (*.*)|*.*";
            this.openFileDialogANC.FilterIndex = 1;
            this.openFileDialogANC.RestoreDirectory = true;

            this.openFileDialogGene.Filter = "Gene files (*.txt)|*.txt|All files (*.*)|*.*";
            this.openFileDialogGene.FilterIndex = 1;
            this.openFileDialogGene.RestoreDirectory = true;

            // Setup default values on load
            bCHRSelected = false;
            bANCFileSelected = false;
            bGeneFileSelected = false;
            bSNPFileSelected = false;
            // Both chromosome combos start at 1 so that they agree; their change handlers copy
            // each other's text from then on.
            sCHR = "1";
            comboBoxCHR.Text = "1";
            comboBoxCHRAnc.Text = "1";
            // The result paths start empty so that File.Exists and the Check*File methods see them
            // as absent until an output name supplies a stem.
            sEDCFile = "";
            sMDRFile = "";
            sIMPFile = "";

            // Each default path joins the current directory with a fixed name. A flag is set only
            // if that file exists; otherwise it stays false and the user has to browse before the
            // run button can enable.
            sPopSNPInfo = Environment.CurrentDirectory + "/chr1.sample.snps";
            if (File.Exists(sPopSNPInfo)) bPopSNPInfoSelected = true;

            sPopPed = Environment.CurrentDirectory + "/sample.ped";
            if (File.Exists(sPopPed)) bPopPedSelected = true;

            sPopChrGen = Environment.CurrentDirectory + "/chr1.sample.gen";
            if (File.Exists(sPopChrGen)) bPopChrGenSelected = true;

            sRefChrHap = Environment.CurrentDirectory + "/chr1.reference.haps";
            if (File.Exists(sRefChrHap)) bRefChrHapSelected = true;

            sRefSNPInfo = Environment.CurrentDirectory + "/chr1.reference.snps";
            if (File.Exists(sRefSNPInfo)) bRefSNPInfoSelected = true;

            sAncMap = Environment.CurrentDirectory + "/sample_anc_map.txt";
            if (File.Exists(sAncMap)) bAncMapSelected = true;

            // The run needs all eight flags, including chromosome and output name, which are set
            // only by their change handlers.
            if (CheckRunGEDI_ADMX_Ready()) btnRunGEDIADMX.Enabled = true;

            // Gene-ADMX Viewer
            sSNPFile = Environment.CurrentDirectory + "/chr1.reference.snps";
            // The viewer's SNP file has the same default as the reference SNP info used for the
            // run; the two SNP pickers keep these paths in step.
            if (File.Exists(sSNPFile)) bSNPFileSelected = true;

            sGeneFile = Environment.CurrentDirectory + "/CCDS.20090327.txt";
            if (File.Exists(sGeneFile)) bGeneFileSelected = true;

            // GEDI-ADMX Runner
            gedi_AdmxProcess=null;
            bRunningGEDI_ADMX = false;

            // Polls once a second on a separate thread until Program.loadRunning turns false or the
            // form is disposed. Each pass refreshes the result-file buttons and the run status on
            // the form's own thread, so those controls change without any user action.
            Thread threadCheckAndEnableLoop = new Thread(checkAndEnableLoop);
            // The loop stops once Program.loadRunning is false or the form is disposed, so nothing
            // needs to stop the thread explicitly.
            threadCheckAndEnableLoop.Start();

            // txtOutputFileNameFile_TextChanged derives every result path from this text; for
            // example, "chr1.sample" gives chr1.sample.ANC, .EDC, .MDR and .IMP.
            txtOutputFileNameFile.Text = "chr1.sample";
            sGENEANCFile = Environment.CurrentDirectory+"/chr1.genesample.ANC";
            // sGENEANCFile is the ANC file the viewer loads, while sANCFile is the ANC file a
            // GEDI-ADMX run writes; they are separate fields and can point at different files.
            if (File.Exists(sGENEANCFile)) bANCFileSelected = true;

            // Each label or checkbox gets its own ToolTip instance holding a short description of
            // the option.
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.SetToolTip(this.lblPopSNPInfo, "Info file for typed SNPs");
            ToolTip ToolTip2 = new ToolTip();
            ToolTip2.SetToolTip(this.lblPopPed, "Population pedigree file");
            ToolTip ToolTip3 = new ToolTip();
            ToolTip3.SetToolTip(this.lblPopChrGen, "Typed SNP genotypes in row format");
            ToolTip ToolTip4 = new ToolTip();
            ToolTip4.SetToolTip(this.lblRefChrHap, "Reference haplotypes for ancestral populations");
            ToolTip ToolTip5 = new ToolTip();
            ToolTip5.SetToolTip(this.lblRefSNPInfo, "Info file for reference SNPs");
            ToolTip ToolTip6 = new ToolTip();
            ToolTip6.SetToolTip(this.lblAncMap, "List of ancestral populations");
            ToolTip ToolTip7 = new ToolTip();
            ToolTip7.SetToolTip(this.lblOutputFileName, "Output file name");
            ToolTip ToolTip8 = new ToolTip();
            ToolTip8.SetToolTip(this.lblChromosomeGEDIADMX, "Chromosome number");
            ToolTip ToolTip9 = new ToolTip();
            ToolTip9.SetToolTip(this.lblExcl_Sample, "Individuals to exclude");
            ToolTip ToolTip10 = new ToolTip();
            ToolTip10.SetToolTip(this.lblExcl_snp, "SNPs to exclude");
            ToolTip ToolTip11 = new ToolTip();
            ToolTip11.SetToolTip(this.chkProbs, "Output imputation probabilities");
            ToolTip ToolTip12 = new ToolTip();
            ToolTip12.SetToolTip(this.chkEDC, "Perform error detection on input genotype data, correcting SNP genotypes with log-likelihood ratio above threshold ");
            ToolTip ToolTip13 = new ToolTip();
            ToolTip13.SetToolTip(this.chkMDR, "Perform imputation of missing genotypes at typed SNP loci");
            ToolTip ToolTip14 = new ToolTip();
            ToolTip14.SetToolTip(this.lblIMP, "Perform imputation of SNPs in -imp_snp file using posterior");
            ToolTip ToolTip15 = new ToolTip();
            ToolTip15.SetToolTip(this.lblFlanking, "# of SNPs before and after imputed locus");
            ToolTip ToolTip16 = new ToolTip();
            ToolTip16.SetToolTip(this.lblNr_Founders, "# of founders- Amount of complexity in Hidden Markov Model");

        }

        public string sCHR
        {
            get { return chr; }
            set { chr = value; }
        }

        private void comboBoxCHR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike comboBoxCHR_SelectedIndexChanged_1, this handler neither re-checks run
            // readiness nor mirrors the value into comboBoxCHRAnc.
            sCHR = comboBoxCHR.SelectedItem.ToString();
            bCHRSelected = true;
            handleButtonLoad();
        }
        public string sANCFile
        {
            get { return ancFile; }
            set { ancFile = value; }
        }

        public string sGENEANCFile
        {
            get { return geneAncFile; }
            set { geneAncFile = value; }
        }
        public string sEDCFile
        {
            get { return edcFile; }
            set { edcFile = value; }
        }
        public string sMDRFile
        {
            get { return mdrFile; }
            set { mdrFile = value; }
        }
        public string sIMPFile
        {
            get { return impFile; }
            set { impFile = value; }
        }

        public string sGeneFile
        {
            get { return geneFile; }
            set { geneFile = value; }
        }

        public string sSNPFile
        {
            get { return snpFile; }
            set { snpFile = value; }
        }

        public string sIMPSNPFile
        {
            get { return impSnpFile; }
            set { impSnpFile = value; }
        }

        public string sPopSNPInfo
        {
            get { return popSnpInfo; }
            set { popSnpInfo = value; }
        }

        public string sPopPed
        {
            get { return popPed; }
            set { popPed = value; }
        }
        public string sPopChrGen
        {
            get { return popChrGen; }
            set { popChrGen = value; }
        }

        public string sRefChrHap
        {
            get { return refChrHap; }
            set { refChrHap = value; }
        }
        public string sRefSNPInfo
        {
            get { return refSnpInfo; }
            set { refSnpInfo = value; }
        }

        public string sAncMap
        {
            get { return ancMap; }
            set { ancMap = value; }
        }

        public string sOutputFileName
        {
            get { return outputFileName; }
            set { outputFileName = value; }
        }

        public string sExclSampleFile
        {
            get { return exclSampleFile; }
            set { exclSampleFile = value; }
        }

        public string sExclSNPFile
        {
            get { return exclSnpFile; }
            set { exclSnpFile = value; }
        }

        /// <summary>
        /// Backing fields for the string properties above. chr holds the chromosome as text and
        /// goes unquoted into the -chr argument.
        /// </summary>
        private string chr, ancFile, geneAncFile, edcFile, mdrFile, impFile, geneFile, snpFile, impSnpFile, popSnpInfo, popPed, popChrGen, refChrHap, refSnpInfo, ancMap, outputFileName, exclSampleFile, exclSnpFile;

        #region Variables
        /// <summary>
        /// Selection flags record that a path or option has been chosen. Most are set by pickers or
        /// the constructor's existence checks, and readiness checks read them without touching the
        /// disk.
        /// </summary>
        private bool bCHRSelected;
        private bool bANCFileSelected;
        private bool bGeneFileSelected;
        private bool bSNPFileSelected;

        private bool bPopSNPInfoSelected;
        private bool bPopPedSelected;
        private bool bPopChrGenSelected;
        private bool bRefChrHapSelected;
        private bool bRefSNPInfoSelected;
        private bool bAncMapSelected;
        private bool bOutputFileNameSelected;

       

        private bool bPROBSSelected;
        private bool bANCSelected;
        private bool bEDCSelected;
        private bool bMDRSelected;
        private bool bIMPSelected;
        private bool bExclSampleSelected;
        private bool bExclSNPSelected;

        private bool bRunningGEDI_ADMX;
        /// <summary>
        /// Created at each run start and read by checkGEDI_ADMXProcess to show the elapsed time.
        /// </summary>
        Stopwatch stopWatch;
        /// <summary>
        /// Holds the cmd.exe process of the current run; checkGEDI_ADMXProcess polls it and closes
        /// it once it has exited.
        /// </summary>
        private Process gedi_AdmxProcess;
        #endregion

        #region CheckButton
        /// <summary>
        /// A path of one character or fewer counts as absent without a disk check, so the empty
        /// defaults of the result paths return false at once; otherwise the answer is File.Exists.
        /// </summary>
        public bool CheckANCFile()
        {
            if (sANCFile.Length > 1)
                if (File.Exists(sANCFile))
                    return true;
            return false;
        }
        public bool CheckGENEANCFile()
        {
            if (sGENEANCFile.Length > 1)
                if (File.Exists(sGENEANCFile))
                    return true;
            return false;
        }

        public bool CheckEDCFile()
        {
            if (sEDCFile.Length > 1)
                if (File.Exists(sEDCFile))
                    return true;
            return false;
        }
        public bool CheckMDRFile()
        {
            if (sMDRFile.Length > 1)
                if (File.Exists(sMDRFile))
                    return true;
            return false;
        }
        public bool CheckIMPFile()
        {
            if (sIMPFile.Length > 1)
                if (File.Exists(sIMPFile))
                    return true;
            return false;
        }
        public bool CheckLoadReady()
        {
            // Checks only the flags, not the disk; buttonLoad_Click and checkAndEnableFiles use
            // File.Exists for their own decisions instead.
            if (bANCFileSelected && bSNPFileSelected && bCHRSelected && bGeneFileSelected)
                return true;
            else
                return false;
        }
        public bool CheckRunGEDI_ADMX_Ready()
        {
            // Every handler that calls this only ever sets Enabled to true, so once the button is
            // enabled it stays enabled even if a flag later drops.
            if (bPopSNPInfoSelected && bPopPedSelected && bPopChrGenSelected && bRefChrHapSelected && bRefSNPInfoSelected
                && bAncMapSelected && bOutputFileNameSelected && bCHRSelected)
                return true;
            else
                return false;
        }
        #endregion

        private void buttonSelectSNPFile_Click(object sender, EventArgs e)
        {
            if (openFileDialogSNP.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sSNPFile = openFileDialogSNP.FileName;
                // Choosing the viewer's SNP file also sets the run's reference SNP info path,
                // keeping the two the same; bRefSNPInfoSelected and lblRefSNPInfoFile are not
                // updated here.
                sRefSNPInfo = sSNPFile;
                bSNPFileSelected = true;
                labelSNPFile.Text = sSNPFile;
            }
            handleButtonLoad();
        }

        private void buttonSelectGeneFile_Click(object sender, EventArgs e)
        {
            if (openFileDialogGene.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sGeneFile = openFileDialogGene.FileName;
                bGeneFileSelected = true;
                labelGeneFile.Text = sGeneFile;
            }
            handleButtonLoad();
        }



        private void buttonSelectANCFile_Click(object sender, EventArgs e)
        {
            if (openFileDialogANC.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // This sets the viewer's ANC input only; the run's output path sANCFile is
                // unaffected.
                sGENEANCFile = openFileDialogANC.FileName;
                bANCFileSelected = true;
                labelANCFile.Text = sGENEANCFile;
                
            }
            handleButtonLoad();
        }



        private void handleButtonLoad()
        {
        }

        private void handleANCFileVisibility()
        {
            // Shows the ANC label and view button only when CheckANCFile finds the run's output
            // file; the EDC, MDR and IMP versions below follow the same pattern.
            if (CheckANCFile())
            {
                lblANCFile.Visible = true;
                btnViewANC.Visible = true;
            }
            else
            {
                lblANCFile.Visible = false;
                btnViewANC.Visible = false;
            }
        }
        private void handleEDCFileVisibility()
        {
            if (CheckEDCFile())
            {
                lblEDCFile.Visible = true;
                btnViewEDC.Visible = true;
            }
            else
            {
                lblEDCFile.Visible = false;
                btnViewEDC.Visible = false;
            }
        }
        private void handleMDRFileVisibility()
        {
            if (CheckMDRFile())
            {
                lblMDRFile.Visible = true;
                btnViewMDR.Visible = true;
            }
            else
            {
                lblMDRFile.Visible = false;
                btnViewMDR.Visible = false;
            }
        }
        private void handleIMPFileVisibility()
        {
            if (CheckIMPFile())
            {
                lblIMPFile.Visible = true;
                btnViewIMP.Visible = true;
            }
            else
            {
                lblIMPFile.Visible = false;
                btnViewIMP.Visible = false;
            }
        }
       
    


        private void comboBoxCHR_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // The chosen item becomes the -chr value, and its text is copied into comboBoxCHRAnc
            // so that the run and the viewer use the same chromosome.
            sCHR = comboBoxCHR.SelectedItem.ToString();
            bCHRSelected = true;
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;
            handleButtonLoad();
            comboBoxCHRAnc.Text = comboBoxCHR.Text;
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            // The checks go in the order ANC, gene file, SNP file, chromosome, and only the first
            // failure is reported. When all pass, setting DialogResult closes the form when it was
            // opened with ShowDialog.
            if (File.Exists(sGENEANCFile))
            {
                if ((File.Exists(sGeneFile)))
                {
                    if ((File.Exists(sSNPFile)))
                    {
                        if (comboBoxCHRAnc.Text.Trim().Length > 0)
                        {
                            this.DialogResult = DialogResult.OK;

                        }
                        else
                            MessageBox.Show("Select a chromosome");
                    }
                    else
                        MessageBox.Show(sSNPFile + " SNP File does not exist.");
                }
                else
                    MessageBox.Show(sGeneFile + " Gene File does not exist.");
            }
            else
                MessageBox.Show(sGENEANCFile + " ANC File does not exist.");



        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {

            // Closes a modal form with Cancel, so the caller can ignore the selections.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnPopSNPInfo_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog keeps the previous path and flag. The label shows only
            // SafeFileName, while the field keeps the full path passed to GEDI-ADMX.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sPopSNPInfo = openFileDialog.FileName;
                bPopSNPInfoSelected = true;
                lblPopSNPInfoFile.Text = openFileDialog.SafeFileName;
            }
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

        }

        /// <summary>
        /// Wraps a path in double quotes after removing any embedded quotes, which would otherwise
        /// end the quoted argument early. Null becomes an empty quoted pair, and C:\My Data\a.snps
        /// becomes "C:\My Data\a.snps", so spaces survive cmd parsing.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? "").Replace("\"", "") + "\"";
        }

        /// <summary>
        /// Builds a cmd.exe command line from the current selections, clears stale output files so
        /// the completion check sees only new results, and starts the run.
        /// </summary>
        private void btnRunGEDIADMX_Click(object sender, EventArgs e)
        {
            // The relative name is resolved against the current working directory, the same
            // directory the constructor's defaults come from.
            if (!File.Exists("GEDI-ADMX.exe"))
            {
                MessageBox.Show("GEDI-ADMX not found ");
            }
            else
            {
                // /C makes cmd run the GEDI-ADMX command line and then exit. The chromosome and
                // founder count are appended unquoted, while file paths go through QuoteArgument.
                String sArgument = "/C GEDI-ADMX.exe  -chr " + sCHR + " -pop_snp_info " + QuoteArgument(sPopSNPInfo);
                sArgument = sArgument + " -pop_ped " + QuoteArgument(sPopPed);
                sArgument = sArgument + " -pop_chr_gen " + QuoteArgument(sPopChrGen);
                sArgument = sArgument + " -ref_chr_hap " + QuoteArgument(sRefChrHap);
                sArgument = sArgument + " -anc_map " + QuoteArgument(sAncMap);
                sArgument = sArgument + " -ref_snp_info " + QuoteArgument(sRefSNPInfo);
                sArgument = sArgument + " -output_file_name " + QuoteArgument(sOutputFileName);
                sArgument = sArgument + " -nr_founders " + cboNr_Founders.Text.Trim();

                if (bPROBSSelected)
                    sArgument = sArgument + " -PROBS";
                if (bEDCSelected)
                {
                    sArgument = sArgument + " -EDC"; 
                    // The LLRT text is passed as typed; txtLLRT_TextChanged only warns about
                    // out-of-range values and does not block the run.
                    sArgument = sArgument + " -LLRT " + QuoteArgument(txtLLRT.Text.Trim());
                }
                if (bMDRSelected)
                    sArgument = sArgument + " -MDR";
                if (bIMPSelected)
                {
                    // -IMP and -flanking are added together, because the flanking control is only
                    // shown once an IMP SNP file is chosen.
                    sArgument = sArgument + " -IMP " + QuoteArgument(sIMPSNPFile);
                    sArgument = sArgument + " -flanking " + cboFlanking.Text.Trim();
                }

                if (bExclSampleSelected)
                {
                    sArgument = sArgument + " -excl_sample " + QuoteArgument(sExclSampleFile);
                }
                if (bExclSNPSelected)
                {
                    sArgument = sArgument + " -excl_SNP " + QuoteArgument(sExclSNPFile);
                }
                
                // Previous outputs are removed before the run starts, so that an .ANC present after
                // exit must come from this run. File.Delete does nothing when the file is absent.
                // EDC/MDR/IMP files are removed only when that option is on, since only then will
                // they be rewritten.
                File.Delete(sANCFile);
                if (bEDCSelected)
                    File.Delete(sEDCFile);
                if (bMDRSelected)
                    File.Delete(sMDRFile);
                if (bIMPSelected)
                    File.Delete(sIMPFile);

                // The started process is cmd.exe rather than GEDI-ADMX itself; because of /C it
                // exits when the command finishes, which is what HasExited later reports.
                gedi_AdmxProcess = Process.Start("CMD.exe", sArgument);
                
                // Process handle kept so checkGEDI_ADMXProcess can poll HasExited on each pass of
                // the loop.
                gedi_AdmxProcess.EnableRaisingEvents = true;

                bRunningGEDI_ADMX = true;
                // The run button is hidden rather than disabled until checkGEDI_ADMXProcess sees
                // the exit and shows it again, which prevents a second run from starting on top of
                // this one.
                lblGEDIADMX_Wait.Visible = true;
                btnRunGEDIADMX.Visible = false;


                stopWatch = new Stopwatch();
                stopWatch.Start();
            }

        }

        private void btnPopPed_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sPopPed = openFileDialog.FileName;
                bPopPedSelected = true;
                lblPopPedFile.Text = openFileDialog.SafeFileName;
            }
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

        }

        private void btnPopChrGen_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sPopChrGen = openFileDialog.FileName;
                bPopChrGenSelected = true;
                lblPopChrGenFile.Text = openFileDialog.SafeFileName;
            }
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

        }

        private void btnRefChrHap_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sRefChrHap = openFileDialog.FileName;
                bRefChrHapSelected = true;
                lblRefChrHapFile.Text = openFileDialog.SafeFileName;
            }
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

        }

        private void btnRefSNPInfo_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sRefSNPInfo = openFileDialog.FileName;
                // Mirrors buttonSelectSNPFile_Click: the reference SNP info also becomes the
                // viewer's SNP file and its label, but bSNPFileSelected is not set here.
                sSNPFile = sRefSNPInfo;
                bRefSNPInfoSelected = true;
                lblRefSNPInfoFile.Text = openFileDialog.SafeFileName;
                labelSNPFile.Text = sRefSNPInfo;
            }
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

        }

        private void btnAncMap_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sAncMap = openFileDialog.FileName;
                bAncMapSelected = true;
                lblAncMapFile.Text = openFileDialog.SafeFileName;
            }
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

        }

        private void txtOutputFileNameFile_TextChanged(object sender, EventArgs e)
        {
            // The flag turns true on any edit, including one that empties the box, and it is never
            // set back to false.
            bOutputFileNameSelected = true;
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;

            sOutputFileName =  txtOutputFileNameFile.Text;
            // Result paths are the output name plus fixed extensions; for example, "run1" gives
            // run1.ANC, run1.EDC, run1.MDR and run1.IMP, resolved against the current directory
            // when relative.
            sANCFile = sOutputFileName + ".ANC";
            sEDCFile = sOutputFileName + ".EDC";
            sMDRFile = sOutputFileName + ".MDR";
            sIMPFile = sOutputFileName + ".IMP";
            bANCFileSelected = true;

            lblANCFile.Text = sANCFile;
            lblEDCFile.Text = sEDCFile;
            lblMDRFile.Text = sMDRFile;
            lblIMPFile.Text = sIMPFile;
        }

        private void labelANCFile_Click(object sender, EventArgs e)
        {

        }

        private void labelGeneFile_Click(object sender, EventArgs e)
        {

        }

        private void labelSNPFile_Click(object sender, EventArgs e)
        {

        }

        private void chkEDC_CheckedChanged(object sender, EventArgs e)
        {
            // The LLRT box only matters with EDC on, so it is shown and enabled together with
            // bEDCSelected, which also adds -EDC and -LLRT to the command.
            if (chkEDC.Checked)
            {
                lblLLRT.Visible = true;
                txtLLRT.Enabled = true;
                txtLLRT.Visible = true;
                bEDCSelected = true;
            }
            else
            {
                lblLLRT.Visible = false;
                txtLLRT.Enabled = false;
                txtLLRT.Visible = false;
                bEDCSelected = false;
            }
                
        }

        private void txtLLRT_TextChanged(object sender, EventArgs e)
        {
            Double testDouble;
            // TryParse uses the current culture. The accepted range excludes both ends: 0.5 passes
            // while 0 and 10 fail. An empty box also fails, so clearing the box to retype shows
            // the message.
            bool bDouble = Double.TryParse(txtLLRT.Text.Trim(), out testDouble);
            if (bDouble && testDouble<10.0 && testDouble>0.0)
            {}
            else            
                MessageBox.Show("You must chose a number in the LLRT box between 0.0 and 10.0");
            
        }

        private void btnImp_SNP_Click(object sender, EventArgs e)
        {
            // Choosing a file turns on -IMP and shows the flanking count; cancelling turns IMP off
            // again.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sIMPSNPFile = openFileDialog.FileName;
                bIMPSelected = true;
                lblIMPSNPFile.Text = openFileDialog.SafeFileName;
                lblFlanking.Enabled = true;
                lblFlanking.Visible = true;
                cboFlanking.Enabled = true;
                cboFlanking.Visible = true;
               
            }
            else
            {
                // Cancelling the dialog hides the flanking controls and drops the IMP option.
                bIMPSelected = false;
                lblFlanking.Enabled = false;
                lblFlanking.Visible = false;
                cboFlanking.Enabled = false;
                cboFlanking.Visible = false;  
            }
        }

        private void chkMDR_CheckedChanged(object sender, EventArgs e)
        {
            // The flag decides whether -MDR is appended and whether the old .MDR file is deleted
            // before a run.
            if (chkMDR.Checked)
                bMDRSelected = true;
            else
                bMDRSelected = false;

        }

        private void chkProbs_CheckedChanged(object sender, EventArgs e)
        {
            // The flag decides whether -PROBS is appended to the command.
            if (chkProbs.Checked)
                bPROBSSelected = true;
            else
                bPROBSSelected = false;

        }

        private void LoadForm_Load(object sender, EventArgs e)
        {

        }

        private void cboFlanking_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnExcl_Sample_Click(object sender, EventArgs e)
        {
            // Cancelling turns the exclusion off, so -excl_sample is left out, but the label keeps
            // the last file name.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sExclSampleFile = openFileDialog.FileName;
                bExclSampleSelected = true;
                lblExclSampleFile.Text = openFileDialog.SafeFileName;
            }
            else
                bExclSampleSelected = false;

        }

        private void btnExcl_SNP_Click(object sender, EventArgs e)
        {
            // Same as the sample exclusion: cancelling drops -excl_SNP while the label text stays.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sExclSNPFile = openFileDialog.FileName;
                bExclSNPSelected = true;
                lblExclSNPFile.Text = openFileDialog.SafeFileName;
            }
            else
                bExclSNPSelected = false;
        }

        private void comboBoxCHRAnc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirror of comboBoxCHR_SelectedIndexChanged_1: the text is copied back into
            // comboBoxCHR so that both combos show the same chromosome.
            sCHR = comboBoxCHRAnc.SelectedItem.ToString();
            bCHRSelected = true;
            if (CheckRunGEDI_ADMX_Ready())
                btnRunGEDIADMX.Enabled = true;
            handleButtonLoad();
            comboBoxCHR.Text = comboBoxCHRAnc.Text;

        }

        private void lblAncMapFile_Click(object sender, EventArgs e)
        {

        }

        private void btnViewANC_Click(object sender, EventArgs e)
        {
            // Opens the run's output in Notepad after checking it exists; the view buttons are
            // only enabled by checkAndEnableFiles while the file is present.
            if (File.Exists(sANCFile))
                Process.Start("notepad.exe", sANCFile);
            else
                MessageBox.Show(sANCFile + " ANC File does not exist.");
        }

        private void btnViewEDC_Click(object sender, EventArgs e)
        {
            if (File.Exists(sEDCFile))
                Process.Start("notepad.exe", sEDCFile);
            else
                MessageBox.Show(sEDCFile + " EDC File does not exist.");
        }

        private void btnViewMDR_Click(object sender, EventArgs e)
        {
            if (File.Exists(sMDRFile))
                Process.Start("notepad.exe", sMDRFile);
            else
                MessageBox.Show(sMDRFile + " MDR File does not exist.");
        }

        private void btnViewIMP_Click(object sender, EventArgs e)
        {
            if (File.Exists(sIMPFile))
                Process.Start("notepad.exe", sIMPFile);
            else
                MessageBox.Show(sIMPFile + " IMP File does not exist.");
        }

        private void checkAndEnableLoop()
        {
            // Program.loadRunning is read from outside this form, so the loop can also stop there.
            while (Program.loadRunning && !IsDisposed)
            {
                // The checks touch the controls, so they run on the form's thread; while the form
                // has no window, they wait for a pass when it has one again.
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(delegate { checkAndEnableFiles(); checkGEDI_ADMXProcess(); }));
                // With one-second passes, button states and the elapsed timer may lag the disk and
                // the process by up to a second.
                Thread.Sleep(1000);
            }            
        }
        private void checkGEDI_ADMXProcess() {
            // Does nothing unless a run was started here, so the timer reads stopWatch only after
            // btnRunGEDIADMX_Click has created it.
            if (bRunningGEDI_ADMX && gedi_AdmxProcess != null)
            {
                if (gedi_AdmxProcess.HasExited)
                {                    
                    // Cleared before the message box. Later passes run while MessageBox.Show waits
                    // to be dismissed, and the cleared flag ensures the finished run is reported
                    // only once.
                    bRunningGEDI_ADMX = false;
                    gedi_AdmxProcess.Close();
                    // Success is judged by whether the .ANC output exists. Since the run handler
                    // deleted the old one first, a file here was written by this run, whatever the
                    // exit code.
                    if (!File.Exists(sANCFile))
                    {
                        MessageBox.Show("Unexpected error running/completing GEDI-ADMX, please check your input files");
                    }
                    else{
                        MessageBox.Show("Done running GEDI-ADMX, please check your output files");
                    }
                        
                    lblGEDIADMX_Wait.Visible = false;
                    // The label text goes back to the base text without a time, ready for the next
                    // run.
                    lblGEDIADMX_Wait.Text = "Please wait for Results- Running GEDI-ADMX...";
                    btnRunGEDIADMX.Visible = true;
                    labelANCFile.Text = sANCFile;
                }
                else
                {
                    lblGEDIADMX_Wait.Visible = true;
                    TimeSpan ts = stopWatch.Elapsed;
                    // Formats hours, minutes, seconds and hundredths; for example, 1 h 2 min 3.456
                    // s gives 01:02:03.45 (456 / 10 = 45). ts.Hours excludes whole days, so a run
                    // over 24 hours shows the hours modulo 24.
                    String elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                        ts.Hours, ts.Minutes, ts.Seconds,
                        ts.Milliseconds / 10);
                    lblGEDIADMX_Wait.Text = "Please wait for Results- Running GEDI-ADMX...("+elapsedTime+")";
                    btnRunGEDIADMX.Visible = false;
                }
            }
        }       
        /// <summary>
        /// Runs on each poll. It enables each result view button whose file exists, and the load
        /// button when the viewer's ANC, gene and SNP files exist and a chromosome is set; the load
        /// button's text names the first missing item, in the same order as buttonLoad_Click.
        /// </summary>
        private void checkAndEnableFiles()
        {
            bool bANCFound = false;
            bool bEDCFound = false;
            bool bMDRFound = false;
            bool bIMPFound = false;
            bool bLoadReady = false;
            String sButtonLoadMsg = "Gene-ADMX Viewer";


            // Result paths that are still empty or unset give false here, so their buttons show
            // "Checking ..." until a run produces the files.
            if (File.Exists(sANCFile))
                bANCFound = true;
            if (File.Exists(sEDCFile))
                bEDCFound = true;
            if (File.Exists(sMDRFile))
                bMDRFound = true;
            if (File.Exists(sIMPFile))
                bIMPFound = true;

            if (File.Exists(sGENEANCFile))
            {
                if (File.Exists(sGeneFile))
                {
                    if (File.Exists(sSNPFile))
                    {
                        // Whitespace-only text counts as no chromosome, the same test
                        // buttonLoad_Click applies.
                        if (comboBoxCHRAnc.Text.Trim().Length > 0)
                            bLoadReady = true;
                        else
                            sButtonLoadMsg = "Select Chromosome";
                    }
                    else
                        sButtonLoadMsg = "Select SNP File";

                }
                else
                    sButtonLoadMsg = "Select Gene File";

            }
            else
            {
                sButtonLoadMsg = "Select ANC File";

            }
               

            if (bANCFound)
            {
                btnViewANC.Enabled = true;
                btnViewANC.Text = "View ANC File";
            }
            else
            {
                btnViewANC.Enabled = false;
                btnViewANC.Text = "Checking ANC...";
            }

            if (bEDCFound)
            {
                btnViewEDC.Enabled = true;
                btnViewEDC.Text = "View EDC File";
            }
            else
            {
                btnViewEDC.Enabled = false;
                btnViewEDC.Text = "Checking EDC...";
            }

            if (bMDRFound)
            {
                btnViewMDR.Enabled = true;
                btnViewMDR.Text = "View MDR File";
            }
            else
            {
                btnViewMDR.Enabled = false;
                btnViewMDR.Text = "Checking MDR...";
            }

            if (bIMPFound)
            {
                btnViewIMP.Enabled = true;
                btnViewIMP.Text = "View IMP File";
            }
            else
            {
                btnViewIMP.Enabled = false;
                btnViewIMP.Text = "Checking IMP...";
            }


            if (bLoadReady)
            {                
                buttonLoad.Enabled = true;                
            }
            else
            {
                buttonLoad.Enabled = false;
            }
            // The text is "Gene-ADMX Viewer" when ready, otherwise a prompt for the first missing
            // input.
            buttonLoad.Text = sButtonLoadMsg; 
        }
        
        
    }
}
