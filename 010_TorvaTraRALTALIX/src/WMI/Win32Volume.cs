namespace TorvaTra.RALTALIX.WMI {
    using System;
    using System.Management;

    /// <summary>Win32_Volume</summary>
    public class Win32Volume
    {
        /// <summary>Win32_Volume constructor</summary>
        /// <param name="deviceId">Device Id</param>
        public Win32Volume(string deviceId)
        {
            // A null or empty id skips the query and leaves DriveLetterRaw null, which makes
            // GetDriveLetter fall back to the id.
            if(string.IsNullOrEmpty(deviceId))
            {
                return;
            }
            this.DeviceID = deviceId;
            // Single quotes in the id are backslash-escaped so they cannot end the WQL string
            // literal early.
            string command = string.Format("SELECT * FROM Win32_Volume WHERE DeviceID = '{0}'", this.DeviceID.Replace("\\", "\\\\").Replace("'", "\\'"));
            using(ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\cimv2", command))
            {
                // Asks for the 64-bit WMI provider so a 32-bit process sees the same volumes as a
                // 64-bit one.
                searcher.Options?.Context?.Add("__ProviderArchitecture", 64);
                // Important. It is set RequiredArchitecture true then
                // runs a 64-bit architecture query in a 32-bit process.
                searcher.Options?.Context?.Add("__RequiredArchitecture", true);
                ManagementObjectCollection volumes = searcher.Get();
                // If several objects match, the last one sets the drive letter; each object is
                // disposed once it has been read.
                foreach (ManagementObject mo in volumes)
                {
                    using(mo)
                    {
                        this.SetProperties(mo);
                    }
                }
            }
        }
        /// <summary>Win32_Volume constructor</summary>
        /// <param name="mo">WMI Object</param>
        public Win32Volume(ManagementObject mo)
        {
            if(mo == null)
            {
                return;
            }
            this.SetProperties(mo);
        }
        /// <summary>Device Id</summary>
        public string DeviceID { get; set; }
        /// <summary>Drive Letter</summary>
        public string DriveLetterRaw { get; set; }
        /// <summary>Get Drive Letter by Device Id</summary>
        /// <param name="deviceid">Device Id</param>
        public static string GetDriveLetter(string deviceid)
        {
            // Falls back to the device id itself, so volumes without a drive letter are still
            // shown by their device path.
            string rtn = deviceid;
            Win32Volume vo = new Win32Volume(deviceid);
            if(!string.IsNullOrEmpty(vo.DriveLetterRaw))
            {
                rtn = vo.DriveLetterRaw;
            }
            return rtn;
        }
        /// <summary>Set value of properties</summary>
        /// <param name="mo">WMI Object</param>
        private void SetProperties(ManagementObject mo)
        {
            // A volume mounted without a letter has a null DriveLetter and so leaves this property
            // null.
            this.DriveLetterRaw = mo["DriveLetter"]?.ToString().Trim();
        }
    }
}
