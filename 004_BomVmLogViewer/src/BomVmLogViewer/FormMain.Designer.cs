using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace BomVmLogViewer
{
  partial class FormMain
  {
        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.treeviewTarget = new TreeView();
            this.statusstripMain = new StatusStrip();
            this.menustripMain = new MenuStrip();
            this.menuFile = new ToolStripMenuItem();
            this.splitContainer9 = new SplitContainer();
            this.menuQuit = new ToolStripMenuItem();
            this.tabControl = new TabControl();
            this.tabpageSummaryHost = new TabPage();
            this.splitContainerSummary = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.labelSummaryHost = new Label();
            this.datagridviewSummaryHost = new DataGridView();
            this.splitContainer2 = new SplitContainer();
            this.tableLayoutHostTable = new TableLayoutPanel();
            this.splitContainer8 = new SplitContainer();
            this.labelStrageHost = new Label();
            this.datagridviewStrageHost = new DataGridView();
            this.splitContainer7 = new SplitContainer();
            this.labelDiskHost = new Label();
            this.datagridviewDiskHost = new DataGridView();
            this.splitContainer6 = new SplitContainer();
            this.labelNetworkHost = new Label();
            this.datagridviewNetworkHost = new DataGridView();
            this.splitContainer5 = new SplitContainer();
            this.labelMemoryHost = new Label();
            this.datagridviewMemoryHost = new DataGridView();
            this.splitContainer4 = new SplitContainer();
            this.labelCpuHost = new Label();
            this.tableLayoutHostChart = new TableLayoutPanel();
            this.tabpageHardWare = new TabPage();
            this.tabpagePerformance = new TabPage();
            this.listviewHardWareState = new ListView();
            this.columnheaderName = new ColumnHeader();
            this.columnheaderStatus = new ColumnHeader();
            this.columnheaderValue = new ColumnHeader();
            this.chartCpuHost = new Chart();
            this.chartStrageHost = new Chart();
            this.chartDiskHost = new Chart();
            this.chartNetworkHost = new Chart();
            this.columnItemName = new DataGridViewTextBoxColumn();
            this.columnItemValue = new DataGridViewTextBoxColumn();
            this.imageList = new ImageList(this.components);
            this.toolStripStatusLabelRenewTime = new ToolStripStatusLabel();
            this.chartMemoryHost = new Chart();
            this.menuView = new ToolStripMenuItem();
            this.timerRenew = new Timer(this.components);
            this.splitContainer11 = new SplitContainer();
            this.tableLayoutPerformance = new TableLayoutPanel();
            this.tabpageSummaryGuest = new TabPage();
            this.splitContainerSummary_Guest = new SplitContainer();
            this.splitContainer13 = new SplitContainer();
            this.labelSummaryGuest = new Label();
            this.datagridviewSummaryGuest = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.splitContainer14 = new SplitContainer();
            this.tableLayoutGuestTable = new TableLayoutPanel();
            this.splitContainer15 = new SplitContainer();
            this.labelStrageGuest = new Label();
            this.datagridviewStrageGuest = new DataGridView();
            this.splitContainer16 = new SplitContainer();
            this.labelDiskGuest = new Label();
            this.splitContainer17 = new SplitContainer();
            this.labelNetworkGuest = new Label();
            this.splitContainer18 = new SplitContainer();
            this.labelMemoryGuest = new Label();
            this.datagridviewMemoryGuest = new DataGridView();
            this.splitContainer19 = new SplitContainer();
            this.labelCpuGuest = new Label();
            this.tableLayoutGuestChart = new TableLayoutPanel();
            this.chartStrageGuest = new Chart();
            this.chartDiskGuest = new Chart();
            this.chartNetworkGuest = new Chart();
            this.chartMemoryGuest = new Chart();
            this.chartCpuGuest = new Chart();
            this.splitContainerPerformance1 = new SplitContainer();
            this.splitContainerPerformance2 = new SplitContainer();
            this.splitContainerPerformance3 = new SplitContainer();
            this.splitContainerPerformance0 = new SplitContainer();
            this.toolTip = new ToolTip(this.components);
            this.splitContainer20 = new SplitContainer();
            this.dataGridViewHardWareLog = new DataGridView();
            this.contextMenuStripRegistCounter = new ContextMenuStrip(this.components);
            this.menuRegistCounter = new ToolStripMenuItem();
            this.datagridviewCpuGuest = new DataGridView();
            this.menuReportOut = new ToolStripMenuItem();
            this.menuSetting = new ToolStripMenuItem();
            this.labelStrageHostFold = new Label();
            this.labelDiskHostFold = new Label();
            this.labelNetworkHostFold = new Label();
            this.labelMemoryHostFold = new Label();
            this.labelCpuHostFold = new Label();
            this.labelStrageGuestFold = new Label();
            this.labelDiskGuestFold = new Label();
            this.labelNetworkGuestFold = new Label();
            this.labelMemoryGuestFold = new Label();
            this.labelCpuGuestFold = new Label();
            this.menuCsvOut = new ToolStripMenuItem();
            this.datagridviewCpuHost = new DataGridView();
            this.splitContainer21 = new SplitContainer();
            this.chartPerformance0 = new Chart();
            this.dataGridViewPerformance0 = new DataGridView();
            this.splitContainer22 = new SplitContainer();
            this.chartPerformance1 = new Chart();
            this.dataGridViewPerformance1 = new DataGridView();
            this.splitContainer23 = new SplitContainer();
            this.chartPerformance2 = new Chart();
            this.dataGridViewPerformance2 = new DataGridView();
            this.splitContainer24 = new SplitContainer();
            this.chartPerformance3 = new Chart();
            this.dataGridViewPerformance3 = new DataGridView();
            this.menuRenew = new ToolStripMenuItem();
            this.datagridviewDiskGuest = new DataGridView();
            this.datagridviewNetworkGuest = new DataGridView();
            this.toolStripStatusLabelTaskLog = new ToolStripStatusLabel();
            this.menuPropertyExport = new ToolStripMenuItem();
            this.menuPropertyImport = new ToolStripMenuItem();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.splitContainer1 = new SplitContainer();
            this.trackBarScale = new TrackBar();
            this.label1 = new Label();
            this.textBoxPerformanceScaleEnd = new TextBox();
            this.textBoxPerformanceScaleBegin = new TextBox();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.columnDataStoreCheck = new DataGridViewCheckBoxColumn();
            this.columnDataStoreTarget = new DataGridViewTextBoxColumn();
            this.columnDataStoreUsedPercent = new DataGridViewTextBoxColumn();
            this.columnDataStoreCapacity = new DataGridViewTextBoxColumn();
            this.columnDataStoreFreeSpace = new DataGridViewTextBoxColumn();
            this.Column15 = new DataGridViewTextBoxColumn();
            this.columnDiskCheck = new DataGridViewCheckBoxColumn();
            this.columnDiskTarget = new DataGridViewTextBoxColumn();
            this.columnDiskReadRate = new DataGridViewTextBoxColumn();
            this.columnDiskWriteRate = new DataGridViewTextBoxColumn();
            this.columnDiskUsage = new DataGridViewTextBoxColumn();
            this.Column14 = new DataGridViewTextBoxColumn();
            this.columnNetworkCheck = new DataGridViewCheckBoxColumn();
            this.columnNetworkTarget = new DataGridViewTextBoxColumn();
            this.columnNetworkRecvRate = new DataGridViewTextBoxColumn();
            this.columnNetworkTransRate = new DataGridViewTextBoxColumn();
            this.columnNetworkUsage = new DataGridViewTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.columnMemoryCheck = new DataGridViewCheckBoxColumn();
            this.columnMemoryTarget = new DataGridViewTextBoxColumn();
            this.columnMemoryUsage = new DataGridViewTextBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.columnMemoryConsumed = new DataGridViewTextBoxColumn();
            this.columnMemoryShared = new DataGridViewTextBoxColumn();
            this.columnMemoryBalloon = new DataGridViewTextBoxColumn();
            this.columnMemorySwap = new DataGridViewTextBoxColumn();
            this.columnMemoryCompression = new DataGridViewTextBoxColumn();
            this.columnMemoryActive = new DataGridViewTextBoxColumn();
            this.Column12 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn6 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn20 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn21 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn24 = new DataGridViewTextBoxColumn();
            this.Column11 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn38 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.Column20 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
            this.Column19 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            this.Column18 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn14 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn15 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn16 = new DataGridViewTextBoxColumn();
            this.Column17 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn5 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn19 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn23 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn22 = new DataGridViewTextBoxColumn();
            this.Column16 = new DataGridViewTextBoxColumn();
            this.toolStripPerformanceMenu0 = new ToolStrip();
            this.toolStripComboBoxChartKind0 = new ToolStripComboBox();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonRegistCounter0 = new ToolStripButton();
            this.toolStripButtonCsvOut0 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton3D0 = new ToolStripButton();
            this.toolStripPerformanceMenu1 = new ToolStrip();
            this.toolStripComboBoxChartKind1 = new ToolStripComboBox();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButtonRegistCounter1 = new ToolStripButton();
            this.toolStripButtonCsvOut1 = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButton3D1 = new ToolStripButton();
            this.toolStripPerformanceMenu2 = new ToolStrip();
            this.toolStripComboBoxChartKind2 = new ToolStripComboBox();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRegistCounter2 = new ToolStripButton();
            this.toolStripButtonCsvOut2 = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButton3D2 = new ToolStripButton();
            this.toolStripPerformanceMenu3 = new ToolStrip();
            this.toolStripComboBoxChartKind3 = new ToolStripComboBox();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.toolStripButtonRegistCounter3 = new ToolStripButton();
            this.toolStripButtonCsvOut3 = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.toolStripButton3D3 = new ToolStripButton();
            this.dataGridViewCheckBoxColumn7 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn17 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn18 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn25 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column25 = new DataGridViewTextBoxColumn();
            this.Column26 = new DataGridViewTextBoxColumn();
            this.Column27 = new DataGridViewTextBoxColumn();
            this.Column21 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn8 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn26 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn27 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn28 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn29 = new DataGridViewTextBoxColumn();
            this.Column28 = new DataGridViewTextBoxColumn();
            this.Column29 = new DataGridViewTextBoxColumn();
            this.Column30 = new DataGridViewTextBoxColumn();
            this.Column23 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn9 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn30 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn31 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn32 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn33 = new DataGridViewTextBoxColumn();
            this.Column31 = new DataGridViewTextBoxColumn();
            this.Column32 = new DataGridViewTextBoxColumn();
            this.Column33 = new DataGridViewTextBoxColumn();
            this.Column22 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn10 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn34 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn35 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn36 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn37 = new DataGridViewTextBoxColumn();
            this.Column34 = new DataGridViewTextBoxColumn();
            this.Column35 = new DataGridViewTextBoxColumn();
            this.Column36 = new DataGridViewTextBoxColumn();
            this.Column24 = new DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // menustripMain
            this.menustripMain.Items.AddRange(new ToolStripItem[] {
            this.menuFile,
            this.menuView});
            this.menustripMain.Name = "menustripMain";
            // menuFile
            this.menuFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuSetting,
            this.menuPropertyExport,
            this.menuPropertyImport,
            this.menuReportOut,
            this.menuQuit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Text = "ファイル(&F)";
            // menuView
            this.menuView.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuRenew});
            this.menuView.Name = "menuView";
            this.menuView.Text = "表示(&V)";
            // menuSetting
            this.menuSetting.Name = "menuSetting";
            this.menuSetting.Text = "設定(&S)...";
            // menuPropertyExport
            this.menuPropertyExport.Name = "menuPropertyExport";
            this.menuPropertyExport.Text = "設定のエクスポート(&E)...";
            // menuPropertyImport
            this.menuPropertyImport.Name = "menuPropertyImport";
            this.menuPropertyImport.Text = "設定のインポート(&I)...";
            // menuReportOut
            this.menuReportOut.Name = "menuReportOut";
            this.menuReportOut.Text = "レポート出力(&R)...";
            // menuQuit
            this.menuQuit.Name = "menuQuit";
            this.menuQuit.Text = "終了(&X)";
            // menuRenew
            this.menuRenew.Name = "menuRenew";
            this.menuRenew.Text = "最新の情報に更新(&R)";
            this.menuRenew.ShortcutKeys = Keys.F5;
            // menuRegistCounter
            this.menuRegistCounter.Name = "menuRegistCounter";
            this.menuRegistCounter.Text = "カウンター登録(&C)...";
            // menuCsvOut
            this.menuCsvOut.Name = "menuCsvOut";
            this.menuCsvOut.Text = "CSV出力(&O)...";
            // contextMenuStripRegistCounter
            this.contextMenuStripRegistCounter.Items.AddRange(new ToolStripItem[] {
            this.menuRegistCounter,
            this.menuCsvOut});
            this.contextMenuStripRegistCounter.Name = "contextMenuStripRegistCounter";
            // statusstripMain
            this.statusstripMain.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabelRenewTime,
            this.toolStripStatusLabelTaskLog});
            this.statusstripMain.Name = "statusstripMain";
            // toolStripStatusLabelRenewTime
            this.toolStripStatusLabelRenewTime.Name = "toolStripStatusLabelRenewTime";
            // toolStripStatusLabelTaskLog
            this.toolStripStatusLabelTaskLog.Name = "toolStripStatusLabelTaskLog";
            this.toolStripStatusLabelTaskLog.Spring = true;
            this.toolStripStatusLabelTaskLog.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer9
            this.splitContainer9.Dock = DockStyle.Fill;
            this.splitContainer9.Name = "splitContainer9";
            this.splitContainer9.Panel1.Controls.Add(this.treeviewTarget);
            this.splitContainer9.Panel2.Controls.Add(this.tabControl);
            this.splitContainer9.FixedPanel = FixedPanel.Panel1;
            this.splitContainer9.IsSplitterFixed = true;
            this.splitContainer9.Size = new Size(1100, 714);
            this.splitContainer9.SplitterDistance = 220;
            // treeviewTarget
            this.treeviewTarget.Dock = DockStyle.Fill;
            this.treeviewTarget.HideSelection = false;
            this.treeviewTarget.Name = "treeviewTarget";
            // tabControl
            this.tabControl.Controls.Add(this.tabpageSummaryHost);
            this.tabControl.Controls.Add(this.tabpageSummaryGuest);
            this.tabControl.Controls.Add(this.tabpagePerformance);
            this.tabControl.Controls.Add(this.tabpageHardWare);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(876, 714);
            this.tabControl.SelectedIndex = 0;
            // tabpageSummaryHost
            this.tabpageSummaryHost.Controls.Add(this.splitContainerSummary);
            this.tabpageSummaryHost.Name = "tabpageSummaryHost";
            this.tabpageSummaryHost.Size = new Size(868, 688);
            this.tabpageSummaryHost.Text = "サマリー";
            this.tabpageSummaryHost.UseVisualStyleBackColor = true;
            // tabpageSummaryGuest
            this.tabpageSummaryGuest.Controls.Add(this.splitContainerSummary_Guest);
            this.tabpageSummaryGuest.Name = "tabpageSummaryGuest";
            this.tabpageSummaryGuest.Size = new Size(868, 688);
            this.tabpageSummaryGuest.Text = "サマリー";
            this.tabpageSummaryGuest.UseVisualStyleBackColor = true;
            // tabpagePerformance
            this.tabpagePerformance.Controls.Add(this.splitContainer11);
            this.tabpagePerformance.Name = "tabpagePerformance";
            this.tabpagePerformance.Size = new Size(868, 688);
            this.tabpagePerformance.Text = "パフォーマンス";
            this.tabpagePerformance.UseVisualStyleBackColor = true;
            // tabpageHardWare
            this.tabpageHardWare.Controls.Add(this.splitContainer20);
            this.tabpageHardWare.Name = "tabpageHardWare";
            this.tabpageHardWare.Size = new Size(868, 688);
            this.tabpageHardWare.Text = "ハードウェア";
            this.tabpageHardWare.UseVisualStyleBackColor = true;
            // splitContainerSummary
            this.splitContainerSummary.Dock = DockStyle.Fill;
            this.splitContainerSummary.Name = "splitContainerSummary";
            this.splitContainerSummary.Orientation = Orientation.Horizontal;
            this.splitContainerSummary.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainerSummary.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainerSummary.Size = new Size(868, 686);
            this.splitContainerSummary.SplitterDistance = 160;
            // splitContainer3
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.labelSummaryHost);
            this.splitContainer3.Panel2.Controls.Add(this.datagridviewSummaryHost);
            this.splitContainer3.FixedPanel = FixedPanel.Panel1;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Size = new Size(868, 160);
            this.splitContainer3.SplitterDistance = 25;
            // labelSummaryHost
            this.labelSummaryHost.Dock = DockStyle.Fill;
            this.labelSummaryHost.Name = "labelSummaryHost";
            this.labelSummaryHost.Text = "全般";
            this.labelSummaryHost.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer2
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutHostTable);
            this.splitContainer2.Panel2.Controls.Add(this.tableLayoutHostChart);
            this.splitContainer2.Size = new Size(868, 522);
            this.splitContainer2.SplitterDistance = 480;
            // splitContainer4
            this.splitContainer4.Dock = DockStyle.Fill;
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.labelCpuHost);
            this.splitContainer4.Panel1.Controls.Add(this.labelCpuHostFold);
            this.splitContainer4.Panel2.Controls.Add(this.datagridviewCpuHost);
            this.splitContainer4.FixedPanel = FixedPanel.Panel1;
            this.splitContainer4.IsSplitterFixed = true;
            this.splitContainer4.Size = new Size(474, 98);
            this.splitContainer4.SplitterDistance = 25;
            // labelCpuHostFold
            this.labelCpuHostFold.Dock = DockStyle.Right;
            this.labelCpuHostFold.Name = "labelCpuHostFold";
            this.labelCpuHostFold.Text = "▲";
            this.labelCpuHostFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelCpuHostFold.Width = 20;
            // labelCpuHost
            this.labelCpuHost.Dock = DockStyle.Fill;
            this.labelCpuHost.Name = "labelCpuHost";
            this.labelCpuHost.Text = "CPU";
            this.labelCpuHost.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer5
            this.splitContainer5.Dock = DockStyle.Fill;
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Orientation = Orientation.Horizontal;
            this.splitContainer5.Panel1.Controls.Add(this.labelMemoryHost);
            this.splitContainer5.Panel1.Controls.Add(this.labelMemoryHostFold);
            this.splitContainer5.Panel2.Controls.Add(this.datagridviewMemoryHost);
            this.splitContainer5.FixedPanel = FixedPanel.Panel1;
            this.splitContainer5.IsSplitterFixed = true;
            this.splitContainer5.Size = new Size(474, 98);
            this.splitContainer5.SplitterDistance = 25;
            // labelMemoryHostFold
            this.labelMemoryHostFold.Dock = DockStyle.Right;
            this.labelMemoryHostFold.Name = "labelMemoryHostFold";
            this.labelMemoryHostFold.Text = "▲";
            this.labelMemoryHostFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMemoryHostFold.Width = 20;
            // labelMemoryHost
            this.labelMemoryHost.Dock = DockStyle.Fill;
            this.labelMemoryHost.Name = "labelMemoryHost";
            this.labelMemoryHost.Text = "メモリ";
            this.labelMemoryHost.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer6
            this.splitContainer6.Dock = DockStyle.Fill;
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Orientation = Orientation.Horizontal;
            this.splitContainer6.Panel1.Controls.Add(this.labelNetworkHost);
            this.splitContainer6.Panel1.Controls.Add(this.labelNetworkHostFold);
            this.splitContainer6.Panel2.Controls.Add(this.datagridviewNetworkHost);
            this.splitContainer6.FixedPanel = FixedPanel.Panel1;
            this.splitContainer6.IsSplitterFixed = true;
            this.splitContainer6.Size = new Size(474, 98);
            this.splitContainer6.SplitterDistance = 25;
            // labelNetworkHostFold
            this.labelNetworkHostFold.Dock = DockStyle.Right;
            this.labelNetworkHostFold.Name = "labelNetworkHostFold";
            this.labelNetworkHostFold.Text = "▲";
            this.labelNetworkHostFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelNetworkHostFold.Width = 20;
            // labelNetworkHost
            this.labelNetworkHost.Dock = DockStyle.Fill;
            this.labelNetworkHost.Name = "labelNetworkHost";
            this.labelNetworkHost.Text = "ネットワーク";
            this.labelNetworkHost.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer7
            this.splitContainer7.Dock = DockStyle.Fill;
            this.splitContainer7.Name = "splitContainer7";
            this.splitContainer7.Orientation = Orientation.Horizontal;
            this.splitContainer7.Panel1.Controls.Add(this.labelDiskHost);
            this.splitContainer7.Panel1.Controls.Add(this.labelDiskHostFold);
            this.splitContainer7.Panel2.Controls.Add(this.datagridviewDiskHost);
            this.splitContainer7.FixedPanel = FixedPanel.Panel1;
            this.splitContainer7.IsSplitterFixed = true;
            this.splitContainer7.Size = new Size(474, 98);
            this.splitContainer7.SplitterDistance = 25;
            // labelDiskHostFold
            this.labelDiskHostFold.Dock = DockStyle.Right;
            this.labelDiskHostFold.Name = "labelDiskHostFold";
            this.labelDiskHostFold.Text = "▲";
            this.labelDiskHostFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelDiskHostFold.Width = 20;
            // labelDiskHost
            this.labelDiskHost.Dock = DockStyle.Fill;
            this.labelDiskHost.Name = "labelDiskHost";
            this.labelDiskHost.Text = "ディスク";
            this.labelDiskHost.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer8
            this.splitContainer8.Dock = DockStyle.Fill;
            this.splitContainer8.Name = "splitContainer8";
            this.splitContainer8.Orientation = Orientation.Horizontal;
            this.splitContainer8.Panel1.Controls.Add(this.labelStrageHost);
            this.splitContainer8.Panel1.Controls.Add(this.labelStrageHostFold);
            this.splitContainer8.Panel2.Controls.Add(this.datagridviewStrageHost);
            this.splitContainer8.FixedPanel = FixedPanel.Panel1;
            this.splitContainer8.IsSplitterFixed = true;
            this.splitContainer8.Size = new Size(474, 98);
            this.splitContainer8.SplitterDistance = 25;
            // labelStrageHostFold
            this.labelStrageHostFold.Dock = DockStyle.Right;
            this.labelStrageHostFold.Name = "labelStrageHostFold";
            this.labelStrageHostFold.Text = "▲";
            this.labelStrageHostFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelStrageHostFold.Width = 20;
            // labelStrageHost
            this.labelStrageHost.Dock = DockStyle.Fill;
            this.labelStrageHost.Name = "labelStrageHost";
            this.labelStrageHost.Text = "ストレージ";
            this.labelStrageHost.TextAlign = ContentAlignment.MiddleLeft;
            // tableLayoutHostTable
            this.tableLayoutHostTable.ColumnCount = 1;
            this.tableLayoutHostTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutHostTable.Controls.Add(this.splitContainer4, 0, 0);
            this.tableLayoutHostTable.Controls.Add(this.splitContainer5, 0, 1);
            this.tableLayoutHostTable.Controls.Add(this.splitContainer6, 0, 2);
            this.tableLayoutHostTable.Controls.Add(this.splitContainer7, 0, 3);
            this.tableLayoutHostTable.Controls.Add(this.splitContainer8, 0, 4);
            this.tableLayoutHostTable.Dock = DockStyle.Fill;
            this.tableLayoutHostTable.Name = "tableLayoutHostTable";
            this.tableLayoutHostTable.RowCount = 5;
            this.tableLayoutHostTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            // tableLayoutHostChart
            this.tableLayoutHostChart.ColumnCount = 1;
            this.tableLayoutHostChart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutHostChart.Controls.Add(this.chartCpuHost, 0, 0);
            this.tableLayoutHostChart.Controls.Add(this.chartMemoryHost, 0, 1);
            this.tableLayoutHostChart.Controls.Add(this.chartNetworkHost, 0, 2);
            this.tableLayoutHostChart.Controls.Add(this.chartDiskHost, 0, 3);
            this.tableLayoutHostChart.Controls.Add(this.chartStrageHost, 0, 4);
            this.tableLayoutHostChart.Dock = DockStyle.Fill;
            this.tableLayoutHostChart.Name = "tableLayoutHostChart";
            this.tableLayoutHostChart.RowCount = 5;
            this.tableLayoutHostChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutHostChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            // chartCpuHost
            this.chartCpuHost.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartCpuHost.Dock = DockStyle.Fill;
            this.chartCpuHost.Name = "chartCpuHost";
            // chartMemoryHost
            this.chartMemoryHost.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartMemoryHost.Dock = DockStyle.Fill;
            this.chartMemoryHost.Name = "chartMemoryHost";
            // chartNetworkHost
            this.chartNetworkHost.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartNetworkHost.Dock = DockStyle.Fill;
            this.chartNetworkHost.Name = "chartNetworkHost";
            // chartDiskHost
            this.chartDiskHost.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartDiskHost.Dock = DockStyle.Fill;
            this.chartDiskHost.Name = "chartDiskHost";
            // chartStrageHost
            this.chartStrageHost.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartStrageHost.Dock = DockStyle.Fill;
            this.chartStrageHost.Name = "chartStrageHost";
            // splitContainerSummary_Guest
            this.splitContainerSummary_Guest.Dock = DockStyle.Fill;
            this.splitContainerSummary_Guest.Name = "splitContainerSummary_Guest";
            this.splitContainerSummary_Guest.Orientation = Orientation.Horizontal;
            this.splitContainerSummary_Guest.Panel1.Controls.Add(this.splitContainer13);
            this.splitContainerSummary_Guest.Panel2.Controls.Add(this.splitContainer14);
            this.splitContainerSummary_Guest.Size = new Size(868, 686);
            this.splitContainerSummary_Guest.SplitterDistance = 160;
            // splitContainer13
            this.splitContainer13.Dock = DockStyle.Fill;
            this.splitContainer13.Name = "splitContainer13";
            this.splitContainer13.Orientation = Orientation.Horizontal;
            this.splitContainer13.Panel1.Controls.Add(this.labelSummaryGuest);
            this.splitContainer13.Panel2.Controls.Add(this.datagridviewSummaryGuest);
            this.splitContainer13.FixedPanel = FixedPanel.Panel1;
            this.splitContainer13.IsSplitterFixed = true;
            this.splitContainer13.Size = new Size(868, 160);
            this.splitContainer13.SplitterDistance = 25;
            // labelSummaryGuest
            this.labelSummaryGuest.Dock = DockStyle.Fill;
            this.labelSummaryGuest.Name = "labelSummaryGuest";
            this.labelSummaryGuest.Text = "全般";
            this.labelSummaryGuest.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer14
            this.splitContainer14.Dock = DockStyle.Fill;
            this.splitContainer14.Name = "splitContainer14";
            this.splitContainer14.Panel1.Controls.Add(this.tableLayoutGuestTable);
            this.splitContainer14.Panel2.Controls.Add(this.tableLayoutGuestChart);
            this.splitContainer14.Size = new Size(868, 522);
            this.splitContainer14.SplitterDistance = 480;
            // splitContainer19
            this.splitContainer19.Dock = DockStyle.Fill;
            this.splitContainer19.Name = "splitContainer19";
            this.splitContainer19.Orientation = Orientation.Horizontal;
            this.splitContainer19.Panel1.Controls.Add(this.labelCpuGuest);
            this.splitContainer19.Panel1.Controls.Add(this.labelCpuGuestFold);
            this.splitContainer19.Panel2.Controls.Add(this.datagridviewCpuGuest);
            this.splitContainer19.FixedPanel = FixedPanel.Panel1;
            this.splitContainer19.IsSplitterFixed = true;
            this.splitContainer19.Size = new Size(474, 98);
            this.splitContainer19.SplitterDistance = 25;
            // labelCpuGuestFold
            this.labelCpuGuestFold.Dock = DockStyle.Right;
            this.labelCpuGuestFold.Name = "labelCpuGuestFold";
            this.labelCpuGuestFold.Text = "▲";
            this.labelCpuGuestFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelCpuGuestFold.Width = 20;
            // labelCpuGuest
            this.labelCpuGuest.Dock = DockStyle.Fill;
            this.labelCpuGuest.Name = "labelCpuGuest";
            this.labelCpuGuest.Text = "CPU";
            this.labelCpuGuest.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer18
            this.splitContainer18.Dock = DockStyle.Fill;
            this.splitContainer18.Name = "splitContainer18";
            this.splitContainer18.Orientation = Orientation.Horizontal;
            this.splitContainer18.Panel1.Controls.Add(this.labelMemoryGuest);
            this.splitContainer18.Panel1.Controls.Add(this.labelMemoryGuestFold);
            this.splitContainer18.Panel2.Controls.Add(this.datagridviewMemoryGuest);
            this.splitContainer18.FixedPanel = FixedPanel.Panel1;
            this.splitContainer18.IsSplitterFixed = true;
            this.splitContainer18.Size = new Size(474, 98);
            this.splitContainer18.SplitterDistance = 25;
            // labelMemoryGuestFold
            this.labelMemoryGuestFold.Dock = DockStyle.Right;
            this.labelMemoryGuestFold.Name = "labelMemoryGuestFold";
            this.labelMemoryGuestFold.Text = "▲";
            this.labelMemoryGuestFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMemoryGuestFold.Width = 20;
            // labelMemoryGuest
            this.labelMemoryGuest.Dock = DockStyle.Fill;
            this.labelMemoryGuest.Name = "labelMemoryGuest";
            this.labelMemoryGuest.Text = "メモリ";
            this.labelMemoryGuest.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer17
            this.splitContainer17.Dock = DockStyle.Fill;
            this.splitContainer17.Name = "splitContainer17";
            this.splitContainer17.Orientation = Orientation.Horizontal;
            this.splitContainer17.Panel1.Controls.Add(this.labelNetworkGuest);
            this.splitContainer17.Panel1.Controls.Add(this.labelNetworkGuestFold);
            this.splitContainer17.Panel2.Controls.Add(this.datagridviewNetworkGuest);
            this.splitContainer17.FixedPanel = FixedPanel.Panel1;
            this.splitContainer17.IsSplitterFixed = true;
            this.splitContainer17.Size = new Size(474, 98);
            this.splitContainer17.SplitterDistance = 25;
            // labelNetworkGuestFold
            this.labelNetworkGuestFold.Dock = DockStyle.Right;
            this.labelNetworkGuestFold.Name = "labelNetworkGuestFold";
            this.labelNetworkGuestFold.Text = "▲";
            this.labelNetworkGuestFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelNetworkGuestFold.Width = 20;
            // labelNetworkGuest
            this.labelNetworkGuest.Dock = DockStyle.Fill;
            this.labelNetworkGuest.Name = "labelNetworkGuest";
            this.labelNetworkGuest.Text = "ネットワーク";
            this.labelNetworkGuest.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer16
            this.splitContainer16.Dock = DockStyle.Fill;
            this.splitContainer16.Name = "splitContainer16";
            this.splitContainer16.Orientation = Orientation.Horizontal;
            this.splitContainer16.Panel1.Controls.Add(this.labelDiskGuest);
            this.splitContainer16.Panel1.Controls.Add(this.labelDiskGuestFold);
            this.splitContainer16.Panel2.Controls.Add(this.datagridviewDiskGuest);
            this.splitContainer16.FixedPanel = FixedPanel.Panel1;
            this.splitContainer16.IsSplitterFixed = true;
            this.splitContainer16.Size = new Size(474, 98);
            this.splitContainer16.SplitterDistance = 25;
            // labelDiskGuestFold
            this.labelDiskGuestFold.Dock = DockStyle.Right;
            this.labelDiskGuestFold.Name = "labelDiskGuestFold";
            this.labelDiskGuestFold.Text = "▲";
            this.labelDiskGuestFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelDiskGuestFold.Width = 20;
            // labelDiskGuest
            this.labelDiskGuest.Dock = DockStyle.Fill;
            this.labelDiskGuest.Name = "labelDiskGuest";
            this.labelDiskGuest.Text = "ディスク";
            this.labelDiskGuest.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer15
            this.splitContainer15.Dock = DockStyle.Fill;
            this.splitContainer15.Name = "splitContainer15";
            this.splitContainer15.Orientation = Orientation.Horizontal;
            this.splitContainer15.Panel1.Controls.Add(this.labelStrageGuest);
            this.splitContainer15.Panel1.Controls.Add(this.labelStrageGuestFold);
            this.splitContainer15.Panel2.Controls.Add(this.datagridviewStrageGuest);
            this.splitContainer15.FixedPanel = FixedPanel.Panel1;
            this.splitContainer15.IsSplitterFixed = true;
            this.splitContainer15.Size = new Size(474, 98);
            this.splitContainer15.SplitterDistance = 25;
            // labelStrageGuestFold
            this.labelStrageGuestFold.Dock = DockStyle.Right;
            this.labelStrageGuestFold.Name = "labelStrageGuestFold";
            this.labelStrageGuestFold.Text = "▲";
            this.labelStrageGuestFold.TextAlign = ContentAlignment.MiddleLeft;
            this.labelStrageGuestFold.Width = 20;
            // labelStrageGuest
            this.labelStrageGuest.Dock = DockStyle.Fill;
            this.labelStrageGuest.Name = "labelStrageGuest";
            this.labelStrageGuest.Text = "ストレージ";
            this.labelStrageGuest.TextAlign = ContentAlignment.MiddleLeft;
            // tableLayoutGuestTable
            this.tableLayoutGuestTable.ColumnCount = 1;
            this.tableLayoutGuestTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutGuestTable.Controls.Add(this.splitContainer19, 0, 0);
            this.tableLayoutGuestTable.Controls.Add(this.splitContainer18, 0, 1);
            this.tableLayoutGuestTable.Controls.Add(this.splitContainer17, 0, 2);
            this.tableLayoutGuestTable.Controls.Add(this.splitContainer16, 0, 3);
            this.tableLayoutGuestTable.Controls.Add(this.splitContainer15, 0, 4);
            this.tableLayoutGuestTable.Dock = DockStyle.Fill;
            this.tableLayoutGuestTable.Name = "tableLayoutGuestTable";
            this.tableLayoutGuestTable.RowCount = 5;
            this.tableLayoutGuestTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestTable.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            // tableLayoutGuestChart
            this.tableLayoutGuestChart.ColumnCount = 1;
            this.tableLayoutGuestChart.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutGuestChart.Controls.Add(this.chartCpuGuest, 0, 0);
            this.tableLayoutGuestChart.Controls.Add(this.chartMemoryGuest, 0, 1);
            this.tableLayoutGuestChart.Controls.Add(this.chartNetworkGuest, 0, 2);
            this.tableLayoutGuestChart.Controls.Add(this.chartDiskGuest, 0, 3);
            this.tableLayoutGuestChart.Controls.Add(this.chartStrageGuest, 0, 4);
            this.tableLayoutGuestChart.Dock = DockStyle.Fill;
            this.tableLayoutGuestChart.Name = "tableLayoutGuestChart";
            this.tableLayoutGuestChart.RowCount = 5;
            this.tableLayoutGuestChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutGuestChart.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            // chartCpuGuest
            this.chartCpuGuest.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartCpuGuest.Dock = DockStyle.Fill;
            this.chartCpuGuest.Name = "chartCpuGuest";
            // chartMemoryGuest
            this.chartMemoryGuest.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartMemoryGuest.Dock = DockStyle.Fill;
            this.chartMemoryGuest.Name = "chartMemoryGuest";
            // chartNetworkGuest
            this.chartNetworkGuest.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartNetworkGuest.Dock = DockStyle.Fill;
            this.chartNetworkGuest.Name = "chartNetworkGuest";
            // chartDiskGuest
            this.chartDiskGuest.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartDiskGuest.Dock = DockStyle.Fill;
            this.chartDiskGuest.Name = "chartDiskGuest";
            // chartStrageGuest
            this.chartStrageGuest.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartStrageGuest.Dock = DockStyle.Fill;
            this.chartStrageGuest.Name = "chartStrageGuest";
            // splitContainer11
            this.splitContainer11.Dock = DockStyle.Fill;
            this.splitContainer11.Name = "splitContainer11";
            this.splitContainer11.Orientation = Orientation.Horizontal;
            this.splitContainer11.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer11.Panel2.Controls.Add(this.tableLayoutPerformance);
            this.splitContainer11.FixedPanel = FixedPanel.Panel1;
            this.splitContainer11.IsSplitterFixed = true;
            this.splitContainer11.Size = new Size(868, 686);
            this.splitContainer11.SplitterDistance = 40;
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.trackBarScale);
            this.splitContainer1.Panel2.Controls.Add(this.textBoxPerformanceScaleEnd);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.textBoxPerformanceScaleBegin);
            this.splitContainer1.Size = new Size(868, 40);
            this.splitContainer1.SplitterDistance = 480;
            // trackBarScale
            this.trackBarScale.Dock = DockStyle.Fill;
            this.trackBarScale.LargeChange = 1;
            this.trackBarScale.Maximum = 30;
            this.trackBarScale.Name = "trackBarScale";
            // textBoxPerformanceScaleBegin
            this.textBoxPerformanceScaleBegin.Location = new Point(8, 8);
            this.textBoxPerformanceScaleBegin.Name = "textBoxPerformanceScaleBegin";
            this.textBoxPerformanceScaleBegin.ReadOnly = true;
            this.textBoxPerformanceScaleBegin.Size = new Size(110, 19);
            // textBoxPerformanceScaleEnd
            this.textBoxPerformanceScaleEnd.Location = new Point(148, 8);
            this.textBoxPerformanceScaleEnd.Name = "textBoxPerformanceScaleEnd";
            this.textBoxPerformanceScaleEnd.ReadOnly = true;
            this.textBoxPerformanceScaleEnd.Size = new Size(110, 19);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(124, 11);
            this.label1.Name = "label1";
            this.label1.Text = "～";
            // tableLayoutPerformance
            this.tableLayoutPerformance.ColumnCount = 2;
            this.tableLayoutPerformance.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPerformance.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPerformance.Controls.Add(this.splitContainerPerformance0, 0, 0);
            this.tableLayoutPerformance.Controls.Add(this.splitContainerPerformance1, 1, 0);
            this.tableLayoutPerformance.Controls.Add(this.splitContainerPerformance2, 0, 1);
            this.tableLayoutPerformance.Controls.Add(this.splitContainerPerformance3, 1, 1);
            this.tableLayoutPerformance.Dock = DockStyle.Fill;
            this.tableLayoutPerformance.Name = "tableLayoutPerformance";
            this.tableLayoutPerformance.RowCount = 2;
            this.tableLayoutPerformance.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPerformance.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            // splitContainerPerformance0
            this.splitContainerPerformance0.Dock = DockStyle.Fill;
            this.splitContainerPerformance0.Name = "splitContainerPerformance0";
            this.splitContainerPerformance0.Orientation = Orientation.Horizontal;
            this.splitContainerPerformance0.Panel1.Controls.Add(this.toolStripPerformanceMenu0);
            this.splitContainerPerformance0.Panel2.Controls.Add(this.splitContainer21);
            this.splitContainerPerformance0.FixedPanel = FixedPanel.Panel1;
            this.splitContainerPerformance0.IsSplitterFixed = true;
            this.splitContainerPerformance0.Size = new Size(428, 316);
            this.splitContainerPerformance0.SplitterDistance = 25;
            // toolStripPerformanceMenu0
            this.toolStripPerformanceMenu0.Dock = DockStyle.Fill;
            this.toolStripPerformanceMenu0.Items.AddRange(new ToolStripItem[] {
            this.toolStripComboBoxChartKind0,
            this.toolStripSeparator1,
            this.toolStripButtonRegistCounter0,
            this.toolStripButtonCsvOut0,
            this.toolStripSeparator2,
            this.toolStripButton3D0});
            this.toolStripPerformanceMenu0.Name = "toolStripPerformanceMenu0";
            // toolStripComboBoxChartKind0
            this.toolStripComboBoxChartKind0.Name = "toolStripComboBoxChartKind0";
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // toolStripButtonRegistCounter0
            this.toolStripButtonRegistCounter0.Name = "toolStripButtonRegistCounter0";
            // toolStripButtonCsvOut0
            this.toolStripButtonCsvOut0.Name = "toolStripButtonCsvOut0";
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // toolStripButton3D0
            this.toolStripButton3D0.Name = "toolStripButton3D0";
            this.toolStripComboBoxChartKind0.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripButtonRegistCounter0.Text = "カウンター登録";
            this.toolStripButtonCsvOut0.Text = "CSV出力";
            this.toolStripButton3D0.CheckOnClick = true;
            this.toolStripButton3D0.Text = "3D";
            // splitContainer21
            this.splitContainer21.Dock = DockStyle.Fill;
            this.splitContainer21.Name = "splitContainer21";
            this.splitContainer21.Orientation = Orientation.Horizontal;
            this.splitContainer21.Panel1.Controls.Add(this.chartPerformance0);
            this.splitContainer21.Panel2.Controls.Add(this.dataGridViewPerformance0);
            this.splitContainer21.Size = new Size(428, 287);
            this.splitContainer21.SplitterDistance = 150;
            // chartPerformance0
            this.chartPerformance0.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartPerformance0.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.chartPerformance0.Dock = DockStyle.Fill;
            this.chartPerformance0.Name = "chartPerformance0";
            // splitContainerPerformance1
            this.splitContainerPerformance1.Dock = DockStyle.Fill;
            this.splitContainerPerformance1.Name = "splitContainerPerformance1";
            this.splitContainerPerformance1.Orientation = Orientation.Horizontal;
            this.splitContainerPerformance1.Panel1.Controls.Add(this.toolStripPerformanceMenu1);
            this.splitContainerPerformance1.Panel2.Controls.Add(this.splitContainer22);
            this.splitContainerPerformance1.FixedPanel = FixedPanel.Panel1;
            this.splitContainerPerformance1.IsSplitterFixed = true;
            this.splitContainerPerformance1.Size = new Size(428, 316);
            this.splitContainerPerformance1.SplitterDistance = 25;
            // toolStripPerformanceMenu1
            this.toolStripPerformanceMenu1.Dock = DockStyle.Fill;
            this.toolStripPerformanceMenu1.Items.AddRange(new ToolStripItem[] {
            this.toolStripComboBoxChartKind1,
            this.toolStripSeparator3,
            this.toolStripButtonRegistCounter1,
            this.toolStripButtonCsvOut1,
            this.toolStripSeparator4,
            this.toolStripButton3D1});
            this.toolStripPerformanceMenu1.Name = "toolStripPerformanceMenu1";
            // toolStripComboBoxChartKind1
            this.toolStripComboBoxChartKind1.Name = "toolStripComboBoxChartKind1";
            // toolStripSeparator3
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // toolStripButtonRegistCounter1
            this.toolStripButtonRegistCounter1.Name = "toolStripButtonRegistCounter1";
            // toolStripButtonCsvOut1
            this.toolStripButtonCsvOut1.Name = "toolStripButtonCsvOut1";
            // toolStripSeparator4
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // toolStripButton3D1
            this.toolStripButton3D1.Name = "toolStripButton3D1";
            this.toolStripComboBoxChartKind1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripButtonRegistCounter1.Text = "カウンター登録";
            this.toolStripButtonCsvOut1.Text = "CSV出力";
            this.toolStripButton3D1.CheckOnClick = true;
            this.toolStripButton3D1.Text = "3D";
            // splitContainer22
            this.splitContainer22.Dock = DockStyle.Fill;
            this.splitContainer22.Name = "splitContainer22";
            this.splitContainer22.Orientation = Orientation.Horizontal;
            this.splitContainer22.Panel1.Controls.Add(this.chartPerformance1);
            this.splitContainer22.Panel2.Controls.Add(this.dataGridViewPerformance1);
            this.splitContainer22.Size = new Size(428, 287);
            this.splitContainer22.SplitterDistance = 150;
            // chartPerformance1
            this.chartPerformance1.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartPerformance1.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.chartPerformance1.Dock = DockStyle.Fill;
            this.chartPerformance1.Name = "chartPerformance1";
            // splitContainerPerformance2
            this.splitContainerPerformance2.Dock = DockStyle.Fill;
            this.splitContainerPerformance2.Name = "splitContainerPerformance2";
            this.splitContainerPerformance2.Orientation = Orientation.Horizontal;
            this.splitContainerPerformance2.Panel1.Controls.Add(this.toolStripPerformanceMenu2);
            this.splitContainerPerformance2.Panel2.Controls.Add(this.splitContainer23);
            this.splitContainerPerformance2.FixedPanel = FixedPanel.Panel1;
            this.splitContainerPerformance2.IsSplitterFixed = true;
            this.splitContainerPerformance2.Size = new Size(428, 316);
            this.splitContainerPerformance2.SplitterDistance = 25;
            // toolStripPerformanceMenu2
            this.toolStripPerformanceMenu2.Dock = DockStyle.Fill;
            this.toolStripPerformanceMenu2.Items.AddRange(new ToolStripItem[] {
            this.toolStripComboBoxChartKind2,
            this.toolStripSeparator5,
            this.toolStripButtonRegistCounter2,
            this.toolStripButtonCsvOut2,
            this.toolStripSeparator6,
            this.toolStripButton3D2});
            this.toolStripPerformanceMenu2.Name = "toolStripPerformanceMenu2";
            // toolStripComboBoxChartKind2
            this.toolStripComboBoxChartKind2.Name = "toolStripComboBoxChartKind2";
            // toolStripSeparator5
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // toolStripButtonRegistCounter2
            this.toolStripButtonRegistCounter2.Name = "toolStripButtonRegistCounter2";
            // toolStripButtonCsvOut2
            this.toolStripButtonCsvOut2.Name = "toolStripButtonCsvOut2";
            // toolStripSeparator6
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // toolStripButton3D2
            this.toolStripButton3D2.Name = "toolStripButton3D2";
            this.toolStripComboBoxChartKind2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripButtonRegistCounter2.Text = "カウンター登録";
            this.toolStripButtonCsvOut2.Text = "CSV出力";
            this.toolStripButton3D2.CheckOnClick = true;
            this.toolStripButton3D2.Text = "3D";
            // splitContainer23
            this.splitContainer23.Dock = DockStyle.Fill;
            this.splitContainer23.Name = "splitContainer23";
            this.splitContainer23.Orientation = Orientation.Horizontal;
            this.splitContainer23.Panel1.Controls.Add(this.chartPerformance2);
            this.splitContainer23.Panel2.Controls.Add(this.dataGridViewPerformance2);
            this.splitContainer23.Size = new Size(428, 287);
            this.splitContainer23.SplitterDistance = 150;
            // chartPerformance2
            this.chartPerformance2.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartPerformance2.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.chartPerformance2.Dock = DockStyle.Fill;
            this.chartPerformance2.Name = "chartPerformance2";
            // splitContainerPerformance3
            this.splitContainerPerformance3.Dock = DockStyle.Fill;
            this.splitContainerPerformance3.Name = "splitContainerPerformance3";
            this.splitContainerPerformance3.Orientation = Orientation.Horizontal;
            this.splitContainerPerformance3.Panel1.Controls.Add(this.toolStripPerformanceMenu3);
            this.splitContainerPerformance3.Panel2.Controls.Add(this.splitContainer24);
            this.splitContainerPerformance3.FixedPanel = FixedPanel.Panel1;
            this.splitContainerPerformance3.IsSplitterFixed = true;
            this.splitContainerPerformance3.Size = new Size(428, 316);
            this.splitContainerPerformance3.SplitterDistance = 25;
            // toolStripPerformanceMenu3
            this.toolStripPerformanceMenu3.Dock = DockStyle.Fill;
            this.toolStripPerformanceMenu3.Items.AddRange(new ToolStripItem[] {
            this.toolStripComboBoxChartKind3,
            this.toolStripSeparator7,
            this.toolStripButtonRegistCounter3,
            this.toolStripButtonCsvOut3,
            this.toolStripSeparator8,
            this.toolStripButton3D3});
            this.toolStripPerformanceMenu3.Name = "toolStripPerformanceMenu3";
            // toolStripComboBoxChartKind3
            this.toolStripComboBoxChartKind3.Name = "toolStripComboBoxChartKind3";
            // toolStripSeparator7
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // toolStripButtonRegistCounter3
            this.toolStripButtonRegistCounter3.Name = "toolStripButtonRegistCounter3";
            // toolStripButtonCsvOut3
            this.toolStripButtonCsvOut3.Name = "toolStripButtonCsvOut3";
            // toolStripSeparator8
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // toolStripButton3D3
            this.toolStripButton3D3.Name = "toolStripButton3D3";
            this.toolStripComboBoxChartKind3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripButtonRegistCounter3.Text = "カウンター登録";
            this.toolStripButtonCsvOut3.Text = "CSV出力";
            this.toolStripButton3D3.CheckOnClick = true;
            this.toolStripButton3D3.Text = "3D";
            // splitContainer24
            this.splitContainer24.Dock = DockStyle.Fill;
            this.splitContainer24.Name = "splitContainer24";
            this.splitContainer24.Orientation = Orientation.Horizontal;
            this.splitContainer24.Panel1.Controls.Add(this.chartPerformance3);
            this.splitContainer24.Panel2.Controls.Add(this.dataGridViewPerformance3);
            this.splitContainer24.Size = new Size(428, 287);
            this.splitContainer24.SplitterDistance = 150;
            // chartPerformance3
            this.chartPerformance3.ChartAreas.Add(new ChartArea("ChartArea1"));
            this.chartPerformance3.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.chartPerformance3.Dock = DockStyle.Fill;
            this.chartPerformance3.Name = "chartPerformance3";
            // splitContainer20
            this.splitContainer20.Dock = DockStyle.Fill;
            this.splitContainer20.Name = "splitContainer20";
            this.splitContainer20.Orientation = Orientation.Horizontal;
            this.splitContainer20.Panel1.Controls.Add(this.listviewHardWareState);
            this.splitContainer20.Panel2.Controls.Add(this.dataGridViewHardWareLog);
            this.splitContainer20.Size = new Size(868, 686);
            this.splitContainer20.SplitterDistance = 300;
            // listviewHardWareState
            this.listviewHardWareState.Columns.AddRange(new ColumnHeader[] {
            this.columnheaderName,
            this.columnheaderStatus,
            this.columnheaderValue});
            this.listviewHardWareState.Dock = DockStyle.Fill;
            this.listviewHardWareState.FullRowSelect = true;
            this.listviewHardWareState.Name = "listviewHardWareState";
            this.listviewHardWareState.SmallImageList = this.imageList;
            this.listviewHardWareState.View = View.Details;
            // columnheaderName
            this.columnheaderName.Text = "センサー";
            this.columnheaderName.Width = 250;
            // columnheaderStatus
            this.columnheaderStatus.Text = "状態";
            this.columnheaderStatus.Width = 100;
            // columnheaderValue
            this.columnheaderValue.Text = "現在値";
            this.columnheaderValue.Width = 200;
            // datagridviewSummaryHost
            this.datagridviewSummaryHost.AllowUserToAddRows = false;
            this.datagridviewSummaryHost.AllowUserToDeleteRows = false;
            this.datagridviewSummaryHost.Columns.AddRange(new DataGridViewColumn[] {
            this.columnItemName,
            this.columnItemValue});
            this.datagridviewSummaryHost.Dock = DockStyle.Fill;
            this.datagridviewSummaryHost.MultiSelect = false;
            this.datagridviewSummaryHost.Name = "datagridviewSummaryHost";
            this.datagridviewSummaryHost.ReadOnly = true;
            this.datagridviewSummaryHost.RowHeadersVisible = false;
            this.datagridviewSummaryHost.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.columnItemName.HeaderText = "項目";
            this.columnItemValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnItemValue.HeaderText = "値";
            // datagridviewSummaryGuest
            this.datagridviewSummaryGuest.AllowUserToAddRows = false;
            this.datagridviewSummaryGuest.AllowUserToDeleteRows = false;
            this.datagridviewSummaryGuest.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.datagridviewSummaryGuest.Dock = DockStyle.Fill;
            this.datagridviewSummaryGuest.MultiSelect = false;
            this.datagridviewSummaryGuest.Name = "datagridviewSummaryGuest";
            this.datagridviewSummaryGuest.ReadOnly = true;
            this.datagridviewSummaryGuest.RowHeadersVisible = false;
            this.datagridviewSummaryGuest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTextBoxColumn1.HeaderText = "項目";
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "値";
            // dataGridViewHardWareLog
            this.dataGridViewHardWareLog.AllowUserToAddRows = false;
            this.dataGridViewHardWareLog.AllowUserToDeleteRows = false;
            this.dataGridViewHardWareLog.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            this.dataGridViewHardWareLog.Dock = DockStyle.Fill;
            this.dataGridViewHardWareLog.MultiSelect = false;
            this.dataGridViewHardWareLog.Name = "dataGridViewHardWareLog";
            this.dataGridViewHardWareLog.ReadOnly = true;
            this.dataGridViewHardWareLog.RowHeadersVisible = false;
            this.dataGridViewHardWareLog.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Column1.HeaderText = "日時";
            this.Column2.HeaderText = "グループ";
            this.Column3.HeaderText = "センサー";
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.HeaderText = "メッセージ";
            // datagridviewStrageHost
            this.datagridviewStrageHost.AllowUserToAddRows = false;
            this.datagridviewStrageHost.AllowUserToDeleteRows = false;
            this.datagridviewStrageHost.Columns.AddRange(new DataGridViewColumn[] {
            this.columnDataStoreCheck,
            this.columnDataStoreTarget,
            this.columnDataStoreUsedPercent,
            this.columnDataStoreCapacity,
            this.columnDataStoreFreeSpace,
            this.Column15});
            this.datagridviewStrageHost.Dock = DockStyle.Fill;
            this.datagridviewStrageHost.MultiSelect = false;
            this.datagridviewStrageHost.Name = "datagridviewStrageHost";
            this.datagridviewStrageHost.RowHeadersVisible = false;
            this.datagridviewStrageHost.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.columnDataStoreCheck.FalseValue = "false";
            this.columnDataStoreCheck.TrueValue = "true";
            this.columnDataStoreCheck.Width = 24;
            this.columnDataStoreCheck.HeaderText = "";
            this.columnDataStoreTarget.ReadOnly = true;
            this.columnDataStoreTarget.HeaderText = "データストア";
            this.columnDataStoreUsedPercent.ReadOnly = true;
            this.columnDataStoreUsedPercent.HeaderText = "使用率";
            this.columnDataStoreCapacity.ReadOnly = true;
            this.columnDataStoreCapacity.HeaderText = "容量";
            this.columnDataStoreFreeSpace.ReadOnly = true;
            this.columnDataStoreFreeSpace.HeaderText = "空き容量";
            this.Column15.ReadOnly = true;
            this.Column15.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column15.HeaderText = "";
            // datagridviewDiskHost
            this.datagridviewDiskHost.AllowUserToAddRows = false;
            this.datagridviewDiskHost.AllowUserToDeleteRows = false;
            this.datagridviewDiskHost.Columns.AddRange(new DataGridViewColumn[] {
            this.columnDiskCheck,
            this.columnDiskTarget,
            this.columnDiskReadRate,
            this.columnDiskWriteRate,
            this.columnDiskUsage,
            this.Column14});
            this.datagridviewDiskHost.Dock = DockStyle.Fill;
            this.datagridviewDiskHost.MultiSelect = false;
            this.datagridviewDiskHost.Name = "datagridviewDiskHost";
            this.datagridviewDiskHost.RowHeadersVisible = false;
            this.datagridviewDiskHost.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.columnDiskCheck.FalseValue = "false";
            this.columnDiskCheck.TrueValue = "true";
            this.columnDiskCheck.Width = 24;
            this.columnDiskCheck.HeaderText = "";
            this.columnDiskTarget.ReadOnly = true;
            this.columnDiskTarget.HeaderText = "ターゲット";
            this.columnDiskReadRate.ReadOnly = true;
            this.columnDiskReadRate.HeaderText = "読み込み";
            this.columnDiskWriteRate.ReadOnly = true;
            this.columnDiskWriteRate.HeaderText = "書き込み";
            this.columnDiskUsage.ReadOnly = true;
            this.columnDiskUsage.HeaderText = "使用量";
            this.Column14.ReadOnly = true;
            this.Column14.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column14.HeaderText = "";
            // datagridviewNetworkHost
            this.datagridviewNetworkHost.AllowUserToAddRows = false;
            this.datagridviewNetworkHost.AllowUserToDeleteRows = false;
            this.datagridviewNetworkHost.Columns.AddRange(new DataGridViewColumn[] {
            this.columnNetworkCheck,
            this.columnNetworkTarget,
            this.columnNetworkRecvRate,
            this.columnNetworkTransRate,
            this.columnNetworkUsage,
            this.Column13});
            this.datagridviewNetworkHost.Dock = DockStyle.Fill;
            this.datagridviewNetworkHost.MultiSelect = false;
            this.datagridviewNetworkHost.Name = "datagridviewNetworkHost";
            this.datagridviewNetworkHost.RowHeadersVisible = false;
            this.datagridviewNetworkHost.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.columnNetworkCheck.FalseValue = "false";
            this.columnNetworkCheck.TrueValue = "true";
            this.columnNetworkCheck.Width = 24;
            this.columnNetworkCheck.HeaderText = "";
            this.columnNetworkTarget.ReadOnly = true;
            this.columnNetworkTarget.HeaderText = "ターゲット";
            this.columnNetworkRecvRate.ReadOnly = true;
            this.columnNetworkRecvRate.HeaderText = "受信";
            this.columnNetworkTransRate.ReadOnly = true;
            this.columnNetworkTransRate.HeaderText = "送信";
            this.columnNetworkUsage.ReadOnly = true;
            this.columnNetworkUsage.HeaderText = "使用量";
            this.Column13.ReadOnly = true;
            this.Column13.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column13.HeaderText = "";
            // datagridviewMemoryHost
            this.datagridviewMemoryHost.AllowUserToAddRows = false;
            this.datagridviewMemoryHost.AllowUserToDeleteRows = false;
            this.datagridviewMemoryHost.Columns.AddRange(new DataGridViewColumn[] {
            this.columnMemoryCheck,
            this.columnMemoryTarget,
            this.columnMemoryUsage,
            this.Column10,
            this.columnMemoryConsumed,
            this.columnMemoryShared,
            this.columnMemoryBalloon,
            this.columnMemorySwap,
            this.columnMemoryCompression,
            this.columnMemoryActive,
            this.Column12});
            this.datagridviewMemoryHost.Dock = DockStyle.Fill;
            this.datagridviewMemoryHost.MultiSelect = false;
            this.datagridviewMemoryHost.Name = "datagridviewMemoryHost";
            this.datagridviewMemoryHost.RowHeadersVisible = false;
            this.datagridviewMemoryHost.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.columnMemoryCheck.FalseValue = "false";
            this.columnMemoryCheck.TrueValue = "true";
            this.columnMemoryCheck.Width = 24;
            this.columnMemoryCheck.HeaderText = "";
            this.columnMemoryTarget.ReadOnly = true;
            this.columnMemoryTarget.HeaderText = "ターゲット";
            this.columnMemoryUsage.ReadOnly = true;
            this.columnMemoryUsage.HeaderText = "使用率";
            this.Column10.ReadOnly = true;
            this.Column10.HeaderText = "割り当て";
            this.columnMemoryConsumed.ReadOnly = true;
            this.columnMemoryConsumed.HeaderText = "消費";
            this.columnMemoryShared.ReadOnly = true;
            this.columnMemoryShared.HeaderText = "共有";
            this.columnMemoryBalloon.ReadOnly = true;
            this.columnMemoryBalloon.HeaderText = "バルーン";
            this.columnMemorySwap.ReadOnly = true;
            this.columnMemorySwap.HeaderText = "スワップ";
            this.columnMemoryCompression.ReadOnly = true;
            this.columnMemoryCompression.HeaderText = "圧縮";
            this.columnMemoryActive.ReadOnly = true;
            this.columnMemoryActive.HeaderText = "アクティブ";
            this.Column12.ReadOnly = true;
            this.Column12.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column12.HeaderText = "";
            // datagridviewCpuHost
            this.datagridviewCpuHost.AllowUserToAddRows = false;
            this.datagridviewCpuHost.AllowUserToDeleteRows = false;
            this.datagridviewCpuHost.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn6,
            this.dataGridViewTextBoxColumn20,
            this.dataGridViewTextBoxColumn21,
            this.dataGridViewTextBoxColumn24,
            this.Column11});
            this.datagridviewCpuHost.Dock = DockStyle.Fill;
            this.datagridviewCpuHost.MultiSelect = false;
            this.datagridviewCpuHost.Name = "datagridviewCpuHost";
            this.datagridviewCpuHost.RowHeadersVisible = false;
            this.datagridviewCpuHost.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCheckBoxColumn6.FalseValue = "false";
            this.dataGridViewCheckBoxColumn6.TrueValue = "true";
            this.dataGridViewCheckBoxColumn6.Width = 24;
            this.dataGridViewCheckBoxColumn6.HeaderText = "";
            this.dataGridViewTextBoxColumn20.ReadOnly = true;
            this.dataGridViewTextBoxColumn20.HeaderText = "ターゲット";
            this.dataGridViewTextBoxColumn21.ReadOnly = true;
            this.dataGridViewTextBoxColumn21.HeaderText = "使用率";
            this.dataGridViewTextBoxColumn24.ReadOnly = true;
            this.dataGridViewTextBoxColumn24.HeaderText = "使用量";
            this.Column11.ReadOnly = true;
            this.Column11.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column11.HeaderText = "";
            // datagridviewStrageGuest
            this.datagridviewStrageGuest.AllowUserToAddRows = false;
            this.datagridviewStrageGuest.AllowUserToDeleteRows = false;
            this.datagridviewStrageGuest.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn38,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.Column20});
            this.datagridviewStrageGuest.Dock = DockStyle.Fill;
            this.datagridviewStrageGuest.MultiSelect = false;
            this.datagridviewStrageGuest.Name = "datagridviewStrageGuest";
            this.datagridviewStrageGuest.RowHeadersVisible = false;
            this.datagridviewStrageGuest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCheckBoxColumn1.FalseValue = "false";
            this.dataGridViewCheckBoxColumn1.TrueValue = "true";
            this.dataGridViewCheckBoxColumn1.Width = 24;
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.HeaderText = "データストア";
            this.dataGridViewTextBoxColumn38.ReadOnly = true;
            this.dataGridViewTextBoxColumn38.HeaderText = "使用率";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.HeaderText = "容量";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.HeaderText = "空き容量";
            this.Column20.ReadOnly = true;
            this.Column20.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column20.HeaderText = "";
            // datagridviewDiskGuest
            this.datagridviewDiskGuest.AllowUserToAddRows = false;
            this.datagridviewDiskGuest.AllowUserToDeleteRows = false;
            this.datagridviewDiskGuest.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn3,
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10,
            this.dataGridViewTextBoxColumn11,
            this.Column19});
            this.datagridviewDiskGuest.Dock = DockStyle.Fill;
            this.datagridviewDiskGuest.MultiSelect = false;
            this.datagridviewDiskGuest.Name = "datagridviewDiskGuest";
            this.datagridviewDiskGuest.RowHeadersVisible = false;
            this.datagridviewDiskGuest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCheckBoxColumn3.FalseValue = "false";
            this.dataGridViewCheckBoxColumn3.TrueValue = "true";
            this.dataGridViewCheckBoxColumn3.Width = 24;
            this.dataGridViewCheckBoxColumn3.HeaderText = "";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.HeaderText = "インスタンス";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.HeaderText = "値";
            this.Column19.ReadOnly = true;
            this.Column19.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column19.HeaderText = "";
            // datagridviewNetworkGuest
            this.datagridviewNetworkGuest.AllowUserToAddRows = false;
            this.datagridviewNetworkGuest.AllowUserToDeleteRows = false;
            this.datagridviewNetworkGuest.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn2,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8,
            this.Column18});
            this.datagridviewNetworkGuest.Dock = DockStyle.Fill;
            this.datagridviewNetworkGuest.MultiSelect = false;
            this.datagridviewNetworkGuest.Name = "datagridviewNetworkGuest";
            this.datagridviewNetworkGuest.RowHeadersVisible = false;
            this.datagridviewNetworkGuest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCheckBoxColumn2.FalseValue = "false";
            this.dataGridViewCheckBoxColumn2.TrueValue = "true";
            this.dataGridViewCheckBoxColumn2.Width = 24;
            this.dataGridViewCheckBoxColumn2.HeaderText = "";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.HeaderText = "インスタンス";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.HeaderText = "値";
            this.Column18.ReadOnly = true;
            this.Column18.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column18.HeaderText = "";
            // datagridviewMemoryGuest
            this.datagridviewMemoryGuest.AllowUserToAddRows = false;
            this.datagridviewMemoryGuest.AllowUserToDeleteRows = false;
            this.datagridviewMemoryGuest.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn4,
            this.dataGridViewTextBoxColumn14,
            this.dataGridViewTextBoxColumn15,
            this.dataGridViewTextBoxColumn16,
            this.Column17});
            this.datagridviewMemoryGuest.Dock = DockStyle.Fill;
            this.datagridviewMemoryGuest.MultiSelect = false;
            this.datagridviewMemoryGuest.Name = "datagridviewMemoryGuest";
            this.datagridviewMemoryGuest.RowHeadersVisible = false;
            this.datagridviewMemoryGuest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCheckBoxColumn4.FalseValue = "false";
            this.dataGridViewCheckBoxColumn4.TrueValue = "true";
            this.dataGridViewCheckBoxColumn4.Width = 24;
            this.dataGridViewCheckBoxColumn4.HeaderText = "";
            this.dataGridViewTextBoxColumn14.ReadOnly = true;
            this.dataGridViewTextBoxColumn14.HeaderText = "インスタンス";
            this.dataGridViewTextBoxColumn15.ReadOnly = true;
            this.dataGridViewTextBoxColumn15.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn16.ReadOnly = true;
            this.dataGridViewTextBoxColumn16.HeaderText = "値";
            this.Column17.ReadOnly = true;
            this.Column17.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column17.HeaderText = "";
            // datagridviewCpuGuest
            this.datagridviewCpuGuest.AllowUserToAddRows = false;
            this.datagridviewCpuGuest.AllowUserToDeleteRows = false;
            this.datagridviewCpuGuest.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn5,
            this.dataGridViewTextBoxColumn19,
            this.dataGridViewTextBoxColumn23,
            this.dataGridViewTextBoxColumn22,
            this.Column16});
            this.datagridviewCpuGuest.Dock = DockStyle.Fill;
            this.datagridviewCpuGuest.MultiSelect = false;
            this.datagridviewCpuGuest.Name = "datagridviewCpuGuest";
            this.datagridviewCpuGuest.RowHeadersVisible = false;
            this.datagridviewCpuGuest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCheckBoxColumn5.FalseValue = "false";
            this.dataGridViewCheckBoxColumn5.TrueValue = "true";
            this.dataGridViewCheckBoxColumn5.Width = 24;
            this.dataGridViewCheckBoxColumn5.HeaderText = "";
            this.dataGridViewTextBoxColumn19.ReadOnly = true;
            this.dataGridViewTextBoxColumn19.HeaderText = "ターゲット";
            this.dataGridViewTextBoxColumn23.ReadOnly = true;
            this.dataGridViewTextBoxColumn23.HeaderText = "使用率";
            this.dataGridViewTextBoxColumn22.ReadOnly = true;
            this.dataGridViewTextBoxColumn22.HeaderText = "使用量";
            this.Column16.ReadOnly = true;
            this.Column16.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column16.HeaderText = "";
            // dataGridViewPerformance0
            this.dataGridViewPerformance0.AllowUserToAddRows = false;
            this.dataGridViewPerformance0.AllowUserToDeleteRows = false;
            this.dataGridViewPerformance0.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn7,
            this.dataGridViewTextBoxColumn17,
            this.dataGridViewTextBoxColumn18,
            this.dataGridViewTextBoxColumn25,
            this.Column6,
            this.Column5,
            this.Column25,
            this.Column26,
            this.Column27,
            this.Column21});
            this.dataGridViewPerformance0.Dock = DockStyle.Fill;
            this.dataGridViewPerformance0.MultiSelect = false;
            this.dataGridViewPerformance0.Name = "dataGridViewPerformance0";
            this.dataGridViewPerformance0.RowHeadersVisible = false;
            this.dataGridViewPerformance0.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPerformance0.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.dataGridViewCheckBoxColumn7.FalseValue = "false";
            this.dataGridViewCheckBoxColumn7.TrueValue = "true";
            this.dataGridViewCheckBoxColumn7.Width = 24;
            this.dataGridViewCheckBoxColumn7.HeaderText = "";
            this.dataGridViewTextBoxColumn17.ReadOnly = true;
            this.dataGridViewTextBoxColumn17.HeaderText = "グループ";
            this.dataGridViewTextBoxColumn18.ReadOnly = true;
            this.dataGridViewTextBoxColumn18.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn25.ReadOnly = true;
            this.dataGridViewTextBoxColumn25.HeaderText = "インスタンス";
            this.Column6.ReadOnly = true;
            this.Column6.HeaderText = "単位";
            this.Column5.ReadOnly = true;
            this.Column5.HeaderText = "現在値";
            this.Column25.ReadOnly = true;
            this.Column25.HeaderText = "最大";
            this.Column26.ReadOnly = true;
            this.Column26.HeaderText = "最小";
            this.Column27.ReadOnly = true;
            this.Column27.HeaderText = "平均";
            this.Column21.ReadOnly = true;
            this.Column21.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column21.HeaderText = "";
            // dataGridViewPerformance1
            this.dataGridViewPerformance1.AllowUserToAddRows = false;
            this.dataGridViewPerformance1.AllowUserToDeleteRows = false;
            this.dataGridViewPerformance1.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn8,
            this.dataGridViewTextBoxColumn26,
            this.dataGridViewTextBoxColumn27,
            this.dataGridViewTextBoxColumn28,
            this.Column7,
            this.dataGridViewTextBoxColumn29,
            this.Column28,
            this.Column29,
            this.Column30,
            this.Column23});
            this.dataGridViewPerformance1.Dock = DockStyle.Fill;
            this.dataGridViewPerformance1.MultiSelect = false;
            this.dataGridViewPerformance1.Name = "dataGridViewPerformance1";
            this.dataGridViewPerformance1.RowHeadersVisible = false;
            this.dataGridViewPerformance1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPerformance1.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.dataGridViewCheckBoxColumn8.FalseValue = "false";
            this.dataGridViewCheckBoxColumn8.TrueValue = "true";
            this.dataGridViewCheckBoxColumn8.Width = 24;
            this.dataGridViewCheckBoxColumn8.HeaderText = "";
            this.dataGridViewTextBoxColumn26.ReadOnly = true;
            this.dataGridViewTextBoxColumn26.HeaderText = "グループ";
            this.dataGridViewTextBoxColumn27.ReadOnly = true;
            this.dataGridViewTextBoxColumn27.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn28.ReadOnly = true;
            this.dataGridViewTextBoxColumn28.HeaderText = "インスタンス";
            this.Column7.ReadOnly = true;
            this.Column7.HeaderText = "単位";
            this.dataGridViewTextBoxColumn29.ReadOnly = true;
            this.dataGridViewTextBoxColumn29.HeaderText = "現在値";
            this.Column28.ReadOnly = true;
            this.Column28.HeaderText = "最大";
            this.Column29.ReadOnly = true;
            this.Column29.HeaderText = "最小";
            this.Column30.ReadOnly = true;
            this.Column30.HeaderText = "平均";
            this.Column23.ReadOnly = true;
            this.Column23.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column23.HeaderText = "";
            // dataGridViewPerformance2
            this.dataGridViewPerformance2.AllowUserToAddRows = false;
            this.dataGridViewPerformance2.AllowUserToDeleteRows = false;
            this.dataGridViewPerformance2.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn9,
            this.dataGridViewTextBoxColumn30,
            this.dataGridViewTextBoxColumn31,
            this.dataGridViewTextBoxColumn32,
            this.Column8,
            this.dataGridViewTextBoxColumn33,
            this.Column31,
            this.Column32,
            this.Column33,
            this.Column22});
            this.dataGridViewPerformance2.Dock = DockStyle.Fill;
            this.dataGridViewPerformance2.MultiSelect = false;
            this.dataGridViewPerformance2.Name = "dataGridViewPerformance2";
            this.dataGridViewPerformance2.RowHeadersVisible = false;
            this.dataGridViewPerformance2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPerformance2.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.dataGridViewCheckBoxColumn9.FalseValue = "false";
            this.dataGridViewCheckBoxColumn9.TrueValue = "true";
            this.dataGridViewCheckBoxColumn9.Width = 24;
            this.dataGridViewCheckBoxColumn9.HeaderText = "";
            this.dataGridViewTextBoxColumn30.ReadOnly = true;
            this.dataGridViewTextBoxColumn30.HeaderText = "グループ";
            this.dataGridViewTextBoxColumn31.ReadOnly = true;
            this.dataGridViewTextBoxColumn31.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn32.ReadOnly = true;
            this.dataGridViewTextBoxColumn32.HeaderText = "インスタンス";
            this.Column8.ReadOnly = true;
            this.Column8.HeaderText = "単位";
            this.dataGridViewTextBoxColumn33.ReadOnly = true;
            this.dataGridViewTextBoxColumn33.HeaderText = "現在値";
            this.Column31.ReadOnly = true;
            this.Column31.HeaderText = "最大";
            this.Column32.ReadOnly = true;
            this.Column32.HeaderText = "最小";
            this.Column33.ReadOnly = true;
            this.Column33.HeaderText = "平均";
            this.Column22.ReadOnly = true;
            this.Column22.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column22.HeaderText = "";
            // dataGridViewPerformance3
            this.dataGridViewPerformance3.AllowUserToAddRows = false;
            this.dataGridViewPerformance3.AllowUserToDeleteRows = false;
            this.dataGridViewPerformance3.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn10,
            this.dataGridViewTextBoxColumn34,
            this.dataGridViewTextBoxColumn35,
            this.dataGridViewTextBoxColumn36,
            this.Column9,
            this.dataGridViewTextBoxColumn37,
            this.Column34,
            this.Column35,
            this.Column36,
            this.Column24});
            this.dataGridViewPerformance3.Dock = DockStyle.Fill;
            this.dataGridViewPerformance3.MultiSelect = false;
            this.dataGridViewPerformance3.Name = "dataGridViewPerformance3";
            this.dataGridViewPerformance3.RowHeadersVisible = false;
            this.dataGridViewPerformance3.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPerformance3.ContextMenuStrip = this.contextMenuStripRegistCounter;
            this.dataGridViewCheckBoxColumn10.FalseValue = "false";
            this.dataGridViewCheckBoxColumn10.TrueValue = "true";
            this.dataGridViewCheckBoxColumn10.Width = 24;
            this.dataGridViewCheckBoxColumn10.HeaderText = "";
            this.dataGridViewTextBoxColumn34.ReadOnly = true;
            this.dataGridViewTextBoxColumn34.HeaderText = "グループ";
            this.dataGridViewTextBoxColumn35.ReadOnly = true;
            this.dataGridViewTextBoxColumn35.HeaderText = "カウンター";
            this.dataGridViewTextBoxColumn36.ReadOnly = true;
            this.dataGridViewTextBoxColumn36.HeaderText = "インスタンス";
            this.Column9.ReadOnly = true;
            this.Column9.HeaderText = "単位";
            this.dataGridViewTextBoxColumn37.ReadOnly = true;
            this.dataGridViewTextBoxColumn37.HeaderText = "現在値";
            this.Column34.ReadOnly = true;
            this.Column34.HeaderText = "最大";
            this.Column35.ReadOnly = true;
            this.Column35.HeaderText = "最小";
            this.Column36.ReadOnly = true;
            this.Column36.HeaderText = "平均";
            this.Column24.ReadOnly = true;
            this.Column24.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column24.HeaderText = "";
            // imageList
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new Size(16, 16);
            // openFileDialog
            this.openFileDialog.DefaultExt = "xml";
            this.openFileDialog.Filter = "XMLファイル (*.xml)|*.xml|すべてのファイル (*.*)|*.*";
            // saveFileDialog
            this.saveFileDialog.DefaultExt = "xml";
            this.saveFileDialog.Filter = "XMLファイル (*.xml)|*.xml|すべてのファイル (*.*)|*.*";
            // FormMain
            this.ClientSize = new Size(1100, 760);
            this.Controls.Add(this.splitContainer9);
            this.Controls.Add(this.statusstripMain);
            this.Controls.Add(this.menustripMain);
            this.MainMenuStrip = this.menustripMain;
            this.Name = "FormMain";
            this.Text = "VMログビューア";
            // 
            // イベント
            // 
            this.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.dataGridViewPerformance0.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewPerformance0_CellValueChanged);
            this.dataGridViewPerformance0.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPerformance0_CurrentCellDirtyStateChanged);
            this.dataGridViewPerformance0.Leave += new System.EventHandler(this.dataGridViewPerformance0_Leave);
            this.dataGridViewPerformance0.SelectionChanged += new System.EventHandler(this.dataGridViewPerformance0_SelectionChanged);
            this.dataGridViewPerformance1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewPerformance1_CellValueChanged);
            this.dataGridViewPerformance1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPerformance1_CurrentCellDirtyStateChanged);
            this.dataGridViewPerformance1.Leave += new System.EventHandler(this.dataGridViewPerformance1_Leave);
            this.dataGridViewPerformance1.SelectionChanged += new System.EventHandler(this.dataGridViewPerformance1_SelectionChanged);
            this.dataGridViewPerformance2.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewPerformance2_CellValueChanged);
            this.dataGridViewPerformance2.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPerformance2_CurrentCellDirtyStateChanged);
            this.dataGridViewPerformance2.Leave += new System.EventHandler(this.dataGridViewPerformance2_Leave);
            this.dataGridViewPerformance2.SelectionChanged += new System.EventHandler(this.dataGridViewPerformance2_SelectionChanged);
            this.dataGridViewPerformance3.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewPerformance3_CellValueChanged);
            this.dataGridViewPerformance3.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPerformance3_CurrentCellDirtyStateChanged);
            this.dataGridViewPerformance3.Leave += new System.EventHandler(this.dataGridViewPerformance3_Leave);
            this.dataGridViewPerformance3.SelectionChanged += new System.EventHandler(this.dataGridViewPerformance3_SelectionChanged);
            this.datagridviewCpuGuest.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewCpuGuest_CellValueChanged);
            this.datagridviewCpuGuest.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewCpuGuest_CurrentCellDirtyStateChanged);
            this.datagridviewCpuGuest.Leave += new System.EventHandler(this.datagridviewCpuGuest_Leave);
            this.datagridviewCpuGuest.SelectionChanged += new System.EventHandler(this.datagridviewCpuGuest_SelectionChanged);
            this.datagridviewCpuHost.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewCpuHost_CellValueChanged);
            this.datagridviewCpuHost.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewCpuHost_CurrentCellDirtyStateChanged);
            this.datagridviewCpuHost.Leave += new System.EventHandler(this.datagridviewCpuHost_Leave);
            this.datagridviewCpuHost.SelectionChanged += new System.EventHandler(this.datagridviewCpuHost_SelectionChanged);
            this.datagridviewDiskGuest.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewDiskGuest_CellValueChanged);
            this.datagridviewDiskGuest.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewDiskGuest_CurrentCellDirtyStateChanged);
            this.datagridviewDiskGuest.Leave += new System.EventHandler(this.datagridviewDiskGuest_Leave);
            this.datagridviewDiskGuest.SelectionChanged += new System.EventHandler(this.datagridviewDiskGuest_SelectionChanged);
            this.datagridviewDiskHost.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewDiskHost_CellValueChanged);
            this.datagridviewDiskHost.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewDiskHost_CurrentCellDirtyStateChanged);
            this.datagridviewDiskHost.Leave += new System.EventHandler(this.datagridviewDiskHost_Leave);
            this.datagridviewDiskHost.SelectionChanged += new System.EventHandler(this.datagridviewDiskHost_SelectionChanged);
            this.datagridviewMemoryGuest.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewMemoryGuest_CellValueChanged);
            this.datagridviewMemoryGuest.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewMemoryGuest_CurrentCellDirtyStateChanged);
            this.datagridviewMemoryGuest.Leave += new System.EventHandler(this.datagridviewMemoryGuest_Leave);
            this.datagridviewMemoryGuest.SelectionChanged += new System.EventHandler(this.datagridviewMemoryGuest_SelectionChanged);
            this.datagridviewMemoryHost.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewMemoryHost_CellValueChanged);
            this.datagridviewMemoryHost.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewMemoryHost_CurrentCellDirtyStateChanged);
            this.datagridviewMemoryHost.Leave += new System.EventHandler(this.datagridviewMemoryHost_Leave);
            this.datagridviewMemoryHost.SelectionChanged += new System.EventHandler(this.datagridviewMemoryHost_SelectionChanged);
            this.datagridviewNetworkGuest.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewNetworkGuest_CellValueChanged);
            this.datagridviewNetworkGuest.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewNetworkGuest_CurrentCellDirtyStateChanged);
            this.datagridviewNetworkGuest.Leave += new System.EventHandler(this.datagridviewNetworkGuest_Leave);
            this.datagridviewNetworkGuest.SelectionChanged += new System.EventHandler(this.datagridviewNetworkGuest_SelectionChanged);
            this.datagridviewNetworkHost.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewNetworkHost_CellValueChanged);
            this.datagridviewNetworkHost.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewNetworkHost_CurrentCellDirtyStateChanged);
            this.datagridviewNetworkHost.Leave += new System.EventHandler(this.datagridviewNetworkHost_Leave);
            this.datagridviewNetworkHost.SelectionChanged += new System.EventHandler(this.datagridviewNetworkHost_SelectionChanged);
            this.datagridviewStrageGuest.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewStrageGuest_CellValueChanged);
            this.datagridviewStrageGuest.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewStrageGuest_CurrentCellDirtyStateChanged);
            this.datagridviewStrageGuest.Leave += new System.EventHandler(this.datagridviewStrageGuest_Leave);
            this.datagridviewStrageGuest.SelectionChanged += new System.EventHandler(this.datagridviewStrageGuest_SelectionChanged);
            this.datagridviewStrageHost.CellValueChanged += new DataGridViewCellEventHandler(this.datagridviewStrageHost_CellValueChanged);
            this.datagridviewStrageHost.CurrentCellDirtyStateChanged += new System.EventHandler(this.datagridviewStrageHost_CurrentCellDirtyStateChanged);
            this.datagridviewStrageHost.Leave += new System.EventHandler(this.datagridviewStrageHost_Leave);
            this.datagridviewStrageHost.SelectionChanged += new System.EventHandler(this.datagridviewStrageHost_SelectionChanged);
            this.datagridviewSummaryGuest.MouseDoubleClick += new MouseEventHandler(this.datagridviewSummaryGuest_MouseDoubleClick);
            this.datagridviewSummaryHost.MouseDoubleClick += new MouseEventHandler(this.datagridviewSummaryHost_MouseDoubleClick);
            this.labelCpuGuestFold.Click += new System.EventHandler(this.labelCpuGuestFold_Click);
            this.labelCpuGuest.Click += new System.EventHandler(this.labelCpuGuest_Click);
            this.labelCpuHostFold.Click += new System.EventHandler(this.labelCpuHostFold_Click);
            this.labelCpuHost.Click += new System.EventHandler(this.labelCpuHost_Click);
            this.labelDiskGuestFold.Click += new System.EventHandler(this.labelDiskGuestFold_Click);
            this.labelDiskGuest.Click += new System.EventHandler(this.labelDiskGuest_Click);
            this.labelDiskHostFold.Click += new System.EventHandler(this.labelDiskHostFold_Click);
            this.labelDiskHost.Click += new System.EventHandler(this.labelDiskHost_Click);
            this.labelMemoryGuestFold.Click += new System.EventHandler(this.labelMemoryGuestFold_Click);
            this.labelMemoryGuest.Click += new System.EventHandler(this.labelMemoryGuest_Click);
            this.labelMemoryHostFold.Click += new System.EventHandler(this.labelMemoryHostFold_Click);
            this.labelMemoryHost.Click += new System.EventHandler(this.labelMemoryHost_Click);
            this.labelNetworkGuestFold.Click += new System.EventHandler(this.labelNetworkGuestFold_Click);
            this.labelNetworkGuest.Click += new System.EventHandler(this.labelNetworkGuest_Click);
            this.labelNetworkHostFold.Click += new System.EventHandler(this.labelNetworkHostFold_Click);
            this.labelNetworkHost.Click += new System.EventHandler(this.labelNetworkHost_Click);
            this.labelStrageGuestFold.Click += new System.EventHandler(this.labelStrageGuestFold_Click);
            this.labelStrageGuest.Click += new System.EventHandler(this.labelStrageGuest_Click);
            this.labelStrageHostFold.Click += new System.EventHandler(this.labelStrageHostFold_Click);
            this.labelStrageHost.Click += new System.EventHandler(this.labelStrageHost_Click);
            this.listviewHardWareState.MouseDoubleClick += new MouseEventHandler(this.listviewHardWareState_MouseDoubleClick);
            this.menuCsvOut.Click += new System.EventHandler(this.menuCsvOut_Click);
            this.menuPropertyExport.Click += new System.EventHandler(this.menuPropertyExport_Click);
            this.menuPropertyImport.Click += new System.EventHandler(this.menuPropertyImport_Click);
            this.menuQuit.Click += new System.EventHandler(this.menuQuit_Click);
            this.menuRegistCounter.Click += new System.EventHandler(this.menuRegistCounter_Click);
            this.menuRenew.Click += new System.EventHandler(this.menuRenew_Click);
            this.menuReportOut.Click += new System.EventHandler(this.menuReportOut_Click);
            this.menuSetting.Click += new System.EventHandler(this.menuSetting_Click);
            this.splitContainer14.SizeChanged += new System.EventHandler(this.splitContainer14_SizeChanged);
            this.splitContainer14.SplitterMoved += new SplitterEventHandler(this.splitContainer14_SplitterMoved);
            this.splitContainer2.SizeChanged += new System.EventHandler(this.splitContainer2_SizeChanged);
            this.splitContainer2.SplitterMoved += new SplitterEventHandler(this.splitContainer2_SplitterMoved);
            this.timerRenew.Tick += new System.EventHandler(this.timerRenew_Tick);
            this.toolStripButton3D0.CheckedChanged += new System.EventHandler(this.toolStripButton3D0_CheckedChanged);
            this.toolStripButton3D1.CheckedChanged += new System.EventHandler(this.toolStripButton3D1_CheckedChanged);
            this.toolStripButton3D2.CheckedChanged += new System.EventHandler(this.toolStripButton3D2_CheckedChanged);
            this.toolStripButton3D3.CheckedChanged += new System.EventHandler(this.toolStripButton3D3_CheckedChanged);
            this.toolStripButtonCsvOut0.Click += new System.EventHandler(this.toolStripButtonCsvOut0_Click);
            this.toolStripButtonCsvOut1.Click += new System.EventHandler(this.toolStripButtonCsvOut1_Click);
            this.toolStripButtonCsvOut2.Click += new System.EventHandler(this.toolStripButtonCsvOut2_Click);
            this.toolStripButtonCsvOut3.Click += new System.EventHandler(this.toolStripButtonCsvOut3_Click);
            this.toolStripButtonRegistCounter0.Click += new System.EventHandler(this.toolStripButtonRegistCounter0_Click);
            this.toolStripButtonRegistCounter1.Click += new System.EventHandler(this.toolStripButtonRegistCounter1_Click);
            this.toolStripButtonRegistCounter2.Click += new System.EventHandler(this.toolStripButtonRegistCounter2_Click);
            this.toolStripButtonRegistCounter3.Click += new System.EventHandler(this.toolStripButtonRegistCounter3_Click);
            this.toolStripComboBoxChartKind0.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxChartKind0_SelectedIndexChanged);
            this.toolStripComboBoxChartKind1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxChartKind1_SelectedIndexChanged);
            this.toolStripComboBoxChartKind2.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxChartKind2_SelectedIndexChanged);
            this.toolStripComboBoxChartKind3.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxChartKind3_SelectedIndexChanged);
            this.trackBarScale.MouseDown += new MouseEventHandler(this.trackBarScale_MouseDown);
            this.trackBarScale.MouseUp += new MouseEventHandler(this.trackBarScale_MouseUp);
            this.trackBarScale.ValueChanged += new System.EventHandler(this.trackBarScale_ValueChanged);
            this.treeviewTarget.BeforeSelect += new TreeViewCancelEventHandler(this.treeviewTarget_BeforeSelect);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
  }
}
