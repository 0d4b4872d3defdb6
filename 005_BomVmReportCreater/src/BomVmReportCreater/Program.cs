/*
 * Runs report creation on a worker thread while the main thread runs a hidden window's message
 * loop, so closing that window aborts the work. The worker's outcome becomes the process exit
 * code.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace BomVmReportCreater
{
    static class Program
    {
        /// <summary>
        /// レポートを作成する。進捗とエラーは標準出力に出す。
        /// ビューアーは、この処理の持つ（非表示の）ウィンドウを閉じて中断させる。
        /// </summary>
        /// <returns>0:完了、正の値:中断、負の値:異常終了</returns>
        [STAThread]
        static int Main(string[] args)
        {
            Property property = new Property();
            if (!property.ParseArgument(args))
            {
                Console.WriteLine(property.LastErrorMessage);
                return -1;
            }

            ReportCreater reportCreater = new ReportCreater(property);
            int exitCode = -1;

            // 表示しないウィンドウ: 閉じられたら中断し、作成処理が終わるのを待つ
            using (Form form = new Form())
            {
                form.ShowInTaskbar = false;
                // Closing blocks the UI thread until creation stops, so exitCode is final before
                // the message loop ends.
                form.FormClosing += (sender, e) =>
                {
                    reportCreater.Abort = true;
                    reportCreater.WaitForFinished();
                };
                form.FormClosed += (sender, e) => Application.ExitThread();
                // Reading Handle creates the window without showing it, which the worker's
                // BeginInvoke call needs.
                IntPtr handle = form.Handle;

                Thread thread = new Thread(() =>
                {
                    try
                    {
                        // Creater returning false is reported as 1, and an exception as -1 after
                        // its message is printed.
                        exitCode = reportCreater.Creater() ? 0 : 1;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        exitCode = -1;
                    }
                    try
                    {
                        // Ends the message loop on the UI thread; if the window is already closed,
                        // BeginInvoke throws and the exception is ignored.
                        form.BeginInvoke(new MethodInvoker(Application.ExitThread));
                    }
                    catch (InvalidOperationException)
                    {
                        // ウィンドウは既に閉じられている
                    }
                });
                thread.Start();
                Application.Run();
                // Join makes sure the worker has written exitCode before it is returned.
                thread.Join();
            }
            return exitCode;
        }
    }
}
