/*
 * Builds a DataTable from a table definition and a data directory. Records are first gathered as
 * strings, either cut from one text file or taken one per file in a folder. Each enabled column's
 * pattern is then applied to every record, and the captured text becomes that column's cell. All
 * columns are typed string, and each record yields one row.
 */
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace FRDesignCore
{

    /// <summary>
    /// DataSet関連
    /// </summary>
    public static class FRDataSetUtil
    {
        private static Encoding Enc = new UTF8Encoding(false);

        #region [public] Method
        /// <summary>
        /// データテーブル作成
        /// </summary>
        /// <param name="define">テーブル定義</param>
        /// <param name="dir">データディレクトリ</param>
        /// <returns></returns>
        public static DataTable CreateDataTable(TableDefine define,string dir)
        {
            var recordList = new List<string>();
            var path = Path.Combine(dir, define.DataPath);

            // The record type selects the source. TextBlock treats the path as one file split by
            // RecordRegex, and File treats it as a folder. Any other value leaves the list empty,
            // so the table has columns but no rows.
            switch (define.RecordType)
            {
                case ReadTextUtil.RecordType.TextBlock:
                    recordList = GetRecordsFromText(define, path);
                    break;
                case ReadTextUtil.RecordType.File:
                    recordList = GetRecordsFromFiles(define, path);
                    break;
            }

            var dt = ConstractDataTable(define);
            foreach (var record in recordList)
            {
                var row = dt.NewRow();
                foreach (var col in define.EnabledColumns)
                {
                    var regex = col.Regex;
                    if (string.IsNullOrEmpty(regex))
                    {
                        regex = define.DefaultRegex;
                    }
                    // The pattern passes through string.Format, so {0} becomes the column key: a
                    // pattern "{0}=(.*)" with key Name becomes "Name=(.*)". Literal braces in a
                    // pattern must therefore be doubled.
                    regex = string.Format(regex ,col.Key);
                    var val = GetKeyValue(record, regex);

                    row[col.Name] = val;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// ファイルからレコードを作成
        /// </summary>
        /// <param name="define"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetRecordsFromFiles(TableDefine define, string path)
        {
            var recList = new List<string>();
            // A missing folder yields an empty list rather than an error.
            if (!Directory.Exists(path))
            {
                return recList;
            }
            var files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                // Only the folder's top level is listed. A file becomes a record when its name,
                // not its full path, matches RecordRegex anywhere in the name unless the pattern
                // is anchored.
                if (Regex.IsMatch(Path.GetFileName(file) , define.RecordRegex))
                {
                    recList.Add(ReadTextUtil.ReadFile(file));
                }
            }
            return recList;
        }

        /// <summary>
        /// ファイルからレコードを作成
        /// </summary>
        /// <param name="define"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetRecordsFromText(TableDefine define, string path)
        {
            return ReadTextUtil.GetDataToList(ReadTextUtil.ReadFile(path), define.RecordRegex, define.RecordType);
        }

        /// <summary>
        /// データテーブルを作成する
        /// </summary>
        /// <param name="define"></param>
        /// <returns></returns>
        private static DataTable ConstractDataTable(TableDefine define)
        {
            DataTable dt = new DataTable(define.Name);
            foreach (var col in define.EnabledColumns)
            {
                var dcol = new DataColumn(col.Name , typeof(string));
                dt.Columns.Add(dcol);
            }
            return dt;
        }

        /// <summary>
        /// データ用正規表現からデータを取得する。
        /// </summary>
        /// <param name="input"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static string GetKeyValue(string input ,string pattern)
        {
            // Matching ignores case. The first capture group of every match is collected, so
            // several matches give several values joined by CRLF, and no match gives an empty
            // string.
            Regex regex = new Regex(pattern,RegexOptions.IgnoreCase);

            MatchCollection m = regex.Matches(input);
            if (m == null)
            {
                return null;
            }
            List<string> retlist = new List<string>();
            foreach (Match m2 in m)
            {
                string val = m2.Groups[1].Value;
                retlist.Add(val);
            }
            return string.Join("\r\n",retlist);
        }

        #endregion
    }
}
