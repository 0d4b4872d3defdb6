/*
 * Wraps one FastReport EnvironmentSettings instance so callers can set progress display and the
 * designer window icon and font, and can replace FastReport's open and save dialogs with WinForms
 * dialogs that start in FrxDir. Every property reads or writes straight through to the settings
 * object created in the constructor. The custom dialogs take effect only after UseCustomOpenDialog
 * or UseCustomSaveDialog subscribes the matching handler. Both handlers read FrxDir when a dialog
 * opens, so it can be changed at any time. Disposing releases the settings object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FastReport;

using FastReport.Design;


namespace Common
{
    /// <summary>
    /// FastReport.EnvironmentSettingsのﾗｯﾊﾟ
    /// </summary>
    public class FREnv : IDisposable
    {
        #region Field

        /// <summary>
        /// Owned by this wrapper: created in the constructor, then disposed and cleared in Dispose,
        /// after which Environment returns null.
        /// </summary>
        private EnvironmentSettings _setting;

        protected EnvironmentSettings Environment { get { return _setting; } }

        /// <summary>
        /// Shared by both dialogs, so only .frx files are offered for opening or saving.
        /// </summary>
        private readonly string FileSelectDialogFilter = "ReportDesign files (*.frx)|*.frx";

        #endregion Field

        /// <summary>
        /// Constructor
        /// </summary>
        public FREnv()
        {
            _setting =  new EnvironmentSettings();
        }



        #region ReportSetting

        protected ReportSettings ReportSettings { get { return this.Environment.ReportSettings; } }

        /// <summary>
        /// Open時のデフォルトパス
        /// </summary>
        public string FrxDir { get; set; }

        /// <summary>
        /// レポート作成時プログレスバーを表示
        /// </summary>
        public bool ShowProgress
        {
            get
            {
                return this.ReportSettings.ShowProgress;
            }
            set
            {
                this.ReportSettings.ShowProgress = value;
            }
        }

        /// <summary>
        /// Each call with true adds another subscription, because C# events keep duplicates and the
        /// handler then runs once per subscription; a call with false removes one of them.
        /// </summary>
        public void UseCustomOpenDialog(bool enable = true)
        {
            if (enable)
            {
                this.Environment.CustomOpenDialog += CustomOpenDialog_Handler;
            }
            else
            {
                this.Environment.CustomOpenDialog -= CustomOpenDialog_Handler;
            }

        }

        /// <summary>
        /// Answers FastReport's open request with a WinForms dialog. e.Cancel becomes true for any
        /// result other than OK, and e.FileName is written in every case, so a cancelled dialog
        /// still overwrites it.
        /// </summary>
        protected virtual void CustomOpenDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                // デフォルトディレクトリを指定する
                fd.InitialDirectory = FrxDir;
                fd.Filter = FileSelectDialogFilter;
                // Only existing files can be confirmed here, unlike the save dialog.
                fd.CheckFileExists = true;
                fd.CheckPathExists = true;

                DialogResult window_result = fd.ShowDialog();
                e.Cancel = !(window_result == DialogResult.OK);

                e.FileName = fd.FileName;
            }

        }

        public void UseCustomSaveDialog(bool enable = true)
        {
            if (enable)
            {
                this.Environment.CustomSaveDialog += CustomSaveDialog_Handler;
            }
            else
            {
                this.Environment.CustomSaveDialog -= CustomSaveDialog_Handler;
            }

        }

        /// <summary>
        /// Proposes a save name inside FrxDir: an incoming name already under FrxDir is kept,
        /// otherwise only its file name is moved there. Example: with FrxDir D:\frx, C:\tmp\a.frx
        /// is proposed as D:\frx\a.frx, while D:\frx\sub\a.frx is kept.
        /// </summary>
        protected virtual void CustomSaveDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            using (SaveFileDialog fd = new SaveFileDialog())
            {
                // デフォルトディレクトリを指定する
                fd.InitialDirectory = FrxDir;

                fd.Filter = FileSelectDialogFilter;
                fd.CheckFileExists = false;
                fd.CheckPathExists = true;

                var inputPath = e.FileName;

                // When e.FileName has no directory part, GetDirectoryName returns an empty string
                // or null. When FrxDir is unset, the incoming name is used as is.
                var dirName = string.IsNullOrEmpty(inputPath) ? null : Path.GetDirectoryName(inputPath);
                var fName = Path.GetFileName(inputPath ?? string.Empty);

                // StartsWith is a case-sensitive text prefix test on the folder name, not a path
                // comparison. A bare name such as a.frx has an empty folder, so it takes the else
                // branch.
                if (string.IsNullOrEmpty(FrxDir) || (!string.IsNullOrEmpty(dirName) && dirName.StartsWith(FrxDir)))
                {
                    fd.FileName = e.FileName; // FRXフォルダ配下ならそのまま使用
                }
                else
                {
                    // FRXフォルダ配下でない場合はFRXフォルダを使用
                    fd.FileName = Path.Combine(this.FrxDir, fName);
                }

                DialogResult window_result = fd.ShowDialog();
                e.Cancel = !(window_result == DialogResult.OK);

                e.FileName = fd.FileName;
            }
        }

        #endregion ReportSetting

        #region Designer

        protected DesignerSettings DesignerSettings { get { return this.Environment.DesignerSettings; } }

        /// <summary>
        /// ｴﾃﾞｨﾀｳｨﾝﾄﾞｳ、ﾀﾞｲｱﾛｸﾞｳｨﾝﾄﾞｳ用ｱｲｺﾝ
        /// </summary>
        public Icon WindowIcon
        {
            get
            {
                return this.DesignerSettings.Icon;
            }
            set
            {
                this.DesignerSettings.Icon = value;
            }
        }

        /// <summary>
        /// 表示(ﾀﾞｲｱﾛｸﾞ以外)ﾌｫﾝﾄ
        /// </summary>
        public Font DefaultFont
        {
            get
            {
                return this.DesignerSettings.DefaultFont;
            }
            set
            {
                this.DesignerSettings.DefaultFont = value;
            }
        }
        #endregion Designer

        #region IDisposable Support
        /// <summary>
        /// Explicit interface implementation, so it runs only through an IDisposable reference or a
        /// using block. A second call finds _setting null and does nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_setting != null)
            {
                _setting.Dispose();
                _setting = null;
            }

        }
        #endregion IDisposable Support
    }
}
