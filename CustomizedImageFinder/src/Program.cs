using System;
using System.Windows.Forms;

namespace CustomizedImageFinder
{
    static class Program
    {
        /// <summary>
        /// Runs the main form; a folder given as the first argument is opened at start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
