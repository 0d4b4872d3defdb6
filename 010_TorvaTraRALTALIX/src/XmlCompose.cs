/*
 * Builds XML elements by string concatenation, escaping the text value unless the WithoutEscape
 * variant is called.
 */
using System.Security;

namespace TorvaTra.RALTALIX
{
    public static class XmlCompose
    {
        /// <summary>
        /// Only the value is escaped, once, and then wrapped in parent, e.g. ("a","b","x&lt;y")
        /// gives "&lt;a&gt;&lt;b&gt;x&amp;lt;y&lt;/b&gt;&lt;/a&gt;".
        /// </summary>
        public static string GetStrXmlElem(string parent, string tag, string value)
        {
            return GetStrXmlElemWithoutEscape(parent, GetStrXmlElem(tag, value));
        }
        public static string GetStrXmlElem(string tag, string value)
        {
            value = SecurityElement.Escape(value);
            return GetStrXmlElemWithoutEscape(tag, value);
        }

        public static string GetStrXmlElemWithoutEscape(string tag, string value)
        {
            return "<" + tag + ">" + value + "</" + tag + ">";
        }
    }
}
