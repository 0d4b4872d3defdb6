/*
 * Parses command-line arguments of the form -key or -key:value into a dictionary once, in the
 * constructor, and answers lookups from it. Arguments that do not start with a dash are ignored,
 * and GetValue, HasParam and IsNullOrEmpty all read only that dictionary.
 */
#region namespace...
using System.Collections.Generic;
using System.Text.RegularExpressions;
#endregion

namespace SelteRa
{
    /// <summary>
    /// コマンドライン引数の解析
    /// </summary>
    public class Parameter
    {
        #region constructors & destructors...
        public Parameter(string[] args)
        {
            _args = args;
            _map = new Dictionary<string, string>();
            parse(args);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~Parameter()
        {

        }
        #endregion

        #region public methods...

        /// <summary>
        /// コマンドライン引数を指定したキーに割り当てられている値を返す
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>コマンドライン引数値</returns>
        public string GetValue(string key)
        {
            // A missing key yields an empty string rather than an exception.
            if (!HasParam(key)) return "";
            return _map[key];
        }


        /// <summary>
        /// 指定したキーのパラメータが存在しているかどうか
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>存在している場合true</returns>
        public bool HasParam(string key)
        {
            return _map.ContainsKey(key);
        }

        /// <summary>
        /// 指定したキーのパラメータが存在していない、もしくは、値が無いかどうか
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>存在していない、もしくは、値が無い場合true</returns>
        public bool IsNullOrEmpty(string key)
        {
            if (!HasParam(key)) return true;
            // A flag given without a value, such as "-v", is present but maps to an empty string,
            // so it still counts as empty here.
            if (string.IsNullOrEmpty(GetValue(key))) return true;
            return false;
        }
        #endregion

        #region private methods, member variables...
        private string[] _args;
        private Dictionary<string, string> _map;

        /// <summary>
        /// 引数のパースをする
        /// </summary>
        /// <param name="args"></param>
        private void parse(string[] args)
        {
            // The key runs up to the first colon or space and the optional colon is consumed, so
            // "-path:C:\x" gives key "path" and value "C:\x".
            Regex re = new Regex(@"^-([^ :]+)(?::)?(.*)");

            foreach (string arg in args)
            {
                string key = "";
                string val = "";

                Match m = re.Match(arg);
                if (m.Success)
                {
                    key = m.Groups[1].Value;
                    val = m.Groups[2].Value;

                    // When a key repeats, the first occurrence wins; keys are compared
                    // case-sensitively.
                    if (!_map.ContainsKey(key))
                        _map.Add(key, val);
                }
            }
        }
        #endregion
    }
}
