/*
 * Queries Win32_OperatingSystem when constructed and copies the name, version, architecture,
 * serial number, memory sizes, boot and system devices and product type into string properties.
 * Only the first returned instance is read. Edition is then derived from Name rather than read
 * from WMI.
 */
using System;
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32OperatingSystem
    {
        private const string Query = "SELECT * FROM Win32_OperatingSystem";

        public string Name { get; set; }
        public string CSDVersion { get; set; }
        public string Version { get; set; }
        public string OSArchitecture { get; set; }
        public string Description { get; set; }
        public string SerialNumber { get; set; }
        public string DataExecutionPreventionSupportPolicy { get; set; }
        public string TotalVirtualMemorySize { get; set; }
        public string TotalVisibleMemorySize { get; set; }
        public string SystemDevice { get; set; }
        public string BootDevice { get; set; }
        public string ProductType { get; set; }
        /// <summary>
        /// Set only from the first part of Name; no WMI property is read for it.
        /// </summary>
        public string Edition { get; set; }

        public Win32OperatingSystem()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(Query))
            {
                ManagementObjectCollection info = searcher.Get();
                foreach (ManagementObject os in info)
                {
                    using (os)
                    {
                        Name = os["Name"]?.ToString();
                        CSDVersion = os["CSDVersion"]?.ToString();
                        Version = os["Version"]?.ToString();
                        OSArchitecture = os["OSArchitecture"]?.ToString();
                        Description = os["Description"]?.ToString();
                        SerialNumber = os["SerialNumber"]?.ToString();
                        // The WMI property name contains an underscore that the C# property drops.
                        DataExecutionPreventionSupportPolicy = os["DataExecutionPrevention_SupportPolicy"]?.ToString();
                        TotalVirtualMemorySize = os["TotalVirtualMemorySize"]?.ToString();
                        TotalVisibleMemorySize = os["TotalVisibleMemorySize"]?.ToString();
                        SystemDevice = os["SystemDevice"]?.ToString();
                        BootDevice = os["BootDevice"]?.ToString();
                        ProductType = os["ProductType"]?.ToString();
                        // Leaving after the first instance keeps all values from one object; the
                        // break inside using still disposes os.
                        break;
                    }
                }

                // With no instance returned or an empty Name, Edition stays null.
                if (!string.IsNullOrEmpty(Name))
                {
                    // Keeps the text before the first '|', e.g. "A|B|C" gives "A"; a Name with no
                    // '|' becomes the edition whole.
                    string[] names = Name.Split('|');
                    Edition = names[0];
                }
            }
        }
    }
}
