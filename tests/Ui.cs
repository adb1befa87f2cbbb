/*
 * Runs each test body on its own STA thread, reaches private fields and raises control events by
 * reflection, and clears windows that would block. A thread-pool timer scans the open forms every
 * 100 ms and closes any but the viewer and the load form, recording message-box texts in Messages
 * and other dialogs' type names in Dialogs. WaitFor, Said and Pump keep the message loop turning
 * while a test waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Runs the program's windows in a test: on a thread of their own, with message boxes and file
    /// dialogs closed as they open and their texts kept.
    /// </summary>
    static class Ui
    {
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<string> Dialogs = new List<string>();

        static string FindRoot(string dir)
        {
            // Walks up one folder at a time until one holds stubs/; TrimEnd lets GetDirectoryName
            // go up from a path ending in '/'.
            return Directory.Exists(Path.Combine(dir, "stubs")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
        }

        /// <summary>
        /// A new folder, made the working folder, that holds the test data files.
        /// </summary>
        public static string DataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "viewer-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "tests", "data")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            // Relative names used by the program and the tests, such as "sample.ped", resolve
            // here.
            Environment.CurrentDirectory = folder;
            return folder;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            Messages.Clear();
            Dialogs.Clear();
            // Runs on the thread pool, so it still works while the test thread is blocked in a
            // modal dialog.
            System.Threading.Timer closer = new System.Threading.Timer(_ => CloseOtherForms(), null, 100, 100);
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally
                {
                    // In finally so a failed test still leaves the polling off and no forms open
                    // for the next test.
                    Program.loadRunning = false;
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                }
            });
            // WinForms and its common dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            closer.Dispose();
            if (error != null)
                throw new Exception(error.Message, error);
        }

        static void CloseOtherForms()
        {
            try
            {
                // The list is copied first; if it changes during the copy, the
                // InvalidOperationException ends this pass and the next tick tries again.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // A form without a handle cannot take BeginInvoke.
                    if (form is Form1 || form is LoadForm || !form.Visible || !form.IsHandleCreated)
                        continue;
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The lock matches Said's, which reads Messages from the test thread.
                    lock (Messages)
                        (text != null ? Messages : Dialogs).Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                    // Closed on the form's own thread, because this runs on the timer's.
                    form.BeginInvoke(new Action(form.Close));
                }
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Handles messages until the condition holds, for ten seconds at most.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Tested once more at the end, so false means the ten seconds ran out.
            return condition();
        }

        public static bool Said(string message)
        {
            return WaitFor(() => { lock (Messages) return Messages.Contains(message); });
        }

        /// <summary>
        /// Shows the viewer and cancels the load dialog that it opens when first shown.
        /// </summary>
        public static Form1 ShowViewer()
        {
            Form1 viewer = new Form1();
            // A WinForms timer ticks on this thread, also inside the modal loop of the dialog
            // opened from Form1's Shown handler, so it can cancel that dialog.
            System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 50 };
            cancel.Tick += (s, e) =>
            {
                LoadForm load = Application.OpenForms.OfType<LoadForm>().FirstOrDefault(f => f.Visible);
                if (load != null)
                {
                    cancel.Stop();
                    load.DialogResult = DialogResult.Cancel;
                }
            };
            cancel.Start();
            viewer.Show();
            // The timer stops only after cancelling a dialog, so this waits until one has
            // appeared.
            Assert.True(WaitFor(() => !cancel.Enabled));
            Pump();
            return viewer;
        }

        public static void Pump()
        {
            // About 100 ms of message handling, so messages posted by the last step get handled.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Raises an event of a control as the user's action would, by its On... method.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            // On... methods are protected, hence NonPublic; the one-parameter overload is the one
            // taking the event args.
            MethodInfo raise = control.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == 1);
            raise.Invoke(control, new object[] { args });
            Pump();
        }

        public static void Click(object owner, string control)
        {
            Raise(Get<Control>(owner, control), "OnClick", EventArgs.Empty);
        }
    }
}
