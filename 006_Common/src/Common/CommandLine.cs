///////////////////////////////////////////////////////////////////////////////
// CommandLine.cs - 汎用コマンドライン引数制御
//
//
///////////////////////////////////////////////////////////////////////////////

using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// Stores command-line parameters as a map from name to an ordered list of values, so a name
    /// given several times keeps every value. It can be filled by parsing an args array or by
    /// AddParam, read back by name, and turned into one argument string by CreateCommandLine.
    /// </summary>
    public class CommandLine
    {
        /// <summary>
        /// The key is the name without its leading hyphen. The empty-string key holds plain values
        /// that come before any named argument. A value may be null, added by AddParam(name), or ""
        /// for a bare "-name" parsed from args.
        /// </summary>
        private Dictionary<string, List<string>> _ParamMap;     // パラメータMap

        // コンストラクター
        public CommandLine()
        {
            _ParamMap = new Dictionary<string, List<string>>();
        }

        // コンストラクター
        public CommandLine(string[] args)
            : this()
        {
            ParseCommandLine(args);
        }

        // パラメータ追加
        public void AddParam(string paramName, string value)
        {
            // The list is created on first use, so a repeated name appends to it instead of
            // failing on a duplicate key.
            if (!_ParamMap.ContainsKey(paramName))
            {
                _ParamMap.Add(paramName, new List<string>());
            }
            _ParamMap[paramName].Add(value);
        }

        // パラメータ追加(値なし)
        public void AddParam(string paramName)
        {
            // A null value marks a name without a value, and CreateCommandLine writes it as
            // "-name" with no colon.
            AddParam(paramName, null);
        }

        // パラメータ追加
        public void AddParam(string paramName, int value)
        {
            AddParam(paramName, value.ToString());
        }

        // パラメータ有無
        public bool HasParam(string paramName)
        {
            return _ParamMap.ContainsKey(paramName);
        }

        // パラメータリストの取得
        public List<string> GetValueList(string paramName)
        {
            // Returns the stored list itself, so a caller that changes it changes this object's
            // parameters. Null means the name was never added.
            if (HasParam(paramName))
            {
                return _ParamMap[paramName];
            }
            else
            {
                return null;
            }
        }

        // パラメータ値の取得(複数の場合は、スペース区切り)
        public string GetValue(string paramName)
        {
            StringBuilder sValue = new StringBuilder();
            List<string> listValue = GetValueList(paramName);

            // An unknown name gives "", just like a name whose only value is empty. Use HasParam
            // to tell these two cases apart.
            if (listValue == null)
            {
                return sValue.ToString();
            }

            // Each value is followed by one space. For example, values "a" and "b" build "a b ",
            // and the trailing space is then removed to give "a b".
            foreach (string value in listValue)
            {
                sValue.Append(value);
                sValue.Append(" ");
            }

            // This check is needed because an empty list leaves the builder empty, and Remove(-1,
            // 1) would throw.
            if (listValue.Count > 0)
            {
                sValue.Remove(sValue.Length - 1, 1);
            }

            return sValue.ToString();
        }

        // コマンドラインの作成
        public string CreateCommandLine()
        {
            StringBuilder sLine = new StringBuilder();

            // Output follows the dictionary's enumeration order. All values of one name are
            // written together, so parsed arguments that were interleaved come back grouped by
            // name.
            foreach (KeyValuePair<string, List<string>> item in _ParamMap)
            {
                string pName = item.Key;
                // 引数名なしの値は値のみを書く
                string pPrefix = pName.Length > 0 ? "-" + pName + ":" : "";

                // パラメータ値がnullなら引数名のみ
                foreach (string pValue in item.Value)
                {
                    // A space goes only between items, never before the first one.
                    if (sLine.Length > 0)
                    {
                        sLine.Append(" ");
                    }
                    // Only null gives the bare "-name" form. An empty string from a parsed "-v" is
                    // written as "-v:".
                    if (pValue != null)
                    {
                        // The quotes wrap the prefix too. For example, name o with value my file
                        // is written as "-o:my file" in quotes, and any inner quote becomes a
                        // backslash and a quote.
                        if (pValue.Contains(" ")
                         || pValue.Contains("\""))
                        {
                            sLine.Append("\"");
                            sLine.Append(pPrefix);
                            sLine.Append(pValue.Replace("\"", "\\\""));     // 値に含まれる"を\"に変更する
                            sLine.Append("\"");
                        }
                        else
                        {
                            sLine.Append(pPrefix);
                            sLine.Append(pValue);
                        }
                    }
                    else
                    {
                        sLine.Append("-");
                        sLine.Append(pName);
                    }
                }
            }

            return sLine.ToString();
        }

        /// <summary>
        /// Walks args in order, and pName keeps the last name seen so that later plain arguments
        /// attach to it. Example args "-o:out", "-v", "x", "y" give o = ["out"] and v = [""] at
        /// first. Then "x" replaces the empty placeholder, so v = ["x"], and "y" appends, so v =
        /// ["x", "y"]. "-o:a:b" gives name o with value "a:b", and a lone "-" is treated as a plain
        /// value.
        /// </summary>
        private void ParseCommandLine(string[] args)
        {
            // Only an argument that starts with a hyphen is a name. "-o:out" gives name "o" with
            // value "out", and "-v" gives "v" with value "".
            // The colon is optional, so "-ofile" becomes the name "ofile".
            Regex re = new Regex(@"^-([^ :]+)(?::)?(.*)");
            // Starting with "" puts any plain values that come before the first name under the
            // empty key.
            string pName = "";
            // This is true when the previous argument was a name with an empty value, whose ""
            // placeholder the next plain value replaces.
            bool bareName = false;

            foreach (string a in args)
            {
                // かならず(.*)がマッチするので値は""にはならない
                string pValue = "";
                Match m = re.Match(a);

                if (m.Success)
                {
                    // コロンを含むパラメータ
                    pName = m.Groups[1].Value;
                    pValue = m.Groups[2].Value;
                }
                else
                {
                    // コロンを含まないパラメータの値
                    pValue = a;
                    // Only the first plain value after a bare name replaces the placeholder. Later
                    // plain values are appended.
                    if (bareName)
                    {
                        // 直前の引数名のみの空値を値で置き換える
                        _ParamMap[pName].RemoveAt(_ParamMap[pName].Count - 1);
                    }
                }
                // This is recomputed for every argument. A name with a value such as "-o:x", or
                // any plain value, clears it.
                bareName = m.Success && pValue.Length == 0;

                if (!_ParamMap.ContainsKey(pName))
                {
                    _ParamMap.Add(pName, new List<string>());
                }
                _ParamMap[pName].Add(pValue);
            }
        }
    }
}
