/*
 * Reads the machine-wide Windows NT CurrentVersion registry key and converts its values into a
 * RegDataDictionary each time the property is read.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    public static class RegCurrentVersion
    {
        private const string PathHKLMCurrentVersion = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public static RegDataDictionary CurrentVersion
        {
            get { return RegCommon.GetHKLMKeyValue(PathHKLMCurrentVersion).ToRegData(); }
        }
    }
}
