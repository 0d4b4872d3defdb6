/*
 * Builds the installed-program list from the Uninstall registry keys. It reads HKEY_LOCAL_MACHINE
 * and each subkey of HKEY_USERS, in both the 64-bit and 32-bit registry views. Entries marked as
 * system components and entries that name a parent key are dropped. A missing or malformed install
 * date is replaced by the key's last write time. The merged list is deduplicated with
 * InstalledProgramDetailComparer and sorted. Every read of Details queries the registry again.
 */
namespace TorvaTra.RALTALIX.SystemInfo
{
    #region [ Using ]

    using Microsoft.Win32;

    using TorvaTra.RALTALIX.RegistryAccess;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Management;

    using ManagementObjectSearcher = System.Management.ManagementObjectSearcher;

    #endregion

    public static class InstalledPrograms
    {
        #region [ Constructors ]

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Distinct keeps the first of equal items, so HKLM 64-bit entries win over 32-bit and
        /// per-user entries. InstallDate values are compared as strings, which sorts newest first
        /// only for yyyyMMdd text.
        /// </summary>
        public static List<InstalledProgramDetail> Details
        {
            get
            {
                var details = new List<InstalledProgramDetail>();

                details.AddRange(GetDetails(RegistryHive.LocalMachine, RegistryView.Registry64));
                details.AddRange(GetDetails(RegistryHive.LocalMachine, RegistryView.Registry32));

                details.AddRange(GetDetailsFromUsers(RegistryView.Registry64));
                details.AddRange(GetDetailsFromUsers(RegistryView.Registry32));

                details = details.Distinct(new InstalledProgramDetailComparer()).ToList();

                return details
                        .OrderBy(o => o.DisplayName)
                        .ThenByDescending(o => o.InstallDate)
                        .ToList();
            }
        }

        #endregion

        #region [ Privates Methods]

        private static List<InstalledProgramDetail> GetDetails(RegistryHive hKey, RegistryView view)
        {
            var keys = RegInstalledProgram.GetSubKeysFromUninstall(hKey, view);

            return GetDetails(hKey, view, keys);
        }

        /// <summary>
        /// Each direct subkey name of HKEY_USERS is passed on, and RegInstalledProgram resolves
        /// that user's Uninstall subkeys.
        /// </summary>
        private static List<InstalledProgramDetail> GetDetailsFromUsers(RegistryView view)
        {
            var installedProgramDetails = new List<InstalledProgramDetail>();

            RegistryHive hKey = RegistryHive.Users;

            var subKeyNameList = RegCommon.GetSubKeyNameList(hKey, view).ToList();
            foreach (var subKeyName in subKeyNameList)
            {
                var keys = RegInstalledProgram.GetSubKeysFromUserUninstall(hKey, view, subKeyName);

                installedProgramDetails.AddRange(GetDetails(hKey, view, keys));
            }

            return installedProgramDetails;
        }

        /// <summary>
        /// Keeps only top-level entries: those with a DisplayName and no ParentKeyName. Entries
        /// that have a ParentKeyName are the ones UpdatePrograms.GetDetailsFromProductReg collects.
        /// </summary>
        private static List<InstalledProgramDetail> GetDetails(RegistryHive hKey, RegistryView view, List<string> keys)
        {
            var details = new List<InstalledProgramDetail>();

            foreach (string key in keys)
            {
                var keyValues = RegCommon.GetRegistryKeyValues(hKey, view, key);
                if (keyValues == null || keyValues.Count == 0) continue;

                var installedProgramDetail = new InstalledProgramDetail(keyValues);

                if (!string.IsNullOrEmpty(installedProgramDetail.SystemComponent) && installedProgramDetail.SystemComponent == "1")
                    continue;

                if (string.IsNullOrEmpty(installedProgramDetail.ParentKeyName) && !string.IsNullOrEmpty(installedProgramDetail.DisplayName))
                {
                    // A date that is not exactly eight digits in yyyyMMdd form, for example one
                    // with dashes, is replaced by the key's last write time.
                    if (string.IsNullOrEmpty(installedProgramDetail.InstallDate) ||
                        !DateTime.TryParseExact(installedProgramDetail.InstallDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                    {
                        installedProgramDetail.InstallDate = GetLastWriteTime(hKey, view, key);
                    }
                    
                    details.Add(installedProgramDetail);
                }

            }

            return details;
        }

        /// <summary>
        /// Returns null when no last write time is available, and InstallDate then stays null.
        /// </summary>
        private static string GetLastWriteTime(RegistryHive hKey, RegistryView view, string subKey)
        {
            var lastWriteTime = RegCommon.GetLastWriteTime(hKey, view, subKey);
            if (lastWriteTime == null) return null;

            return lastWriteTime.Value.ToString("yyyyMMdd");
        }

        #endregion
    }
}
