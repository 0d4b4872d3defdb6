/*
 * Names and path parts, set by the caller, that archive registration joins into file paths, the
 * service name and the CSV folder.
 */
namespace MonitorSetting
{
    class ArchiveValue
    {
        public string BomCommonOption { get; set; }
        public string BomArcXml { get; set; }
        public string BomArcIni { get; set; }
        public string InstancePath { get; set; }
        public string ServiceArhiveHeader { get; set; }
        public string SystemDrive { get; set; }
        public string InstallToolPath { get; set; }
    }
}
