/*
 * Reads Windows Time service settings, the current user's time and date keys, time zone
 * information and the time zone auto update service key, all as name-to-value dictionaries from
 * RegCommon. The four W32Time getters first read the Group Policy path under SOFTWARE\Policies.
 * They fall back to the service's own key only when the policy read is null or has no values. So a
 * policy key holding even one value hides the whole local key, and the two are never merged. The
 * remaining members each read one fixed key on every call.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    public static class RegDateAndTime
    {
        /// <summary>
        /// Each local service path has a policy counterpart declared right after it, and every
        /// W32Time getter below uses exactly one such pair.
        /// </summary>
        private const string PathHKLMW32TimeConfig = @"SYSTEM\CurrentControlSet\Services\W32Time\Config";
        private const string PathHKLMW32TimeConfigPolicy = @"SOFTWARE\Policies\Microsoft\W32time\Config";
        private const string PathHKLMW32TimeParameters = @"SYSTEM\CurrentControlSet\Services\W32Time\Parameters";
        private const string PathHKLMW32TimeParametersPolicy = @"SOFTWARE\Policies\Microsoft\W32time\Parameters";
        private const string PathHKLMW32TimeNtpClient = @"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpClient";
        private const string PathHKLMW32TimeNtpClientPolicy = @"SOFTWARE\Policies\Microsoft\W32time\TimeProviders\NtpClient";
        private const string PathHKLMW32TimeNtpServer = @"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpServer";
        private const string PathHKLMW32TimeNtpServerPolicy = @"SOFTWARE\Policies\Microsoft\W32time\TimeProviders\NtpServer";

        /// <summary>
        /// These two paths are relative to HKEY_CURRENT_USER, so they reflect whichever user the
        /// process runs as.
        /// </summary>
        private const string PathHKCUTimeDate = @"Control Panel\TimeDate";
        private const string PathHKCUTimeDateAdditionalClocks = @"Control Panel\TimeDate\AdditionalClocks";

        private const string PathHKLMTimeZoneInformation = @"SYSTEM\CurrentControlSet\Control\TimeZoneInformation";

        private const string PathHKLMTzAutoUpdate = @"SYSTEM\CurrentControlSet\Services\tzautoupdate";

        /// <summary>
        /// Whatever the local read returns is passed back unchanged, including null or an empty
        /// dictionary when neither key has values.
        /// </summary>
        public static Dictionary<string, string> GetW32TimeConfigData()
        {
            var cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeConfigPolicy);
            if (cdata == null || cdata.Count == 0)
            {
                cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeConfig);
            }
            return cdata;
        }

        public static Dictionary<string, string> GetW32TimeParametersData()
        {
            var cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeParametersPolicy);
            if (cdata == null || cdata.Count == 0)
            {
                cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeParameters);
            }
            return cdata;
        }

        public static Dictionary<string, string> GetW32TimeNtpClient()
        {
            var cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeNtpClientPolicy);
            if (cdata == null || cdata.Count == 0)
            {
                cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeNtpClient);
            }
            return cdata;
        }

        public static Dictionary<string, string> GetW32TimeNtpServer()
        {
            var cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeNtpServerPolicy);
            if (cdata == null || cdata.Count == 0)
            {
                cdata = RegCommon.GetHKLMKeyValue(PathHKLMW32TimeNtpServer);
            }
            return cdata;
        }

        /// <summary>
        /// A null or empty subKey returns a new empty case-insensitive dictionary without reading
        /// the registry. Otherwise subKey is appended as a child of AdditionalClocks, so "1" reads
        /// Control Panel\TimeDate\AdditionalClocks\1.
        /// </summary>
        public static Dictionary<string, string> GetTimeDateAdditionalClocks(string subKey)
        {
            if (string.IsNullOrEmpty(subKey))
            {
                return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }

            string keyPath = PathHKCUTimeDateAdditionalClocks + @"\" + subKey;
            return RegCommon.GetHKCUKeyValue(keyPath);
        }

        /// <summary>
        /// Properties do no caching: each get reads the registry again.
        /// </summary>
        public static Dictionary<string, string> TimeDate
        {
            get { return RegCommon.GetHKCUKeyValue(PathHKCUTimeDate); }
        }

        public static Dictionary<string, string> TimeZoneInformation
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMTimeZoneInformation); }
        }

        public static Dictionary<string, string> TZAutoUpdate
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMTzAutoUpdate); }
        }
    }
}
