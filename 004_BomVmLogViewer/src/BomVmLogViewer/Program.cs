/*
 * Entry point that enables visual styles, parses the command line through Property and runs
 * FormMain. When parsing fails, it shows Property.LastErrorMessage and exits without opening the
 * main window.
 */
using System;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 起動パラメータの解析
            if (!Property.ParseArgument(args))
            {
                MessageBox.Show(Property.LastErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Application.Run(new FormMain());
        }
    }
}
