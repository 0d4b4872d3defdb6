/*
 * A string extension that splits on a separator into a list, matching the separator
 * case-insensitively and optionally keeping it at the end of each piece.
 */
using System;
using System.Collections.Generic;


namespace FRDesignCore
{
    public static class StringExtension
    {
        /// <summary>
        /// 指定された文字列で分割し、リストに変換する。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static List<string> SplitToList(this string target, string separator)
        {
            return SplitToList(target, separator, false);
        }

        /// <summary>
        /// 指定された文字列で分割し、リストに変換する。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="separator"></param>
        /// <param name="containSeparator"></param>
        /// <returns></returns>
        public static List<string> SplitToList(this string target, string separator, bool containSeparator)
        {
            var ret = new List<string>();

            // A null or empty target or separator gives a one-item list holding the target itself,
            // which may be null.
            if (string.IsNullOrEmpty(target) || string.IsNullOrEmpty(separator))
            {
                ret.Add(target);
                return ret;
            }

            int startIndex = 0;
            // The loop runs while startIndex <= Length, so a trailing separator yields a final
            // empty item: "a,b," gives a, b and an empty string.
            while (startIndex <= target.Length)
            {
                string add = string.Empty;
                int nextIndex = target.IndexOf(separator, startIndex, StringComparison.OrdinalIgnoreCase);
                if (nextIndex < 0)
                {
                    ret.Add(target.Substring(startIndex));
                    break;
                }
                else
                {
                    int length = nextIndex - startIndex;
                    if (containSeparator)
                    {
                        add = target.Substring(startIndex, length + separator.Length);
                    }
                    else
                    {
                        // Adjacent separators give empty items when the separator is dropped:
                        // "a,,b" gives a, an empty string and b, while with containSeparator it
                        // gives "a,", "," and "b".
                        if (length > 0)
                        {
                            add = target.Substring(startIndex, length);
                        }
                    }
                    startIndex = nextIndex + separator.Length;
                    ret.Add(add);
                }
            }
            return ret;
        }
    }
}
