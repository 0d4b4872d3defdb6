/*
 * Parses command-line arguments of the form -name:value into report run options. ParseCommandLine
 * first groups the raw strings by parameter name. SetProperties then converts the groups, in a
 * fixed order, into the design file, data folder, output file, format, debug flag, page breaks,
 * WYSIWYG and a key/value parameter table, throwing ArgumentException for missing or invalid
 * values. A value may span several arguments, which are joined back with spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using FRDesignCore.Properties;

namespace FRDesignCore
{
    /// <summary>
    /// The constructor calls the virtual ParseCommandLine and SetProperties, so overrides run
    /// before a derived constructor's body and cannot rely on fields it sets.
    /// </summary>
    public class FROptionArgs
    {

        //parameter names
        protected const string PARAM_DATA = "data";
        /// <summary>
        /// Names are matched case-sensitively because _paramMap uses the default string comparer,
        /// so -IN is not -in.
        /// </summary>
        protected const string PARAM_IN = "in";
        protected const string PARAM_OUT = "out";
        protected const string PARAM_FORMAT = "format";
        protected const string PARAM_PAGE_BREAKS = "pagebreaks";
        protected const string PARAM_WYSIWYG = "wysiwyg";
        protected const string PARAM_PARAMETERS = "params";
        /// <summary>
        /// Only its presence matters: SetDetailLogOut checks HasParam and ignores any value.
        /// </summary>
        protected const string PARAM_DETAIL_LOG = "debug";

        //File
        /// <summary>
        /// フォーマットファイルのパス
        /// </summary>
        public string DesignFile { get; protected set; }

        /// <summary>
        /// データのフォルダーのパス
        /// </summary>
        public string DataDir { get; protected set; }

        /// <summary>
        /// 出力先ファイルパス
        /// </summary>
        public string OutFile { get; protected set; }

        /// <summary>
        /// 出力形式
        /// </summary>
        public FRExport.EXPORT_TYPE ExportType { get; protected set; }

        /// <summary>
        /// デバッグモード
        /// </summary>
        public bool DetailLogOut { get; protected set; }

        //Properties
        /// <summary>
        /// ページ分割
        /// </summary>
        public bool PageBreaks { get; protected set; }

        /// <summary>
        /// WYSIWYG
        /// </summary>
        public bool Wysiwyg { get; protected set; }

        /// <summary>
        /// パラメータ
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            // Filled only by SetParameters; it stays empty when no -params argument is given.
            get { return _parameters;}
        }

        //map of parsed parameters
        protected Dictionary<string, List<string>> _paramMap;
        //parameters
        private Dictionary<string, string> _parameters;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="args"></param>
        public FROptionArgs(string[] args)
        {
            // Both maps are created before parsing, because ParseCommandLine writes into _paramMap
            // and SetParameters into _parameters.
            _parameters = new Dictionary<string, string>();
            _paramMap = new Dictionary<string, List<string>>();
            // パラメータの設定を展開する。
            ParseCommandLine(args);
            // プロパティ値の設定
            SetProperties();
        }

        /// <summary>
        /// Creates the name's list on first use and then appends, so repeated calls for one name
        /// keep every value in order.
        /// </summary>
        protected void AddParam(string paramName, string value)
        {
            if (!_paramMap.ContainsKey(paramName))
            {
                _paramMap.Add(paramName, new List<string>());
            }

            _paramMap[paramName].Add(value);
        }


        /// <summary>
        /// パラメータが指定されているかを判定。
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public bool HasParam(string paramName)
        {
            // True even when the name was given with no value, because parsing adds an empty list
            // for every name it sees.
            return _paramMap.ContainsKey(paramName);
        }

        protected virtual void ParseCommandLine(string[] args)
        {
            //parse the args string to get the useful parts of the argumets
            Regex r = new Regex(@"^-([^ :]+)(?::)?(.*)");
            // Holds the last name seen across iterations, so an argument without a leading dash is
            // appended to the previous parameter; before any named argument it goes under the
            // empty name.
            string paramName = "";
            foreach (string arg in args)
            {
                string value = "";
                Match m = r.Match(arg);
                // Trace: "-in:My" followed by "Report.frx" gives in → [My, Report.frx], which
                // GetValue later joins to "My Report.frx"; "-debug" alone gives debug → [].
                if (m.Success)
                {
                    paramName = m.Groups[1].Value;
                    value = m.Groups[2].Value;
                }
                else
                {
                    value = arg;
                }
                if (!_paramMap.ContainsKey(paramName))
                {
                    _paramMap.Add(paramName, new List<string>());
                }
                // A named argument with nothing after the name, like -debug or -out:, registers
                // the name without adding an empty value; a bare argument is added even when
                // empty.
                if (!m.Success || value.Length > 0)
                    _paramMap[paramName].Add(value);
            }
        }

        protected virtual void SetProperties()
        {
            // With no arguments at all, nothing is validated and every property keeps its default,
            // so the required -in and -out are only enforced once some argument exists.
            if (_paramMap == null || _paramMap.Count == 0)
                return;
            // Runs in this order and stops at the first exception, so a missing -in is reported
            // before any other error.
            SetDesignFile();
            SetDataDir();
            SetOutFile();
            SetExportType();
            SetDetailLogOut();
            SetPageBreaks();
            SetWysiwyg();
            SetParameters();
        }

        /// <summary>
        /// Set Design File
        /// </summary>
        protected virtual void SetDesignFile()
        {
            // ArgumentExceptions raised here are rethrown unchanged; any other failure, such as an
            // invalid path in ToFullPath, is wrapped as an error for -in.
            try
            {
                string path = GetValue(PARAM_IN);
                if (string.IsNullOrEmpty(path))
                {
                    throw CreateArgumentErrorException(PARAM_IN);
                }

                // Relative paths resolve against the executable's folder, not the working
                // directory, and the resulting file must then exist.
                path = FileSystemUtil.ToFullPath(path);
                if (!File.Exists(path))
                {
                    throw CreateArgumentErrorException(PARAM_IN);
                }
                DesignFile = path;
            }
            catch (ArgumentException) { throw; }
            catch (Exception ex)
            {
                throw CreateArgumentErrorException(PARAM_IN, ex);
            }
        }

        /// <summary>
        /// Set DataDir
        /// </summary>
        protected void SetDataDir()
        {
            try
            {
                string path = GetValue(PARAM_DATA);
                if (string.IsNullOrEmpty(path))
                {
                   // -data is optional; without it DataDir stays null.
                   return;
                }

                path = FileSystemUtil.ToFullPath(path);
                DataDir = path;
            }
            catch (ArgumentException) { throw; }
            catch (Exception ex){
                throw CreateArgumentErrorException(PARAM_DATA, ex);
            }
        }

        /// <summary>
        /// Set OutFile
        /// </summary>
        protected void SetOutFile()
        {
            try
            {
                string path = GetValue(PARAM_OUT);
                if (string.IsNullOrEmpty(path))
                {
                    throw CreateArgumentErrorException(PARAM_OUT);
                }

                // Unlike -in, the output path is not checked for existence.
                path = FileSystemUtil.ToFullPath(path);

                this.OutFile = path;
            }
            catch (ArgumentException) { throw; }
            catch (Exception ex)
            {
                throw CreateArgumentErrorException(PARAM_OUT, ex);
            }
        }

        /// <summary>
        /// 出力形式を設定する
        /// </summary>
        protected void SetExportType()
        {
            FRExport.EXPORT_TYPE type = FRExport.EXPORT_TYPE.PDF;
            string typeStr = GetValue(PARAM_FORMAT);
            if (string.IsNullOrEmpty(typeStr))
            {
                this.ExportType = type;
                return;
            }
            // The value is upper-cased first, so pdf, Pdf and PDF all select PDF. An empty value
            // defaults to PDF, and an unknown name throws.
            if ( !Enum.TryParse<FRExport.EXPORT_TYPE>(typeStr.ToUpper(), out type))
            {
                throw CreateArgumentErrorException(PARAM_FORMAT);
            }
            this.ExportType = type;
        }

        /// <summary>
        /// デバッグモード
        /// /// </summary>
        protected void SetDetailLogOut()
        {
            DetailLogOut = false;

            // Any value, even -debug:false, turns debug logging on.
            if (HasParam(PARAM_DETAIL_LOG))
            {
                DetailLogOut = true;
            }
        }

        /// <summary>
        /// ページブレーク分割
        /// </summary>
        protected void SetPageBreaks()
        {
            // Defaults to true when absent or empty; -pagebreaks:false turns it off.
            this.PageBreaks = GetBoolProperty(PARAM_PAGE_BREAKS, true);
        }

        /// <summary>
        /// WYSIWYG
        /// </summary>
        protected void SetWysiwyg()
        {
            this.Wysiwyg = GetBoolProperty(PARAM_WYSIWYG, true);
        }

        /// <summary>
        /// 全パラメータ
        /// </summary>
        protected void SetParameters()
        {
            List<string> paramlist = GetValueList(PARAM_PARAMETERS);
            foreach (string p in paramlist)
            {
                // Splits on every colon, keeps the first part as the key and rejoins the rest, so
                // "path:C:\a" gives key path and value C:\a. "k:" gives an empty value, and text
                // with no colon throws.
                string[] parts = p.Split(':');
                string key = "";
                string val = "";
                if (parts.Length > 1)
                {
                    for (int i = 0 ; i < parts.Length ; i++)
                    {
                        if (i == 0){
                            key = parts[i];
                            continue;
                        }
                        if (i > 1){
                            val += ":";
                        }
                        val += parts[i];
                   }
                }
                else
                {
                    throw CreateArgumentErrorException(PARAM_PARAMETERS);
                }
                // Keys compare case-sensitively, and repeating a key throws instead of
                // overwriting.
                if (!_parameters.ContainsKey(key))
                {
                    _parameters.Add(key, val);
                }else{
                    throw CreateArgumentErrorException(PARAM_PARAMETERS);
                }
            }
            
        }
         

        /// <summary>
        /// 値をboolで取得。
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        protected bool GetBoolProperty(string paramName, bool defaultValue)
        {
            bool val = defaultValue;
            string strVal = GetValue(paramName);
            // An absent parameter, or one given with no value, returns the default; text other
            // than true or false, in any case, throws.
            if (string.IsNullOrEmpty(strVal))
            {
                return val;
            }
            if (!bool.TryParse(strVal, out val))
            {
                throw CreateArgumentErrorException(paramName);
            }
            return val;
        }

        /// <summary>
        /// Paramの値のリストを取得する
        /// </summary>
        /// <param name="paramName">Paramの名前</param>
        /// <returns>Paramの値のリスト</returns>
        protected List<string> GetValueList(string paramName)
        {
            List<string> vals = new List<string>();

            if (_paramMap.ContainsKey(paramName))
            {
                // Copies the values, so callers cannot change the parsed map through the returned
                // list.
                vals.AddRange(_paramMap[paramName]);
            }

            return vals;
        }

        /// <summary>
        /// Param の値を取得する
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        protected string GetValue(string paramName)
        {
            // Joins all values of the name with single spaces and drops the trailing one: [a, b]
            // gives "a b", and a name with no values gives an empty string.
            var sb = new StringBuilder();
            List<string> vals = GetValueList(paramName);
            foreach (var val in vals)
            {
                sb.Append(val);
                sb.Append(" ");
            }
            if (vals.Count > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }


        /// <summary>
        /// パラメータの引数エラー ArgumentExceptionを作成
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        protected virtual Exception CreateArgumentErrorException(string paramName)
        {
            // Carries the parameter name as ParamName, so callers can tell which option failed.
            return new ArgumentException(Resources.Msg_Err_InvalidParameter , paramName);
        }
            
        /// <summary>
        /// パラメータの引数エラー ArgumentExceptionを作成
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        protected virtual Exception CreateArgumentErrorException(string paramName, Exception innerEx)
        {
            return new ArgumentException(Resources.Msg_Err_InvalidParameter, paramName, innerEx);
        }
    }
}
