/*
 * A group reuses the account's fields and ManagementObject-based constructor unchanged.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    public class Win32Group : Win32Account
    {
        public Win32Group()
            : this(null)
        { }
        public Win32Group(ManagementObject mo)
            : base(mo)
        { }
    }
}
