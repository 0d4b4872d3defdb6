/*
 * Holds the viewer's process-wide state in one static class: connection values read from the
 * command line, user settings kept in the application Settings store, chart colors, and the
 * performance counter IDs for the connected host version. ParseArgument fills the connection
 * properties and reports the first problem through LastErrorMessage. The settings properties are
 * thin wrappers whose changes reach disk only when SaveConfig runs. ImportConfig and ExportConfig
 * move the same settings to and from an XML file, and ImportConfig ends by calling SaveConfig.
 * SaveConfig and LoadConfig serialize access to the saved settings through a named mutex. The
 * static constructor builds the counter map from the PerfCounterIDMap setting and applies its
 * default entry, and SetPerformanceCounter switches the PerformanceID_* values when a host version
 * string arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Security.Principal;
using System.Threading;
using System.Xml.Serialization;

namespace BomVmLogViewer
{
    /// <summary>
    /// All members are static, so these values are shared by every form and thread in the process;
    /// only the settings file access in SaveConfig and LoadConfig is guarded by a lock.
    /// </summary>
    public static class Property
    {
        /// <summary>
        /// Set only when ParseArgument or ImportConfig fails; a later success does not clear it, so
        /// read it only right after a false return.
        /// </summary>
        public static string LastErrorMessage { get; private set; } = null;

        /// <summary>
        /// Set as soon as the c value is recognized, so it keeps that value even if a later
        /// argument check in ParseArgument fails.
        /// </summary>
        public static ConnectionType ConnectionMode { get; private set; } = ConnectionType.CM_NONE;

        /// <summary>
        /// Values 1 to 3 follow CM_NONE implicitly; ParseArgument maps Local, Remote and Archive to
        /// them in that order.
        /// </summary>
        public enum ConnectionType
        {
            CM_NONE = 0,
            CM_LOCAL_HELPER,
            CM_REMOTE_HELPER,
            CM_ARCHIVE_SERVER
        }

        /// <summary>
        /// Taken from the required i switch and stored as given, with no check of its content.
        /// </summary>
        public static string BomInstanceId { get; private set; } = null;

        /// <summary>
        /// Taken from h, which is required only in Remote and Archive modes; it stays null in Local
        /// mode.
        /// </summary>
        public static string Server { get; private set; } = null;

        /// <summary>
        /// Stays at -1 except in Remote mode, where ParseArgument stores the p value only after it
        /// parses as ushort, so it then lies between 0 and 65535.
        /// </summary>
        public static int HelperPort { get; private set; } = INVALID_PORT;

        /// <summary>
        /// Taken from s and set only in Archive mode.
        /// </summary>
        public static string SourceComputer { get; private set; } = null;

        /// <summary>
        /// Remote mode accepts only the three class values defined below; Archive mode stores u as
        /// given, so any string can end up here.
        /// </summary>
        public static string User { get; private set; } = null;

        /// <summary>
        /// Maps User to 0, 1 or 2 by exact class name; null or any other text, which Archive mode
        /// or an unparsed command line can leave, gives -1.
        /// </summary>
        public static int UserMode
        {
            get
            {
                switch (User)
                {
                    case VALUE_USER_ADMINISTRATOR:
                        return 0;
                    case VALUE_USER_LIMITATION:
                        return 1;
                    case VALUE_USER_SPECIAL:
                        return 2;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// Returns the password in encrypted form. An encrypted w value stored by ParseArgument
        /// comes back as given; when only the plain wd value exists it is encrypted again on every
        /// read, and null comes back if encryption fails or no password was supplied.
        /// </summary>
        public static string Password
        {
            get
            {
                if (_Password != null)
                {
                    return _Password;
                }
                else if ((_PasswordPlain != null) && BomVmCommon.ArchiveDb.EncryptString(_PasswordPlain, out string pwd))
                {
                    return pwd;
                }
                return null;
            }
        }

        /// <summary>
        /// Counterpart of Password that yields plain text: an encrypted value is decrypted on each
        /// read and a stored plain value is returned as is. If _Password is set but does not
        /// decrypt, the result is null with no fallback to _PasswordPlain.
        /// </summary>
        public static string PasswordPlain
        {
            get
            {
                if (_Password != null)
                {
                    if (BomVmCommon.ArchiveDb.DecryptString(_Password, out string pwd))
                    {
                        return pwd;
                    }
                }
                else if (_PasswordPlain != null)
                {
                    return _PasswordPlain;
                }
                return null;
            }
        }

        /// <summary>
        /// Counter IDs for the connected host version. They are zero until the static constructor
        /// applies the version 0 entry, and are replaced together by SetPerformanceCounter whenever
        /// the version string changes.
        /// </summary>
        public static ulong PerformanceID_CpuUsage { get; private set; } = 0;

        public static ulong PerformanceID_CpuUsagemhz { get; private set; } = 0;

        public static ulong PerformanceID_MemUsage { get; private set; } = 0;

        public static ulong PerformanceID_MemGranted { get; private set; } = 0;

        public static ulong PerformanceID_MemActive { get; private set; } = 0;

        public static ulong PerformanceID_MemShared { get; private set; } = 0;

        public static ulong PerformanceID_MemVmmemctl { get; private set; } = 0;

        public static ulong PerformanceID_MemSwapped { get; private set; } = 0;

        public static ulong PerformanceID_MemConsumed { get; private set; } = 0;

        public static ulong PerformanceID_MemCompressed { get; private set; } = 0;

        public static ulong PerformanceID_DiskUsage { get; private set; } = 0;

        public static ulong PerformanceID_DiskRead { get; private set; } = 0;

        public static ulong PerformanceID_DiskWrite { get; private set; } = 0;

        public static ulong PerformanceID_NetUsage { get; private set; } = 0;

        public static ulong PerformanceID_NetReceived { get; private set; } = 0;

        public static ulong PerformanceID_NetTransmitted { get; private set; } = 0;

        /// <summary>
        /// Every settings-backed property from here on reads and writes Properties.Settings.Default
        /// in memory only; changes reach disk when SaveConfig runs and are discarded by LoadConfig,
        /// which reloads the saved values.
        /// </summary>
        public static int RenewTimeSec
        {
            get { return Properties.Settings.Default.RenewTimeSec; }
            set { Properties.Settings.Default.RenewTimeSec = value; }
        }

        public static int SqlCommandTimeout
        {
            get { return Properties.Settings.Default.SqlCommandTimeout; }
            set { Properties.Settings.Default.SqlCommandTimeout = value; }
        }
        public static int PerfScaleHour
        {
            get { return Properties.Settings.Default.PerfScaleHour; }
            set { Properties.Settings.Default.PerfScaleHour = value; }
        }

        /// <summary>
        /// The int hour count is multiplied by the long TicksPerHour, so the product is computed as
        /// long. Example: 24 hours gives 24 × 36,000,000,000 = 864,000,000,000 ticks, exactly one
        /// day.
        /// </summary>
        public static TimeSpan PerfOutPutScale
        {
            get { return new TimeSpan(PerfScaleHour * TimeSpan.TicksPerHour); }
        }

        /// <summary>
        /// When true, PerfSamplingSec returns the stored seconds; when false it derives an interval
        /// from the output scale instead.
        /// </summary>
        public static bool PerfSamplingUser
        {
            get { return Properties.Settings.Default.PerfSamplingUser; }
            set { Properties.Settings.Default.PerfSamplingUser = value; }
        }
        /// <summary>
        /// In automatic mode the interval comes from CalculateSamplingInterval with PerfOutPutScale
        /// and CHART_POINTMAX_PERFORMANCE, so changing PerfScaleHour changes the result. The setter
        /// always writes the stored value, which the getter ignores until PerfSamplingUser is true.
        /// </summary>
        public static int PerfSamplingSec
        {
            get { return (PerfSamplingUser) ? Properties.Settings.Default.PerfSamplingSec : BomVmCommon.Utils.CalculateSamplingInterval(PerfOutPutScale, CHART_POINTMAX_PERFORMANCE); }
            set { Properties.Settings.Default.PerfSamplingSec = value; }
        }

        public static int SummaryScaleHour
        {
            get { return Properties.Settings.Default.SummaryScaleHour; }
            set { Properties.Settings.Default.SummaryScaleHour = value; }
        }

        /// <summary>
        /// Same hour-to-ticks conversion as PerfOutPutScale, applied to SummaryScaleHour.
        /// </summary>
        public static TimeSpan SummaryOutPutScale
        {
            get { return new TimeSpan(SummaryScaleHour * TimeSpan.TicksPerHour); }
        }

        public static bool SummarySamplingUser
        {
            get { return Properties.Settings.Default.SummarySamplingUser; }
            set { Properties.Settings.Default.SummarySamplingUser = value; }
        }
        /// <summary>
        /// Same choice as PerfSamplingSec, but the automatic interval is computed from
        /// SummaryOutPutScale with CHART_POINTMAX_SUMMARY points.
        /// </summary>
        public static int SummarySamplingSec
        {
            get { return (SummarySamplingUser) ? Properties.Settings.Default.SummarySamplingSec : BomVmCommon.Utils.CalculateSamplingInterval(SummaryOutPutScale, CHART_POINTMAX_SUMMARY); }
            set { Properties.Settings.Default.SummarySamplingSec = value; }
        }

        public static bool SummaryFixedAxisY
        {
            get { return Properties.Settings.Default.SummaryFixedAxisY; }
            set { Properties.Settings.Default.SummaryFixedAxisY = value; }
        }

        public static bool SummaryAxisYVisible
        {
            get { return Properties.Settings.Default.SummaryAxisYVisible; }
            set { Properties.Settings.Default.SummaryAxisYVisible = value; }
        }

        public static double SummaryNetworkMaxYScale
        {
            get { return Properties.Settings.Default.SummaryNetworkMaxYScale; }
            set { Properties.Settings.Default.SummaryNetworkMaxYScale = value; }
        }

        public static double SummaryDiskAccessMaxYScale
        {
            get { return Properties.Settings.Default.SummaryDiskAccessMaxYScale; }
            set { Properties.Settings.Default.SummaryDiskAccessMaxYScale = value; }
        }

        public static int PerfChartKind
        {
            get { return Properties.Settings.Default.PerfChartKind; }
            set { Properties.Settings.Default.PerfChartKind = value; }
        }

        /// <summary>
        /// PerfData0 to PerfData3 are strings stored, imported and exported exactly as they are;
        /// nothing in this class parses them.
        /// </summary>
        public static string PerfData0
        {
            get { return Properties.Settings.Default.PerfData0; }
            set { Properties.Settings.Default.PerfData0 = value; }
        }

        public static string PerfData1
        {
            get { return Properties.Settings.Default.PerfData1; }
            set { Properties.Settings.Default.PerfData1 = value; }
        }

        public static string PerfData2
        {
            get { return Properties.Settings.Default.PerfData2; }
            set { Properties.Settings.Default.PerfData2 = value; }
        }

        public static string PerfData3
        {
            get { return Properties.Settings.Default.PerfData3; }
            set { Properties.Settings.Default.PerfData3 = value; }
        }

        public static int HWHistoryHour
        {
            get { return Properties.Settings.Default.HWHistoryHour; }
            set { Properties.Settings.Default.HWHistoryHour = value; }
        }

        /// <summary>
        /// HWHistoryHour converted to a span the same way as PerfOutPutScale.
        /// </summary>
        public static TimeSpan HWHistoryScale
        {
            get { return new TimeSpan(HWHistoryHour * TimeSpan.TicksPerHour); }
        }
        public static int HWHistoryCheckScaleHour
        {
            get { return Properties.Settings.Default.HWHistoryCheckScaleHour; }
            set { Properties.Settings.Default.HWHistoryCheckScaleHour = value; }
        }

        /// <summary>
        /// HWHistoryCheckScaleHour converted to a span the same way as PerfOutPutScale.
        /// </summary>
        public static TimeSpan HWHistoryCheckScale
        {
            get { return new TimeSpan(HWHistoryCheckScaleHour * TimeSpan.TicksPerHour); }
        }

        public static int ViewerChartPointCountMax
        {
            get { return Properties.Settings.Default.ViewerChartPointCountMax; }
            set { Properties.Settings.Default.ViewerChartPointCountMax = value; }
        }

        public static int ReportChartPointCountMax
        {
            get { return Properties.Settings.Default.ReportChartPointCountMax; }
            set { Properties.Settings.Default.ReportChartPointCountMax = value; }
        }

        /// <summary>
        /// Counted in minutes here, but ImportConfig and ExportConfig carry it under the XML name
        /// CSVOutSamplingSec; ReportSamplingMin is likewise carried under ReportSamplingSec.
        /// </summary>
        public static int CSVOutSamplingMin
        {
            get { return Properties.Settings.Default.CSVOutSamplingMin; }
            set { Properties.Settings.Default.CSVOutSamplingMin = value; }
        }
        public static string CSVOutPath
        {
            get { return Properties.Settings.Default.CSVOutPath; }
            set { Properties.Settings.Default.CSVOutPath = value; }
        }

        public static int ReportSamplingMin
        {
            get { return Properties.Settings.Default.ReportSamplingMin; }
            set { Properties.Settings.Default.ReportSamplingMin = value; }
        }

        public static string ReportOutPath
        {
            get { return Properties.Settings.Default.ReportOutPath; }
            set { Properties.Settings.Default.ReportOutPath = value; }
        }

        /// <summary>
        /// Markers of the exported settings file: ExportConfig writes a VERSION_NAME element
        /// holding VERSION_STRING, and ImportConfig rejects any file whose first such element holds
        /// other text.
        /// </summary>
        private const string VERSION_NAME = "BomVmLogViewer_Version";
        private const string VERSION_STRING = "1";
        /// <summary>
        /// Root element, per-value element and name attribute shared by ExportConfig, ImportConfig
        /// and OutValueElement; renaming any of them makes earlier exported files unreadable.
        /// </summary>
        private const string ROOT_ELEMENT = "VMwareLogViewerSetting";
        private const string VALUE_ELEMENT = "setting";
        private const string ATTRIBUTE_NAME = "name";
        private const string ATTRIBUTE_TYPE = "serializeAs";

        public const int CHART_SAMPLING_AUTO = -1;
        public const int PERFORMANCE_CHART_MAX = 4;
        public const int CHART_POINTMAX_SUMMARY = 200;                           //標準集計画面の最大グラフ点数
        public const int CHART_POINTMAX_PERFORMANCE = 600;                       //パフォーマンス情報の最大グラフ点数
        /// <summary>
        /// 153 out of 255 is an opacity of 0.6, the factor used in the legend blend in
        /// GetChartColorSummary.
        /// </summary>
        public const int CHART_ALPHA_DEFAULT = 153;                              //グラフ表示用の透明度デフォルト値
        /// <summary>
        /// Summary palette. Every entry carries CHART_ALPHA_DEFAULT, so chart fills stay
        /// translucent unless GetChartColorSummary raises the alpha or blends. The entry is chosen
        /// from the ChartKey hash, so a key keeps its color for as long as its hash stays the same.
        /// </summary>
        private static Color[] COLOR_TABLE_SUMARRY = { Color.FromArgb(CHART_ALPHA_DEFAULT, 106, 171, 176),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 36, 198, 227),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 30, 192, 113),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 195, 35, 195),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 184, 158, 214),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 93, 106, 109),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 71, 99, 194),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 201, 2, 31),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 40, 204, 187),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 208, 1, 60),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 206, 115, 253),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 200, 121, 192),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 62, 201, 25),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 101, 187, 74),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 134, 171, 253),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 129, 185, 7),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 159, 64, 184),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 11, 100, 102),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 94, 226, 22),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 87, 239, 201),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 121, 169, 249),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 22, 227, 235),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 254, 80, 112),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 155, 155, 222),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 32, 226, 56),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 10, 17, 31),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 83, 251, 102),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 2, 189, 42),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 142, 201, 133),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 153, 62, 151),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 74, 39, 206),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 134, 242, 131),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 3, 194, 230),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 135, 223, 7),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 83, 24, 125),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 139, 44, 48),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 23, 120, 241),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 124, 100, 151),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 235, 149, 52),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 143, 45, 33),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 197, 70, 118),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 117, 42, 89),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 63, 27, 184),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 134, 129, 239),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 44, 27, 116),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 96, 49, 206),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 113, 59, 154),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 40, 95, 143),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 1, 182, 219),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 216, 48, 215),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 222, 17, 152),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 230, 152, 178) };

        /// <summary>
        /// Palette read only by GetChartColorPerformance, so it can be changed without affecting
        /// summary chart colors.
        /// </summary>
        private static Color[] COLOR_TABLE_PERFORMANCE = { Color.FromArgb(CHART_ALPHA_DEFAULT, 106, 171, 176),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 36, 198, 227),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 30, 192, 113),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 195, 35, 195),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 184, 158, 214),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 93, 106, 109),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 71, 99, 194),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 201, 2, 31),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 40, 204, 187),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 208, 1, 60),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 206, 115, 253),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 200, 121, 192),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 62, 201, 25),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 101, 187, 74),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 134, 171, 253),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 129, 185, 7),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 159, 64, 184),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 11, 100, 102),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 94, 226, 22),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 87, 239, 201),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 121, 169, 249),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 22, 227, 235),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 254, 80, 112),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 155, 155, 222),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 32, 226, 56),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 10, 17, 31),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 83, 251, 102),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 2, 189, 42),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 142, 201, 133),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 153, 62, 151),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 74, 39, 206),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 134, 242, 131),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 3, 194, 230),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 135, 223, 7),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 83, 24, 125),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 139, 44, 48),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 23, 120, 241),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 124, 100, 151),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 235, 149, 52),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 143, 45, 33),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 197, 70, 118),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 117, 42, 89),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 63, 27, 184),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 134, 129, 239),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 44, 27, 116),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 96, 49, 206),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 113, 59, 154),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 40, 95, 143),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 1, 182, 219),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 216, 48, 215),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 222, 17, 152),
                                                Color.FromArgb(CHART_ALPHA_DEFAULT, 230, 152, 178) };
        /// <summary>
        /// Selects how the chart methods adjust a palette color: AreaChart and Line3DChart keep the
        /// translucent alpha, plain lines and all selected types become opaque, and the area and 3D
        /// legend types become opaque colors blended with the background.
        /// </summary>
        public enum ColorType
        {
            AreaChart = 0,
            LineChart,
            Line3DChart,
            AreaChartSelected,
            LineChartSelected,
            Line3DChartSelected,
            AreaTableLegend,
            LineTableLegend,
            Line3DTableLegend,
        }

        /// <summary>
        /// Public prefix for the named mutexes; MUTEX_XML_WRITE is built on it.
        /// </summary>
        public const string MUTEX_PREFIX = "MUTEX_TORVATRA_BOM8_";

        /// <summary>
        /// The name carries the current user's name in brackets. Processes of the same user share
        /// this lock across all sessions because of the Global\ prefix, while other users get their
        /// own mutex.
        /// </summary>
        private static readonly string MUTEX_XML_WRITE = string.Format(@"Global\{0}{1}[{2}]", MUTEX_PREFIX, "BomVmLogViewer_XML_WRITE", Environment.UserName);

        /// <summary>
        /// The password is held in one of two forms; ParseArgument sets at most one of them, and
        /// Password and PasswordPlain convert between the forms on each read.
        /// </summary>
        static string _Password =  null;
        static string _PasswordPlain = null;

        /// <summary>
        /// Switch names looked up through BomVmCommon.CommandLine in ParseArgument; wd is the
        /// plain-text alternative to w.
        /// </summary>
        private const string PARAM_CONNECTION_MODE = "c";
        private const string PARAM_INSTANCE_ID = "i";
        private const string PARAM_SERVER = "h";
        private const string PARAM_PORT = "p";
        private const string PARAM_SOURCE_COMPUTER = "s";
        private const string PARAM_USER = "u";
        private const string PARAM_PASSWORD = "w";
        private const string PARAM_PASSWORD_PLAIN = "wd";

        /// <summary>
        /// The only values ParseArgument accepts for c; matching is exact and case-sensitive.
        /// </summary>
        private const string VALUE_CONNECTION_MODE_LOCAL = "Local";
        private const string VALUE_CONNECTION_MODE_REMOTE = "Remote";
        private const string VALUE_CONNECTION_MODE_ARCHIVE = "Archive";
        /// <summary>
        /// The three values accepted for u in Remote mode, mapped by UserMode to 0, 1 and 2 in this
        /// order.
        /// </summary>
        private const string VALUE_USER_ADMINISTRATOR = "ExclusiveClass";
        private const string VALUE_USER_LIMITATION = "SharedClass";
        private const string VALUE_USER_SPECIAL = "SpecialClass";

        /// <summary>
        /// Created in the static constructor and kept for the life of the process; SaveConfig and
        /// LoadConfig wait on it without a timeout.
        /// </summary>
        private static System.Threading.Mutex _MutexXmlWrite;
        /// <summary>
        /// HelperPort value meaning that no port has been parsed; it cannot collide with a parsed
        /// port, which is always 0 or above.
        /// </summary>
        private const int INVALID_PORT = -1;

        #region パフォーマンスカウンター情報定義
        /// <summary>
        /// Keys expected in the second column of the PerfCounterIDMap CSV.
        /// LoadPerformanceCounterMap requires each one for every version, and SetPerformanceCounter
        /// maps each one to its PerformanceID_* property.
        /// </summary>
        private const string PERF_KEY_CPUUSAGE        = "CpuUsage";
        private const string PERF_KEY_CPUUSAGEMHZ     = "CpuUsagemhz";
        private const string PERF_KEY_MEMUSAGE        = "MemUsage";
        private const string PERF_KEY_MEMGRANTED      = "MemGranted";
        private const string PERF_KEY_MEMACTIVE       = "MemActive";
        private const string PERF_KEY_MEMSHARED       = "MemShared";
        private const string PERF_KEY_MEMVMMEMCTL     = "MemVmmemctl";
        private const string PERF_KEY_MEMSWAPPED      = "MemSwapped";
        private const string PERF_KEY_MEMCONSUMED     = "MemConsumed";
        private const string PERF_KEY_MEMCOMPRESSED   = "MemCompressed";
        private const string PERF_KEY_DISKUSAGE       = "DiskUsage";
        private const string PERF_KEY_DISKREAD        = "DiskRead";
        private const string PERF_KEY_DISKWRITE       = "DiskWrite";
        private const string PERF_KEY_NETUSAGE        = "NetUsage";
        private const string PERF_KEY_NETRECEIVED     = "NetReceived";
        private const string PERF_KEY_NETTRANSMITTED  = "NetTransmitted";
        /// <summary>
        /// Column positions in each CSV row: version number, key, counter ID. PERF_COLIDX_MAX is
        /// the exact column count every row must have.
        /// </summary>
        private const int PERF_COLIDX_VERSION = 0;
        private const int PERF_COLIDX_KEY = 1;
        private const int PERF_COLIDX_COUNTERID = 2;
        private const int PERF_COLIDX_MAX = 3;
        /// <summary>
        /// Version number used when the host's number has no map entry. GetHostVersionNo also
        /// returns 0 for strings it cannot read, so the map must contain a version 0 entry.
        /// </summary>
        private const int PERF_DEFAULT_VIRSION = 0;

        /// <summary>
        /// Last version string handed to SetPerformanceCounter, compared on each call so that
        /// repeats are skipped.
        /// </summary>
        private static string _EsxVersion;
        /// <summary>
        /// Version number mapped to a key-to-counter-ID table, filled once by
        /// LoadPerformanceCounterMap from the static constructor.
        /// </summary>
        private static Dictionary<int, Dictionary<string, ulong>> _PerformanceCounterMap;
        #endregion

        /// <summary>
        /// Runs before the first use of any member. It assigns the same starting values as the
        /// initializers, creates the mutex without taking ownership, and loads the counter map
        /// before any counters are chosen. _EsxVersion starts as an empty string so the call with
        /// "0.0.0" differs from it and applies the version 0 entry. An exception thrown here
        /// surfaces as TypeInitializationException on every later use of Property.
        /// </summary>
        static Property()
        {
            ConnectionMode = ConnectionType.CM_NONE;
            BomInstanceId = null;
            Server = null;
            HelperPort = INVALID_PORT;
            SourceComputer = null;
            User = null;

            _Password =  null;
            _PasswordPlain = null;

            _MutexXmlWrite = new System.Threading.Mutex(false, MUTEX_XML_WRITE);

            _EsxVersion = "";
            _PerformanceCounterMap = new Dictionary<int, Dictionary<string, ulong>>();
            LoadPerformanceCounterMap();

            SetPerformanceCounter("0.0.0");
        }


        /// <summary>
        /// Picks a palette entry from the key's hash, or a fixed opaque red when both TargetName
        /// and Instance are empty, then adjusts it for colorType. A default backColor is empty and
        /// is replaced by white before any blending.
        /// </summary>
        public static Color GetChartColorSummary(ChartKey key, ColorType colorType, Color backColor = default(Color))
        {
            Color color = Color.White;
            if (backColor.IsEmpty)
            {
                backColor = Color.White;
            }
            if ((key.TargetName.Length == 0) && (key.Instance.Length == 0))
            {
                //白のため赤に変更
                color = Color.FromArgb(216, 38, 38);
            }
            else
            {
                // Math.Abs keeps the modulo result non-negative. Example with the 52-entry table:
                // a hash of -105 becomes 105, and 105 % 52 = 1 selects the second entry.
                color = COLOR_TABLE_SUMARRY[Math.Abs(key.GetHashCode()) % COLOR_TABLE_SUMARRY.Length];
            }
            // Line3DChart has no case here, so, like AreaChart, it returns the palette color with
            // its translucent alpha unchanged.
            switch (colorType)
            {
                case ColorType.LineChart:
                case ColorType.AreaChartSelected:
                case ColorType.LineChartSelected:
                case ColorType.Line3DChartSelected:
                case ColorType.LineTableLegend:
                    {
                        // Opaque copy of the same RGB values, used for lines and for any selected
                        // element.
                        color = Color.FromArgb(255, color.R, color.G, color.B);
                        break;
                    }
                case ColorType.AreaTableLegend:
                case ColorType.Line3DTableLegend:
                    {
                        // Blends the translucent color onto backColor to get the solid shade it
                        // shows over that background. With alpha 153 the factor is 0.6; for red
                        // 106 over white, 106 × 0.6 + 255 × 0.4 = 165.6, which the byte cast
                        // truncates to 165. The fixed red has alpha 255, so it passes through
                        // unchanged.
                        double alpha = (color.A / 255.0);
                        color = Color.FromArgb(255, (byte)((color.R * alpha) + (backColor.R * (1.0 - alpha))), (byte)((color.G * alpha) + (backColor.G * (1.0 - alpha))), (byte)((color.B * alpha) + (backColor.B * (1.0 - alpha))));
                        break;
                    }
                case ColorType.AreaChart:
                    {
                        break;
                    }
            }
            return color;
        }

        /// <summary>
        /// Same steps as GetChartColorSummary but with the performance palette and no special case,
        /// so every key, including one with empty names, is colored by its hash.
        /// </summary>
        public static Color GetChartColorPerformance(ChartKey key, ColorType colorType, Color backColor = default(Color))
        {
            Color color = Color.White;
            if (backColor.IsEmpty)
            {
                backColor = Color.White;
            }
            // Index from the non-negative hash modulo the table length, the same mapping as in
            // GetChartColorSummary.
            color = COLOR_TABLE_PERFORMANCE[Math.Abs(key.GetHashCode()) % COLOR_TABLE_PERFORMANCE.Length];

            switch (colorType)
            {
                case ColorType.LineChart:
                case ColorType.AreaChartSelected:
                case ColorType.LineChartSelected:
                case ColorType.Line3DChartSelected:
                case ColorType.LineTableLegend:
                    {
                        color = Color.FromArgb(255, color.R, color.G, color.B);
                        break;
                    }
                case ColorType.AreaTableLegend:
                case ColorType.Line3DTableLegend:
                    {
                        double alpha = (color.A / 255.0);
                        color = Color.FromArgb(255, (byte)((color.R * alpha) + (backColor.R * (1.0 - alpha))), (byte)((color.G * alpha) + (backColor.G * (1.0 - alpha))), (byte)((color.B * alpha) + (backColor.B * (1.0 - alpha))));
                        break;
                    }
                case ColorType.AreaChart:
                    {
                        break;
                    }
            }
            return color;
        }

        /// <summary>
        /// Reads the connection values from args and returns false at the first missing or invalid
        /// switch, with LastErrorMessage naming it. Properties assigned before that point keep
        /// their values. Local mode needs only c and i; Remote adds p, u, h and a password; Archive
        /// adds s, u, h and a password.
        /// </summary>
        public static bool ParseArgument(string[] args)
        {
            BomVmCommon.CommandLine cl = new BomVmCommon.CommandLine(args);

            string param = PARAM_CONNECTION_MODE;
            if (!cl.HasParam(param))
            {
                //必須のパラメータが指定されていない場合、エラーとする。
                LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                // Each failure path formats its resource message with an empty first argument and
                // the switch name, plus the rejected value when the value was invalid.
                return false;
            }
            switch (cl.GetValue(param))
            {
                case VALUE_CONNECTION_MODE_LOCAL:
                    ConnectionMode = ConnectionType.CM_LOCAL_HELPER;
                    break;
                case VALUE_CONNECTION_MODE_REMOTE:
                    ConnectionMode = ConnectionType.CM_REMOTE_HELPER;
                    break;
                case VALUE_CONNECTION_MODE_ARCHIVE:
                    ConnectionMode = ConnectionType.CM_ARCHIVE_SERVER;
                    break;
                default:
                    //不正なパラメータ値が指定されている場合、エラーとする。
                    LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                    return false;
            }

            param = PARAM_INSTANCE_ID;
            if (!cl.HasParam(param))
            {
                //必須のパラメータが指定されていない場合、エラーとする。
                LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                return false;
            }
            BomInstanceId = cl.GetValue(param);

            // Mode-specific switches are checked first; Local mode matches no case and skips them.
            switch (ConnectionMode)
            {
                case ConnectionType.CM_REMOTE_HELPER:
                    param = PARAM_PORT;
                    if (!cl.HasParam(param))
                    {
                        //必須のパラメータが指定されていない場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    // ushort parsing rejects negative numbers, text and anything above 65535, so
                    // "-1" or "70000" fails here.
                    if (!ushort.TryParse(cl.GetValue(param), out ushort port))
                    {
                        //不正なパラメータ値が指定されている場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                        return false;
                    }
                    HelperPort = port;

                    param = PARAM_USER;
                    if (!cl.HasParam(param))
                    {
                        //必須のパラメータが指定されていない場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    // Only the three class names are accepted in Remote mode, whereas Archive mode
                    // below stores any u value.
                    switch (cl.GetValue(param))
                    {
                        case VALUE_USER_ADMINISTRATOR:
                        case VALUE_USER_LIMITATION:
                        case VALUE_USER_SPECIAL:
                            User = cl.GetValue(param);
                            break;
                        default:
                            //不正なパラメータ値が指定されている場合、エラーとする。
                            LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                            return false;
                    }
                    break;
                case ConnectionType.CM_ARCHIVE_SERVER:
                    param = PARAM_SOURCE_COMPUTER;
                    if (!cl.HasParam(param))
                    {
                        //必須のパラメータが指定されていない場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    SourceComputer = cl.GetValue(param);

                    param = PARAM_USER;
                    if (!cl.HasParam(param))
                    {
                        //必須のパラメータが指定されていない場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    User = cl.GetValue(param);
                    break;
            }
            // Switches shared by Remote and Archive are checked after the mode-specific ones, so
            // an error for p, s or u is reported before one for h.
            switch (ConnectionMode)
            {
                case ConnectionType.CM_REMOTE_HELPER:
                case ConnectionType.CM_ARCHIVE_SERVER:
                    param = PARAM_SERVER;
                    if (!cl.HasParam(param))
                    {
                        //必須のパラメータが指定されていない場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    Server = cl.GetValue(param);

                    // w takes priority when both w and wd are present; when neither is present,
                    // the error message names w.
                    param = PARAM_PASSWORD;
                    if (!cl.HasParam(param))
                    {
                        if (!cl.HasParam(PARAM_PASSWORD_PLAIN))
                        {
                        //必須のパラメータが指定されていない場合、エラーとする。
                        LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                            return false;
                        }
                        // The plain-text value is kept without any check; Password encrypts it on
                        // demand.
                        _PasswordPlain = cl.GetValue(PARAM_PASSWORD_PLAIN);
                    }
                    else
                    {
                        //暗号化の確認
                        if (!BomVmCommon.ArchiveDb.DecryptString(cl.GetValue(param), out string result))
                        {
                            //不正なパラメータ値が指定されている場合、エラーとする。
                            LastErrorMessage = string.Format(BomVmLogViewer.Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                            return false;
                        }
                        _Password = cl.GetValue(param);
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Loads settings from an XML file in ExportConfig's layout into
        /// Properties.Settings.Default and then saves them. Returns false with LastErrorMessage set
        /// when the file cannot be loaded or its version element is missing or not "1". Only the
        /// Load call is inside the try, so a value that int, bool or double parsing rejects throws
        /// out of the method after the earlier settings were already changed in memory.
        /// </summary>
        public static bool ImportConfig(string filepath)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // With no resolver, external references in the file are not fetched while loading.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(filepath);
            }
            catch (Exception exception)
            {
                LastErrorMessage = exception.Message;
                return false;
            }
            System.Xml.XmlNodeList verNodeList = xmlDocument.GetElementsByTagName(VERSION_NAME);
            // GetElementsByTagName searches the whole document, so it finds the version element
            // where ExportConfig puts it, inside the root element.
            if ((verNodeList.Count == 0) || (verNodeList[0].InnerText != VERSION_STRING))
            {
                LastErrorMessage = "異なるバージョンの設定ファイルが指定されました。";
                return false;
            }
            // Walks the document's top-level nodes to find the root element, then its children
            // named setting; the version element is also a child but is passed over by the name
            // check.
            foreach (Object obj in xmlDocument)
            {
                System.Xml.XmlElement xmlElement = obj as System.Xml.XmlElement;
                if ((xmlElement != null) && (ROOT_ELEMENT == xmlElement.Name))
                {
                    foreach (System.Xml.XmlElement xmlElement2 in xmlElement)
                    {
                        if (VALUE_ELEMENT == xmlElement2.Name)
                        {
                            string name = xmlElement2.GetAttribute(ATTRIBUTE_NAME);
                            string value = xmlElement2.InnerText;
                            // Names not listed here are ignored, so a file that lacks a setting
                            // leaves that setting's current value in place.
                            switch (name)
                            {
                                case "RenewTimeSec":
                                    Properties.Settings.Default.RenewTimeSec = int.Parse(value);
                                    break;
                                case "SqlCommandTimeout":
                                    Properties.Settings.Default.SqlCommandTimeout = int.Parse(value);
                                    break;
                                case "PerfSamplingUser":
                                    Properties.Settings.Default.PerfSamplingUser = bool.Parse(value);
                                    break;
                                case "PerfSamplingSec":
                                    Properties.Settings.Default.PerfSamplingSec = int.Parse(value);
                                    break;
                                case "SummarySamplingUser":
                                    Properties.Settings.Default.SummarySamplingUser = bool.Parse(value);
                                    break;
                                case "SummarySamplingSec":
                                    Properties.Settings.Default.SummarySamplingSec = int.Parse(value);
                                    break;
                                case "PerfChartKind":
                                    Properties.Settings.Default.PerfChartKind = int.Parse(value);
                                    break;
                                case "SummaryScaleHour":
                                    Properties.Settings.Default.SummaryScaleHour = int.Parse(value);
                                    break;
                                case "SummaryFixedAxisY":
                                    Properties.Settings.Default.SummaryFixedAxisY = bool.Parse(value);
                                    break;
                                case "SummaryAxisYVisible":
                                    Properties.Settings.Default.SummaryAxisYVisible = bool.Parse(value);
                                    break;
                                case "SummaryNetworkMaxYScale":
                                    Properties.Settings.Default.SummaryNetworkMaxYScale = double.Parse(value);
                                    break;
                                case "SummaryDiskAccessMaxYScale":
                                    Properties.Settings.Default.SummaryDiskAccessMaxYScale = double.Parse(value);
                                    break;
                                case "PerfData0":
                                    Properties.Settings.Default.PerfData0 = value;
                                    break;
                                case "PerfData1":
                                    Properties.Settings.Default.PerfData1 = value;
                                    break;
                                case "PerfData2":
                                    Properties.Settings.Default.PerfData2 = value;
                                    break;
                                case "PerfData3":
                                    Properties.Settings.Default.PerfData3 = value;
                                    break;
                                case "HWHistoryHour":
                                    Properties.Settings.Default.HWHistoryHour = int.Parse(value);
                                    break;
                                case "HWHistoryCheckScaleHour":
                                    Properties.Settings.Default.HWHistoryCheckScaleHour = int.Parse(value);
                                    break;
                                case "ViewerChartPointCountMax":
                                    Properties.Settings.Default.ViewerChartPointCountMax = int.Parse(value);
                                    break;
                                case "PerfScaleHour":
                                    //新しい設定ファイルで存在しないデフォルト値を読み込むと、そのデフォルト値でリセットされるため、リリース版でこの値を変えるべき場合は注意すること。
                                    Properties.Settings.Default.PerfScaleHour = int.Parse(value);
                                    break;
                                case "ReportChartPointCountMax":
                                    Properties.Settings.Default.ReportChartPointCountMax = int.Parse(value);
                                    break;
                                case "CSVOutSamplingSec":
                                    Properties.Settings.Default.CSVOutSamplingMin = int.Parse(value);
                                    break;
                                case "CSVOutPath":
                                    Properties.Settings.Default.CSVOutPath = value;
                                    break;
                                case "ReportSamplingSec":
                                    Properties.Settings.Default.ReportSamplingMin = int.Parse(value);
                                    break;
                                case "ReportOutPath":
                                    Properties.Settings.Default.ReportOutPath = value;
                                    break;
                            }
                        }
                    }
                }
            }
            //インポートした設定をすぐに保存する。
            SaveConfig();
            return true;
        }

        /// <summary>
        /// Writes the version element, which has no name attribute, followed by one setting element
        /// per value, all inside the root element and in the layout ImportConfig reads. Numbers and
        /// booleans go through ToString, so booleans appear as True or False, which bool.Parse
        /// accepts on import. XmlTextWriter replaces any existing file at filepath.
        /// </summary>
        public static void ExportConfig(string filepath)
        {
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(filepath, Encoding.UTF8);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(ROOT_ELEMENT);
            // Passing null as the name makes OutValueElement write no name attribute for the
            // version element.
            OutValueElement(xmlWriter, VERSION_NAME, null, VERSION_STRING);
            OutValueElement(xmlWriter, VALUE_ELEMENT, "RenewTimeSec", Properties.Settings.Default.RenewTimeSec.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SqlCommandTimeout", Properties.Settings.Default.SqlCommandTimeout.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfSamplingUser", Properties.Settings.Default.PerfSamplingUser.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfSamplingSec", Properties.Settings.Default.PerfSamplingSec.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummarySamplingUser", Properties.Settings.Default.SummarySamplingUser.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummarySamplingSec", Properties.Settings.Default.SummarySamplingSec.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummaryFixedAxisY", Properties.Settings.Default.SummaryFixedAxisY.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummaryAxisYVisible", Properties.Settings.Default.SummaryAxisYVisible.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummaryNetworkMaxYScale", Properties.Settings.Default.SummaryNetworkMaxYScale.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummaryDiskAccessMaxYScale", Properties.Settings.Default.SummaryDiskAccessMaxYScale.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfChartKind", Properties.Settings.Default.PerfChartKind.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "SummaryScaleHour", Properties.Settings.Default.SummaryScaleHour.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfData0", Properties.Settings.Default.PerfData0);
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfData1", Properties.Settings.Default.PerfData1);
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfData2", Properties.Settings.Default.PerfData2);
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfData3", Properties.Settings.Default.PerfData3);
            OutValueElement(xmlWriter, VALUE_ELEMENT, "HWHistoryHour", Properties.Settings.Default.HWHistoryHour.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "HWHistoryCheckScaleHour", Properties.Settings.Default.HWHistoryCheckScaleHour.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "ViewerChartPointCountMax", Properties.Settings.Default.ViewerChartPointCountMax.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "PerfScaleHour", Properties.Settings.Default.PerfScaleHour.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "ReportChartPointCountMax", Properties.Settings.Default.ReportChartPointCountMax.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "CSVOutSamplingSec", Properties.Settings.Default.CSVOutSamplingMin.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "CSVOutPath", Properties.Settings.Default.CSVOutPath.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "ReportSamplingSec", Properties.Settings.Default.ReportSamplingMin.ToString());
            OutValueElement(xmlWriter, VALUE_ELEMENT, "ReportOutPath", Properties.Settings.Default.ReportOutPath.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            xmlWriter.Close();
        }

        /// <summary>
        /// Persists Properties.Settings.Default while holding the named mutex, so another viewer
        /// process of the same user cannot save or reload at the same moment. The wait has no
        /// timeout, and the finally block releases the mutex only when WaitOne returned true.
        /// </summary>
        public static void SaveConfig()
        {
            bool haveLock = false;
            try
            {
                haveLock = _MutexXmlWrite.WaitOne(Timeout.Infinite);
                if (haveLock)
                {
                    // 既定値のままの設定も値を書き出す（Monoは保存ファイルに無い既定値を空で書き出し、次回起動で読めなくなる）
                    foreach (System.Configuration.SettingsPropertyValue value in Properties.Settings.Default.PropertyValues)
                    {
                        value.PropertyValue = value.PropertyValue;
                    }
                    // Save writes the current values to the user's configuration file.
                    Properties.Settings.Default.Save();
                }
            }
            finally
            {
                if (haveLock)
                {
                    _MutexXmlWrite.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Does nothing when esxVersion equals the last string applied. Otherwise it turns the
        /// string into a version number, falls back to 0 when the map lacks that number, and copies
        /// each key's ID to its property. Example: "6.7.0" gives 607; with no rows for version 607
        /// the version 0 IDs are used. _EsxVersion is updated first, so later calls with the same
        /// string are skipped even when the fallback was taken.
        /// </summary>
        public static void SetPerformanceCounter(string esxVersion)
        {
            if (_EsxVersion != esxVersion)
            {
                _EsxVersion = esxVersion;
                int verNo = GetHostVersionNo(esxVersion);
                if (!_PerformanceCounterMap.ContainsKey(verNo))
                {
                    verNo = PERF_DEFAULT_VIRSION;
                }
                // Keys outside this switch are ignored; LoadPerformanceCounterMap has already
                // checked that each listed key exists for every version, so all the
                // PerformanceID_* properties are set.
                foreach (var entry in _PerformanceCounterMap[verNo])
                {
                    switch (entry.Key)
                    {
                        case PERF_KEY_CPUUSAGE:
                            PerformanceID_CpuUsage = entry.Value;
                            break;
                        case PERF_KEY_CPUUSAGEMHZ:
                            PerformanceID_CpuUsagemhz = entry.Value;
                            break;
                        case PERF_KEY_MEMUSAGE:
                            PerformanceID_MemUsage = entry.Value;
                            break;
                        case PERF_KEY_MEMGRANTED:
                            PerformanceID_MemGranted = entry.Value;
                            break;
                        case PERF_KEY_MEMACTIVE:
                            PerformanceID_MemActive = entry.Value;
                            break;
                        case PERF_KEY_MEMSHARED:
                            PerformanceID_MemShared = entry.Value;
                            break;
                        case PERF_KEY_MEMVMMEMCTL:
                            PerformanceID_MemVmmemctl = entry.Value;
                            break;
                        case PERF_KEY_MEMSWAPPED:
                            PerformanceID_MemSwapped = entry.Value;
                            break;
                        case PERF_KEY_MEMCONSUMED:
                            PerformanceID_MemConsumed = entry.Value;
                            break;
                        case PERF_KEY_MEMCOMPRESSED:
                            PerformanceID_MemCompressed = entry.Value;
                            break;
                        case PERF_KEY_DISKUSAGE:
                            PerformanceID_DiskUsage = entry.Value;
                            break;
                        case PERF_KEY_DISKREAD:
                            PerformanceID_DiskRead = entry.Value;
                            break;
                        case PERF_KEY_DISKWRITE:
                            PerformanceID_DiskWrite = entry.Value;
                            break;
                        case PERF_KEY_NETUSAGE:
                            PerformanceID_NetUsage = entry.Value;
                            break;
                        case PERF_KEY_NETRECEIVED:
                            PerformanceID_NetReceived = entry.Value;
                            break;
                        case PERF_KEY_NETTRANSMITTED:
                            PerformanceID_NetTransmitted = entry.Value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Drops unsaved in-memory setting changes and reloads the saved values under the same
        /// mutex as SaveConfig, so it never reads while another process of the same user is saving.
        /// </summary>
        public static void LoadConfig()
        {
            bool haveLock = false;
            try
            {
                haveLock = _MutexXmlWrite.WaitOne(Timeout.Infinite);
                if (haveLock)
                {
                    Properties.Settings.Default.Reload();
                }
            }
            finally
            {
                if (haveLock)
                {
                    _MutexXmlWrite.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Writes one element with an optional name attribute and the value as its text;
        /// WriteString escapes characters such as &lt; and &amp;.
        /// </summary>
        private static void OutValueElement(System.Xml.XmlTextWriter xmlWriter, string element, string name, string value)
        {
            xmlWriter.WriteStartElement(element);
            if (name != null)
            {
                xmlWriter.WriteAttributeString(ATTRIBUTE_NAME, name);
            }
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Parses the PerfCounterIDMap setting as comma-separated rows of version, key and counter
        /// ID into _PerformanceCounterMap. A row with other than three columns throws, and so does
        /// a non-numeric version or ID. For a repeated version and key the first row wins. If the
        /// parser returns nonzero nothing is added. The result is always true.
        /// </summary>
        static bool LoadPerformanceCounterMap()
        {
            BomVmCommon.CsvParser csv = new BomVmCommon.CsvParser(',');
            if (csv.Parse(Properties.Settings.Default.PerfCounterIDMap)==0)
            {
                for (int row = 0; row<csv.GetRowSize();row++)
                {
                    if (csv.GetColSize(row) != PERF_COLIDX_MAX)
                    {
                        throw new Exception(string.Format("パフォーマンスカウンター情報の読み込みに失敗しました。[row:{0}]", row));
                    }
                    // The version column must hold the number GetHostVersionNo produces, such as
                    // 607 for "6.7.0", or 0 for the default entry; a row written as "6.7" fails
                    // int.Parse.
                    int ver = int.Parse(csv.GetValue(row, PERF_COLIDX_VERSION));
                    string key = csv.GetValue(row, PERF_COLIDX_KEY);
                    ulong id = ulong.Parse(csv.GetValue(row, PERF_COLIDX_COUNTERID));
                    if (!_PerformanceCounterMap.ContainsKey(ver))
                    {
                        _PerformanceCounterMap.Add(ver, new Dictionary<string, ulong>());
                    }
                    if (!_PerformanceCounterMap[ver].ContainsKey(key))
                    {
                        _PerformanceCounterMap[ver].Add(key, id);
                    }
                }

                // Validation pass: every version present must list every key that
                // SetPerformanceCounter uses, otherwise an exception names the version and the
                // missing key.
                List<int> verList = new List<int>();
                foreach (var entry in _PerformanceCounterMap)
                {
                    verList.Add(entry.Key);
                }
                foreach (var ver in verList)
                {
                    foreach (var chk in new List<string>() {    PERF_KEY_CPUUSAGE,
                                                                PERF_KEY_CPUUSAGEMHZ,
                                                                PERF_KEY_MEMUSAGE,
                                                                PERF_KEY_MEMGRANTED,
                                                                PERF_KEY_MEMACTIVE,
                                                                PERF_KEY_MEMSHARED,
                                                                PERF_KEY_MEMVMMEMCTL,
                                                                PERF_KEY_MEMSWAPPED,
                                                                PERF_KEY_MEMCONSUMED,
                                                                PERF_KEY_MEMCOMPRESSED,
                                                                PERF_KEY_DISKUSAGE,
                                                                PERF_KEY_DISKREAD,
                                                                PERF_KEY_DISKWRITE,
                                                                PERF_KEY_NETUSAGE,
                                                                PERF_KEY_NETRECEIVED,
                                                                PERF_KEY_NETTRANSMITTED})
                    {
                        if (!_PerformanceCounterMap[ver].ContainsKey(chk))
                        {
                            throw new Exception(string.Format("パフォーマンスカウンター情報が不正です。[version:{0}, key:{1}]", ver, chk));
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a dotted version string into major × 100 + minor. The string must split into more
        /// than two parts, so "6.7" gives 0 while "6.7.0" gives 607; the third part and any later
        /// ones are ignored. A non-numeric major or minor also gives 0, which SetPerformanceCounter
        /// treats as the default version. A minor of 100 or more overlaps the next major, so
        /// "6.100.0" and "7.0.0" both give 700.
        /// </summary>
        static int GetHostVersionNo(string vSphereVersion)
        {
            //x.x.x → 数値変換
            //  仕様上は数値で長整数扱いであり、
            //  数値に変換するルールはOracleMgrに出現する最大値よりも大きな値で0埋めが可能なもの
            //  リリース直前でのVMware対応のため、シンプルなルールにて対応
            //  x.xのみ対応
            BomVmCommon.CsvParser csv = new BomVmCommon.CsvParser('.');
            int parseRet = csv.Parse(vSphereVersion);
            // Only row 0 is examined, since a version string holds no line breaks to start another
            // row.
            if ((parseRet == 0) && (2 < csv.GetColSize(0)))
            {
                string subVersion1 = csv.GetValue(0, 0);
                string subVersion2 = csv.GetValue(0, 1);
                int majorVersion = 0;
                int minorVersion = 0;
                if (int.TryParse(subVersion1, out majorVersion) && int.TryParse(subVersion2, out minorVersion))
                {
                    return (majorVersion * 100) + minorVersion;
                }
                return 0;
            }
            return 0;
        }
    }
}
