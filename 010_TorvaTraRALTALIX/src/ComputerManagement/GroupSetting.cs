using TorvaTra.RALTALIX.WMI;
using System.Collections.Generic;
using System.Management;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    /// <summary>
    /// Group Configuration from this computer.
    /// </summary>
    public class GroupSetting : Win32Group
    {
        /// <summary>
        /// Get / Set the path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Get the username list in the specified group.
        /// </summary>
        public List<string> Users { get; }

        public GroupSetting() : this(null)
        {
        }

        /// <summary>
        /// Users is created before the null check, so it is never null even for the placeholder
        /// group. Path is the WMI object path.
        /// </summary>
        public GroupSetting(ManagementObject mo) : base(mo)
        {
            this.Users = new List<string>();

            if (mo == null) { return; }

            this.Path = mo.Path?.Path.ToString();
        }

        #region Method
        /// <summary>
        /// Takes member names from LocalComputer.GroupMembers. A null list is ignored, and repeated
        /// calls append.
        /// </summary>
        public void SetUsers(List<string> users)
        {
            if (users == null) { return; }
            this.Users.AddRange(users);
        }
        #endregion
    }
}
