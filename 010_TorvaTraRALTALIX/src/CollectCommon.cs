using System;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Formatting shared by the collectors.
    /// </summary>
    public static class CollectCommon
    {
        /// <summary>
        /// "1"/"true" give "True", "0"/"false" give "False"; anything else is returned as it is.
        /// </summary>
        public static string FormatBoolString(string value)
        {
            if (value == "1" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase)) return bool.TrueString;
            if (value == "0" || string.Equals(value, bool.FalseString, StringComparison.OrdinalIgnoreCase)) return bool.FalseString;
            return value;
        }

        public static string FormatBoolString(bool value)
        {
            return value ? bool.TrueString : bool.FalseString;
        }

        public static List<string> CombineList(List<string> first, List<string> second)
        {
            return CombineList(first, second, null);
        }

        /// <summary>
        /// Both lists in order; when both are empty, the default value alone (if given).
        /// </summary>
        public static List<string> CombineList(List<string> first, List<string> second, string defaultValue)
        {
            var result = new List<string>();
            if (first != null) result.AddRange(first);
            if (second != null) result.AddRange(second);
            if (result.Count == 0 && defaultValue != null) result.Add(defaultValue);
            return result;
        }
    }
}

namespace TorvaTra.RALTALIX.Configuration
{
}
