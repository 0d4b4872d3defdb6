/*
 * Gathers installed updates from three sources and merges them into one sorted list. The first
 * source is MSI patch registrations under the installer UserData keys. The second is Uninstall
 * entries that name a parent key. The third is the WMI Win32_QuickFixEngineering class. Registry
 * reads cover HKEY_LOCAL_MACHINE, plus HKEY_USERS for uninstall entries, in both registry views.
 * Each property get runs its queries again and builds new objects.
 */
namespace TorvaTra.RALTALIX.SystemInfo
{
    #region [ Using ]

    using Microsoft.Win32;

    using TorvaTra.RALTALIX.CustomExtensions;
    using TorvaTra.RALTALIX.RegistryAccess;
    using TorvaTra.RALTALIX.WMI;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    using ManagementObjectSearcher = System.Management.ManagementObjectSearcher;

    #endregion

    public static class UpdatePrograms
    {
        #region [ Constructors ]

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Registry entries come before WMI rows, so Distinct keeps the registry version when
        /// UninstallAnUpdateComparer judges two entries equal. Sorting is by program, then update
        /// name and parent, then InstallDate as text with the newest first.
        /// </summary>
        public static List<UninstallAnUpdate> Details
        {
            get
            {
                var details = new List<UninstallAnUpdate>();

                details.AddRange(UninstallAnUpdateList);
                details.AddRange(CBSPackageUpdateList);

                details = details.Distinct(new UninstallAnUpdateComparer()).ToList();

                return details
                        .OrderBy(o => o.ProgramName)
                        .ThenBy(o => o.DisplayName)
                        .ThenBy(o => o.ParentName)
                        .ThenByDescending(o => o.InstallDate)
                        .ToList();
            }
        }

        /// <summary>
        /// The order (UserData patches, machine child entries, user child entries, each 64-bit then
        /// 32-bit) decides which duplicate survives in Details.
        /// </summary>
        public static List<UninstallAnUpdate> UninstallAnUpdateList
        {
            get
            {
                var details = new List<UninstallAnUpdate>();

                details.AddRange(GetUninstallAnUpdateList(RegistryHive.LocalMachine, RegistryView.Registry64));
                details.AddRange(GetUninstallAnUpdateList(RegistryHive.LocalMachine, RegistryView.Registry32));
                details.AddRange(GetDetailsFromProductReg(RegistryHive.LocalMachine, RegistryView.Registry64));
                details.AddRange(GetDetailsFromProductReg(RegistryHive.LocalMachine, RegistryView.Registry32));
                details.AddRange(GetDetailsFromUserProductReg(RegistryView.Registry64));
                details.AddRange(GetDetailsFromUserProductReg(RegistryView.Registry32));

                return details;
            }
        }

        /// <summary>
        /// Each access runs a new WMI query.
        /// </summary>
        public static List<UninstallAnUpdate> CBSPackageUpdateList
        {
            get { return GetWin32QuickFixEngineeringList(); }
        }

        #endregion

        #region [ Privates Methods]

        private static List<UninstallAnUpdate> GetDetailsFromProductReg(RegistryHive hKey, RegistryView view)
        {
            var keys = (RegInstalledProgram.GetSubKeysFromUninstall(hKey, view));

            return GetDetailsFromProductReg(hKey, view, keys);
        }

        private static List<UninstallAnUpdate> GetDetailsFromUserProductReg(RegistryView view)
        {
            var details = new List<UninstallAnUpdate>();

            RegistryHive hKey = RegistryHive.Users;

            var subKeyNameList = RegCommon.GetSubKeyNameList(hKey, view).ToList();
            foreach (var subKeyName in subKeyNameList)
            {
                var keys = RegInstalledProgram.GetSubKeysFromUserUninstall(hKey, view, subKeyName);

                details.AddRange(GetDetailsFromProductReg(hKey, view, keys));
            }

            return details;
        }

