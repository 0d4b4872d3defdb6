using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    /// <summary>
    /// One MSFT_SmbShare instance; a null object leaves every property null.
    /// </summary>
    public class MSFTSmbShare
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string SecurityDescriptor { get; set; }

        public MSFTSmbShare(ManagementObject mo)
        {
            if (mo == null) return;

            Name = mo["Name"]?.ToString();
            Path = mo["Path"]?.ToString();
            SecurityDescriptor = mo["SecurityDescriptor"]?.ToString();
        }
    }
}
