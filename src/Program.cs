/*
 * Runs the main window on the STA thread's message loop; the application exits when that window
 * closes.
 */
using System;
using System.Windows.Forms;

namespace DASHBOED
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new PL.FRM_MAIN());
        }
    }
}
