using System.Diagnostics; // for StackTrace
/// <summary>
/// 23.12.ADD
/// </summary>
namespace SelteRa
{
    /// <summary>
    /// ログの出力形式を定義する
    /// </summary>
    public interface IBomLogForm
    {
        /// <summary>
        /// ログファイル名 プレフィックス
        /// </summary>
        string LogFileName_Prefix { get; set; }
        /// <summary>
        /// ログファイル名 日時形式
        /// </summary>
        string LogFileName_DateTime { get; set; }
        /// <summary>
        /// ログファイル名 区切り文字
        /// </summary>
        string LogFileName_Delim { get; set; }
        /// <summary>
        /// ログファイル名 拡張子
        /// </summary>
        string LogFileName_Extension { get; set; }
        /// <summary>
        /// ログ行形式
        /// </summary>
        string LogLineForm { get; set; }
        /// <summary>
        /// ログファイルを保存する数
        /// </summary>
        int LogFileCount { get; set; }
        /// <summary>
        /// ログファイル保存ディレクトリ
        /// </summary>
        string LogFileDirPath { get; set; }
        /// <summary>
        /// データベースに接続して大丈夫な時はtrue
        /// </summary>
        bool Valid { get; set; }

    }
}
