/*
 * Runs a WMI query in the root\StandardCimv2 namespace and turns each returned management object
 * into a RegDataDictionary with the ToRegData extension, collecting every result in a list before
 * returning it.
 */
using System.Collections.Generic;
using System.Management;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    public static class WMIUtil
    {
        /// <summary>
        /// Runs the query in root\StandardCimv2; one dictionary of property values per instance.
        /// </summary>
        public static IEnumerable<RegDataDictionary> GetRootStandardCimv2Data(string query)
        {
            var result = new List<RegDataDictionary>();
            using (var searcher = new ManagementObjectSearcher(@"root\StandardCimv2", query))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    // Each instance is disposed as soon as it has been converted, and the list is
                    // filled eagerly, so no WMI object is still open once the searcher is
                    // disposed.
                    using (mo)
                    {
                        result.Add(mo.ToRegData());
                    }
                }
            }
            return result;
        }
    }
}
