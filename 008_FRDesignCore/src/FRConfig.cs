/*
 * Data contracts for a JSON table-definition file: a list of tables, each naming a data file, how
 * records are cut from it and which columns to extract by regular expression. Flag and record-type
 * fields arrive as strings and are parsed on read, falling back to defaults. A column keyed
 * "Default Regex" supplies the pattern for columns that have none of their own.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace FRDesignCore
{
    /****************************************************************************************/
    //  DataBaseDefine
    /****************************************************************************************/
    [DataContract]
    public class DataBaseDefine
    {
        /// <summary> テーブル定義リスト</summary>
        [DataMember(Name = "Tables")]
        public List<TableDefine> Tables { get; set; }

        /// <summary>
        /// Returns null when the path is null or empty or the file text is empty, so callers must
        /// handle a missing definition; otherwise the JSON is deserialized directly.
        /// </summary>
        public static DataBaseDefine Create(string path)
        {
            var text = string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                text = ReadTextUtil.ReadFile(path);
            }
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return CollectSerializer.JsonTextToObject<DataBaseDefine>(text);
        }
    }

    /****************************************************************************************/
    //  TableDefine
    /****************************************************************************************/
    [DataContract]
    public class TableDefine
    {
        /// <summary>
        /// Key of a pseudo-column that holds the shared fallback pattern rather than data;
        /// EnabledColumns excludes it and DefaultRegex reads it.
        /// </summary>
        public const string DefaultRegexKey = "Default Regex";

        /// <summary> テーブル名</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary> レコードファイル</summary>
        [DataMember(Name = "DataPath")]
        public string DataPath { get; set; }

        /// <summary> 有効</summary>
        [DataMember(Name = "Enabled")]
        public string EnabledStr { get; set; }

        /// <summary> レコードの正規表現</summary>
        [DataMember(Name = "RecordRegex")]
        public string RecordRegex { get; set; }

        /// <summary> DataPathのレコードを含む方</summary>
        [DataMember(Name = "RecordType")]
        public string RecordTypeStr { get; set; }

        /// <summary> レコードリスト</summary>
        [DataMember(Name = "Columns")]
        public List<ColumnDefine> Columns { get; set; }

        /// <summary>
        /// Keeps the columns whose Enabled is true and whose Key is not the default-regex key, in
        /// their original order; a new list is built on every access.
        /// </summary>
        public List<ColumnDefine> EnabledColumns
        {
            get
            {
                return Columns.Where(o => {
                    return o.Enabled && o.Key != DefaultRegexKey;
                }).ToList();
            }
        }

        public bool Enabled
        {
            get
            {
                bool val;
                // A missing or unparseable value counts as enabled; bool.TryParse accepts true or
                // false in any case, so only a false value disables the table.
                if (!bool.TryParse(EnabledStr, out val))
                {
                    return true;
                }
                return val;
            }
        }

        public ReadTextUtil.RecordType RecordType
        {
            get
            {
                ReadTextUtil.RecordType type;
                // Unrecognized text falls back to TextBlock.
                if (!System.Enum.TryParse<ReadTextUtil.RecordType>(RecordTypeStr.Trim(), out type))
                {
                    return ReadTextUtil.RecordType.TextBlock;
                }
                return type;
            }
        }

        public string DefaultRegex
        {
            get
            { 
                // Returns the Regex of the first column keyed "Default Regex". First throws
                // InvalidOperationException when no such column exists; CreateDataTable only
                // reaches this for a column whose own Regex is empty.
                return Columns.Where(o =>
                {
                    return o.Key == DefaultRegexKey;
                }).First().Regex;
            }
        }
    }

    /****************************************************************************************/
    //  ColumnDefine
    /****************************************************************************************/
    [DataContract]
    public class ColumnDefine
    {
        /// <summary> カラム名</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary> キー（レコードに使う）</summary>
        [DataMember(Name = "Key")]
        public string Key { get; set; }

        /// <summary> 有効</summary>
        [DataMember(Name = "Enabled")]
        public string EnabledStr { get; set; }

        /// <summary> 取得正規表現</summary>
        [DataMember(Name = "Regex")]
        public string Regex { get; set; }

        public bool Enabled
        {
            get
            {
                bool val;
                // Same rule as the table flag: absent or unparseable text means enabled.
                if (!bool.TryParse(EnabledStr, out val))
                {
                    return true;
                }
                return val;
            }
        }
    }
}
