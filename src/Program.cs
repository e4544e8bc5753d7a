using System;
using System.Windows.Forms;

namespace Velrelin.GoGame
{
    static class Program
    {
        /// <summary>
        /// The program is one main window around the GoSheet control.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
