using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace FRDesignCore
{
    /// <summary>
    /// テキストデータの読み込み
    /// </summary>
    public static class ReadTextUtil
    {
        /// <summary>
        /// DataPathのレコードの持ち方
        /// </summary>
        public enum RecordType
        {
            /// <summary>
            /// ファイル内の、RecordRegexに一致する部分がレコード
            /// </summary>
            TextBlock,
            /// <summary>
            /// ファイル全体がレコード
            /// </summary>
            File,
        }

        /// <summary>
        /// ファイルのテキストを読み込む(UTF-8)
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ReadFile(string path)
        {
            return System.IO.File.ReadAllText(path, new UTF8Encoding(false));
        }

        /// <summary>
        /// テキストをレコードのリストに分ける
        /// </summary>
        /// <param name="text"></param>
        /// <param name="recordRegex"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<string> GetDataToList(string text, string recordRegex, RecordType type)
        {
            var list = new List<string>();
            foreach (Match m in Regex.Matches(text, recordRegex))
            {
                list.Add(m.Value);
            }
            return list;
        }
    }
}
