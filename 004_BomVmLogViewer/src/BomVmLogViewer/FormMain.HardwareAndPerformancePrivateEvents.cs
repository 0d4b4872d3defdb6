/*
 * Turns the form's private events into screen updates for the hardware and performance tabs. The
 * hardware handlers rebuild a grouped status list and append rows to a history grid. Each
 * performance event carries an Index from 0 to 3, which picks one of four chart, grid, chart-kind
 * combo and 3D-button sets. The per-target choices in _ChartPerformanceKind (track position, chart
 * name, 3D flag) feed the track bar and combo boxes when the view is reset. The table handler
 * fills the grid and tags each row with its ChartKey, and the chart handler uses those tags to
 * enable series, so the two stay linked by key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BomVmLogViewer;
using BomVmCommon;
using System.Windows.Forms.DataVisualization.Charting;
namespace BomVmLogViewer
{
    public partial class FormMain : Form
    {
#region イベント処理

        // ハードウェア状態
        private void DoPrivateEventsHardwareStatus(object sender, EventArgs arg)
        {
            // The cast throws if a different EventArgs type is routed here, so this handler must
            // only be wired to hardware status events.
            HardwareStatusArgs e = (HardwareStatusArgs)arg;

            switch (e.EventType)
            {
            // Renew rebuilds the whole list from e.HardwareStatusList instead of merging it, so
            // rows for hardware no longer reported disappear.
            case HardwareStatusArgs.Event.Renew:
                listviewHardWareState.Items.Clear();
                listviewHardWareState.Groups.Clear();
                List<ListViewItem> itemList = new List<ListViewItem>();
                // Maps group name to its ListViewGroup so each distinct name gets a single group,
                // however many items share it.
                Dictionary<string, ListViewGroup> groupTbl = new Dictionary<string, ListViewGroup>();
                foreach(HardwareStatus status in e.HardwareStatusList)
                {
                    if(!groupTbl.ContainsKey(status.GroupName)) {
                        groupTbl.Add(
                        	 status.GroupName
                            ,new ListViewGroup(status.GroupName)
                        );
                    }
                    ListViewItem li = new ListViewItem();
                    li.Group    = groupTbl[status.GroupName];
                    li.Tag      = status;
                    li.Text     = status.Name;
                    li.SubItems.Add(status.State);
                    // Only the four known state strings set an icon; any other state leaves
                    // ImageIndex at its default, so the row shows no status icon.
                    switch (status.State)
                    {
                    case HARDWARE_STRING_NORMAL:  li.ImageIndex = HARDWARE_ICON_NORMAL; break;
                    case HARDWARE_STRING_WARNING: li.ImageIndex = HARDWARE_ICON_WARNING; break;
                    case HARDWARE_STRING_ERROR:   li.ImageIndex = HARDWARE_ICON_ERROR; break;
                    case HARDWARE_STRING_UNKNOWN: li.ImageIndex = HARDWARE_ICON_UNKNOWN; break;
                    }
                    // The subitems follow the column order: name as the item text, then state,
                    // then current reading.
                    li.SubItems.Add(status.CurrentReading);
                    itemList.Add(li);
                }

                // Groups are added to the ListView before the items that reference them.
                foreach (KeyValuePair<string, ListViewGroup> item in groupTbl) {
                    listviewHardWareState.Groups.Add(item.Value);
                }

                foreach (ListViewItem item in itemList)
                {
                    listviewHardWareState.Items.Add(item);
                }
                break;
            // Clear drops groups as well as items, so the next Renew starts with an empty group
            // list.
            case HardwareStatusArgs.Event.Clear:
                listviewHardWareState.Items.Clear();
                listviewHardWareState.Groups.Clear();
                break;
            }
        }

        // ハードウェア履歴
        private void DoPrivateEventsHardwareHistoryLog(object sender, EventArgs arg)
        {
            // Append adds rows and never removes them, so the grid grows until a Clear event
            // arrives.
            HardwareHistoryLogArgs e = (HardwareHistoryLogArgs)arg;

            switch (e.EventType)
            {
            case HardwareHistoryLogArgs.Event.Append:
                foreach(HardwareChangeInfo info in e.HardwareChangeInfoList)
                {
                	// 末尾のセルを非表示状態にすることで最新行まで強制的に移動する
                	dataGridViewHardWareLog.CurrentCell = null;

                    // Column order here is time, group name, item name, message.
                    dataGridViewHardWareLog.Rows.Add(
                         info.Time
                        ,info.GroupName
                        ,info.Name
                        ,info.Message
                    );
                }
                break;
            case HardwareHistoryLogArgs.Event.Clear:
                dataGridViewHardWareLog.Rows.Clear();
                break;
            }
        }
        
        // パフォーマンストラックバー
        private void DoPrivateEventsPerformanceTrackBar(object sender, EventArgs arg)
        {
            // Only Reset is handled; any other event type is ignored.
            PerformanceTrackBarArgs e = (PerformanceTrackBarArgs)arg;

            switch (e.EventType)
            {
            case PerformanceTrackBarArgs.Event.Reset:
                // Defaults to the rightmost position, which the date-range code treats as live
                // monitoring with an open end.
                int barPosition = trackBarScale.Maximum;
                if(_CurrentTarget != null && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget)) {
                	// A target viewed before keeps its own scale position, stored in
                	// _ChartPerformanceKind.
                	barPosition = _ChartPerformanceKind[(ViewTarget)_CurrentTarget].TrackPosition;
                }
                // Setting Value to the value it already has raises no ValueChanged event, so in
                // that case the handler is called directly with null arguments. Either way the
                // date range and charts are refreshed exactly once.
                if(trackBarScale.Value != barPosition) {
                	trackBarScale.Value = barPosition;
                } else {
                	trackBarScale_ValueChanged(sender, null);
                }
                break;
            }
        }
        
        // パフォーマンスチャートタイプ
        private void DoPrivateEventsPerformanceChartType(object sender, EventArgs arg)
        {
            // e.Index must be 0 to 3; any other value leaves both controls null and the Reset
            // branch below fails on the first access.
            PerformanceChartTypeArgs e = (PerformanceChartTypeArgs)arg;
        	ToolStripComboBox toolStripComboBoxChartKind = null;
			ToolStripButton   toolStripButton3D           = null;
            switch(e.Index)
            {
            case 0:
                toolStripComboBoxChartKind = toolStripComboBoxChartKind0;
                toolStripButton3D          = toolStripButton3D0;
                break;
            case 1:
                toolStripComboBoxChartKind = toolStripComboBoxChartKind1;
                toolStripButton3D          = toolStripButton3D1;
                break;
            case 2:
                toolStripComboBoxChartKind = toolStripComboBoxChartKind2;
                toolStripButton3D          = toolStripButton3D2;
                break;
            case 3:
                toolStripComboBoxChartKind = toolStripComboBoxChartKind3;
                toolStripButton3D          = toolStripButton3D3;
                break;
            }

            switch (e.EventType)
            {
            case PerformanceChartTypeArgs.Event.Reset:
            	toolStripComboBoxChartKind.Items.Clear();
                // Offers the multi-unit chart type names when the counters shown use more than one
                // unit string, and the single-unit names otherwise.
                if(1 < e.UnitStringList.Count) {
	                foreach(string str in CHART_TYPE_MULTI_NAME) {
	                    toolStripComboBoxChartKind.Items.Add(str);
	            	}
	            } else {
	                foreach(string str in CHART_TYPE_SINGLE_NAME) {
	                    toolStripComboBoxChartKind.Items.Add(str);
	            	}
	            }

            	// Without a current target the combo box is refilled but nothing is selected.
            	if(_CurrentTarget != null) {
					// Defaults to the first single-unit chart name with 3D off when this target or
					// this chart index has no saved display condition.
					object   chartName = CHART_TYPE_SINGLE_NAME[0];
            		bool chart3DCheck  = false;
					if(_ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget)) {
						if(_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap.ContainsKey(e.Index)) {
							chartName    = _ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[e.Index].ChartName;
							chart3DCheck = _ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[e.Index].Chart3D;
						}
					}
					toolStripButton3D.Checked = chart3DCheck;

					// If the saved name is not in the list just loaded (for example, a name from
					// the multi-unit list after switching to the single-unit list), SelectedItem
					// stays null and the first entry is chosen instead.
					toolStripComboBoxChartKind.SelectedItem = chartName;
	                if(toolStripComboBoxChartKind.SelectedItem == null) {
		                toolStripComboBoxChartKind.SelectedIndex = 0;
		            }
            	}
                break;
            }
        }
        
        // パフォーマンスチャート
        private void DoPrivateEventsPerformanceChart(object sender, EventArgs arg)
        {
            // Like the other per-chart handlers, e.Index must be 0 to 3 or the controls stay null
            // and the Series access below throws.
            PerformanceChartArgs e = (PerformanceChartArgs)arg;
        	Chart chartPerformance = null;
        	DataGridView dataGridViewPerformance = null;
        	ToolStripComboBox toolStripComboBoxChartKind = null;
			ToolStripButton toolStripButton3D = null;
            switch(e.Index)
            {
            case 0:
                chartPerformance = chartPerformance0;
                dataGridViewPerformance = dataGridViewPerformance0;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind0;
                toolStripButton3D = toolStripButton3D0;
                break;
            case 1:
                chartPerformance = chartPerformance1;
                dataGridViewPerformance = dataGridViewPerformance1;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind1;
                toolStripButton3D = toolStripButton3D1;
                break;
            case 2:
                chartPerformance = chartPerformance2;
                dataGridViewPerformance = dataGridViewPerformance2;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind2;
                toolStripButton3D = toolStripButton3D2;
                break;
            case 3:
                chartPerformance = chartPerformance3;
                dataGridViewPerformance = dataGridViewPerformance3;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind3;
                toolStripButton3D = toolStripButton3D3;
                break;
            }
            if(chartPerformance.Series == null) {
            	return;
            }
            // Series are removed for every event type, so Clear leaves an empty chart with
            // rescaled axes.
            chartPerformance.Series.Clear();
            chartPerformance.ChartAreas[0].RecalculateAxesScale();
            if(e.EventType == PerformanceChartArgs.Event.Clear) {
                return;
			}
            
            // Gathers distinct unit strings in first-seen order, counting only counters that have
            // an entry in CounterInfoMap.
            List<string> unitsList = new List<string>();
            foreach(KeyValuePair<UInt64, List<string>> item0 in e.Info.CounterIdMap) {
                if(e.Info.CounterInfoMap.ContainsKey(item0.Key)) {
                	if(!unitsList.Contains(e.Info.CounterInfoMap[item0.Key].UnitsString)) {
	                	unitsList.Add(e.Info.CounterInfoMap[item0.Key].UnitsString);
	                }
	            }
            }

			// 単位の設定
            if(unitsList.Count == 0) {
                // With no known units nothing is added, and the chart stays empty after the clear
                // above.
                return;
            }
			// At most two axis titles are used. For units "%", "MB/s" and "count", the primary Y
			// axis is titled "%" and the secondary "MB/s".
			chartPerformance.ChartAreas[0].AxisY.Title = unitsList[0];
            if(1 < unitsList.Count) {
				chartPerformance.ChartAreas[0].AxisY2.Title = unitsList[1];
			}

			// Collects every chart key so the series can be added in a fixed order after the loop.
			List<ChartKey> keyList = new List<ChartKey>();

            foreach(KeyValuePair<ChartKey, ChartData> item0 in e.Info.ChartDataMap)
            {
				// Every series whose unit differs from the primary title goes to the secondary
				// axis. In the example above, both "MB/s" and "count" series use the secondary
				// axis. The indexer requires every chart key's counter to be present in
				// CounterInfoMap.
				if(e.Info.CounterInfoMap[item0.Key.CounterId].UnitsString == chartPerformance.ChartAreas[0].AxisY.Title) {
					item0.Value.ChartSeries.YAxisType = AxisType.Primary;
				} else {
					item0.Value.ChartSeries.YAxisType = AxisType.Secondary;
				}
	            
				// A null selection maps to Line through ToChartType.
				item0.Value.ChartSeries.ChartType = ToChartType(toolStripComboBoxChartKind.SelectedItem);
                // The tag carries the ChartKey that SetChartColorPerformance and
                // SetTableEnabledPerformance use to match series to grid rows.
                item0.Value.ChartSeries.Tag = item0.Key;
                // Copies the row's checkbox into the series' visibility. If no row has this key,
                // Enabled keeps whatever value the series already had.
                foreach (DataGridViewRow row in dataGridViewPerformance.Rows)
                {
                    if (row.Tag != null && (ChartKey)row.Tag == item0.Key)
                    {
                        item0.Value.ChartSeries.Enabled = ((string)row.Cells[LISTIDX_CHECKBOX].Value) == LISTCHECK_TRUE;
                        break;
                    }
                }
                
            	// The label format depends only on Property.PerfOutPutScale, so it is the same on
            	// every pass of this loop.
            	chartPerformance.ChartAreas[0].AxisX.LabelStyle.Format = GetChartAxisXFormat(Property.PerfOutPutScale);
            	// The X range is set from each series that has points, so the last such series in
            	// the loop decides the final minimum and maximum.
            	if(0 < item0.Value.ChartSeries.Points.Count) {
		            chartPerformance.ChartAreas[0].AxisX.Minimum = item0.Value.ChartSeries.Points[0].XValue;
		            chartPerformance.ChartAreas[0].AxisX.Maximum = item0.Value.ChartSeries.Points[item0.Value.ChartSeries.Points.Count - 1].XValue;
	            }
	            
	            keyList.Add(item0.Key);
            }
            // Orders by target name, then counter id, then instance. This matches the order the
            // table handler uses, so series and rows line up.
            keyList.Sort((ChartKey obj1, ChartKey obj2) => {
            	int retVal = obj1.TargetName.CompareTo(obj2.TargetName);
            	if(retVal == 0) {
	            	retVal = (int)(obj1.CounterId - obj2.CounterId);
	            	if(retVal == 0) {
		            	retVal = obj1.Instance.CompareTo(obj2.Instance);
		            }
	            }
                return retVal;
            });
            foreach(ChartKey key in keyList) {
	        	chartPerformance.Series.Add(e.Info.ChartDataMap[key].ChartSeries);
	        }
            // Applies the chart type and colours to every series after they are added, using the
            // selected grid row to pick the highlighted series.
            SetChartColorPerformance(chartPerformance, dataGridViewPerformance, toolStripButton3D.Checked, ToChartType(toolStripComboBoxChartKind.SelectedItem));
        }
        
        // パフォーマンス表
        private void DoPrivateEventsPerformanceTable(object sender, EventArgs arg)
        {
            // The same four control sets are chosen here by e.Index, which must be 0 to 3.
            PerformanceTableArgs e = (PerformanceTableArgs)arg;

        	Chart chartPerformance = null;
        	DataGridView dataGridViewPerformance = null;
        	ToolStripComboBox toolStripComboBoxChartKind = null;
			ToolStripButton toolStripButton3D = null;
            switch(e.Index)
            {
            case 0:
                chartPerformance = chartPerformance0;
                dataGridViewPerformance = dataGridViewPerformance0;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind0;
                toolStripButton3D = toolStripButton3D0;
                break;
            case 1:
                chartPerformance = chartPerformance1;
                dataGridViewPerformance = dataGridViewPerformance1;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind1;
                toolStripButton3D = toolStripButton3D1;
                break;
            case 2:
                chartPerformance = chartPerformance2;
                dataGridViewPerformance = dataGridViewPerformance2;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind2;
                toolStripButton3D = toolStripButton3D2;
                break;
            case 3:
                chartPerformance = chartPerformance3;
                dataGridViewPerformance = dataGridViewPerformance3;
                toolStripComboBoxChartKind = toolStripComboBoxChartKind3;
                toolStripButton3D = toolStripButton3D3;
                break;
            }
            switch (e.EventType)
            {
            // Redrow rebuilds every row but keeps the user's selection, checkbox states and sort
            // across the rebuild by saving them by ChartKey first.
            case PerformanceTableArgs.Event.Redrow:
			    ChartKey selectedChartKey = new ChartKey();
                // If several rows are selected, the last tagged one is remembered. With none, the
                // default ChartKey is kept and matches no real row later.
                foreach(DataGridViewRow row in dataGridViewPerformance.SelectedRows) {
                    if(row.Tag != null) {
					    selectedChartKey = (ChartKey)row.Tag;
					}
				}
				// チェック状態を保持
			    Dictionary<ChartKey, string> checkTbl = new Dictionary<ChartKey, string>();
                foreach(DataGridViewRow row in dataGridViewPerformance.Rows) {
                    if(row.Tag != null) {
					    // Add throws on a repeated key, so the row tags must be unique, which
					    // holds for rows built by this handler.
					    checkTbl.Add((ChartKey)row.Tag, (string)row.Cells[LISTIDX_CHECKBOX].Value);
					}
				}
				// ソート状態を保持
                int sortColIndex = -1;
                // -1 and None mean the grid was not sorted, and the restore step further down is
                // skipped.
                SortOrder sortOrder = SortOrder.None;
			    if(dataGridViewPerformance.SortedColumn != null) {
					sortColIndex = dataGridViewPerformance.SortedColumn.Index;
					sortOrder = dataGridViewPerformance.SortOrder;
				}
                
                dataGridViewPerformance.Rows.Clear();

                // Chart data present: one row per chart key with statistics. Otherwise the else
                // branch lists the configured counters with empty values.
                if(0 < e.Info.ChartDataMap.Count) {
                    List<ChartKey> keyList = new List<ChartKey>();
                    foreach (KeyValuePair<ChartKey, ChartData> item0 in e.Info.ChartDataMap) {
                        keyList.Add(item0.Key);
                    }
                    // Same ordering as in the chart handler, so the rows match the series order
                    // before any user sort is reapplied.
                    keyList.Sort((ChartKey obj1, ChartKey obj2) => {
                    	int retVal = obj1.TargetName.CompareTo(obj2.TargetName);
                    	if(retVal == 0) {
			            	retVal = (int)(obj1.CounterId - obj2.CounterId);
			            	if(retVal == 0) {
				            	retVal = obj1.Instance.CompareTo(obj2.Instance);
				            }
			            }
		                return retVal;
		            });

                    foreach (ChartKey key in keyList) {
                        ChartData chartData = e.Info.ChartDataMap[key];
            			string instanceName = key.Instance;
            			// An empty instance name means the counter has no instances, so the
            			// target's display name is shown in its place.
            			if(instanceName.Length == 0) {
							instanceName = e.Info.Target.DisplayName;
						}

						int rowIndex = 0;
                        // Every statistic uses the first Y value of each point. For values 3, 7
                        // and 5, current is 5 (the last point), max is 7, min is 3 and average is
                        // 5.
                        if(0 < chartData.ChartSeries.Points.Count) {
                            double avg = 0;
                            double max = 0;
                            double min = double.MaxValue;
                            foreach (DataPoint point in chartData.ChartSeries.Points) {
                                avg += point.YValues[0];
                                max = max > point.YValues[0] ? max : point.YValues[0];
                                min = min < point.YValues[0] ? min : point.YValues[0];
                            }
                            // Dividing here is safe because this branch needs at least one point.
                            avg /= (chartData.ChartSeries.Points.Count);
                            
                            // 現値
                            // 最大
                            // 最小
                            // 平均
                            rowIndex = dataGridViewPerformance.Rows.Add(
                                 LISTCHECK_TRUE
                                ,e.Info.CounterInfoMap[key.CounterId].GroupName
                                ,e.Info.CounterInfoMap[key.CounterId].CounterName
                                ,instanceName
                                ,e.Info.CounterInfoMap[key.CounterId].UnitsString
                                ,(new CellData(chartData.ChartSeries.Points[chartData.ChartSeries.Points.Count - 1].YValues[0]))
                                ,(new CellData(max))
                                ,(new CellData(min))
                                ,(new CellData(avg))
                            );
                        } else {
                            // A series with no points still gets a row, with empty cells, so its
                            // checkbox can be toggled before data arrives.
                            rowIndex = dataGridViewPerformance.Rows.Add(
                                 LISTCHECK_TRUE
                                ,e.Info.CounterInfoMap[key.CounterId].GroupName
                                ,e.Info.CounterInfoMap[key.CounterId].CounterName
                                ,instanceName
                                ,e.Info.CounterInfoMap[key.CounterId].UnitsString
                                ,(new CellData(""))
                                ,(new CellData(""))
                                ,(new CellData(""))
                                ,(new CellData(""))
                            );
                        }
                        // Rows.Add returned the new row's index, which is used here to attach the
                        // key linking the row to its series.
                        dataGridViewPerformance.Rows[rowIndex].Tag = key;
                    }
                } else {
					// カウンタの取得ができなかった
                    foreach(KeyValuePair<UInt64, List<string>> item0 in e.Info.CounterIdMap) {
                        // Creates one row per configured instance. Here the cells are plain empty
                        // strings rather than CellData.
                        foreach(string instance in item0.Value) {
                            int rowIndex = dataGridViewPerformance.Rows.Add(
                                 LISTCHECK_TRUE
                                ,e.Info.CounterInfoMap[item0.Key].GroupName
                                ,e.Info.CounterInfoMap[item0.Key].CounterName
                                ,(instance.Length == 0) ? e.Info.Target.DisplayName : instance
                                ,e.Info.CounterInfoMap[item0.Key].UnitsString
                                ,""
                                ,""
                                ,""
                                ,""
                            );
                            // Builds the key from the target name, counter id and instance so that
                            // a later Redrow with real data can restore this row's check state.
                            ChartKey chartKey = new ChartKey(e.Info.Target.Name, item0.Key, instance);
                            dataGridViewPerformance.Rows[rowIndex].Tag = chartKey;
                        }
                    }
                }
                // 再描画
                dataGridViewPerformance.DrawToBitmap(new Bitmap(dataGridViewPerformance.Width, dataGridViewPerformance.Height),
                                                     new Rectangle(0, 0, dataGridViewPerformance.Width, dataGridViewPerformance.Height));

				// リストの選択状態を復帰
				dataGridViewPerformance.CurrentCell = null;
				// CurrentCell is cleared first so only the restored row ends up selected. Only the
				// first row with the saved key is selected.
				foreach(DataGridViewRow row in dataGridViewPerformance.Rows) {
					if(row.Tag != null && selectedChartKey == (ChartKey)row.Tag) {
						row.Selected = true;
						break;
					}
				}

				// リストのチェック状態を復帰
                foreach(DataGridViewRow row in dataGridViewPerformance.Rows) {
                    // Rows whose keys were not in the grid before keep the LISTCHECK_TRUE they
                    // were created with, so new counters start checked.
                    if(row.Tag != null && checkTbl.ContainsKey((ChartKey)row.Tag)) {
	                    row.Cells[LISTIDX_CHECKBOX].Value = checkTbl[(ChartKey)row.Tag];
                	}
                }

                // ソート状態を復帰
                if((0 <= sortColIndex) && (sortOrder != System.Windows.Forms.SortOrder.None)) {
					System.ComponentModel.ListSortDirection sortDirection = System.ComponentModel.ListSortDirection.Ascending;
					if(System.Windows.Forms.SortOrder.Ascending == sortOrder) {
						sortDirection = System.ComponentModel.ListSortDirection.Ascending;
					} else {
						sortDirection = System.ComponentModel.ListSortDirection.Descending;
					}
					dataGridViewPerformance.Sort(dataGridViewPerformance.Columns[sortColIndex], sortDirection);
				}

                // Recolouring comes last because it reads the restored selection to decide which
                // series to highlight.
                SetChartColorPerformance(chartPerformance, dataGridViewPerformance, toolStripButton3D.Checked, ToChartType(toolStripComboBoxChartKind.SelectedItem));
                break;
            case PerformanceTableArgs.Event.Clear:
                // Clear empties only the grid. The chart is cleared by its own event.
                dataGridViewPerformance.Rows.Clear();
                break;
            }
        }
        
        private void DoPrivateEventsCustomEvent(object sender, EventArgs arg)
        {
            CustomEventArgs e = (CustomEventArgs)arg;
			// Calls the carried delegate with this form and e.Arguments as its two parameters. Its
			// signature must accept them, or DynamicInvoke throws.
			e.Method.DynamicInvoke(new object[]{this, e.Arguments});
        }
        
#endregion
        
#region データグリッドビュー内部処理

        // サマリーテーブル色付け
        private void SetChartColorSummary(DataGridView datagrid
                                                   ,Chart                              chart
                                                   ,SeriesChartType         chartTypeBase
                                                   ,SeriesChartType         chartTypeHost = SeriesChartType.Line)
        {
        	// 選択チャートキー
            ChartKey selectedChartKey = new ChartKey();
            // Every tagged row's checkbox cell is coloured as a legend swatch. Rows for the host
            // (empty TargetName) use chartTypeHost, which defaults to Line, and other rows use
            // chartTypeBase.
            foreach(DataGridViewRow row in datagrid.Rows) {
                if(row.Tag != null) {
                	if(row.Selected) {
                		selectedChartKey = (ChartKey)row.Tag;
                	}
				    SeriesChartType chartType = chartTypeBase;
                    if(((ChartKey)row.Tag).TargetName.Length == 0) {
	                    chartType = chartTypeHost;
	                }
                    if(chartType != SeriesChartType.Line) {
					    // Non-line types use the area legend colour, and Line uses the line legend
					    // colour.
					    row.Cells[LISTIDX_CHECKBOX].Style.BackColor = Property.GetChartColorSummary((ChartKey)row.Tag, Property.ColorType.AreaTableLegend);
					} else {
					    row.Cells[LISTIDX_CHECKBOX].Style.BackColor = Property.GetChartColorSummary((ChartKey)row.Tag, Property.ColorType.LineTableLegend);
					}
				}
			}

            // The series pass checks each series' own ChartType, not the parameters, and gives the
            // selected key a thicker border and the selected colour.
            foreach (Series series in chart.Series) {
                if (series.Tag != null) {
                	if(selectedChartKey == (ChartKey)series.Tag) {
                        if(series.ChartType != SeriesChartType.Line) {
			                // Non-line selected series get a fixed border width of 2, and
			                // unselected ones use CHART_DESIGN_STACKLINE_WIDTH.
			                series.BorderWidth = 2;
	                        series.Color = Property.GetChartColorSummary((ChartKey)series.Tag, Property.ColorType.AreaChartSelected);
						} else {
			                series.BorderWidth = CHART_DESIGN_SUMMARY_LINE_SELECTED;
	                        series.Color = Property.GetChartColorSummary((ChartKey)series.Tag, Property.ColorType.LineChartSelected);
	                    }
	                } else {
                        if(series.ChartType != SeriesChartType.Line) {
			                series.BorderWidth = CHART_DESIGN_STACKLINE_WIDTH;
	                        series.Color = Property.GetChartColorSummary((ChartKey)series.Tag, Property.ColorType.AreaChart);
						} else {
			                series.BorderWidth = CHART_DESIGN_SUMMARY_LINE_WIDTH;
	                        series.Color = Property.GetChartColorSummary((ChartKey)series.Tag, Property.ColorType.LineChart);
	                    }
	                }
                }
            }
        }
        
        // サマリーテーブルチャート表示状態設定
        private void SetTableEnabledSummary(DataGridView datagrid, Chart chart, int rowIndex)
        {
			// The checkbox cell stores a string, so the row counts as checked only if it equals
			// LISTCHECK_TRUE.
			bool enabled = false;
			if(LISTCHECK_TRUE == (string)datagrid[LISTIDX_CHECKBOX, rowIndex].Value){
				enabled = true;
			}
            // Rows with no target value or no key tag are skipped, and the chart stays unchanged.
            if(datagrid[LISTIDX_TARGET, rowIndex].Value == null) {
                return;
            }
            if(datagrid.Rows[rowIndex].Tag == null) {
                return;
            }
            ChartKey chartKey = (ChartKey)datagrid.Rows[rowIndex].Tag;
            foreach(Series series in chart.Series) {
                // Only the first series with the row's key is switched.
                if(series.Tag != null && (ChartKey)series.Tag == chartKey) {
                    series.Enabled = enabled;
                    break;
                }
            }
            // Rescales so the axes fit only the series still visible.
            chart.ChartAreas[0].RecalculateAxesScale();
        }

#endregion

#region チャート内部処理

        // チャート横軸フォーマット取得
        private string GetChartAxisXFormat(TimeSpan scale)
        {
        	// Scale at or below one day shows "HH:mm". Above one day and below four days shows
        	// "MM/dd HH:mm". Four days or more shows "MM/dd". Exactly 24 hours still gives
        	// "HH:mm".
        	string format = "HH:mm";
			if(new TimeSpan(1, 0, 0, 0) < scale
			&& new TimeSpan(4, 0, 0, 0) > scale) {
				format = "MM/dd HH:mm";
			} else if(new TimeSpan(4, 0, 0, 0) <= scale) {
				format = "MM/dd";
			}
			return format;
        }

#endregion

#region パフォーマンス内部処理

		// パフォーマンスアウトライン
		private void PerformanceOutLine(int rowIndex, Label baseLabel, Label foldLabel, Chart chartPeformance, TableLayoutPanel tablePanel, TableLayoutPanel chartPanel, bool enabled)
		{
            // Expanding gives the row 20 percent in both the table panel and the chart panel and
            // shows the chart.
            if(enabled) {
                RowStyle tableStyle = new RowStyle(SizeType.Percent, 20f);
                RowStyle chartStyle = new RowStyle(SizeType.Percent, 20f);
                tablePanel.RowStyles[rowIndex] = tableStyle;
                chartPanel.RowStyles[rowIndex] = chartStyle;
                chartPeformance.Visible = true;
                foldLabel.Text = "▲";
            } else {
                // 画面全体の高さを定義する
                int totalRowCount = 0;
                // Counts rows still sized by percent, meaning expanded rows, including this one if
                // it is open.
                foreach(RowStyle style in tablePanel.RowStyles) {
                    if(SizeType.Percent == style.SizeType) {
                        totalRowCount++;
                    }
                }
                // 最後の行ならボタンを消さない
                if(1 < totalRowCount) {
                    // A collapsed row shrinks to a fixed height of the label's height plus 10
                    // pixels, enough to keep the label visible.
                    int height = baseLabel.Size.Height + 10;
                    RowStyle tableStyle = new RowStyle(SizeType.Absolute, height);
                    RowStyle chartStyle = new RowStyle(SizeType.Absolute, height);
                    tablePanel.RowStyles[rowIndex] = tableStyle;
                    chartPanel.RowStyles[rowIndex] = chartStyle;
                    chartPeformance.Visible = false;
                    foldLabel.Text = "▼";
                }
            }
        }

		// チャート種別変換
        private SeriesChartType ToChartType(object obj)
        {
			// A null selection, such as an empty combo box, maps to a line chart.
			if (obj == null) {
				return SeriesChartType.Line;
			}
        	// The cases match the display names loaded into the chart-kind combo boxes. Any other
        	// name, including entries not listed here, maps to Pie.
        	switch(obj.ToString()) {
        	case "折れ線グラフ":
        		return SeriesChartType.Line;
        	case "積み上げ縦棒グラフ":
        		return SeriesChartType.StackedColumn;
        	case "積み上げ面グラフ":
        		return SeriesChartType.StackedArea;
        	}

        	return SeriesChartType.Pie;
		}

        // チャート初期化
        private void InitPerformanceTab()
        {
            // スライドバー位置
            trackBarScale.Value = trackBarScale.Maximum;
            
            // チャート表示コンボボックス
            foreach(ToolStripComboBox combobox in new ToolStripComboBox[]{
				   toolStripComboBoxChartKind0
				  ,toolStripComboBoxChartKind1
				  ,toolStripComboBoxChartKind2
				  ,toolStripComboBoxChartKind3
			}) {
                // Every combo box starts with the single-unit names and the first entry selected.
                // DoPrivateEventsPerformanceChartType replaces these lists later.
                foreach(string str in CHART_TYPE_SINGLE_NAME) {
                    combobox.Items.Add(str);
                }
                combobox.SelectedIndex = 0;
            }
        }
        
        // パフォーマンス時間取得
        private bool GetPerformanceDateTime(out DateTime beginDateTime, out DateTime endDateTime)
        {
    		// 先頭固定
			beginDateTime = (DateTime)textBoxPerformanceScaleBegin.Tag;
			
			// 実時間監視状態では終了は常に最新
			endDateTime = (DateTime)textBoxPerformanceScaleEnd.Tag;
			// At the maximum position the end is DateTime.MaxValue, so the range covers everything
			// recorded from the start onward.
			if(trackBarScale.Value == trackBarScale.Maximum) {
				endDateTime = DateTime.MaxValue;
			}

        	// Always returns true. The out parameters carry the result.
        	return true;
        }
        
        // パフォーマンス時間表示設定
        private void RenewPerformanceDateTime()
        {
        	// Each track-bar step back from the maximum moves the window back by PerfScaleHour
        	// hours. With PerfScaleHour = 6 and the bar two steps below the maximum, the window
        	// ends 12 hours ago.
        	int    passedHour = Property.PerfScaleHour * (trackBarScale.Maximum - trackBarScale.Value);
        	DateTime now      = DateTime.Now - new TimeSpan(passedHour, 0, 0);
        	DateTime sampling = now;
        	DateTime dateTime = now.Date;
        	// Steps from midnight by PerfSamplingSec until it passes now, then steps back once,
        	// giving the last sampling boundary at or before now. With 60 seconds and now at
        	// 10:15:30, dateTime reaches 10:16:00 and sampling is 10:15:00. PerfSamplingSec must
        	// be positive for the loop to end.
        	while(true) {
        		if(now < dateTime) {
        			sampling = dateTime.AddSeconds(-Property.PerfSamplingSec);
        			break;
        		} else {
        			dateTime += new TimeSpan(0, 0, Property.PerfSamplingSec);
        			continue;
        		}
        	}
        	
        	// The window is PerfScaleHour long and ends on the sampling boundary.
        	DateTime dateTimeBegin = sampling - new TimeSpan(Property.PerfScaleHour, 0, 0);
            textBoxPerformanceScaleBegin.Text = dateTimeBegin.ToString("MM/dd HH:mm");
            textBoxPerformanceScaleBegin.Tag = dateTimeBegin;

            textBoxPerformanceScaleEnd.Text = sampling.ToString("MM/dd HH:mm");
            // In live mode the end box is hidden because the end is open, even though its Text and
            // Tag are still updated.
            if(trackBarScale.Maximum == trackBarScale.Value) {
            	textBoxPerformanceScaleEnd.Visible = false;
            } else {
            	textBoxPerformanceScaleEnd.Visible = true;
            }
            textBoxPerformanceScaleEnd.Tag   = sampling;
        }

        // パフォーマンスチャート色付け
        private void SetChartColorPerformance(Chart chart, DataGridView datagrid, bool chart3D, SeriesChartType chartType)
        {
        	// 選択チャートキー
            ChartKey selectedChartKey = new ChartKey();
            // Colours each tagged row's checkbox cell as a legend swatch. Non-line charts use the
            // area legend, 3D line charts the 3D line legend, and 2D line charts the plain line
            // legend.
            foreach(DataGridViewRow row in datagrid.Rows) {
                if(row.Tag != null) {
                	if(row.Selected) {
                		// If several rows are selected, the last one is highlighted in the chart.
                		selectedChartKey = (ChartKey)row.Tag;
                	}
				    if(chartType != SeriesChartType.Line) {
						row.Cells[LISTIDX_CHECKBOX].Style.BackColor = Property.GetChartColorPerformance((ChartKey)row.Tag, Property.ColorType.AreaTableLegend);
	                } else if(chart3D) {
						row.Cells[LISTIDX_CHECKBOX].Style.BackColor = Property.GetChartColorPerformance((ChartKey)row.Tag, Property.ColorType.Line3DTableLegend);
					} else {
						row.Cells[LISTIDX_CHECKBOX].Style.BackColor = Property.GetChartColorPerformance((ChartKey)row.Tag, Property.ColorType.LineTableLegend);
					}
				}
			}

            foreach (Series series in chart.Series) {
                if (series.Tag != null) {
                    // Every tagged series is given the requested type before its colour is chosen,
                    // so the type checks below use the new type.
                    series.ChartType = chartType;
                	if(selectedChartKey == (ChartKey)series.Tag) {
						// The selected series gets a thicker border and the selected colour. Line
						// charts also pick the 3D or 2D palette according to chart3D.
						if(series.ChartType != SeriesChartType.Line) {
			                series.BorderWidth = 2;
	                        series.Color = Property.GetChartColorPerformance((ChartKey)series.Tag, Property.ColorType.AreaChartSelected);
		                } else {
			                series.BorderWidth = CHART_DESIGN_LINE_SELECTED;
				            if(chart3D) {
		                        series.Color = Property.GetChartColorPerformance((ChartKey)series.Tag, Property.ColorType.Line3DChartSelected);
							} else {
		                        series.Color = Property.GetChartColorPerformance((ChartKey)series.Tag, Property.ColorType.LineChartSelected);
							}
		                }
	                } else {
						if(series.ChartType != SeriesChartType.Line) {
			                series.BorderWidth = CHART_DESIGN_STACKLINE_WIDTH;
	                        series.Color = Property.GetChartColorPerformance((ChartKey)series.Tag, Property.ColorType.AreaChart);
		                } else {
			                series.BorderWidth = CHART_DESIGN_LINE_WIDTH;
				            if(chart3D) {
		                        series.Color = Property.GetChartColorPerformance((ChartKey)series.Tag, Property.ColorType.Line3DChart);
							} else {
		                        series.Color = Property.GetChartColorPerformance((ChartKey)series.Tag, Property.ColorType.LineChart);
							}
		                }
	                }
                }
            }
        }

        // パフォーマンステーブルチャート表示状態設定
        private bool SetTableEnabledPerformance(int index, int rowIndex)
        {
            // Maps the chart index to its chart and grid. Any index outside 0 to 3 throws instead
            // of returning false.
            Chart chart;
            DataGridView datagrid;
        	switch(index) {
            case 0:
                chart    = chartPerformance0;
                datagrid = dataGridViewPerformance0;
                break;
            case 1:
                chart    = chartPerformance1;
                datagrid = dataGridViewPerformance1;
                break;
            case 2:
                chart    = chartPerformance2;
                datagrid = dataGridViewPerformance2;
                break;
            case 3:
                chart    = chartPerformance3;
                datagrid = dataGridViewPerformance3;
                break;
            default:
                throw new Exception(string.Format("<パフォーマンス表示選択>チャートインデックス異常 [index.{0}]", index));
        	}
            // Returns false when the chart has no series or the row has no key, meaning nothing
            // was changed.
            if(0 >= chart.Series.Count) {
                return false;
            }
            if(datagrid.Rows[rowIndex].Tag == null) {
                return false;
            }
            ChartKey chartKey = (ChartKey)datagrid.Rows[rowIndex].Tag;

			bool enabled = false;
			if(LISTCHECK_TRUE == (string)datagrid[LISTIDX_CHECKBOX, rowIndex].Value){
				enabled = true;
			}
            // Shows or hides the first series whose tag equals the row's key, to match the row's
            // checkbox.
            foreach(Series series in chart.Series) {
                if(series.Tag != null && (ChartKey)series.Tag == chartKey) {
                    series.Enabled = enabled;
                    break;
                }
            }
            // Rescales so the axes fit only the series still visible. Returning true means the
            // chart was updated.
            chart.ChartAreas[0].RecalculateAxesScale();
            
			return true;
        }

        // チャート表示方法設定
        private void SetPerformanceKindChart(ViewTarget target, int index, object chartName)
        {
            // The first entry for a target starts at the track bar's maximum, which is live mode.
            if(!_ChartPerformanceKind.ContainsKey(target)) {
                _ChartPerformanceKind.Add(target, new PerformanceKind(trackBarScale.Maximum));
            }
            if(!_ChartPerformanceKind[target].DisplayConditionMap.ContainsKey(index)) {
                // A new display condition starts with 3D off. The name is set again on the next
                // line so existing entries get it as well.
                _ChartPerformanceKind[target].DisplayConditionMap.Add(index, new PerformanceKind.DisplayCondition(chartName, false));
            }
            _ChartPerformanceKind[target].DisplayConditionMap[index].ChartName = chartName;
        }

#endregion

    }
}
