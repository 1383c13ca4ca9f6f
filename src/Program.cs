using System;
using System.Windows.Forms;

namespace saft_sender
{
    static class Program
    {
        /// <summary>
        /// The program's start: opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SaftSenderForm());
        }
    }
}
