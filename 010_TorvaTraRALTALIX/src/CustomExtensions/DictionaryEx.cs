/*
 * Extension helpers for dictionaries: a lookup with a fallback value, a merge where the first
 * dictionary wins on shared keys, and a conversion of string maps into RegDataDictionary.
 */
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// 擴充 Dictionary 功能。
    /// </summary>
    public static class DictionaryEx
    {
        /// <summary>
        /// 依指定之 key 值傳回 Dictionary 對應的值。如果無法找到 key，則傳回特定類型的預設值。
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key = default(TKey), TValue defaultValue = default(TValue))
        {
            // A null dictionary yields default(TValue), not the supplied defaultValue.
            if (dic == null)
                return default(TValue);

            TValue value;

            if (!dic.TryGetValue(key, out value))
                return defaultValue;

            return value;
        }

        /// <summary>
        /// 合併兩個包含相同 Type 的字典物件，如有相同 Key，以第一個字典檔中的值為主。
        /// </summary>
        public static Dictionary<TKey, TValue> Merge<TKey, TValue>(this Dictionary<TKey, TValue> first, Dictionary<TKey, TValue> second)
        {
            // When either side is null the other object is returned as is, not a copy, and two
            // nulls give null.
            if (first == null) return second;
            if (second == null) return first;

            // Copying first leaves both inputs unchanged; this constructor gives the copy the
            // default comparer, not the comparer first was built with.
            var result = new Dictionary<TKey, TValue>(first);

            foreach (var item in second)
            {
                if (!result.ContainsKey(item.Key))
                    result.Add(item.Key, item.Value);
                //other wise ignore.
            }

            return result;
        }

        /// <summary>
        /// 將包含 string,string 的字典檔物件轉為 RegDataDictionary。
        /// </summary>
        public static RegDataDictionary ToRegData(this IDictionary<string, string> dic)
        {
            // A null input yields an empty RegDataDictionary instead of null.
            if (dic == null)
                return new RegDataDictionary(new Dictionary<string, string>());

            return new RegDataDictionary(dic);
        }
    }
}
