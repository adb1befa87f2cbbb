/*
 * Starts the whole program through its private Main and checks, from a WinForms timer ticking
 * inside Main's message loop, that the viewer is up with the load dialog modal over it and
 * answering input. The timer then cancels the dialog and, on a later tick, closes the viewer so
 * that Main returns.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1
{
    public class ProgramTests
    {
        [Fact]
        public void StartShowsTheViewerWithTheLoadDialogOnTopTakingInput()
        {
            Ui.Run(() =>
            {
                Ui.DataFolder();
                // Assert failures inside Tick would not reach this method, so they are kept here
                // and rethrown after Main returns.
                Exception error = null;
                bool checkedAll = false;
                Timer step = new Timer { Interval = 50 };
                step.Tick += (s, e) =>
                {
                    LoadForm load = Application.OpenForms.OfType<LoadForm>().FirstOrDefault(f => f.Visible);
                    if (checkedAll && load == null)
                    {
                        step.Stop();
                        Application.OpenForms.OfType<Form1>().Single().Close();
                    }
                    if (checkedAll || load == null)
                        return;
                    checkedAll = true;
                    try
                    {
                        Assert.True(load.Modal);
                        Assert.True(Application.OpenForms.OfType<Form1>().Single().Visible);
                        Assert.True(load.Enabled);
                        Ui.Get<ComboBox>(load, "comboBoxCHR").SelectedIndex = 2;
                        Assert.Equal("3", load.sCHR);
                        Ui.Click(load, "chkMDR");
                        Assert.True(Ui.Get<CheckBox>(load, "chkMDR").Checked);
                        Ui.Click(load, "buttonSelectGeneFile");
                        // The gene file button opened a file dialog, which Ui's closer recorded
                        // and shut.
                        Assert.NotEmpty(Ui.Dialogs);
                    }
                    catch (Exception ex) { error = ex; }
                    load.DialogResult = DialogResult.Cancel;
                };
                step.Start();
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                // The timer is stopped only on the tick that closes the viewer, so this shows Main
                // ended by that path.
                Assert.False(step.Enabled);
                if (error != null)
                    throw error;
            });
        }
    }
}
