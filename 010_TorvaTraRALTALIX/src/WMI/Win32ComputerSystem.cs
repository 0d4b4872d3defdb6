/*
 * Queries Win32_ComputerSystem when constructed and copies processor count, memory, system type,
 * host name and domain into string properties. FullComputerName starts as the DNS host name and
 * gets the domain appended unless the machine's role is a standalone one.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32ComputerSystem
    {
        private const string Query = "SELECT * FROM Win32_ComputerSystem";

        public string NumberOfProcessors { get; set; }
        public string TotalPhysicalMemory { get; set; }
        public string SystemType { get; set; }
        public string Name { get; set; }
        public string DNSHostName { get; set; }
        public string Domain { get; set; }
        public string FullComputerName { get; set; }

        public Win32ComputerSystem()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(Query))
            {
                ManagementObjectCollection info = searcher.Get();
                // Each returned instance overwrites the properties, so the last one wins; if none
                // is returned, every property stays null.
                foreach (ManagementObject mo in info)
                {
                    // Disposes each ManagementObject once its values are read.
                    using (mo)
                    {
                        NumberOfProcessors = mo["NumberOfProcessors"]?.ToString();
                        TotalPhysicalMemory = mo["TotalPhysicalMemory"]?.ToString();
                        SystemType = mo["SystemType"]?.ToString();
                        Name = mo["Name"]?.ToString();
                        DNSHostName = mo["DNSHostName"]?.ToString();
                        Domain = mo["Domain"]?.ToString();
                        FullComputerName = DNSHostName;

                        // 0 - Standalone Workstation
                        // 1 - Member Workstation
                        // 2 - Standalone Server
                        // 3 - Member Server
                        // 4 - Backup Domain Controller
                        // 5 - Primary Domain Controller
                        string domainRole = mo["DomainRole"]?.ToString();
                        // Roles 1, 3, 4 and 5 get the suffix, e.g. host "pc01" in domain
                        // "corp.local" with role 1 gives "pc01.corp.local"; roles 0 and 2 keep
                        // "pc01". A missing role is null, which also passes this test and gets the
                        // suffix.
                        if (domainRole != "0" && domainRole != "2")
                        {
                            FullComputerName = FullComputerName + "." + Domain;
                        }
                    }
                }
            }
        }
    }
}
