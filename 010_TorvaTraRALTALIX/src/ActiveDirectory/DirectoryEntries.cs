using System.DirectoryServices;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    /// <summary>
    /// A Volume object of the directory; the entry may be disposed after construction.
    /// </summary>
    public class LDAPVolume
    {
        public string Name { get; private set; }

        public LDAPVolume(DirectoryEntry entry)
        {
            Name = entry?.Properties["cn"]?.Value?.ToString();
        }
    }

    /// <summary>
    /// The directory entry of a user account.
    /// </summary>
    public abstract class UserDirectoryEntry
    {
        public string Path { get; private set; }

        protected UserDirectoryEntry(DirectoryEntry entry)
        {
            Path = entry?.Path;
        }
    }

    public class WinNTUser : UserDirectoryEntry
    {
        public WinNTUser(DirectoryEntry entry) : base(entry) { }
    }

    public class LDAPUser : UserDirectoryEntry
    {
        public LDAPUser(DirectoryEntry entry) : base(entry) { }
    }
}
