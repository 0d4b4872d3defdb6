/*
 * Holds five string settings as a plain property bag with no behaviour; each value stays null
 * until a caller assigns it.
 */
using Common;
using Libini;
using Logger;
using MonitorBase;
using static Libini.Inifile;

namespace MakeInstance
{
    class InstanceValue
    {
        public string InstanceIniFile { get; set; }
        public string InstanceSection { get; set; }
        public string InstanceKeyParam { get; set; }
        public string HelperParam { get; set; }
        public string ServiceAgentHeader { get; set; }
    }
}
