/*
 * Drives LoadForm through its buttons and checks what reaches the disk and the message boxes. Each
 * test runs inside Ui.Run, and ShowLoadForm first gives it a fresh working folder of test data
 * with GEDI-ADMX.exe copied in from stubs/. The run tests read results back from files and from
 * Ui.Said, while the view test waits for the form to react to a new output file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1
{
    public class LoadFormTests
    {
        /// <summary>
        /// LoadForm in a folder of the six default input files and the analysis program's
        /// stand-in, with stubs/ on PATH and its polling on.
        /// </summary>
        static LoadForm ShowLoadForm(string path)
        {
            string folder = Ui.DataFolder();
            File.Copy(Path.Combine(Ui.Root, "stubs", "GEDI-ADMX.exe"), Path.Combine(folder, "GEDI-ADMX.exe"));
            // The given folder comes first on PATH, so a program placed there is found before one
            // of the same name in stubs/; ':' is the Unix separator.
            Environment.SetEnvironmentVariable("PATH", path + ":" + Path.Combine(Ui.Root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Program.loadRunning = true;
            LoadForm load = new LoadForm();
            load.Show();
            Ui.Pump();
            return load;
        }

        [Fact]
        public void RunWritesTheOutputsAndSaysDone()
        {
            Ui.Run(() =>
            {
                LoadForm load = ShowLoadForm("");
                // An older output is written first so that the check on its first line shows the
                // run replaced it.
                File.WriteAllText("chr1.sample.ANC", "an old output");
                Ui.Click(load, "chkMDR");
                Ui.Click(load, "btnRunGEDIADMX");
                Assert.True(Ui.Said("Done running GEDI-ADMX, please check your output files"));
                Assert.StartsWith("SNP\tSubject", File.ReadAllText("chr1.sample.ANC"));
                // With only chkMDR checked, the MDR output appears and the EDC one does not.
                Assert.True(File.Exists("chr1.sample.MDR"));
                Assert.False(File.Exists("chr1.sample.EDC"));
            });
        }

        [Fact]
        public void RunWarnsOfABadLlrtAMissingInputAndAMissingProgram()
        {
            Ui.Run(() =>
            {
                LoadForm load = ShowLoadForm("");
                Ui.Click(load, "chkEDC");
                // 12 lies outside 0.0 to 10.0, so setting the text alone, with no run, brings the
                // warning.
                Ui.Get<TextBox>(load, "txtLLRT").Text = "12";
                Assert.True(Ui.Said("You must chose a number in the LLRT box between 0.0 and 10.0"));
                // Without sample.ped the run gives the general input error; without GEDI-ADMX.exe
                // in the folder it gives the not-found message instead.
                File.Delete("sample.ped");
                Ui.Click(load, "btnRunGEDIADMX");
                Assert.True(Ui.Said("Unexpected error running/completing GEDI-ADMX, please check your input files"));
                File.Delete("GEDI-ADMX.exe");
                Ui.Click(load, "btnRunGEDIADMX");
                Assert.True(Ui.Said("GEDI-ADMX not found "));
            });
        }

        [Fact]
        public void ViewButtonTurnsOnWithItsFileAndOpensIt()
        {
            Ui.Run(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "viewer-editor-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // A shell script named notepad.exe writes its first argument to viewed.txt,
                // leaving a record of the name it was asked to open.
                File.WriteAllText(Path.Combine(folder, "notepad.exe"), "#!/bin/sh\necho \"$1\" > viewed.txt\n");
                Process.Start("chmod", "+x " + Path.Combine(folder, "notepad.exe")).WaitForExit();
                LoadForm load = ShowLoadForm(folder);
                Button view = Ui.Get<Button>(load, "btnViewANC");
                Assert.False(view.Enabled);
                // The polling turns the button on from the form's own thread.
                int turnedOnBy = 0;
                view.EnabledChanged += (s, e) => turnedOnBy = Thread.CurrentThread.ManagedThreadId;
                // Creating the ANC output is what turns the button on; WaitFor pumps messages
                // meanwhile so a change queued to the form's thread can arrive.
                File.Copy("chr1.genesample.ANC", "chr1.sample.ANC");
                Assert.True(Ui.WaitFor(() => view.Enabled));
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, turnedOnBy);
                Ui.Click(load, "btnViewANC");
                Assert.True(Ui.WaitFor(() => File.Exists("viewed.txt")));
                // The script got just the relative file name, and echo adds the newline.
                Assert.Equal("chr1.sample.ANC\n", File.ReadAllText("viewed.txt"));
            });
        }
    }
}
