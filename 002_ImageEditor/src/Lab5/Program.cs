using System;
using System.Windows.Forms;

namespace Lab5
{
    /// <summary>
    /// Главный класс приложения, содержащий окно.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Точка входа в приложение.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
