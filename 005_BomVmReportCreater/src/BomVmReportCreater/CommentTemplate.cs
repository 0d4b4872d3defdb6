/*
 * Reads a key=value template file into two dictionaries for filling placeholders in the report and
 * its style sheet. Each line goes to whichever dictionary the most recent [Objection] or [Style]
 * header selected.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BomVmReportCreater
{
    /// <summary>
    /// レポートのコメントテンプレート
    /// ファイルは UTF-8 のテキストで、[Objection] と [Style] の区画に "キー=値" の行を並べる（";" で始まる行は注釈）。
    /// </summary>
    class CommentTemplate
    {
        /// <summary>
        /// レポートの &lt;![CDATA[キー]]&gt; に入る文字列
        /// </summary>
        public Dictionary<string, string> ObjectionMap { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// スタイルシートの /*[キー]*/ に入る文字列
        /// </summary>
        public Dictionary<string, string> StyleMap { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// テンプレートファイルを読み込む
        /// </summary>
        /// <param name="file">テンプレートファイル</param>
        public void Load(string file)
        {
            // Lines before the first recognised header are ignored because map is still null. Any
            // other bracketed line leaves the current section in force.
            Dictionary<string, string> map = null;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string text = line.Trim();
                if (text == "[Objection]")
                {
                    map = ObjectionMap;
                }
                else if (text == "[Style]")
                {
                    map = StyleMap;
                }
                else if ((map != null) && !text.StartsWith(";") && (text.IndexOf('=') > 0))
                {
                    // Key and value are split at the first '=' and trimmed, so 'Title = a=b'
                    // stores 'a=b' under 'Title'. A repeated key keeps its last value, and Load
                    // adds to any entries the maps already hold.
                    map[text.Substring(0, text.IndexOf('=')).Trim()] = text.Substring(text.IndexOf('=') + 1).Trim();
                }
            }
        }
    }
}
