/*
 * Starts the Windows Forms application with visual styles and the default text rendering, and runs
 * Form1 as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Imports
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
