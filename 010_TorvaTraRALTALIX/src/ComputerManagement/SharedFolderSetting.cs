/*
 * SharedFolderAccessAllow parses a share's SDDL string into a list of DirSecACE objects.
 * SharedFolderSetting holds an SMB share and a volume, plus two ACE lists filled on request.
 * SetAccessAllow fills the share permissions from the share's security descriptor, and SetSecurity
 * fills the folder ACEs read from the share path. When nothing is found, each method adds one
 * empty DirSecACE as a placeholder. Both methods append to their list, so calling either one twice
 * duplicates its entries.
 */
using TorvaTra.RALTALIX.ActiveDirectory;
using TorvaTra.RALTALIX.Security;
using TorvaTra.RALTALIX.WMI;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class SharedFolderAccessAllow : SDDL
    {
        private List<DirSecACE> _dirSecACEs;
        public List<DirSecACE> DirSecACEs { get { return _dirSecACEs; } }

        /// <summary>
        /// The base is constructed with an empty string, and the real SDDL is then parsed by
        /// SetBaseProperties.
        /// </summary>
        public SharedFolderAccessAllow(string sddl) : base(string.Empty)
        {
            this.SetBaseProperties(sddl);
            this.SetOthers();
        }

        private void SetOthers()
        {
            this.SetDirSecACE();
        }

        private void SetDirSecACE()
        {
            // A null ListAce leaves an empty list, so DirSecACEs is never null after construction.
            var values = new List<DirSecACE>();
            if (this.ListAce != null)
            {
                foreach (var ace in this.ListAce)
                {
                    DirSecACE dirSecAce = new DirSecACE(ace, null, true);
                    values.Add(dirSecAce);
                }
            }
            _dirSecACEs = values;
        }
    }

    public class SharedFolderSetting
    {
        #region Properties

        /// <summary>
        /// Get / Set the smb share definition.
        /// </summary>
        public MSFTSmbShare SmbShare { get; set; }

        /// <summary>
        /// Get / Set the ldap volume information.
        /// </summary>
        public LDAPVolume Volume { get; set; }

        /// <summary>
        /// Get / Set the folder security.
        /// </summary>
        public string SecuritySDDL { get; set; }
        #endregion

        #region Field
        private List<DirSecACE> _securityACEs;
        private List<DirSecACE> _shareACEs;
        #endregion

        #region Properties Field
        public List<DirSecACE> SecurityACEs
        {
            get { return _securityACEs; }
        }

        public List<DirSecACE> ShareACEs
        {
            get { return _shareACEs; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The parameterless constructors wrap null in MSFTSmbShare and LDAPVolume, so SmbShare and
        /// Volume are never null by default.
        /// </summary>
        public SharedFolderSetting() : this(new MSFTSmbShare(null)) { }

        public SharedFolderSetting(MSFTSmbShare smbShare) : this(smbShare, new LDAPVolume(null)) { }

        public SharedFolderSetting(MSFTSmbShare smbShare, LDAPVolume volume)
        {
            this._securityACEs = new List<DirSecACE>();
            this._shareACEs = new List<DirSecACE>();

            this.SmbShare = smbShare;
            this.Volume = volume;
        }
        #endregion

        #region Method
        public void SetAccessAllow()
        {
            // Requires SmbShare to be set, because its SecurityDescriptor is read without a null
            // check.
            SharedFolderAccessAllow allow = new SharedFolderAccessAllow(this.SmbShare.SecurityDescriptor);

            if (allow.DirSecACEs == null || allow.DirSecACEs.Count == 0)
            {
                _shareACEs.Add(new DirSecACE(null));
                return;
            }
            _shareACEs.AddRange(allow.DirSecACEs);
        }

        public void SetSecurity()
        {
            // A share without a path gets the placeholder ACE and never reaches
            // DirectorySecuritySetting.
            if (string.IsNullOrEmpty(this.SmbShare.Path))
            {
                _securityACEs.Add(new DirSecACE(null));
                return;
            }
            DirectorySecuritySetting dirSecuritySetting = new DirectorySecuritySetting(this.SmbShare.Path);

            if (dirSecuritySetting.DirSecACEs == null || dirSecuritySetting.DirSecACEs.Count == 0)
            {
                _securityACEs.Add(new DirSecACE(null));
                return;
            }
            _securityACEs.AddRange(dirSecuritySetting.DirSecACEs);
        }
        #endregion
    }
}
