/*
 * Exposes four HKLM Windows Update keys as RegDataDictionary values, each converted by ToRegData
 * from RegCommon's dictionary on every property get, with nothing cached.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    public static class RegWindowsUpdate
    {
        /// <summary>
        /// The constants are composed at compile time, so PathHKLMUpdatePolicySettings is
        /// SOFTWARE\Microsoft\WindowsUpdate\UpdatePolicy\Settings.
        /// </summary>
        private const string PathHKLMMicrosoft = @"SOFTWARE\Microsoft";
        private const string PathHKLMWindowsUpdate = PathHKLMMicrosoft + @"\WindowsUpdate";
        private const string PathHKLMUpdatePolicySettings = PathHKLMWindowsUpdate + @"\UpdatePolicy\Settings";
        private const string PathHKLMUXSettings = PathHKLMWindowsUpdate + @"\UX\Settings";
        private const string PathHKLMWindowsUpdateServices = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Services";
        /// <summary>
        /// One fixed GUID-named subkey of the Services key, read as a single key rather than by
        /// enumeration.
        /// </summary>
        private const string PathHKLMWUService = PathHKLMWindowsUpdateServices + @"\7971f918-a847-4430-9279-4a52d1efe18d";

        /// <summary>
        /// The space in "Auto Update" is part of the key name.
        /// </summary>
        private const string PathHKLMAutoUpdate = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update";

        public static RegDataDictionary UpdatePolicySettings
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMUpdatePolicySettings).ToRegData(); }
        }

        public static RegDataDictionary UXSettings
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMUXSettings).ToRegData(); }
        }

        public static RegDataDictionary WUService
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMWUService).ToRegData(); }
        }

        public static RegDataDictionary AutoUpdate
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMAutoUpdate).ToRegData(); }
        }
    }
}
