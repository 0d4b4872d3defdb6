using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using TorvaTra.RALTALIX.Common;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    public static class RegCommon
    {
        /// <summary>
        /// 提取 HKEY_LOCAL_MACHINE 指定子項下的 Key 值。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetHKLMKeyValue(string subkey)
        {
            return GetRegistryKeyValues(RegistryHive.LocalMachine, subkey);
        }

        /// <summary>
        /// 提取 HKEY_CLASSES_ROOT 指定子項下的 Key 值。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetHKCRKeyValue(string subkey)
        {
            return GetRegistryKeyValues(RegistryHive.ClassesRoot, subkey);
        }

        /// <summary>
        /// 提取 HKEY_CURRENT_USER 指定子項下的 Key 值。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetHKCUKeyValue(string subkey)
        {
            return GetRegistryKeyValues(RegistryHive.CurrentUser, subkey);
        }

        /// <summary>
        /// 提取 HKEY_USER 指定子項下的 Key 值。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetHKUKeyValue(string subkey)
        {
            return GetRegistryKeyValues(RegistryHive.Users, subkey);
        }

        /// <summary>
        /// 提取指定登錄結構之子項，合併 32bit 及 64bit 下 Key 值，32bit及64bit 子項同名時，以 64bit 子項中的值為主。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="subkey">子項資料夾名稱</param>
        public static Dictionary<string, string> GetRegistryKeyValues(RegistryHive hKey, string subkey)
        {
            // The 64-bit view is read first and passed as the first argument to Merge, so when
            // both views hold a value of the same name the 64-bit data wins and the 32-bit entry
            // is dropped.
            var valueDic64 = GetRegistry64KeyValues(hKey, subkey);
            var valueDic32 = GetRegistry32KeyValues(hKey, subkey);

            // If either view cannot be read, its dictionary is simply empty, so the result is
            // whatever the other view returned; a subkey present in neither view yields an empty
            // dictionary, never null.
            return valueDic64.Merge(valueDic32);
        }

        /// <summary>
        /// 依據32bit 登錄結構提取指定登錄結構之子項。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="subkey">子項資料夾名稱</param>
        public static Dictionary<string, string> GetRegistry32KeyValues(RegistryHive hKey, string subkey)
        {
            // OpenBaseKey with Registry32 on a 64-bit system reads the redirected 32-bit view;
            // disposing the base key here is safe because GetRegistryKeyData opens and closes its
            // own subkey handle before returning.
            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, RegistryView.Registry32))
            {
                return GetRegistryKeyData(root, subkey);
            }
        }

        /// <summary>
        /// 依據64bit 登錄結構提取指定登錄結構之子項。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="subkey">子項資料夾名稱</param>
        public static Dictionary<string, string> GetRegistry64KeyValues(RegistryHive hKey, string subkey)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, RegistryView.Registry64))
            {
                return GetRegistryKeyData(root, subkey);
            }
        }

        /// <summary>
        /// 提取指定登錄結構之子項。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼</param>
        /// <param name="subkey">子項資料夾名稱</param>
        public static Dictionary<string, string> GetRegistryKeyValues(RegistryHive hKey, RegistryView view, string subkey)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, view))
            {
                return GetRegistryKeyData(root, subkey);
            }
        }

        /// <summary>
        /// 提取 HKEY_CLASSES_ROOT 指定數值名稱的資料。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <param name="name">欲讀取的數值名稱</param>
        /// <returns></returns>
        public static string GetHKCRKeyValue(string subkey, string name)
        {
            return GetRegistryDataValue(RegistryHive.ClassesRoot, subkey, name);
        }

        /// <summary>
        /// 提取 HKEY_CURRENT_USER 指定數值名稱的資料。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <param name="name">欲讀取的數值名稱</param>
        /// <returns></returns>
        public static string GetHKCUKeyValue(string subkey, string name)
        {
            return GetRegistryDataValue(RegistryHive.CurrentUser, subkey, name);
        }

        /// <summary>
        /// 提取 HKEY_LOCAL_MACHINE 指定數值名稱的資料。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <param name="name">欲讀取的數值名稱</param>
        /// <returns></returns>
        public static string GetHKLMKeyValue(string subkey, string name)
        {
            return GetRegistryDataValue(RegistryHive.LocalMachine, subkey, name);
        }

        /// <summary>
        /// 提取 HKEY_CURRENT_CONFIG 指定數值名稱的資料。
        /// </summary>
        /// <param name="subkey">欲讀取的子項資料夾名稱</param>
        /// <param name="name">欲讀取的數值名稱</param>
        /// <returns></returns>
        public static string GetHKCCKeyValue(string subkey, string name)
        {
            return GetRegistryDataValue(RegistryHive.CurrentConfig, subkey, name);
        }

        /// <summary>
        /// 提取指定登錄結構下之數值名稱的資料值。
        /// </summary>
        /// <remarks>
        /// <para>使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。</para>
        /// 可於 64bit O.S. 上，讀取 32bit 下同一登錄結構下之指定數值名稱資料值。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="subkey">子項資料夾名稱</param>
        /// <param name="name">數值名稱</param>
        public static string GetRegistryDataValue(RegistryHive hKey, string subkey, string name)
        {
            // Null from the 64-bit view means the key or value is missing or unreadable, so only
            // then is the 32-bit view tried; an empty string found in the 64-bit view is returned
            // as is and stops the fallback.
            string value = GetRegistry64DataValue(hKey, subkey, name);

            if (value == null)
                value = GetRegistry32DataValue(hKey, subkey, name);

            return value;
        }

        /// <summary>
        /// 提取指定登錄結構下之數值名稱的資料值。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="subkey">子項資料夾名稱</param>
        /// <param name="name">數值名稱</param>
        public static string GetRegistry32DataValue(RegistryHive hKey, string subkey, string name)
        {
            return GetRegistryDataValue(hKey, RegistryView.Registry32, subkey, name);
        }

        /// <summary>
        /// 提取指定登錄結構下之數值名稱的資料值。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="subkey">子項資料夾名稱</param>
        /// <param name="name">數值名稱</param>
        public static string GetRegistry64DataValue(RegistryHive hKey, string subkey, string name)
        {
            return GetRegistryDataValue(hKey, RegistryView.Registry64, subkey, name);
        }

        /// <summary>
        /// 提取指定登錄結構下之數值名稱的資料值。
        /// </summary>
        /// <remarks>
        /// 使用 RegistryHive.ClassesRoot 存取 HKEY_CLASSES_ROOT、RegistryHive.CurrentConfig 存取 HKEY_CURRENT_CONFIG、RegistryHive.CurrentUser 存取 HKEY_CURRENT_USER、RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE 和 RegistryHive.Users 存取 HKEY_USERS。
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼</param>
        /// <param name="subkey">子項資料夾名稱</param>
        /// <param name="name">數值名稱</param>
        public static string GetRegistryDataValue(RegistryHive hKey, RegistryView view, string subkey, string name)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, view))
            {
                return GetRegistryDataValue(root, subkey, name);
            }
        }

        /// <summary>
        /// 提取字串陣列中判斷 Key 名稱後方之數值。
        /// </summary>
        /// <remarks>
        /// =xxxx 或 = xxxx 均可解讀。
        /// </remarks>
        /// <param name="arr">欲查詢之陣列</param>
        /// <param name="name">欲取得之Key</param>
        public static string GetItemValue(string[] arr, string name)
        {
            return GetItemValue(arr, name, null);
        }

        /// <summary>
        /// 提取字串陣列中判斷 Key 名稱後方之數值。
        /// </summary>
        /// <remarks>
        /// =xxxx 或 = xxxx 均可解讀。
        /// </remarks>
        /// <param name="arr">欲查詢之陣列</param>
        /// <param name="name">欲取得還之Key</param>
        /// <param name="strNull">欲取得之 Key 不存在或數值為空值時返回的字串</param>
        public static string GetItemValue(string[] arr, string name, string strNull)
        {
            string value = null;
            var result = GetItemValueList(arr, name, strNull);

            // result is never null here, so an absent key with no fallback returns an empty string
            // from the join rather than null.
            if (result != null)
                value = string.Join(", ", result);

            return value;
        }

        /// <summary>
        /// 提取字串陣列中判斷 Key 名稱後方之數值。
        /// </summary>
        /// <remarks>
        /// =xxxx 或 = xxxx 均可解讀。
        /// </remarks>
        /// <param name="arr">欲查詢之陣列</param>
        /// <param name="name">欲取得之Key</param>
        public static List<string> GetItemValueList(string[] arr, string name)
        {
            return GetItemValueList(arr, name, null);
        }

        /// <summary>
        /// 提取字串陣列中判斷 Key 名稱後方之數值。
        /// </summary>
        /// <remarks>
        /// =xxxx 或 = xxxx 均可解讀。
        /// </remarks>
        /// <param name="arr">欲查詢之陣列</param>
        /// <param name="name">欲取得還之Key</param>
        /// <param name="strNull">欲取得之 Key 不存在或數值為空值時返回的字串</param>
        public static List<string> GetItemValueList(string[] arr, string name, string strNull)
        {
            List<string> result = new List<string>();
            string ptn = name + "=";
            // The match is a case-insensitive prefix test on "name=", so "Key=1" matches name
            // "key", but "Key = 1" with a space before the equals sign does not; spaces after it
            // are removed by the Trim below.
            var item = arr.Where((o) => { return o.StartsWith(ptn, true, null); });

            // Every matching entry is kept, in array order, so a key that appears twice gives two
            // list items, which GetItemValue joins as "a, b".
            if (item != null && item.Any())
            {
                result = item.Select((o) => { return o.Substring(ptn.Length).Trim(); }).ToList();
            }
            else if (!string.IsNullOrEmpty(strNull))
            {
                result.Add(strNull);
            }

            return result;
        }

        /// <summary>
        /// 提傍子機碼下二階層子機碼名稱
        /// </summary>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼</param>
        /// <param name="strKey">欲取得之子機碼路徑</param>
        public static string[] GetSubKeys(RegistryHive hKey, RegistryView view, string strKey)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(hKey, view))
            {
                return GetSubKeys(key, strKey);
            }
        }

        /// <summary>
        /// 提傍子機碼下二階層子機碼名稱
        /// </summary>
        /// <param name="root">登錄機碼</param>
        /// <param name="strKey">欲取得之子機碼路徑</param>
        public static string[] GetSubKeys(RegistryKey root, string strKey)
        {
            string[] arr = new string[] { };

            if (root == null) { return arr; }

            using (RegistryKey key1 = root.OpenSubKey(strKey))
            {
                if (key1 != null && key1.SubKeyCount > 0)
                {
                    // Returned names are full paths relative to the hive, such as strKey + "\" +
                    // child name, so callers can pass them straight back to OpenSubKey.
                    arr = key1.GetSubKeyNames().Select(o => { return strKey + @"\" + o; }).ToArray();
                }
            }

            return arr;
        }

        /// <summary>
        /// 取得目標登錄機碼下，所有子機碼名稱。
        /// </summary>
        /// <param name="hKey">登錄機碼類別。</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        public static string[] GetSubKeyNameList(RegistryHive hKey, RegistryView view)
        {
            return GetSubKeyNameList(hKey, view, null);
        }

        /// <summary>
        /// 取得目標登錄機碼下，指定子機碼名稱。
        /// </summary>
        /// <param name="hKey">登錄機碼類別。</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="strKey">欲取得之子機碼。</param>
        public static string[] GetSubKeyNameList(RegistryHive hKey, RegistryView view, string strKey)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(hKey, view))
            {
                // A null or empty strKey lists the children of the hive root itself instead of
                // opening a subkey.
                if (string.IsNullOrEmpty(strKey))
                    return GetSubKeyNameList(key);
                else
                    return GetSubKeyNameList(key, strKey);
            }
        }

        /// <summary>
        /// 取得目標登錄機碼下，指定子機碼名稱。
        /// </summary>
        /// <param name="root">登錄機碼。</param>
        /// <param name="strKey">欲取得之子機碼。</param>
        public static string[] GetSubKeyNameList(RegistryKey root, string strKey)
        {
            if (root == null)
            {
                return new string[] { };
            }

            // OpenSubKey returns null for a missing key, and GetSubKeyNameList(RegistryKey) turns
            // null into an empty array, so a missing path is not an error.
            using (RegistryKey key = root.OpenSubKey(strKey))
            {
                return GetSubKeyNameList(key);
            }
        }

        /// <summary>
        /// 取得目標登錄機碼下，所有子機碼名稱。
        /// </summary>
        /// <param name="key">登錄機碼。</param>
        public static string[] GetSubKeyNameList(RegistryKey key)
        {
            string[] arr = new string[] { };

            if (key != null && key.SubKeyCount > 0)
            {
                arr = key.GetSubKeyNames().ToArray();
            }

            return arr;
        }

        /// <summary>
        /// 取得指定登錄機碼下項目之 "LastWriteTime" 屬性值 (修改日期)。
        /// </summary>
        /// <param name="registryHive">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="subKey">欲查詢之子機碼名稱</param>
        public static DateTime? GetLastWriteTime(RegistryHive registryHive, RegistryView view, string subKey)
        {
            // KEY_READ access mask; the view flag is OR-ed in so the native call opens the same
            // 32- or 64-bit view that the managed RegistryView would.
            const int KeyRead = 0x20019;
            UIntPtr baseKey = UIntPtr.Zero;
            DateTime? result = null;

            try
            {
                int viewFlag = 0x0100; // KEY_WOW64_64KEY

                if (view == RegistryView.Registry32)
                    viewFlag = 0x0200; // look in 32-bit registry when on 64-bit Windows

                // A RegistryHive enum value equals the native predefined HKEY handle value, which
                // is why it can be cast straight to a handle for RegOpenKeyEx.
                UIntPtr hKey = new UIntPtr((uint)registryHive);

                if (NativeMethods.RegOpenKeyEx(hKey, subKey, 0, KeyRead | viewFlag, out baseKey) != 0)
                {
                    return result;
                }

                StringBuilder className = new StringBuilder(255);
                // Length passed in characters, one more than the capacity to allow for the
                // terminating null.
                uint classNameLen = (uint)className.Capacity + 1;
                long lastWriteTime = 0;

                if (NativeMethods.RegQueryInfoKey(baseKey, className, ref classNameLen, IntPtr.Zero, out _, out _,
                        out _, out _, out _, out _, out _, out lastWriteTime) != 0)
                {
                    return result;
                }

                // A last-write time of zero is treated as absent, so callers get null rather than
                // the 1601 file-time epoch.
                if (lastWriteTime == 0)
                    return result;

                // FromFileTime converts the UTC file time into local time.
                result = DateTime.FromFileTime(lastWriteTime);
            }
            catch
            {
                return result;
            }
            finally
            {
                // The handle is closed on every path, including the early returns and the catch,
                // once RegOpenKeyEx has filled it.
                if (baseKey != UIntPtr.Zero)
                {
                    NativeMethods.RegCloseKey(baseKey);
                }
            }

            return result;
        }

        private static Dictionary<string, string> GetRegistryKeyData(RegistryKey root, string subkey)
        {
            // Value names are compared case-insensitively, matching how the registry treats names.
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            if (root == null)
                return result;

            // Any failure, including a missing subkey where key is null, aborts the read and
            // returns whatever values were collected so far, possibly none.
            try
            {
                using (RegistryKey key = root.OpenSubKey(subkey))
                {
                    string[] valueNames = key.GetValueNames();

                    foreach (string valueName in valueNames)
                    {
                        string data = string.Empty;
                        RegistryValueKind kind = key.GetValueKind(valueName);

                        // A DWORD comes back as a signed int; casting through uint prints values
                        // above int.MaxValue as positive numbers, e.g. 0xFFFFFFFF gives
                        // "4294967295" instead of "-1".
                        if (kind == RegistryValueKind.DWord)
                            data = ((uint)(int)key.GetValue(valueName)).ToString();
                        else if (kind == RegistryValueKind.Binary)
                        {
                            byte[] values = (byte[])key.GetValue(valueName);

                            // Binary data is rendered as dash-separated hex, e.g. bytes 01 AB give
                            // "01-AB".
                            if (values != null && values.Any())
                                data = BitConverter.ToString(values);
                        }
                        else if (kind == RegistryValueKind.MultiString)
                            data = string.Join(", ", (string[])key.GetValue(valueName));
                        else
                            data = key.GetValue(valueName, null).ToString();

                        // Names and data are trimmed before insertion; two names that differ only
                        // in surrounding spaces or case collide and throw, which the catch turns
                        // into an early return.
                        result.Add(valueName.Trim(), data.Trim());
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Any failure, including a missing subkey, returns null, which lets GetRegistryDataValue
        /// fall back to the 32-bit view.
        /// </summary>
        private static string GetRegistryDataValue(RegistryKey root, string subkey, string name)
        {
            try
            {
                using (RegistryKey key = root.OpenSubKey(subkey))
                {
                    object data = key.GetValue(name);
                    return data?.ToString();
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
