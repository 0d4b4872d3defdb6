/*
 * Command-line tool that fills report designs with data and writes them to files. Main parses the
 * arguments into a PrinterProperty, prints any errors and returns 1, or returns 2 if parsing
 * throws; otherwise it runs execute inside an FREnv scope. execute calls either Prints, which
 * writes one file per design, or AggregatePrints, which prepares all designs into one report and
 * exports it once. Both rely on DesignPrepare to set report parameters and database connections,
 * and on Print to choose the exporter; a design that fails is reported on the console and skipped.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using FastReport;
using FastReport.Export;
using FastReport.Export.Pdf;
using FastReport.Export.OoXML;
using FastReport.Export.Mht;
using FastReport.Utils;
using FastReport.Data;
using Common;
using ReportETLConfigure.ETL;

using ReportPrinter.Properties;
using Arguments = ReportPrinter.Arguments;
using System.IO;

namespace ReportPrinter
{
    class Program
    {
        #region ----- 値設定 -----

        //戻り値:正常
        const int EXE_RETURN_SUCCESS = 0;
        //戻り値:パラメータエラー
        const int EXE_RETURN_ERROR_PARAMETER = 1;
        //戻り値:その他エラー
        const int EXE_RETURN_ERROR_OTHER = 2;
        #endregion

        #region ----- メンバ変数 -----
        //メンバ変数:メッセージ
        static string ErrMsg = string.Empty;
        #endregion

        #region ----- メソッド -----

        /// <summary>
        /// エントリーポイント
        /// </summary>
        /// <param name="args">the command line arguments</param>
        static int Main(string[] args)
        {
            // Stays 0 unless execute returns another code or throws.
            int ret = EXE_RETURN_SUCCESS;
            // The constructor already loads configuration, and it sits outside the try, so an
            // exception there is not turned into return code 2.
            ReportPrinter.Arguments.PrinterProperty prop = new ReportPrinter.Arguments.PrinterProperty();

            //----- コマンドラインの解析 -----
            bool parsed = false;
            try
            {
                // Any exception during parsing becomes return code 2. Its message is printed, or
                // MsgErrFATAL when the message is empty.
                parsed = prop.ParseArgument(args);
            }
            catch (System.Exception e)
            {
                string msg = e.Message;
                if (string.IsNullOrEmpty(e.Message))
                {
                    msg = Resources.MsgErrFATAL;
                }
                Console.WriteLine(msg);
                return EXE_RETURN_ERROR_OTHER;
            }

            //エラー?
            if (parsed.Equals(false))
            {
                // Prints one line per recorded error, in the form "key:message", before returning
                // code 1.
                foreach (var item in prop.ErrorMessages)
                {
                    Console.WriteLine(string.Format("{0}:{1}", item.Key, item.Value));
                }
                return EXE_RETURN_ERROR_PARAMETER;
            }


            //----- コマンドラインの解析 -----

            // FREnvの初期化
            using (FREnv env = new FREnv())
            {
                // Progress display is turned off before any report is loaded or prepared.
                env.ShowProgress = false;
                try
                {
                    //帳票出力処理
                    ret = execute(prop);
                    if (ret != EXE_RETURN_SUCCESS)
                    {
                        Console.WriteLine(ErrMsg);
                    }
                }
                catch (System.Exception e)
                {
                    // Exceptions from execute arrive here after execute has printed them once, so
                    // the message appears twice and the result is code 2.
                    Console.WriteLine(e.Message);
                    ret = EXE_RETURN_ERROR_OTHER;
                }
            }
            return ret;

        }

        /// <summary>
        /// The COMMAND.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        static int execute(Arguments.PrinterProperty prop)
        {
            int ret = EXE_RETURN_SUCCESS;
            //テンプレートをデータに展開して出力
            try
            {
                // IsAggregateDesign chooses between one combined output file and one file per
                // design.
                if (!prop.IsAggregateDesign)
                {
                    ret = Prints(ref prop);
                }
                else
                {
                    ret = AggregatePrints(ref prop);
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message);
                ret = EXE_RETURN_ERROR_OTHER;
                // The exception is rethrown after being printed, so Main's handler decides the
                // exit code.
                throw;
            }

            return ret;
        }

        #region ----- テンプレート -----
        /// <summary>
        /// The Prints.
        /// </summary>
        /// <param name="prop">The prop<see cref="ReportPrinter.Arguments.PrinterProperty"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        static int Prints(ref Arguments.PrinterProperty prop)
        {
            // The result starts as code 2 and becomes 0 once any design exports. One success among
            // several failures returns 0, and an empty FrxPaths returns 2.
            int ret = EXE_RETURN_ERROR_OTHER;
            string output = prop.OutPath;
            string designRelativePath = string.Empty;
            string msg = string.Empty;

            foreach (string path in prop.FrxPaths)
            {
                //frx相対パス
                designRelativePath = path.Replace(prop.DesignDir, string.Empty);
                string designname = System.IO.Path.GetFileNameWithoutExtension(path);

                //プリフィクスを効かせたファイル名になるように
                output = prop.OutPath + "_" + designname;

                // A new Report for each design means nothing from the previous design carries
                // over. The finally block disposes it even when a step uses continue.
                FastReport.Report rpt = new FastReport.Report();
                try
                {
                    //帳票デザインの読み込み
                    try
                    {
                        rpt.Load(path);
                    }
                    catch (Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "Load:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }

                    //帳票デザインにパラメータ、DBを設定
                    try
                    {
                        DesignPrepare(ref rpt, ref prop);
                    }
                    catch (KeyNotFoundException e)
                    {
                        msg = string.Format(Resources.MsgErrDesignParameterNotFound, designRelativePath, e.Message);
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "DesignPrepare:" + msg);
                        Console.WriteLine(msg);
                        continue;
                    }
                    catch (System.Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "DesignPrepare:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }

                    //レポートを作成
                    try
                    {
                        // The report must be prepared before Print can export it.
                        rpt.Prepare();
                        msg = string.Format(Resources.MsgPrepareSuccess, designRelativePath);
                        Console.WriteLine(msg);
                    }
                    catch (Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "Prepare:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }

                    //レポートをファイル出力
                    try
                    {
                        if (Print(ref rpt, ref prop, output))
                        {
                            ret = EXE_RETURN_SUCCESS;
                        }
                        else
                        {
                            msg = string.Format(Resources.MsgOutputException, designRelativePath, "Print");
                            Console.WriteLine(msg);
                        }
                        continue;
                    }
                    catch (Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "Print:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }
                }
                finally
                {
                    if (rpt != null)
                    {
                        rpt.Dispose();
                        rpt = null;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The AggregatePrints.
        /// </summary>
        /// <param name="prop">The prop<see cref="Arguments.PrinterProperty"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        static int AggregatePrints(ref Arguments.PrinterProperty prop)
        {
            int ret = EXE_RETURN_ERROR_OTHER;
            bool preparedFlag = false;
            string output = prop.OutPath;
            string designRelativePath = string.Empty;
            string msg = string.Empty;

            // One Report object is shared by every design. Each Load replaces the design, and the
            // prepared pages build up across the loop; Dispose in finally runs even if Print
            // throws.
            FastReport.Report rpt = new FastReport.Report();
            try
            {
                foreach (string path in prop.FrxPaths)
                {
                    //frx相対パス
                    designRelativePath = path.Replace(prop.DesignDir, string.Empty);

                    //帳票デザインの読み込み
                    try
                    {
                        rpt.Load(path);
                    }
                    catch (Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "Load:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }

                    //帳票デザインにパラメータ、DBを設定
                    try
                    {
                        DesignPrepare(ref rpt, ref prop);
                    }
                    catch (KeyNotFoundException e)
                    {
                        msg = string.Format(Resources.MsgErrDesignParameterNotFound, designRelativePath, e.Message);
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "DesignPrepare:" + msg);
                        Console.WriteLine(msg);
                        continue;
                    }
                    catch (System.Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "DesignPrepare:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }

                    //レポートを作成
                    try
                    {
                        // FastReport's Prepare(append) starts fresh when the flag is false and
                        // adds pages when it is true. The first success therefore starts the
                        // document and later designs append to it. A false return changes neither
                        // the flag nor the result and prints nothing.
                        if (rpt.Prepare(preparedFlag))
                        {
                            preparedFlag = true;
                            ret = EXE_RETURN_SUCCESS;
                            msg = string.Format(Resources.MsgPrepareSuccess, designRelativePath);
                            Console.WriteLine(msg);
                        }

                    }
                    catch (Exception e)
                    {
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "Prepare:" + e.Message);
                        Console.WriteLine(msg);
                        continue;
                    }
                }

                //レポートをファイル出力
                if (ret == EXE_RETURN_SUCCESS)
                {
                    // This call is outside any catch, so an export exception goes straight up to
                    // execute and then to Main.
                    if (Print(ref rpt, ref prop, output))
                    {
                        ret = EXE_RETURN_SUCCESS;
                    }
                    else
                    {
                        ret = EXE_RETURN_ERROR_OTHER;
                        // designRelativePath here still holds the last design handled by the loop.
                        msg = string.Format(Resources.MsgOutputException, designRelativePath, "Print");
                        Console.WriteLine(msg);
                    }
                }
            }
            finally
            {
                if (rpt != null)
                {
                    rpt.Dispose();
                    rpt = null;
                }
            }
            designRelativePath = string.Empty;
            return ret;
        }
        #endregion

        #region ----- レポート設定 -----

        /// <summary>
        /// The DesignPrepare.
        /// </summary>
        /// <param name="rpt">The rpt<see cref="FastReport.Report"/>.</param>
        /// <param name="prop">The prop<see cref="Arguments.PrinterProperty"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool DesignPrepare(ref FastReport.Report rpt, ref Arguments.PrinterProperty prop)
        {
            // tbom_historyの日付６桁 = ハイフン_ハイフン yymmdd
            string history_id__date__shortDate = String.Empty;
            // OutPath must end with "_" and six digits, optionally followed by a number in
            // parentheses. For example, "rep_123456" and "rep_123456(2)" both give "123456". This
            // is checked for every design before any parameter is set.
            string ptn_date = @"^.*_(?<shortDate>[0-9]{6})\({0,1}\d*\){0,1}$";
            Match matchDate = Regex.Match(prop.OutPath, ptn_date);
            if (matchDate.Success)
            {
                history_id__date__shortDate = matchDate.Groups["shortDate"].Value;
            }
            else
            {
                // This is not a KeyNotFoundException, so the callers report it through their
                // general DesignPrepare handler.
                throw new InvalidDataException("OutPath Format Error(" + ptn_date + "):" + prop.OutPath);
            }

            #region ----- <パラメータ> -----

            #region ----- instance_setup_id -----
            // Any failure to set a parameter is printed and rethrown as KeyNotFoundException
            // carrying the parameter name, which the callers format as a missing design parameter.
            // The same pattern is repeated for each parameter below.
            try
            {
                rpt.SetParameterValue("instance_setup_id", prop.InstanceSetupId);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw new KeyNotFoundException("instance_setup_id");
            }
            #endregion

            #region ----- history_id -----
            try
            {
                rpt.SetParameterValue("history_id", prop.HistoryId);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw new KeyNotFoundException("history_id");
            }
            #endregion

            #region ----- evaluation_license -----
            try
            {
                // EnableLicenceInfo is set by ParseArgument only for a valid licence, and this
                // method runs only after a successful parse.
                bool evaluation_license = prop.EnableLicenceInfo.IsEvaluationVersion();
                rpt.SetParameterValue("evaluation_license", evaluation_license);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw new KeyNotFoundException("evaluation_license");
            }
            #endregion

            #region ----- history_shortdate -----
            try
            {
                rpt.SetParameterValue("history_shortdate", history_id__date__shortDate);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw new KeyNotFoundException("history_shortdate");
            }
            #endregion

            #endregion

            #region ----- <データベース> -----

            //----- RDB -----
            if (prop.RDB.IsEnable)
            {
                // The data-source name from configuration must name an MsSqlDataConnection in the
                // design. If it is not found, the result is a KeyNotFoundException; an object of
                // another type makes the cast throw.
                FastReport.Data.MsSqlDataConnection ms = (FastReport.Data.MsSqlDataConnection)rpt.FindObject(prop.RDB.DesignDataSource);
                if (ms == null)
                {
                    throw new KeyNotFoundException(prop.RDB.DesignDataSource);
                }

                // Starting from the design's own connection string keeps its other settings. Only
                // the server, database and credentials are replaced.
                SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(ms.ConnectionString);
                sqlBuilder.PersistSecurityInfo = false;               //パスワードは非公開
                sqlBuilder["Data Source"] = prop.RDB.Server;
                sqlBuilder["Initial Catalog"] = prop.RDB.Name;

                // With Windows authentication the user and password entries are left as the design
                // had them. Otherwise the plain-text user and password from configuration are
                // used.
                if (prop.RDB.AuthWindows)
                {
                    sqlBuilder["Integrated Security"] = true;
                }
                else
                {
                    sqlBuilder["User ID"] = prop.RDB.UserPlain;
                    sqlBuilder["Password"] = prop.RDB.PassPlain;
                    sqlBuilder["Integrated Security"] = false;       //ユーザー名とパスワードを使用
                }
                // The changed string is written back into the design before Prepare runs its
                // queries.
                ms.ConnectionString = sqlBuilder.ToString();
            }

            // The external database is handled the same way, through its own data-source name and
            // credentials.
            if (prop.EXTDB.IsEnable)
            {
                FastReport.Data.MsSqlDataConnection ms = (FastReport.Data.MsSqlDataConnection)rpt.FindObject(prop.EXTDB.DesignDataSource);
                if (ms == null)
                {
                    throw new KeyNotFoundException(prop.EXTDB.DesignDataSource);
                }

                SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(ms.ConnectionString);
                sqlBuilder.PersistSecurityInfo = false;                 //パスワードは非公開
                sqlBuilder["Data Source"] = prop.EXTDB.Server;
                sqlBuilder["Initial Catalog"] = prop.EXTDB.Name;

                if (prop.EXTDB.AuthWindows)
                {
                    sqlBuilder["Integrated Security"] = true;
                }
                else
                {
                    sqlBuilder["User ID"] = prop.EXTDB.UserPlain;
                    sqlBuilder["Password"] = prop.EXTDB.PassPlain;
                    sqlBuilder["Integrated Security"] = false;         //ユーザー名とパスワードを使用
                }
                ms.ConnectionString = sqlBuilder.ToString();
            }
            #endregion

            return true;
        }
        #endregion

        #region ----- ファイル出力 -----
        /// <summary>
        /// The Print.
        /// </summary>
        /// <param name="rpt">The rpt<see cref="FastReport.Report"/>.</param>
        /// <param name="prop">The prop<see cref="Arguments.PrinterProperty"/>.</param>
        /// <param name="outPath">The outPath<see cref="string"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool Print(ref FastReport.Report rpt, ref Arguments.PrinterProperty prop, string outPath)
        {
            bool ret = false;
            ExportBase exportBase = null;
            string msg = string.Empty;

            try
            {
                // The output mode chooses both the exporter and the file extension: PDF gives
                // .pdf, EXCELX gives .xlsx and MHTML gives .mht, with WYSIWYG taken from
                // application settings for the last two. Any other mode throws
                // NotSupportedException.
                if (prop.Mode.Equals(Common.Property.OUTPUTMODE.PDF))
                {
                    exportBase = new PDFExport();
                    outPath = outPath + ".pdf";
                }
                else if
                (prop.Mode.Equals(Common.Property.OUTPUTMODE.EXCELX))
                {
                    exportBase = new Excel2007Export()
                    {
                        Wysiwyg = Settings.Default.ExcelWysiwyg
                    };
                    outPath = outPath + ".xlsx";
                }
                else if
                (prop.Mode.Equals(Common.Property.OUTPUTMODE.MHTML))
                {
                    exportBase = new MHTExport
                    {
                        Wysiwyg = Settings.Default.MhtmWysiwyg
                    };
                    outPath = outPath + ".mht";
                }
                else
                {
                    throw new NotSupportedException(prop.Mode.ToString());
                }

                // outPath now includes the extension. The success message is printed only after
                // the export returns.
                rpt.Export(exportBase, outPath);
                Console.WriteLine(string.Format(Resources.MsgOutputSuccess, outPath));
                ret = true;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The exporter is disposed whether the export succeeds or throws.
                if (exportBase != null)
                {
                    exportBase.Dispose();
                    exportBase = null;
                }
            }
            return ret;
        }
        #endregion

        #endregion

    }
}
