using System;
using System.Windows.Forms;

namespace SkypeForWindows
{
    static class Program
    {
        /// <summary>
        /// The host starts the program with its window handle and language; without them the
        /// form opens on its own.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length >= 2)
            {
                Application.Run(new Form1(args[0], args[1]));
            }
            else
            {
                Application.Run(new Form1());
            }
        }
    }
}
