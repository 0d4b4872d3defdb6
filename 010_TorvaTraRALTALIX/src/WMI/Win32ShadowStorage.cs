/*
 * Wraps one WMI shadow-storage object. It copies the space figures as trimmed strings and turns
 * each of its two volume references into a readable location. For each reference, it pulls the
 * Win32_Volume DeviceID out of the object path text, then asks Win32Volume.GetDriveLetter for a
 * drive letter. That call issues one WMI query per volume, and when the volume has no letter it
 * returns the device ID itself.
 */
namespace TorvaTra.RALTALIX.WMI {
    using System;
    using System.Text.RegularExpressions;
    using System.Management;
    using TorvaTra.RALTALIX;

    /// <summary>Win32ShadowStorage</summary>
    public class Win32ShadowStorage
    {
        /// <summary>Win32ShadowStorage constructor</summary>
        /// <param name="mo">WMI Object</param>
        public Win32ShadowStorage(ManagementObject mo)
        {
            this.SetProperties(mo);
        }
        /// <summary>AllocatedSpace</summary>
        public string AllocatedSpace { get; set; }
        /// <summary>DiffVolume</summary>
        public string DiffVolume { get; set; }
        /// <summary>DiffVolumeDriveLetter</summary>
        public string DiffVolumeDriveLetter { get; set; }
        /// <summary>MaxSpace</summary>
        public string MaxSpace { get; set; }
        /// <summary>UsedSpace</summary>
        public string UsedSpace { get; set; }
        /// <summary>Volume</summary>
        public string Volume { get; set; }
        /// <summary>VolumeDriveLetter</summary>
        public string VolumeDriveLetter { get; set; }
        /// <summary>
        /// Captures the quoted text after the Win32_Volume.DeviceID= prefix. For example,
        /// Win32_Volume.DeviceID="abc" yields abc, and the [^"]+ class stops at the closing quote.
        /// </summary>
        private string deviceIdPtn = @"Win32_Volume.DeviceID=\""([^\""]+)\""";
        /// <summary>Set value of properties</summary>
        /// <param name="mo">WMI Object</param>
        private void SetProperties(ManagementObject mo)
        {
            // A null object leaves every property null.
            if(mo == null)
            {
                return;
            }
            this.AllocatedSpace = mo["AllocatedSpace"]?.ToString().Trim();
            string diffVolume = mo["DiffVolume"]?.ToString().Trim();
            this.DiffVolume = this.GetDeviceId(diffVolume);
            // Runs after DiffVolume is set. If no letter is found, the device ID is kept, and a
            // null ID stays null because Win32Volume returns early on null or empty input.
            this.DiffVolumeDriveLetter = Win32Volume.GetDriveLetter(this.DiffVolume);
            this.MaxSpace = mo["MaxSpace"]?.ToString().Trim();
            this.UsedSpace = mo["UsedSpace"]?.ToString().Trim();
            string volume = mo["Volume"]?.ToString().Trim();
            this.Volume = this.GetDeviceId(volume);
            this.VolumeDriveLetter = Win32Volume.GetDriveLetter(this.Volume);
        }
        private string GetDeviceId(string source)
        {
            // Regex.Matches throws ArgumentNullException for null input, so source must be
            // non-null.
            MatchCollection matches = Regex.Matches(source, this.deviceIdPtn);
            string rtn = null;
            // Only the first match is used, and with no match the method returns null.
            foreach (Match ma in matches)
            {
                rtn = ma.Groups[1].Value.Trim();
                break;
            }
            return rtn;
        }
    }
}
