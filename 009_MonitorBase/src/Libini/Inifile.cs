/*
 * Parses an INI file into a dictionary keyed by the bracketed section line followed by the key
 * name, so key "Port" under "[Net]" is stored as "[Net]Port". ReadValue rebuilds the same form to
 * look a value up. Text after ';' is cut from section lines and values. A missing file or key
 * yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

using MonitorBase;

namespace Libini
{
    class Inifile
    {
        public Inifile()
        {
            FileLoaded = false;
        }
        private string[] m_arrLines;
        private string m_FilePath;

        /// <summary>
        /// Load never clears this dictionary, so loading a second file adds its keys and keeps the
        /// earlier values of keys already present.
        /// </summary>
        Dictionary<string, string> m_dic = new Dictionary<string, string>();
        private Dictionary<string, string> InifileDic
        {
            get { return m_dic; }
        }

        private bool FileLoaded
        {
            set;
            get;
        }
        public void Load(string strFileName)
        {
            if (Common.CommonAction.FnFileCheck(strFileName))
            {
                var wholeText = File.ReadAllText(strFileName);
                // Splits on LF only; the CR of a CRLF file is removed from the key and the value.
                m_arrLines = wholeText.Split('\n');
                FileLoaded = true;
                m_FilePath = strFileName;
                var strSect = "";
                for (var i = 0; i < m_arrLines.Length; i++)
                {
                    // A line with '[' and ']' anywhere in it counts as a section line, even when
                    // it also contains '='.
                    string pattern_sect = @"\[.*\]";

                    // Any line not starting with ';' is a key candidate, but only those containing
                    // '=' are stored.
                    string pattern_key = @"^(?!;).*$";

                    if (Regex.IsMatch(m_arrLines[i], pattern_sect))
                    {
                        strSect = m_arrLines[i];
                        strSect = Regex.Replace(strSect, ";.*$", "");
                    }
                    else if (Regex.IsMatch(m_arrLines[i], pattern_key))
                    {
                        // The value is all the text after the first '=', so "a=b=c" gives "b=c".
                        var arrSpl = m_arrLines[i].Split(new[] { '=' }, 2);
                        if (arrSpl.Length > 1)
                        {

                            var strKeyName = arrSpl[0];
                            var strValue = arrSpl[1];
                            // Neither the section nor the key is trimmed: "Port = 80" under
                            // "[Net]" is stored as "[Net]Port " with value " 80". Keys before any
                            // section get no prefix, so ReadValue, which always adds brackets,
                            // cannot match them.
                            strKeyName = strSect + strKeyName;
                            strKeyName = strKeyName.Replace(System.Environment.NewLine, "");
                            strKeyName = strKeyName.Replace("\n", "");
                            strKeyName = strKeyName.Replace("\r", "");
                            //　;以降の文を空白に置換する場合はこの次の行を使用 
                            strValue = Regex.Replace(strValue, ";.*$", "");
                            strValue = strValue.Replace("\r", "");
                            // A key that appears twice in the same section keeps its first value.
                            if (!m_dic.ContainsKey(strKeyName))
                            {
                                m_dic.Add(strKeyName, strValue);
                            }

                        }
                    }
                }


            }
        }
        public string ReadValue(string SectionName, string KeyName)
        {
            var strRet = "";
            if (FileLoaded)
            {
                // 検索するセクション名
                var strKeySym = "[" + SectionName + "]" + KeyName;
                // セクション内に検索するキーがある場合
                if (InifileDic.ContainsKey(strKeySym))
                {
                    strRet = InifileDic[strKeySym];
                }
            }
            return strRet;
        }
    }
}
