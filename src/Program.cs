/*
 * Starts the Windows Forms app with Form1 as the main window; loadRunning is true while that
 * form's message loop runs and false once Application.Run returns.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    static class Program
    {
        public static bool loadRunning;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            loadRunning = true;
            Application.Run(new Form1());
            loadRunning = false;
        }
    }
}
