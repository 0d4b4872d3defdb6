/*
 * Declares the constants and fields of the main form of a log viewer for a virtual machine host
 * and its guests, with no methods. The constants are fixed column positions for grid rows, table
 * layout positions, image list positions, chart line widths, tab positions, performance pane
 * layout modes, hardware status icons with their labels, and fold marker glyphs. The fields hold
 * the form's helper objects, which all start null, along with the selected target, a closing flag
 * and the point of the last right click. After these come the designer control references for the
 * host summary, guest summary, performance and hardware tabs.
 */
using BomVmCommon;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;

namespace BomVmLogViewer
{
  public partial class FormMain : Form
  {
    // *************************************************************
    #region ■定数宣言
    // *************************************************************

    // DataGridViewList用のインデックス
    public const int LISTIDX_CHECKBOX = 0;
    /// <summary>
    /// Column 0 is the check box and column 1 the target; the counter columns start at 2.
    /// </summary>
    public const int LISTIDX_TARGET = 1;
    /// <summary>
    /// Base for the two derived indexes below: with the value 2, the counter name falls in column 2
    /// and its value in column 3.
    /// </summary>
    public const int LISTIDX_COUNTERID_START = 2;
    /// <summary>
    /// These two are the literals 4 and 5, not offsets from LISTIDX_COUNTERID_START. If that base
    /// changes, the name and value columns move but these stay put, so check that no two indexes
    /// then collide.
    /// </summary>
    public const int LISTIDX_PERF_VALUE = 4;
    public const int LISTIDX_PERF_UNIT = 5;
    /// <summary>
    /// Alias of the start index, so the counter name always occupies the first counter column, and
    /// LISTIDX_VALUE always sits one column after it.
    /// </summary>
    public const int LISTIDX_COUNTERNAME = LISTIDX_COUNTERID_START;
    public const int LISTIDX_VALUE = LISTIDX_COUNTERID_START + 1;

    // DataGridViewList用のインデックス
    public const int LISTIDX_HARDWARE_TIME = 0;
    /// <summary>
    /// A separate layout that counts from 0 again: time 0, group 1, name 2, message 3. The value 1
    /// means the group column here but the target column under LISTIDX_TARGET, so the two sets of
    /// constants must not be mixed.
    /// </summary>
    public const int LISTIDX_HARDWARE_GROUP = 1;
    public const int LISTIDX_HARDWARE_NAME = 2;
    public const int LISTIDX_HARDWARE_MESSAGE = 3;

    // TableLayoutPanelのインデックス
    public const int TABLELAYOUT_INDEX_CPU = 0;
    /// <summary>
    /// Five positions in this order: CPU 0, memory 1, network 2, disk 3, storage 4. Any code that
    /// looks up a table layout cell by these numbers depends on the panel keeping this order.
    /// </summary>
    public const int TABLELAYOUT_INDEX_MEMORY = 1;
    public const int TABLELAYOUT_INDEX_NETWORK = 2;
    public const int TABLELAYOUT_INDEX_DISK = 3;
    public const int TABLELAYOUT_INDEX_STRAGE = 4;

    // Listの中身
    public const string LISTCHECK_TRUE = "true";
    /// <summary>
    /// The check state is kept as lowercase text rather than as a bool, so any text comparison has
    /// to match this exact casing. Boolean.ToString returns "True" and "False", which would not
    /// match.
    /// </summary>
    public const string LISTCHECK_FALSE = "false";

    /// <summary>
    /// Image positions 0 to 3: the host, then a guest that is powered on, suspended or powered off.
    /// </summary>
    public const int IMAGE_INDEX_HOST = 0;
    public const int IMAGE_INDEX_POWER_ON = 1;
    public const int IMAGE_INDEX_POWER_SUSPEND = 2;
    public const int IMAGE_INDEX_POWER_OFF = 3;

    // グラフの折れ線の太さなど
    private const int CHART_DESIGN_SUMMARY_LINE_WIDTH = 1;
    /// <summary>
    /// A selected summary line is drawn at 2, double the plain width of 1, so the selection stands
    /// out.
    /// </summary>
    private const int CHART_DESIGN_SUMMARY_LINE_SELECTED = 2;

