using System;
using System.Windows.Forms;

namespace WCHKSUM
{
    static class Program
    {
        /// <summary>
        /// Any argument runs the console mode; none opens the window.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            if (args.Length > 0)
            {
                new MCommandLine(args);
            }
            else
            {
                Application.Run(new Form1());
            }
        }
    }
}
