/*
 * Loads every Win32_ShadowStorage instance from root\cimv2 once, in the constructor, and wraps
 * each one in a Win32ShadowStorage. The list is not refreshed afterwards.
 */
using TorvaTra.RALTALIX.WMI;
using System.Collections.Generic;
using System.Management;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class ShadowStorage
    {
        private List<Win32ShadowStorage> storages;
        public List<Win32ShadowStorage> Storages { get { return storages; } }

        public ShadowStorage()
        {
            storages = new List<Win32ShadowStorage>();
            string query = "SELECT * FROM Win32_ShadowStorage";

            using (var searcher = new ManagementObjectSearcher("root\\cimv2", query))
            {
                // These WMI context flags ask for the 64-bit provider and require it, so a 32-bit
                // process still reads the 64-bit view.
                searcher.Options?.Context?.Add("__ProviderArchitecture", 64);
                searcher.Options?.Context?.Add("__RequiredArchitecture", true);

                foreach (ManagementObject mo in searcher.Get())
                {
                    using (mo)
                    {
                        storages.Add(new Win32ShadowStorage(mo));
                    }
                }
            }
        }
    }
}
