/*
 * Collects user and group accounts at construction time and pairs each WMI account with directory
 * data. The constructor sets IsDC first and then _ldap, which is true only on a domain controller
 * when ldap is 1. SetUsers first caches every directory user entry through SetUserEntries. It then
 * queries Win32_UserAccount, attaching to each user the matching cached entry and the group names
 * taken from LocalComputer.UserMemberOf by SID. SetGroups queries local Win32_Group objects and
 * attaches member names from LocalComputer.GroupMembers. The cached directory entries belong to
 * this instance and are released in Dispose.
 */
using TorvaTra.RALTALIX.ActiveDirectory;
using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Management;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class LocalUsersAndGroups : IDisposable
    {
        #region Properties
        public List<UserSetting> Users { get; }
        public List<GroupSetting> Groups { get; }
        public bool IsDC { get; protected set; }
        #endregion

        #region Field
        private bool _ldap;
        /// <summary>
        /// Directory user entries cached by SetUserEntries and searched by GetUserDirEntry. They
        /// stay open until Dispose(true).
        /// </summary>
        private List<DirectoryEntry> _entries;
        #endregion

        #region Constructor
        /// <summary>
        /// Do not search AD, even if this computer is DC.
        /// </summary>
        public LocalUsersAndGroups() : this(0) { }

        /// <summary>
        /// Collects the users and groups from the local machine or Active Directory.
        /// </summary>
        /// <param name="ldap">
        /// 1 : Active Directory, only if this computer is DC
        /// else : Local Machine
        /// </param>
        public LocalUsersAndGroups(int ldap)
        {
            this.Users = new List<UserSetting>();
            this.Groups = new List<GroupSetting>();
            this.IsDC = ADCommon.IsDC();

            this._ldap = false;
            // Any ldap value other than 1, or running on a machine that is not a domain
            // controller, keeps the local WinNT mode.
            if (this.IsDC && ldap == 1)
            {
                this._ldap = true;
            }
            // SetUsers must run while _ldap is already set, because both the directory root it
            // caches and its WMI filter depend on it.
            this.SetUsers();
            this.SetGroups();
        }
        #endregion

        #region Method
        private void SetUsers()
        {
            this.SetUserEntries();
            
            var userMemberOf = LocalComputer.UserMemberOf;
            var commandText = "SELECT * FROM Win32_UserAccount{0}";
            var whereText = " WHERE LocalAccount = True";

            // In LDAP mode the filter is dropped, so every account WMI reports is returned, not
            // only local ones.
            if (this._ldap)
            {
                whereText = string.Empty;
            }
            using (var searcher = new ManagementObjectSearcher(string.Format(commandText, whereText)))
            {
                using (var os = searcher.Get())
                {
                    // An empty result adds one blank UserSetting, so Users always holds at least
                    // one element after construction.
                    if (os == null || os.Count == 0)
                    {
                        this.Users.Add(new UserSetting());
                    }
                    foreach (ManagementObject o in os)
                    {
                        using (o)
                        {
                            var user = new UserSetting(o);

                            var sid = o["SID"]?.ToString();
                            user.ADSI = this.GetUserDirEntry(sid);

                            // Users that belong to no local group get null here. SetGroups ignores
                            // null, so their Groups list stays empty.
                            var groupNames = userMemberOf.GetValueOrDefault(user.SID, null);
                            user.SetGroups(groupNames?.ToList());

                            this.Users.Add(user);
                        }
                    }
                }
            }
        }

        private void SetGroups()
        {
            var groupMembers = LocalComputer.GroupMembers;
            var commandText = "SELECT * FROM Win32_Group{0}";
            // Unlike SetUsers, this query keeps the LocalAccount filter in both modes.
            var whereText = " WHERE LocalAccount = True";

            using(var searcher = new ManagementObjectSearcher(string.Format(commandText, whereText)))
            {
                using (var os = searcher.Get())
                {
                    if(os == null || os.Count == 0)
                    {
                        // Same placeholder rule as for users: Groups always holds at least one
                        // element.
                        this.Groups.Add(new GroupSetting());
                    }
                    foreach (ManagementObject o in os)
                    {
                        using (o)
                        {
                            var group = new GroupSetting(o);
                            var memberNames = groupMembers.GetValueOrDefault(group.SID, null);
                            group.SetUsers(memberNames?.ToList());

                            this.Groups.Add(group);
                        }
                    }
                }
            }
        }
        private void SetUserEntries()
        {
            var protocol = "WinNT";
            var commandText = "{0}://{1},computer";
            if (this._ldap)
            {
                protocol = "LDAP";
                commandText = "{0}://{1}";
            }

            using (DirectoryEntry root = new DirectoryEntry(string.Format(commandText, protocol, Environment.MachineName)))
            {
                DirectoryEntry entry = root;
                if (this._ldap)
                {
                    // In LDAP mode the search descends into the CN=Users container rather than the
                    // root.
                    entry = root.Children.Find("CN=Users");
                }

                // Only children whose schema class is User are kept. ToList materializes them
                // before root is disposed.
                var entries = entry.Children.Cast<DirectoryEntry>()
                     .Where(child => "User".Equals(child.SchemaClassName, StringComparison.OrdinalIgnoreCase));
                this._entries = entries.ToList();
            }
        }

        private UserDirectoryEntry GetUserDirEntry(string sid)
        {
            // Each call scans every cached entry and compares SID strings. This makes the full
            // user pass scale with users times entries.
            var matchingEntries = this._entries.Where(o => SidCommon.ToStringSidBytes((byte[])o.Properties["objectSid"]?.Value) == sid)?.ToList();
            if (matchingEntries == null || !matchingEntries.Any())
            {
                // No match yields a WinNTUser wrapping null, even in LDAP mode. With several
                // matches, the first one is used.
                return new WinNTUser(null);
            }

            if (this._ldap)
            {
                return new LDAPUser(matchingEntries.First());
            }
            return new WinNTUser(matchingEntries.First());
        }
        #endregion

        #region IDisposable
        private bool disposed;
        ~LocalUsersAndGroups()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Cached entries are released only on
        /// the explicit Dispose path, not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                foreach (var entry in this._entries)
                {
                    if (entry != null) entry.Dispose();
                }
            }
            this.disposed = true;
        }
        #endregion
    }
}