        /// <summary>
        /// Keeps only entries that have both ParentKeyName and DisplayName, which are exactly the
        /// entries InstalledPrograms leaves out.
        /// </summary>
        private static List<UninstallAnUpdate> GetDetailsFromProductReg(RegistryHive hKey, RegistryView view, List<string> keys)
        {
            var details = new List<UninstallAnUpdate>();

            foreach (string key in keys)
            {
                var regValues = RegCommon.GetRegistryKeyValues(hKey, view, key);
                if (regValues == null || regValues.Count == 0) continue;

                #region [ ParentKeyName ]

                var parentKeyName = regValues.GetValueOrDefault("ParentKeyName");
                if (string.IsNullOrEmpty(parentKeyName)) continue;

                #endregion

                var displayName = regValues.GetValueOrDefault("DisplayName");
                if (string.IsNullOrEmpty(displayName)) continue;

                var parentDisplayName = regValues.GetValueOrDefault("ParentDisplayName");
                // Without ParentDisplayName, the raw ParentKeyName text becomes ProgramName.
                if (string.IsNullOrEmpty(parentDisplayName))
                    parentDisplayName = parentKeyName;

                var installDate = regValues.GetValueOrDefault("InstallDate");
                // A stored InstallDate is used as is, without the yyyyMMdd check that
                // InstalledPrograms applies.
                if (string.IsNullOrEmpty(installDate))
                    installDate = GetLastWriteTime(hKey, view, key);

                // Null unless the key name starts with a braced GUID; ParentName then falls back
                // to parentDisplayName.
                string parentNameFromRegKey = GetParentNameFromRegKey(hKey, view, key);

                var detail = new UninstallAnUpdate()
                {
                    DisplayName = displayName,
                    ProgramName = parentDisplayName,
                    ParentName = parentNameFromRegKey ?? parentDisplayName,
                    DisplayVersion = regValues.GetValueOrDefault("DisplayVersion"),
                    Publisher = regValues.GetValueOrDefault("Publisher"),
                    InstallDate = installDate
                };

                details.Add(detail);
            }

            return details;
        }

        /// <summary>
        /// Takes the last path segment of the key and captures a leading braced run of hex digits
        /// and dashes. For example, "{90160000-0011}.KB1" yields "{90160000-0011}", whose product
        /// display name is then looked up. A segment that does not start with '{' returns null.
        /// </summary>
        private static string GetParentNameFromRegKey(RegistryHive hKey, RegistryView view, string key)
        {
            string subKeyName = System.IO.Path.GetFileName(key);

            MatchCollection matchCollection = Regex.Matches(subKeyName, @"^(\{[0-9a-fA-F\-]+\})");

            string guid = null;
            if (matchCollection != null && matchCollection.Count > 0)
            {
                guid = matchCollection[0].Groups[1].Value;
            }

            if (guid == null) return null;

            return RegInstalledProgram.GetProgramDisplayName(hKey, view, guid);
        }

