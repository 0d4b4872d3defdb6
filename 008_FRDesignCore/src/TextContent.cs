/*
 * Holds a key and its text, both set once in the constructor and not settable from outside; null
 * is kept as given.
 */
namespace FRDesignCore
{
    /// <summary>
    /// キーとテキスト
    /// </summary>
    public class TextContent
    {
        public TextContent(string key, string text)
        {
            Key = key;
            Text = text;
        }

        /// <summary> Key</summary>
        public string Key { get; private set; }

        /// <summary> Text</summary>
        public string Text { get; private set; }
    }
}
