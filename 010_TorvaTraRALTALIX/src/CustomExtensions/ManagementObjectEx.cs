/*
 * Copies every property of a WMI object into a RegDataDictionary as name-to-string pairs; null
 * property values stay null, and a null object gives an empty dictionary.
 */
using System.Management;
using System.Xml.XPath;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// 增強處理 ManagementObject 類別。
    /// </summary>
    public static class ManagementObjectEx
    {
        /// <summary>
        /// 將傳入之 ManagementBaseObject 轉為 RegDataDictionary。
        /// </summary>
        public static RegDataDictionary ToRegData(this ManagementBaseObject mo)
        {
            RegDataDictionary result = new RegDataDictionary();

            if (mo == null)
                return result;

            foreach (PropertyData pd in mo.Properties)
            {
                result.Add(pd.Name, pd.Value?.ToString());
            }

            return result;
        }
    }
}
