/*
 * Runs the base class's Archive DB queries through a helper library instead of a direct
 * connection. Execute replaces every @name placeholder in the SQL with a literal built by
 * ToLiteral. It then passes the finished text and the stored connection settings to
 * EnumVmLogRecord and parses the returned UTF-16 CSV into rows of strings. The output buffer
 * starts at 64 KiB and is allocated again at the size the helper asks for whenever it reports that
 * the buffer is too small.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace BomVmCommon
{
    /// <summary>
    /// ヘルパー (BomHelperWrap.dll) 経由でアクセスする Archive DB
    /// ArchiveDbArchiveServer と同じ SQL を、値を展開した文字列で fnEnumVmLogRecord に渡し、
    /// 結果を CSV（時刻は time_t 秒）で受け取る。
    /// </summary>
    public class ArchiveDbHelper : ArchiveDbArchiveServer
    {
        /// <summary>
        /// Size in bytes of the unmanaged buffer that receives the helper's error text; the same
        /// number is passed to the call as that buffer's length.
        /// </summary>
        private const int ERROR_MESSAGE_LENGTH = 1024;

        /// <summary>
        /// Connection settings set once at construction and passed unchanged to every helper call;
        /// the local-helper constructor sets them to empty strings and zeros.
        /// </summary>
        private string _Server;
        private int _Port;
        private int _UserMode;
        private string _CryptedPassword;

        /// <summary>
        /// コンストラクタ ローカルヘルパー
        /// </summary>
        /// <param name="instanceId">インスタンスID</param>
        public ArchiveDbHelper(string instanceId)
            : this(instanceId, "", 0, 0, "")
        {
        }

        /// <summary>
        /// コンストラクタ リモートヘルパー
        /// </summary>
        /// <param name="instanceId">インスタンスID</param>
        /// <param name="server">ヘルパーのコンピューター</param>
        /// <param name="port">ヘルパーのポート番号</param>
        /// <param name="userMode">ログインユーザーモード</param>
        /// <param name="cryptedPassword">暗号化されたパスワード</param>
        public ArchiveDbHelper(string instanceId, string server, int port, int userMode, string cryptedPassword)
            : base(null, instanceId)
        {
            _Server = server;
            _Port = port;
            _UserMode = userMode;
            _CryptedPassword = cryptedPassword;
        }

        /// <summary>
        /// パラメータを SQL 文字列に展開し、ヘルパーで実行する
        /// </summary>
        protected override List<string[]> Execute(string sql, Dictionary<string, object> parameters)
        {
            // Each @name is replaced by the literal of parameters[name], and a name absent from
            // the dictionary makes the indexer throw KeyNotFoundException. For example '@id' with
            // a List<ulong> value goes through the bigint array branch of ToLiteral.
            string sqlContext = Regex.Replace(sql, @"@(\w+)", match => ToLiteral(parameters[match.Groups[1].Value]));

            uint size = 64 * 1024;
            while (true)
            {
                // Both buffers are allocated on every pass and freed in finally, so the retry
                // after ERROR_NOT_ENOUGH_MEMORY releases the too-small buffer before allocating
                // one of the size the call wrote back into size.
                IntPtr result = Marshal.AllocHGlobal((int)size);
                IntPtr errMsg = Marshal.AllocHGlobal(ERROR_MESSAGE_LENGTH);
                try
                {
                    // A UTF-16 terminator at the start makes the error text read as an empty
                    // string if the helper writes nothing into it.
                    Marshal.WriteInt16(errMsg, 0);
                    int ret = EnumVmLogRecord(_Server, _Port, _UserMode, _CryptedPassword, _InstanceId, sqlContext, ref size, result, errMsg, ERROR_MESSAGE_LENGTH);
                    if (ret == ERROR_NOT_ENOUGH_MEMORY)
                    {
                        // size に必要なサイズが返るので取り直す
                        continue;
                    }
                    if (ret != ERROR_SUCCESS)
                    {
                        throw new Exception(Marshal.PtrToStringUni(errMsg));
                    }

                    CsvParser csv = new CsvParser();
                    // The result buffer is read as a null-terminated UTF-16 string, and a nonzero
                    // return from Parse is treated as failure.
                    if (csv.Parse(Marshal.PtrToStringUni(result)) != 0)
                    {
                        throw new Exception("検索結果の CSV を解析できません。");
                    }
                    // Each parsed row becomes one string array, kept in the order the CSV lists
                    // them.
                    return csv.TableData.ConvertAll(row => row.ToArray());
                }
                finally
                {
                    Marshal.FreeHGlobal(result);
                    Marshal.FreeHGlobal(errMsg);
                }
            }
        }

        /// <summary>
        /// 値を SQL のリテラルにする
        /// </summary>
        private string ToLiteral(object value)
        {
            // Null maps to the SQL keyword NULL. Strings and the two list types get their own
            // forms, and any other value is written as its ToString output.
            if (value == null)
            {
                return "NULL";
            }
            if (value is string)
            {
                // A single string is wrapped in a one-element list so it is rendered by the same
                // ToExpression routine as the elements of a text array.
                return ToExpression(new List<string> { (string)value });
            }
            if (value is List<string>)
            {
                return "ARRAY[" + ToExpression((List<string>)value) + "]::text[]";
            }
            if (value is List<ulong>)
            {
                return "ARRAY[" + ToExpression((List<ulong>)value) + "]::bigint[]";
            }
            return value.ToString();
        }
    }
}
