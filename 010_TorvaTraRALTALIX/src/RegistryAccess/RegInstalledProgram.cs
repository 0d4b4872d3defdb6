using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// Helpers that enumerate installed programs, Windows Installer products and patches, and
    /// servicing packages from a chosen hive and view.
    /// </summary>
    public static class RegInstalledProgram
    {
        /// <summary>
        /// Value names of an Uninstall entry.
        /// </summary>
        public static class RegValueName
        {
            public const string UninstallString = "UninstallString";
            public const string Language = "Language";
            public const string Comments = "Comments";
            public const string HelpLink = "HelpLink";
            public const string URLUpdateInfo = "URLUpdateInfo";
            public const string DisplayIcon = "DisplayIcon";
            public const string Version = "Version";
            public const string QuietUninstallString = "QuietUninstallString";
        }

        // 32bit and other application install target.
        private const string PathUninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        // 64bit application install target.
        // After install this kind of application, SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall don't have any registry.
        // HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData
        // HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\(user sid)\Products
        private const string PathInstallerUserData = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData";
        /// <summary>
        /// {0} is filled with a user SID and {1} with a product GUID through string.Format.
        /// </summary>
        private const string PathUserDataProducts = PathInstallerUserData + @"\{0}\Products";
        private const string PathProductsPatches = PathInstallerUserData + @"\{0}\Products\{1}\Patches";
        private const string PathProductsInstallProperties = PathInstallerUserData + @"\{0}\Products\{1}\InstallProperties";
        /// <summary>
        /// The trailing backslash is kept in every path that GetSubKeys builds from this constant,
        /// producing a double separator before each package name.
        /// </summary>
        private const string PathCBSPackages = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\Packages\";

        /// <summary>
        /// 取得指定登錄結構之子項目名稱。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        public static List<string> GetSubKeysFromUninstall(RegistryHive hKey, RegistryView view)
        {
            return RegCommon.GetSubKeys(hKey, view, PathUninstall).ToList();
        }

        /// <summary>
        /// 取得登錄結構與使用者 SID 之子項目名稱。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="user">使用者 SID</param>
        public static List<string> GetSubKeysFromUserUninstall(RegistryHive hKey, RegistryView view, string user)
        {
            // Path.Combine joins the SID and the uninstall path with a backslash, giving
            // "SID\SOFTWARE\..." under HKEY_USERS.
            string key = Path.Combine(user, PathUninstall);
            return RegCommon.GetSubKeys(hKey, view, key).ToList();
        }

        /// <summary>
        /// 取得 HKLM 指定登錄結構下，UserData 子項目名稱。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        public static List<string> GetUserDataSubKeys(RegistryHive hKey, RegistryView view)
        {
            var result = new List<string>();

            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, view))
            {
                result.AddRange(RegCommon.GetSubKeyNameList(root, PathInstallerUserData).ToList());
            }

            return result;
        }

        /// <summary>
        /// 取得 HKLM 指定登錄結構，SID 下 Products 子項目名稱。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="sid">User SID</param>
        public static List<string> GetProductsSubKeys(RegistryHive hKey, RegistryView view, string sid)
        {
            var result = new List<string>();
            string key = string.Format(PathUserDataProducts, sid);

            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, view))
            {
                result.AddRange(RegCommon.GetSubKeyNameList(root, key).ToList());
            }

            return result;
        }

        /// <summary>
        /// 取得 HKLM 指定登錄結構，User SID 與指定 Product GUID 下 Patches 子項目名稱。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="sid">User SID</param>
        /// <param name="productGuid">軟體產品 GUID</param>
        public static List<string> GetPatchesSubKeys(RegistryHive hKey, RegistryView view, string sid,string productGuid)
        {
            var result = new List<string>();
            string key = string.Format(PathProductsPatches, sid,productGuid);

            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, view))
            {
                result.AddRange(RegCommon.GetSubKeyNameList(root, key).ToList());
            }

            return result;
        }

        /// <summary>
        /// 取得 HKLM 指定登錄結構，User SID 與指定 Product GUID 下，InstallProperties 子項目及數值。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="sid">User SID</param>
        /// <param name="productGuid">軟體產品 GUID</param>
        public static Dictionary<string, string> GetInstallPropertiesKeyValues(RegistryHive hKey, RegistryView view, string sid, string productGuid)
        {
            string key = string.Format(PathProductsInstallProperties, sid, productGuid);
            return RegCommon.GetRegistryKeyValues(hKey, view, key);
        }

        /// <summary>
        /// 取得 HKLM 指定登錄結構，User SID 與指定 Product GUID、Patch GUID 下，屬性值。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="sid">User SID</param>
        /// <param name="productGuid">軟體產品 GUID</param>
        /// <param name="patchGuid">修正檔 Properties GUID</param>
        public static Dictionary<string, string> GetPatchKeyValues(RegistryHive hKey, RegistryView view, string sid, string productGuid, string patchGuid)
        {
            string key = string.Format(PathProductsPatches, sid, productGuid) + @"\" + patchGuid;
            return RegCommon.GetRegistryKeyValues(hKey, view, key);
        }

        /// <summary>
        /// 取得指定登錄結構，Patch GUID 子項目 "LastWriteTime" 屬性值 (修改日期，格式：yyyymmdd)。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        /// <param name="sid">User SID</param>
        /// <param name="productGuid">軟體產品 GUID</param>
        /// <param name="patchGuid">修正檔 Properties GUID</param>
        public static string GetLastWriteTimePatch(RegistryHive hKey, RegistryView view, string sid, string productGuid, string patchGuid)
        {
            string key = string.Format(PathProductsPatches, sid, productGuid) + @"\" + patchGuid;
            DateTime? result = RegCommon.GetLastWriteTime(hKey, view, key);

            if (result == null) return null;

            // Formats the local date as an eight-digit year-month-day string, e.g. "20240115".
            return result.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 取得指定登錄結構下，Packages 子項目名稱。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        public static List<string> GetCBSPackagesSubKeys(RegistryHive hKey, RegistryView view)
        {
            var result = new List<string>();

            using (RegistryKey root = RegistryKey.OpenBaseKey(hKey, view))
            {
                result.AddRange(RegCommon.GetSubKeys(root, PathCBSPackages).ToList());
            }

            return result;
        }

        /// <summary>
        /// 取得指定登錄結構與 GUID 項目的 "DisplayName" 數值。
        /// </summary>
        /// <remarks>
        /// RegistryHive.Users        存取 HKEY_USERS
        /// RegistryHive.LocalMachine 存取 HKEY_LOCAL_MACHINE
        /// </remarks>
        /// <param name="hKey">登錄機碼類別</param>
        /// <param name="view">以 32 位元或 64 位元檢視要開啟的已登錄機碼。</param>
        public static string GetProgramDisplayName(RegistryHive hKey, RegistryView view, string pGuid)
        {
            // The program GUID becomes the last path segment under the uninstall key.
            string key =  Path.Combine(PathUninstall, pGuid);
            return RegCommon.GetRegistryDataValue(hKey, view, key, "DisplayName");
        }
    }
}