        private static string GetLastWriteTime(RegistryHive hKey, RegistryView view, string subKey)
        {
            var lastWriteTime = RegCommon.GetLastWriteTime(hKey, view, subKey);
            if (lastWriteTime == null) return null;

            return lastWriteTime.Value.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Walks every UserData subkey, then each product under it, and collects that product's
        /// applied patches.
        /// </summary>
        private static List<UninstallAnUpdate> GetUninstallAnUpdateList(RegistryHive hKey, RegistryView view)
        {
            var details = new List<UninstallAnUpdate>();

            var keys = RegInstalledProgram.GetUserDataSubKeys(hKey, view);
            foreach (var userKey in keys)
            {
                var productsKeys = RegInstalledProgram.GetProductsSubKeys(hKey, view, userKey);
                if (productsKeys == null || productsKeys.Count == 0)
                    continue;

                foreach (var productGuid in productsKeys)
                {
                    var updateDetails = GetUserDataProductUpdate(hKey, view, userKey, productGuid);
                    if (updateDetails == null || updateDetails.Count == 0)
                        continue;

                    details.AddRange(updateDetails);
                }
            }

            return details;
        }

        /// <summary>
        /// Returns null rather than an empty list when the product has no properties, is a system
        /// component, or has no patches; the caller checks for both.
        /// </summary>
        private static List<UninstallAnUpdate> GetUserDataProductUpdate(RegistryHive hKey, RegistryView view, string sid, string productGuid)
        {
            var installProperties = RegInstalledProgram.GetInstallPropertiesKeyValues(hKey, view, sid, productGuid);
            if (installProperties == null || installProperties.Count == 0) return null;

            var systemComponent = installProperties.GetValueOrDefault("SystemComponent");
            if (!string.IsNullOrEmpty(systemComponent) && systemComponent == "1") return null;

            var displayName = installProperties.GetValueOrDefault("DisplayName");
            // ParentName is read from DisplayName too, so for these entries it equals ProgramName.
            var parentName = installProperties.GetValueOrDefault("DisplayName");
            // Trailing NUL characters are removed from the stored publisher string.
            var publisher = installProperties.GetValueOrDefault("Publisher")?.TrimEnd('\0');
            var displayVersion = installProperties.GetValueOrDefault("DisplayVersion");

            var patches = RegInstalledProgram.GetPatchesSubKeys(hKey, view, sid, productGuid);
            if (patches == null || patches.Count == 0) return null;

            var updateDetails = new List<UninstallAnUpdate>();
            foreach (var patch in patches)
            {
                var value = RegInstalledProgram.GetPatchKeyValues(hKey, view, sid, productGuid, patch);
                if (value == null || value.Count == 0) continue;

                var state = value.GetValueOrDefault("State");
                // Only patches whose State is exactly "1" are kept.
                if (state == null || state != "1") continue;

                var installDetail = new UninstallAnUpdate()
                {
                    DisplayName = value.GetValueOrDefault("DisplayName"),
                    InstallDate = value.GetValueOrDefault("Installed"),
                    ProgramName = displayName,
                    ParentName = parentName,
                    Publisher = publisher,
                    DisplayVersion = displayVersion,
                    Uninstallable = value.GetValueOrDefault("Uninstallable")
                };

                if (string.IsNullOrEmpty(installDetail.InstallDate))
                {
                    // Falls back to the patch key's last write time from RegInstalledProgram.
                    installDetail.InstallDate = RegInstalledProgram.GetLastWriteTimePatch(hKey, view, sid, productGuid, patch);
                }

                updateDetails.Add(installDetail);
            }

            return updateDetails;
        }

        /// <summary>
        /// Maps each Win32_QuickFixEngineering row to an update with fixed program and publisher
        /// names; each ManagementObject is disposed after its row is copied.
        /// </summary>
        private static List<UninstallAnUpdate> GetWin32QuickFixEngineeringList()
        {
            const string QuerySelectWin32QuickFixEngineering = "SELECT * FROM Win32_QuickFixEngineering";

            var list = new List<UninstallAnUpdate>();

            using (var searcher = new ManagementObjectSearcher(QuerySelectWin32QuickFixEngineering))
            {
                using (var objs = searcher.Get())
                {
                    if (objs == null || objs.Count == 0) return list;

                    foreach (var obj in objs)
                    {
                        using (obj)
                        {
                            var updateInfo = new UninstallAnUpdate()
                            {
                                HotfixId = obj["HotfixId"]?.ToString(),
                                DisplayName = obj["HotfixId"]?.ToString(),
                                Description = obj["Description"]?.ToString(),
                                Caption = obj["Caption"]?.ToString(),
                                ProgramName = "Microsoft Windows",
                                Publisher = "Microsoft Corporation"
                            };

                            // WMI rows have no separate parent, so ParentName repeats ProgramName.
                            updateInfo.ParentName = updateInfo.ProgramName;

                            // InstalledOn is parsed with the invariant culture. When parsing fails,
                            // both InstallDate and InstallDateDateTime stay null.
                            if (DateTime.TryParse(obj["InstalledOn"]?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            {
                                updateInfo.InstallDateDateTime = date;
                                // Formatting with the invariant culture keeps these dates in the
                                // same yyyyMMdd text form used for registry dates, so the text
                                // sort in Details orders them together.
                                updateInfo.InstallDate = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                            }

                            list.Add(updateInfo);
                        }
                    }
                }
            }

            return list;
        }

        #endregion
    }
}
