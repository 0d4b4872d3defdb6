/*
 * Exposes three Windows policy keys under HKEY_LOCAL_MACHINE as RegDataDictionary snapshots,
 * reading the registry afresh on every property access.
 */
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    public static class RegPolicies
    {
        private const string PathHKLMPoliciesSystem = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";
        private const string PathHKLMPoliciesBITS = @"SOFTWARE\Policies\Microsoft\Windows\BITS";
        private const string PathHKLMWindowsUpdateAU = @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate\AU";

        public static RegDataDictionary PoliciesSystem
        {
            // RegCommon merges the 64-bit and 32-bit views, preferring 64-bit values, and a
            // missing key yields an empty dictionary.
            get { return RegCommon.GetHKLMKeyValue(PathHKLMPoliciesSystem).ToRegData(); }
        }

        public static RegDataDictionary BITS
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMPoliciesBITS).ToRegData(); }
        }

        public static RegDataDictionary WindowsUpdateAU
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMWindowsUpdateAU).ToRegData(); }
        }
    }
}
