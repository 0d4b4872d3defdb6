/*
 * Holds an account's SID, type, status, name, domain and related fields as strings, copied from a
 * ManagementObject given to the constructor.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32Account
    {
        public string SID { get; set; }
        public string SIDType { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Domain { get; set; }

        public string Description { get; set; }
        public string InstallDate { get; set; }
        public string LocalAccount { get; set; }

        public Win32Account()
            : this(null)
        { }

        public Win32Account(ManagementObject mo)
        {
            // The parameterless constructor passes null, which leaves every property null.
            if (mo == null)
                return;

            // A property whose WMI value is null stays null here instead of throwing.
            SID = mo["SID"]?.ToString();
            SIDType = mo["SIDType"]?.ToString();
            Status = mo["Status"]?.ToString();
            Name = mo["Name"]?.ToString();
            Caption = mo["Caption"]?.ToString();
            Domain = mo["Domain"]?.ToString();
            Description = mo["Description"]?.ToString();
            InstallDate = mo["InstallDate"]?.ToString();
            // LocalAccount alone goes through CollectCommon.FormatBoolString rather than being
            // stored as the raw text.
            LocalAccount = CollectCommon.FormatBoolString(mo["LocalAccount"]?.ToString());
        }
    }
}
