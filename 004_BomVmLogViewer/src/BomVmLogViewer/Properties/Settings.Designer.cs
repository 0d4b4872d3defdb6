namespace BomVmLogViewer.Properties {


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public Settings() {
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int RenewTimeSec {
            get {
                return ((int)(this["RenewTimeSec"]));
            }
            set {
                this["RenewTimeSec"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PerfSamplingUser {
            get {
                return ((bool)(this["PerfSamplingUser"]));
            }
            set {
                this["PerfSamplingUser"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int PerfSamplingSec {
            get {
                return ((int)(this["PerfSamplingSec"]));
            }
            set {
                this["PerfSamplingSec"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SummarySamplingUser {
            get {
                return ((bool)(this["SummarySamplingUser"]));
            }
            set {
                this["SummarySamplingUser"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int SummarySamplingSec {
            get {
                return ((int)(this["SummarySamplingSec"]));
            }
            set {
                this["SummarySamplingSec"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PerfChartKind {
            get {
                return ((int)(this["PerfChartKind"]));
            }
            set {
                this["PerfChartKind"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("24")]
        public int SummaryScaleHour {
            get {
                return ((int)(this["SummaryScaleHour"]));
            }
            set {
                this["SummaryScaleHour"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PerfData0 {
            get {
                return ((string)(this["PerfData0"]));
            }
            set {
                this["PerfData0"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PerfData1 {
            get {
                return ((string)(this["PerfData1"]));
            }
            set {
                this["PerfData1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PerfData2 {
            get {
                return ((string)(this["PerfData2"]));
            }
            set {
                this["PerfData2"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PerfData3 {
            get {
                return ((string)(this["PerfData3"]));
            }
            set {
                this["PerfData3"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int HWHistoryHour {
            get {
                return ((int)(this["HWHistoryHour"]));
            }
            set {
                this["HWHistoryHour"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int HWHistoryCheckScaleHour {
            get {
                return ((int)(this["HWHistoryCheckScaleHour"]));
            }
            set {
                this["HWHistoryCheckScaleHour"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int ViewerChartPointCountMax {
            get {
                return ((int)(this["ViewerChartPointCountMax"]));
            }
            set {
                this["ViewerChartPointCountMax"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int PerfScaleHour {
            get {
                return ((int)(this["PerfScaleHour"]));
            }
            set {
                this["PerfScaleHour"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int ReportChartPointCountMax {
            get {
                return ((int)(this["ReportChartPointCountMax"]));
            }
            set {
                this["ReportChartPointCountMax"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int CSVOutSamplingMin {
            get {
                return ((int)(this["CSVOutSamplingMin"]));
            }
            set {
                this["CSVOutSamplingMin"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CSVOutPath {
            get {
                return ((string)(this["CSVOutPath"]));
            }
            set {
                this["CSVOutPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int ReportSamplingMin {
            get {
                return ((int)(this["ReportSamplingMin"]));
            }
            set {
                this["ReportSamplingMin"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportOutPath {
            get {
                return ((string)(this["ReportOutPath"]));
            }
            set {
                this["ReportOutPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SummaryFixedAxisY {
            get {
                return ((bool)(this["SummaryFixedAxisY"]));
            }
            set {
                this["SummaryFixedAxisY"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public double SummaryNetworkMaxYScale {
            get {
                return ((double)(this["SummaryNetworkMaxYScale"]));
            }
            set {
                this["SummaryNetworkMaxYScale"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public double SummaryDiskAccessMaxYScale {
            get {
                return ((double)(this["SummaryDiskAccessMaxYScale"]));
            }
            set {
                this["SummaryDiskAccessMaxYScale"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3600")]
        public int SqlCommandTimeout {
            get {
                return ((int)(this["SqlCommandTimeout"]));
            }
            set {
                this["SqlCommandTimeout"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SummaryAxisYVisible {
            get {
                return ((bool)(this["SummaryAxisYVisible"]));
            }
            set {
                this["SummaryAxisYVisible"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0,CpuUsage,1\r\n0,CpuUsagemhz,5\r\n0,MemUsage,65537\r\n0,MemGranted,65541\r\n0,MemActive,65545\r\n0,Me" +
            "mShared,65549\r\n0,MemVmmemctl,65582\r\n0,MemSwapped,65591\r\n0,MemConsumed,65611\r\n0,MemCompressed," +
            "65621\r\n0,DiskUsage,131073\r\n0,DiskRead,131078\r\n0,DiskWrite,131079\r\n0,NetUsage,196609\r\n0,Ne" +
            "tReceived,196614\r\n0,NetTransmitted,196615\r\n400,CpuUsage,0\r\n400,CpuUsagemhz,4\r\n400,MemUsage,65" +
            "536\r\n400,MemGranted,65540\r\n400,MemActive,65544\r\n400,MemShared,65548\r\n400,MemVmmemctl,65581\r\n4" +
            "00,MemSwapped,65590\r\n400,MemConsumed,65610\r\n400,MemCompressed,65621\r\n400,DiskUsage,131072\r\n4" +
            "00,DiskRead,131078\r\n400,DiskWrite,131079\r\n400,NetUsage,196608\r\n400,NetReceived,196614\r\n400,N" +
            "etTransmitted,196615\r\n401,CpuUsage,0\r\n401,CpuUsagemhz,4\r\n401,MemUsage,65536\r\n401,MemGranted,655" +
            "40\r\n401,MemActive,65544\r\n401,MemShared,65548\r\n401,MemVmmemctl,65581\r\n401,MemSwapped,65590\r\n4" +
            "01,MemConsumed,65610\r\n401,MemCompressed,65621\r\n401,DiskUsage,131072\r\n401,DiskRead,131078\r\n401" +
            ",DiskWrite,131079\r\n401,NetUsage,196608\r\n401,NetReceived,196614\r\n401,NetTransmitted,196615\r\n50" +
            "0,CpuUsage,1\r\n500,CpuUsagemhz,5\r\n500,MemUsage,65537\r\n500,MemGranted,65541\r\n500,MemActive,65545\r" +
            "\n500,MemShared,65549\r\n500,MemVmmemctl,65582\r\n500,MemSwapped,65591\r\n500,MemConsumed,65611\r\n50" +
            "0,MemCompressed,65621\r\n500,DiskUsage,131073\r\n500,DiskRead,131078\r\n500,DiskWrite,131079\r\n500,N" +
            "etUsage,196609\r\n500,NetReceived,196614\r\n500,NetTransmitted,196615\r\n501,CpuUsage,1\r\n501,CpuUsa" +
            "gemhz,5\r\n501,MemUsage,65537\r\n501,MemGranted,65541\r\n501,MemActive,65545\r\n501,MemShared,65549\r\n501" +
            ",MemVmmemctl,65582\r\n501,MemSwapped,65591\r\n501,MemConsumed,65611\r\n501,MemCompressed,65621\r\n501" +
            ",DiskUsage,131073\r\n501,DiskRead,131078\r\n501,DiskWrite,131079\r\n501,NetUsage,196609\r\n501,NetRec" +
            "eived,196614\r\n501,NetTransmitted,196615")]
        public string PerfCounterIDMap {
            get {
                return ((string)(this["PerfCounterIDMap"]));
            }
            set {
                this["PerfCounterIDMap"] = value;
            }
        }
    }
}