    /// <summary>
    /// The plain and selected widths follow the same 1 and 2 pattern as the summary chart. The
    /// stacked line width equals the plain width.
    /// </summary>
    private const int CHART_DESIGN_LINE_WIDTH = 1;
    private const int CHART_DESIGN_LINE_SELECTED = 2;
    private const int CHART_DESIGN_STACKLINE_WIDTH = 1;

    // 各TABPAGEのインデックス
    private const int TAB_INDEX_SUMMARY_HOST = 0;
    /// <summary>
    /// These numbers must follow the order of the pages in tabControl: host summary 0, guest
    /// summary 1, performance 2, hardware 3. If a page is reordered, these constants must change
    /// with it.
    /// </summary>
    private const int TAB_INDEX_SUMMARY_GUEST = 1;
    private const int TAB_INDEX_SUMMARY_PERFORMANCE = 2;
    private const int TAB_INDEX_SUMMARY_HARDWARE = 3;

    // パフォーマンスのグラフ表示方法
    private const int PERFORMANCE_SEPARATE_ALL = 0;
    /// <summary>
    /// Four layout modes for the performance tab: one pane for all, a vertical split, a horizontal
    /// split, or four panes. The form declares four chart, grid and tool strip sets, numbered 0 to
    /// 3, to fill the quad layout.
    /// </summary>
    private const int PERFORMANCE_SEPARATE_VERTICAL = 1;
    private const int PERFORMANCE_SEPARATE_HORIZONTAL = 2;
    private const int PERFORMANCE_SEPARATE_QUAD = 3;

    // HARDWARE用アイコン
    private const int HARDWARE_ICON_NORMAL = 4;
    /// <summary>
    /// These run from 4 to 7, after the host and power images at 0 to 3. The two ranges do not
    /// overlap, so one image list of at least eight images can serve both.
    /// </summary>
    private const int HARDWARE_ICON_WARNING = 5;
    private const int HARDWARE_ICON_ERROR = 6;
    private const int HARDWARE_ICON_UNKNOWN = 7;

    /// <summary>
    /// Display labels that pair by order with the HARDWARE_ICON constants above: normal, warning,
    /// alert and unknown.
    /// </summary>
    private const string HARDWARE_STRING_NORMAL = "標準";
    private const string HARDWARE_STRING_WARNING = "警告";
    private const string HARDWARE_STRING_ERROR = "アラート";
    private const string HARDWARE_STRING_UNKNOWN = "不明";
    #endregion

    // *************************************************************
    #region ■構造体定義
    // *************************************************************

    // FormPropertyの開き状態用
    private const string FOLD_STRING_OFF = "▼";
    /// <summary>
    /// Glyphs that show the fold state on the Fold labels: ▼ when off and ▲ when on.
    /// </summary>
    private const string FOLD_STRING_ON = "▲";
    #endregion

    // *************************************************************
    #region ■グローバル変数宣言
    // *************************************************************
    // Private
    private Events _PrivateEvents = null;

    // モジュール
    private RequestManage _RequestManage = null;
    // TABMANAGER
    private TabPageManager _TabManager = null;

    // ターゲットの選択
    private ViewTarget? _CurrentTarget = null;

    /// <summary>
    /// Starts null like the other helper objects, so any code path that can run before it is
    /// assigned must allow for null.
    /// </summary>
    private ArchiveDb _ArchiveDb = null;

    // Mutex
    private System.Threading.Mutex _MutexSetting = null;

    // アウトライン(Property等)
    private const int OUTLINE_PANEL_MIN = 1;

    // 終了フラグ
    private bool _Closing = false;

    // 右クリックのイベント場所を記録
    private Point? _TrackClickPoint = null;

    #endregion

