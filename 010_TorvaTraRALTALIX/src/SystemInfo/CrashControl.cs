/*
 * Reads crash-dump settings from one registry key under HKLM into string properties, once, during
 * construction. The constructor asks RegCommon for every value of that key as a name-to-text
 * dictionary and copies eight named entries. It then derives WriteDebuggingInformation from
 * CrashDumpEnabled and FilterPages. No value is parsed or validated, so each property keeps the
 * raw registry text.
 */
namespace TorvaTra.RALTALIX.SystemInfo {
    using System.Collections.Generic;
    using TorvaTra.RALTALIX.CustomExtensions;
    using TorvaTra.RALTALIX.RegistryAccess;

    /// <summary>CrashControl</summary>
    public class CrashControl
    {
        /// <summary>CrashControl constructor</summary>
        public CrashControl()
        {
            Dictionary<string, string> cc = RegCommon.GetHKLMKeyValue(PathCrashControl);
            this.LogEvent = cc.GetValueOrDefault("LogEvent");
            this.AutoReboot = cc.GetValueOrDefault("AutoReboot");
            this.CrashDumpEnabled = cc.GetValueOrDefault("CrashDumpEnabled");
            this.FilterPages = cc.GetValueOrDefault("FilterPages");
            this.DumpFile = cc.GetValueOrDefault("DumpFile");
            this.MinidumpDir = cc.GetValueOrDefault("MinidumpDir");
            this.Overwrite = cc.GetValueOrDefault("Overwrite");
            this.AlwaysKeepMemoryDump = cc.GetValueOrDefault("AlwaysKeepMemoryDump");

            // The test is an exact string match, so only the text "1" takes the combined form. For
            // example, CrashDumpEnabled "1" with FilterPages "1" gives "1-1", and with a null
            // FilterPages it gives "1-", because string.Format renders null as empty. Any other
            // value is copied unchanged, including null.
            if(this.CrashDumpEnabled == "1")
            {
                this.WriteDebuggingInformation = string.Format("{0}-{1}", this.CrashDumpEnabled, this.FilterPages);
            }
            else
            {
                this.WriteDebuggingInformation = this.CrashDumpEnabled;
            }
        }
        /// <summary>
        /// Key path relative to HKLM, read by the constructor.
        /// </summary>
        private const string PathCrashControl = @"SYSTEM\CurrentControlSet\Control\CrashControl";
        /// <summary>Log Event</summary>
        public string LogEvent { get; set; }
        /// <summary>Auto Reboot</summary>
        public string AutoReboot { get; set; }
        /// <summary>Crash Dump Enabled</summary>
        public string CrashDumpEnabled { get; set; }
        /// <summary>Filter Pages</summary>
        public string FilterPages { get; set; }
        /// <summary>Write Debugging Information</summary>
        public string WriteDebuggingInformation { get; set; }
        /// <summary>Dump File</summary>
        public string DumpFile { get; set; }
        /// <summary>Mini Dump Dir</summary>
        public string MinidumpDir { get; set; }
        /// <summary>Over Write</summary>
        public string Overwrite { get; set; }
        /// <summary>Always Keep MemoryDump</summary>
        public string AlwaysKeepMemoryDump { get; set; }
    }
}
