/*
 * Parses the command line into FROptionArgs, builds and prints each enabled data table listed in
 * the data folder's tables.json, then loads the layout, applies the parameters, prepares the
 * report and exports it to the output file. A bad argument or a missing layout ends with exit code
 * 1 before any work.
 */
using System;
using System.Data;
using System.IO;
using FastReport;
using FRDesignCore;

namespace FRDesignCore.Example
{
    /// <summary>
    /// FRDesignCoreの使用例: -data のフォルダーの tables.json からデータテーブルを作成し、
    /// -in のレイアウトを -params の値で -out に -format で出力する。
    /// 例: FRDesignCore.Example.exe -in:report.frx -data:data -out:out\report.pdf -format:pdf -params:title:Sales
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            FROptionArgs opts;
            try
            {
                opts = new FROptionArgs(args);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                // An invalid option stops here with its message and exit code 1.
                return 1;
            }
            // 引数なしでは FROptionArgs は何も検査しない
            if (opts.DesignFile == null)
            {
                Console.WriteLine("FRDesignCore.Example.exe -in:レイアウト -out:出力ファイル [-data:フォルダー] [-format:形式] [-params:名前:値]");
                return 1;
            }

            // テーブル定義からデータテーブルを作成
            if (opts.DataDir != null)
            {
                DataBaseDefine define = DataBaseDefine.Create(Path.Combine(opts.DataDir, "tables.json"));
                foreach (TableDefine table in define.Tables)
                {
                    // Disabled table definitions are skipped without being built or printed.
                    if (!table.Enabled)
                    {
                        continue;
                    }
                    DataTable dt = FRDataSetUtil.CreateDataTable(table, opts.DataDir);
                    Console.WriteLine(string.Format("{0}: {1} rows", dt.TableName, dt.Rows.Count));
                    foreach (DataRow row in dt.Rows)
                    {
                        // DBNull cells print as empty text between the commas.
                        Console.WriteLine("  " + string.Join(", ", row.ItemArray));
                    }
                }
            }

            // レイアウトを出力
            Directory.CreateDirectory(Path.GetDirectoryName(opts.OutFile));
            // Both objects are disposed when the block ends, the export first and then the report.
            using (Report report = new Report())
            using (FRExport export = new FRExport(opts.ExportType, opts.Wysiwyg, opts.PageBreaks))
            {
                report.Load(opts.DesignFile);
                foreach (var param in opts.Parameters)
                {
                    // Values are set after Load so that they apply to the parameters the loaded
                    // layout defines.
                    report.SetParameterValue(param.Key, param.Value);
                }
                // Prepare runs after the parameters are set, so the prepared pages use them, and
                // before Export, which writes the prepared pages.
                report.Prepare();
                report.Export(export.Export, opts.OutFile);
            }
            // The output path is printed only after a successful export, followed by exit code 0.
            Console.WriteLine(opts.OutFile);
            return 0;
        }
    }
}