    // *************************************************************
    #region ■コントロール
    // *************************************************************
    private System.ComponentModel.IContainer components = null;
    private TreeView treeviewTarget;
    private StatusStrip statusstripMain;
    private MenuStrip menustripMain;
    private ToolStripMenuItem menuFile;
    private SplitContainer splitContainer9;
    private ToolStripMenuItem menuQuit;
    private TabControl tabControl;
    private TabPage tabpageSummaryHost;
    /// <summary>
    /// The host summary controls are declared in groups, one per resource (storage, disk, network,
    /// memory, CPU), each a SplitContainer with a Label and a DataGridView. Each resource also has
    /// a Chart and a Fold label.
    /// </summary>
    private SplitContainer splitContainerSummary;
    private SplitContainer splitContainer3;
    private Label labelSummaryHost;
    private DataGridView datagridviewSummaryHost;
    private SplitContainer splitContainer2;
    private TableLayoutPanel tableLayoutHostTable;
    private SplitContainer splitContainer8;
    private Label labelStrageHost;
    private DataGridView datagridviewStrageHost;
    private SplitContainer splitContainer7;
    private Label labelDiskHost;
    private DataGridView datagridviewDiskHost;
    private SplitContainer splitContainer6;
    private Label labelNetworkHost;
    private DataGridView datagridviewNetworkHost;
    private SplitContainer splitContainer5;
    private Label labelMemoryHost;
    private DataGridView datagridviewMemoryHost;
    private SplitContainer splitContainer4;
    private Label labelCpuHost;
    private TableLayoutPanel tableLayoutHostChart;
    private TabPage tabpageHardWare;
    private TabPage tabpagePerformance;
    private ListView listviewHardWareState;
    private ColumnHeader columnheaderName;
    private ColumnHeader columnheaderStatus;
    private ColumnHeader columnheaderValue;
    private Chart chartCpuHost;
    private Chart chartStrageHost;
    private Chart chartDiskHost;
    private Chart chartNetworkHost;
    private DataGridViewTextBoxColumn columnItemName;
    private DataGridViewTextBoxColumn columnItemValue;
    private ImageList imageList;
    private ToolStripStatusLabel toolStripStatusLabelRenewTime;
    private Chart chartMemoryHost;
    private ToolStripMenuItem menuView;
    /// <summary>
    /// Written out in full because System.Threading, imported above, also defines a Timer, and the
    /// short name would be ambiguous. This is the Windows Forms timer, whose Tick runs on the UI
    /// thread.
    /// </summary>
    private System.Windows.Forms.Timer timerRenew;
    private SplitContainer splitContainer11;
    private TableLayoutPanel tableLayoutPerformance;
    private TabPage tabpageSummaryGuest;
    /// <summary>
    /// The guest summary tab repeats the host layout with Guest controls: a summary grid, then the
    /// same five resource groups, each with a chart.
    /// </summary>
    private SplitContainer splitContainerSummary_Guest;
    private SplitContainer splitContainer13;
    private Label labelSummaryGuest;
    private DataGridView datagridviewSummaryGuest;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private SplitContainer splitContainer14;
    private TableLayoutPanel tableLayoutGuestTable;
    private SplitContainer splitContainer15;
    private Label labelStrageGuest;
    private DataGridView datagridviewStrageGuest;
    private SplitContainer splitContainer16;
    private Label labelDiskGuest;
    private SplitContainer splitContainer17;
    private Label labelNetworkGuest;
    private SplitContainer splitContainer18;
    private Label labelMemoryGuest;
    private DataGridView datagridviewMemoryGuest;
    private SplitContainer splitContainer19;
    private Label labelCpuGuest;
    private TableLayoutPanel tableLayoutGuestChart;
    private Chart chartStrageGuest;
    private Chart chartDiskGuest;
    private Chart chartNetworkGuest;
    private Chart chartMemoryGuest;
    private Chart chartCpuGuest;
    private SplitContainer splitContainerPerformance1;
    private SplitContainer splitContainerPerformance2;
    private SplitContainer splitContainerPerformance3;
    /// <summary>
    /// Four performance split containers, numbered 0 to 3 to match chartPerformance,
    /// dataGridViewPerformance and toolStripPerformanceMenu with the same number.
    /// </summary>
    private SplitContainer splitContainerPerformance0;
    private ToolTip toolTip;
    private SplitContainer splitContainer20;
    private DataGridView dataGridViewHardWareLog;
    private ContextMenuStrip contextMenuStripRegistCounter;
    private ToolStripMenuItem menuRegistCounter;
    private DataGridView datagridviewCpuGuest;
    private ToolStripMenuItem menuReportOut;
    private ToolStripMenuItem menuSetting;
    /// <summary>
    /// Ten Fold labels in all, one for each of the five resources on the host side and on the guest
    /// side. Each shows FOLD_STRING_OFF or FOLD_STRING_ON.
    /// </summary>
    private Label labelStrageHostFold;
    private Label labelDiskHostFold;
    private Label labelNetworkHostFold;
    private Label labelMemoryHostFold;
    private Label labelCpuHostFold;
    private Label labelStrageGuestFold;
    private Label labelDiskGuestFold;
    private Label labelNetworkGuestFold;
    private Label labelMemoryGuestFold;
    private Label labelCpuGuestFold;
    private ToolStripMenuItem menuCsvOut;
    private DataGridView datagridviewCpuHost;
    private SplitContainer splitContainer21;
    /// <summary>
    /// Pane 0 pairs a chart with a grid. Panes 1 to 3 below repeat this pairing under the same
    /// numbering.
    /// </summary>
    private Chart chartPerformance0;
    private DataGridView dataGridViewPerformance0;
    private SplitContainer splitContainer22;
    private Chart chartPerformance1;
    private DataGridView dataGridViewPerformance1;
    private SplitContainer splitContainer23;
    private Chart chartPerformance2;
    private DataGridView dataGridViewPerformance2;
    private SplitContainer splitContainer24;
    private Chart chartPerformance3;
    private DataGridView dataGridViewPerformance3;
    private ToolStripMenuItem menuRenew;
    private DataGridView datagridviewDiskGuest;
    private DataGridView datagridviewNetworkGuest;
    private ToolStripStatusLabel toolStripStatusLabelTaskLog;
    private ToolStripMenuItem menuPropertyExport;
    private ToolStripMenuItem menuPropertyImport;
    /// <summary>
    /// Dialogs shared by the menu items for property import and export, and possibly by CSV output.
    /// </summary>
    private OpenFileDialog openFileDialog;
    private SaveFileDialog saveFileDialog;
    private SplitContainer splitContainer1;
    /// <summary>
    /// The scale track bar is declared next to the begin and end text boxes for the performance
    /// scale range.
    /// </summary>
    private TrackBar trackBarScale;
    private Label label1;
    private TextBox textBoxPerformanceScaleEnd;
    private TextBox textBoxPerformanceScaleBegin;
    private DataGridViewTextBoxColumn Column1;
    private DataGridViewTextBoxColumn Column2;
    private DataGridViewTextBoxColumn Column3;
    private DataGridViewTextBoxColumn Column4;
    /// <summary>
    /// The datastore grid columns are declared as a check box, the target, the used percent, the
    /// capacity and the free space. The first two follow the LISTIDX_CHECKBOX and LISTIDX_TARGET
    /// pattern.
    /// </summary>
    private DataGridViewCheckBoxColumn columnDataStoreCheck;
    private DataGridViewTextBoxColumn columnDataStoreTarget;
    private DataGridViewTextBoxColumn columnDataStoreUsedPercent;
    private DataGridViewTextBoxColumn columnDataStoreCapacity;
    private DataGridViewTextBoxColumn columnDataStoreFreeSpace;
    private DataGridViewTextBoxColumn Column15;
    private DataGridViewCheckBoxColumn columnDiskCheck;
    private DataGridViewTextBoxColumn columnDiskTarget;
    private DataGridViewTextBoxColumn columnDiskReadRate;
    private DataGridViewTextBoxColumn columnDiskWriteRate;
    private DataGridViewTextBoxColumn columnDiskUsage;
    private DataGridViewTextBoxColumn Column14;
    private DataGridViewCheckBoxColumn columnNetworkCheck;
    private DataGridViewTextBoxColumn columnNetworkTarget;
    private DataGridViewTextBoxColumn columnNetworkRecvRate;
    private DataGridViewTextBoxColumn columnNetworkTransRate;
    private DataGridViewTextBoxColumn columnNetworkUsage;
    private DataGridViewTextBoxColumn Column13;
    private DataGridViewCheckBoxColumn columnMemoryCheck;
    private DataGridViewTextBoxColumn columnMemoryTarget;
    private DataGridViewTextBoxColumn columnMemoryUsage;
    private DataGridViewTextBoxColumn Column10;
    private DataGridViewTextBoxColumn columnMemoryConsumed;
    private DataGridViewTextBoxColumn columnMemoryShared;
    private DataGridViewTextBoxColumn columnMemoryBalloon;
    private DataGridViewTextBoxColumn columnMemorySwap;
    private DataGridViewTextBoxColumn columnMemoryCompression;
    private DataGridViewTextBoxColumn columnMemoryActive;
    private DataGridViewTextBoxColumn Column12;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn6;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn24;
    private DataGridViewTextBoxColumn Column11;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn38;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private DataGridViewTextBoxColumn Column20;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
    private DataGridViewTextBoxColumn Column19;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
    private DataGridViewTextBoxColumn Column18;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
    private DataGridViewTextBoxColumn Column17;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
    private DataGridViewTextBoxColumn Column16;
    /// <summary>
    /// Each performance tool strip holds a chart kind combo box, a button to register a counter, a
    /// CSV output button and a 3D button, split by two separators. Strips 1 to 3 repeat this set
    /// with their own numbers.
    /// </summary>
    private ToolStrip toolStripPerformanceMenu0;
    private ToolStripComboBox toolStripComboBoxChartKind0;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton toolStripButtonRegistCounter0;
    private ToolStripButton toolStripButtonCsvOut0;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton toolStripButton3D0;
    private ToolStrip toolStripPerformanceMenu1;
    private ToolStripComboBox toolStripComboBoxChartKind1;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripButton toolStripButtonRegistCounter1;
    private ToolStripButton toolStripButtonCsvOut1;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton toolStripButton3D1;
    private ToolStrip toolStripPerformanceMenu2;
    private ToolStripComboBox toolStripComboBoxChartKind2;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripButton toolStripButtonRegistCounter2;
    private ToolStripButton toolStripButtonCsvOut2;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripButton toolStripButton3D2;
    private ToolStrip toolStripPerformanceMenu3;
    private ToolStripComboBox toolStripComboBoxChartKind3;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripButton toolStripButtonRegistCounter3;
    private ToolStripButton toolStripButtonCsvOut3;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripButton toolStripButton3D3;
    /// <summary>
    /// Columns with generic designer names; which grid each belongs to is set in the designer code,
    /// not by these names.
    /// </summary>
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn7;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn25;
    private DataGridViewTextBoxColumn Column6;
    private DataGridViewTextBoxColumn Column5;
    private DataGridViewTextBoxColumn Column25;
    private DataGridViewTextBoxColumn Column26;
    private DataGridViewTextBoxColumn Column27;
    private DataGridViewTextBoxColumn Column21;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn8;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn26;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn27;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn28;
    private DataGridViewTextBoxColumn Column7;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn29;
    private DataGridViewTextBoxColumn Column28;
    private DataGridViewTextBoxColumn Column29;
    private DataGridViewTextBoxColumn Column30;
    private DataGridViewTextBoxColumn Column23;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn9;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn30;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn31;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn32;
    private DataGridViewTextBoxColumn Column8;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn33;
    private DataGridViewTextBoxColumn Column31;
    private DataGridViewTextBoxColumn Column32;
    private DataGridViewTextBoxColumn Column33;
    private DataGridViewTextBoxColumn Column22;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn10;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn34;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn35;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn36;
    private DataGridViewTextBoxColumn Column9;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn37;
    private DataGridViewTextBoxColumn Column34;
    private DataGridViewTextBoxColumn Column35;
    private DataGridViewTextBoxColumn Column36;
    /// <summary>
    /// Last of the generic columns; its grid and position come from the designer setup, not from
    /// this declaration.
    /// </summary>
    private DataGridViewTextBoxColumn Column24;
    #endregion
  }
}
