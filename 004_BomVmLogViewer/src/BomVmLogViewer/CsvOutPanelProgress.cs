/*
 * Progress panel for CSV output, made of a label, a progress bar and a log box, each exposed as a
 * property that can be read or written from any thread. Every property sends its work through
 * DoNecessaryInvoke. That method runs the delegate inline on the UI thread, or marshals it there
 * with a blocking Invoke from any other thread. The log box's TextChanged handler keeps the newest
 * text in view.
 */
using System;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    public partial class CsvOutPanelProgress : UserControl
    {
        public CsvOutPanelProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 説明ラベルのプロパティ
        /// </summary>
        public string Label
        {
            // The getter writes into a captured local inside the delegate. This works because
            // Invoke blocks until the delegate has run, so value is filled before it is returned.
            get
            {
                string value = "";
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    value = labelProgress.Text;
                }));
                return value;
            }
            set
            {
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    labelProgress.Text = value;
                }));
            }
        }

        /// <summary>
        /// プログレスバー最大値のプロパティ
        /// </summary>
        public int ProgressMax
        {
            get
            {
                int value = 0;
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    value = progressBar.Maximum;
                }));
                return value;
            }
            set
            {
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    progressBar.Maximum = value;
                }));
            }
        }
        
        /// <summary>
        /// プログレスバー現在値のプロパティ
        /// </summary>
        public int ProgressCurrent
        {
            get
            {
                int value = 0;
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    value = progressBar.Value;
                }));
                return value;
            }
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // raise ProgressMax before advancing past the old maximum. On a worker thread, Invoke
            // carries that exception back to the caller.
            set
            {
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    progressBar.Value = value;
                }));
            }
        }

        /// <summary>
        /// プログレスバーのログのプロパティ
        /// </summary>
        public string Log
        {
            get
            {
                string value = "";
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    value = richTextBoxProgress.Text;
                }));
                return value;
            }
            // Replaces the whole text. Appending a line takes a read of Log and a write back,
            // which are two separate marshalled calls.
            set
            {
                DoNecessaryInvoke(new MethodInvoker(delegate ()
                {
                    richTextBoxProgress.Text = value;
                }));
            }
        }

        /// <summary>
        /// プログレスコールバックへの、呼び出し元スレッドからの呼び出しに呼び出されるメソッド
        /// メインスレッドからの呼び出しの場合は、invokeは呼ばないように制御
        /// </summary>
        /// <param name="progressCallback">プログレスコールバックに対するデリゲート</param>
        private void DoNecessaryInvoke( MethodInvoker progressCallback )
        {
            // InvokeRequired is false on the thread that owns the control, so UI-thread callers
            // run the delegate directly. Other threads wait inside Invoke until the UI thread has
            // run it.
            if ( this.InvokeRequired )
            {
                this.Invoke( progressCallback );
            }
            else
            {
                progressCallback();
            }
        }

        private void CsvOutPanelProgress_Load( object sender, EventArgs e )
        {
        }

        private void richTextBoxProgress_TextChanged( object sender, EventArgs e )
        {
            // ScrollToCaret scrolls to wherever the caret is, so the caret is first placed after
            // the last character. This runs on every change, including each Log assignment.
            richTextBoxProgress.SelectionStart = richTextBoxProgress.Text.Length;
            richTextBoxProgress.ScrollToCaret();    //テキストボックスの表示を最後に追加した文までスクロールする
        }
    }
}
