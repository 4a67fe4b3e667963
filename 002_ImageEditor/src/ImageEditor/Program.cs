/*
 * Starts the Windows Forms app with visual styles and GDI text rendering, then runs ImageEditorDlg
 * with the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace ImageEditor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ImageEditorDlg(args));
        }
    }
}
