/*
 * Parses command-line tokens into a case-insensitive map of flag names to values and exposes the
 * out, def, log and timeout values as raw strings. A token starting with a dash becomes a key, and
 * a plain token after it becomes that key's value. OutputHelp looks for help or h and, if either
 * is found, prints assembly details and usage text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.Common
{
    internal class CommandLineArgs
    {
        /// <summary>
        /// Keys ignore case, so -OUT and -out hit one entry; a flag given without a value maps to
        /// null.
        /// </summary>
        private Dictionary<string, string> _dic;

        internal CommandLineArgs(string[] args)
        {
            _dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            if (args == null) return;

            foreach (string arg in args)
            {
                var item = arg.Trim();

                if (item.StartsWith("-", StringComparison.CurrentCulture))
                {
                    // Leading dashes are stripped, so --out and -out both become out; a repeated
                    // flag makes Add throw.
                    _dic.Add(item.TrimStart('-'), null);
                }
                else if (_dic.Count > 0 && string.IsNullOrEmpty(_dic.Last().Value))
                {
                    // A plain token fills the value of the entry Last() returns only while that
                    // value is null or empty; e.g. -out a.xml b.xml gives out=a.xml and drops
                    // b.xml. Tokens before any flag are dropped.
                    _dic[_dic.Last().Key] = item;
                }
            }
        }

        internal string Out
        {
            get { return GetValue("out"); }
        }

        internal string Def
        {
            get { return GetValue("def"); }
        }

        internal string Log
        {
            get { return GetValue("log"); }
        }

        /// <summary>
        /// Returned unparsed; a missing flag gives null, and the 1800s default in the help text is
        /// not applied here.
        /// </summary>
        internal string Timeout
        {
            get { return GetValue("timeout"); }
        }

        /// <summary>
        /// 如執行時夾帶 help 或 h，則將應用程式相關資訊輸出至主控台。
        /// </summary>
        /// <returns>返回是否有輸出</returns>
        internal bool OutputHelp()
        {
            if (_dic.ContainsKey("help") || _dic.ContainsKey("h"))
            {
                WriteHelpMsg();
                return true;
            }

            return false;
        }

        private static void WriteHelpMsg()
        {
            var ass = System.Reflection.Assembly.GetExecutingAssembly();
            var attTitle = (System.Reflection.AssemblyTitleAttribute)Attribute.GetCustomAttribute(ass, typeof(System.Reflection.AssemblyTitleAttribute));
            var attProduct = (System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(ass, typeof(System.Reflection.AssemblyProductAttribute));
            var attCopyright = (System.Reflection.AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(ass, typeof(System.Reflection.AssemblyCopyrightAttribute));
            var attVersion = (System.Reflection.AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(ass, typeof(System.Reflection.AssemblyFileVersionAttribute));
            // Five spaces of indent, then the option name left-aligned in a 15-character column.
            string tempString = "     {0,-15} {1}";

            Console.WriteLine();
            Console.WriteLine("{0}  {1}", attTitle.Title, attProduct.Product);
            Console.WriteLine(attCopyright.Copyright);
            Console.WriteLine("Version {0}", attVersion.Version);
            Console.WriteLine();

            Console.WriteLine("Usage :");

            Console.WriteLine(tempString, "-out", "[optional] Specify output file path.");
            Console.WriteLine();

            Console.WriteLine(tempString, "-def", "[optional] Specify input define file path.");
            Console.WriteLine();

            Console.WriteLine(tempString, "-log", "[optional] Specify log file path.");
            Console.WriteLine();

            Console.WriteLine(tempString, "-timeout", "[optional] Specify timeout(s). Default timeout is 1800s.");
            Console.WriteLine();
        }

        private string GetValue(string key)
        {
            if (!_dic.ContainsKey(key)) return null;

            return _dic[key];
        }
    }
}
