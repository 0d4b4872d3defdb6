namespace TorvaTra.RALTALIX.Security {

    /// <summary>
    /// One ACE string of an SDDL, e.g. "A;;GA;;;SY":
    /// type;flags;rights;object guid;inherit object guid;account sid.
    /// </summary>
    public class ACE {

        public string AceType { get; private set; }
        public string AceFlags { get; private set; }
        public string Rights { get; private set; }
        public string ObjectGuid { get; private set; }
        public string InheritObjectGuid { get; private set; }
        public string AccountSid { get; private set; }

        public ACE(string ace) {
            if (string.IsNullOrEmpty(ace)) {
                return;
            }

            string[] parts = ace.Split(';');
            AceType = Part(parts, 0);
            AceFlags = Part(parts, 1);
            Rights = Part(parts, 2);
            ObjectGuid = Part(parts, 3);
            InheritObjectGuid = Part(parts, 4);
            AccountSid = Part(parts, 5);
        }

        private static string Part(string[] parts, int i) {
            return i < parts.Length ? parts[i] : null;
        }
    }

    /// <summary>
    /// An ACE of a folder or share security descriptor.
    /// </summary>
    public class DirSecACE : ACE {

        public DirSecACE(string ace) : this(ace, null, false) { }

        public DirSecACE(string ace, string path, bool share) : base(ace) {
        }
    }

    /// <summary>
    /// The access ACEs of a folder's security descriptor.
    /// </summary>
    public class DirectorySecuritySetting {

        public System.Collections.Generic.List<DirSecACE> DirSecACEs { get; private set; }

        public DirectorySecuritySetting(string path) {
            string sddl = new System.IO.DirectoryInfo(path).GetAccessControl()
                .GetSecurityDescriptorSddlForm(System.Security.AccessControl.AccessControlSections.Access);
            DirSecACEs = new SDDL(sddl).ListAce.ConvertAll(o => new DirSecACE(o, path, false));
        }
    }
}
