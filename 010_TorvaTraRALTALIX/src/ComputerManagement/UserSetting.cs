/*
 * Extends the WMI user account wrapper with three extra pieces of data: the WMI object path, a
 * directory entry assigned by the caller, and a list of group names that starts empty.
 */
using TorvaTra.RALTALIX.ActiveDirectory;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.WMI;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Management;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    /// <summary>
    /// User Configuration from this computer.
    /// </summary>
    public class UserSetting : Win32UserAccount
    {
        #region Properties
        public UserDirectoryEntry ADSI { get; set; }
        public string Path { get; set; }
        #endregion

        #region FIeld
        private List<string> _groups;
        #endregion

        #region Properties Field
        public List<string> Groups { get { return _groups; } }
        #endregion

        #region Constructor

        public UserSetting() : this(null) { }

        public UserSetting(ManagementObject mo) : base(mo)
        {
            // The list is created before the null check, so Groups is never null, even for the
            // parameterless placeholder.
            this._groups = new List<string>();

            if (mo == null) { return; }

            // Path holds the full WMI object path of the account, and stays null when there is no
            // WMI object.
            this.Path = mo.Path?.Path.ToString();
        }
        #endregion

        #region Method

        /// <summary>
        /// Appends rather than replaces, so repeated calls add the same names again. A null
        /// argument changes nothing.
        /// </summary>
        public void SetGroups(List<string> groups)
        {
            if (groups == null) { return; }
            this._groups.AddRange(groups);
        }
        #endregion

    }
}
