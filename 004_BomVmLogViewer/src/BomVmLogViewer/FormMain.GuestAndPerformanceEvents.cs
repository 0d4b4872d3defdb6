/*
 * Connects the main form's controls to chart and layout updates, and to queued data requests, for
 * the host and guest performance panels, the guest summary grids, four numbered
 * performance-counter panes (0 to 3), a time-scale slider and a hardware sensor list. Shared state
 * drives them: the five-slot _HostPerfEnabled and _GuestPerfEnabled flag arrays, _CurrentTarget
 * (set by DoPrivateEventsCurrentTarget), the per-target _ChartPerformanceKind map that remembers
 * slider position, chart kind and 3D mode, and _TrackClickPoint for slider drags. For the grid
 * checkboxes, CurrentCellDirtyStateChanged commits the edit, which raises CellValueChanged, which
 * then shows or hides series. No data is loaded here; reloads are pushed onto _RequestManage at
 * LOW priority with GeneralAfterDelegate as the completion callback.
 */
namespace BomVmLogViewer
{
	using System;
	using System.ServiceModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;
	using BomVmCommon;
	using System.Diagnostics.Contracts;
	using System.Linq;

	/// <summary>
	/// FormMain の概要の説明です。
	/// </summary>
	public partial class FormMain : System.Windows.Forms.Form
	{
		#region Private event

		/// <summary>
		/// <see cref="CurrentTargetArgs"/>ハンドラ
		/// </summary>
		/// <param name="arg">対象とした通知</param>
		private void DoPrivateEventsCurrentTarget(object sender, EventArgs arg)
		{
			// アイテム一覧取得で取得した対象
			_CurrentTarget = ((CurrentTargetArgs)arg).Target;
		}

		#region ホスト側のイベント
		/// <summary>
		/// ホスト側CPUの表示のオンオフ
		/// </summary>
		private void labelCpuHost_Click(object sender, EventArgs e)
		{
			// Slot 0 of the host flag array belongs to CPU; slots 1 to 4 are memory, network, disk
			// and storage in the handlers below. The flag is flipped before the call, so
			// PerformanceOutLine receives the state after the click.
			_HostPerfEnabled[0] = !_HostPerfEnabled[0];
			// The CPU layout index, header label, fold label and chart are passed together with
			// the host table and chart layouts. The same helper serves every host and guest
			// section.
			PerformanceOutLine(TABLELAYOUT_INDEX_CPU, labelCpuHost, labelCpuHostFold, chartCpuHost,
				tableLayoutHostTable, tableLayoutHostChart, _HostPerfEnabled[0]);
		}

		/// <summary>
		/// ホスト側メモリの表示のオンオフ
		/// </summary>
		private void labelMemoryHost_Click(object sender, EventArgs e)
		{
			// Slot 1 is memory. Keep this index in step with the slot order used by the guest
			// handlers.
			_HostPerfEnabled[1] = !_HostPerfEnabled[1];
			PerformanceOutLine(TABLELAYOUT_INDEX_MEMORY, labelMemoryHost, labelMemoryHostFold, chartMemoryHost,
				tableLayoutHostTable, tableLayoutHostChart, _HostPerfEnabled[1]);
		}

		/// <summary>
		/// ホスト側ネットワークの表示のオンオフ
		/// </summary>
		private void labelNetworkHost_Click(object sender, EventArgs e)
		{
			// Slot 2 is network, toggled and passed on in the same way as CPU.
			_HostPerfEnabled[2] = !_HostPerfEnabled[2];
			PerformanceOutLine(TABLELAYOUT_INDEX_NETWORK, labelNetworkHost, labelNetworkHostFold, chartNetworkHost,
				tableLayoutHostTable, tableLayoutHostChart, _HostPerfEnabled[2]);
		}

		/// <summary>
		/// ホスト側ディスクの表示のオンオフ
		/// </summary>
		private void labelDiskHost_Click(object sender, EventArgs e)
		{
			// Slot 3 is disk.
			_HostPerfEnabled[3] = !_HostPerfEnabled[3];
			PerformanceOutLine(TABLELAYOUT_INDEX_DISK, labelDiskHost, labelDiskHostFold, chartDiskHost,
				tableLayoutHostTable, tableLayoutHostChart, _HostPerfEnabled[3]);
		}

		/// <summary>
		/// ホスト側ストレージの表示のオンオフ
		/// </summary>
		private void labelStrageHost_Click(object sender, EventArgs e)
		{
			// Slot 4 is storage, the last slot in the host flag array.
			_HostPerfEnabled[4] = !_HostPerfEnabled[4];
			PerformanceOutLine(TABLELAYOUT_INDEX_STRAGE, labelStrageHost, labelStrageHostFold, chartStrageHost,
				tableLayoutHostTable, tableLayoutHostChart, _HostPerfEnabled[4]);
		}

		/// <summary>
		/// ゲストマシン一覧のダブルクリックで詳細情報の表示
		/// </summary>
		private void datagridviewSummaryGuest_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only a left double-click made while Alt alone is held passes this test, because
			// ModifierKeys must equal Keys.Alt exactly; Alt+Shift or a plain double-click does
			// nothing.
			if ((MouseButtons.Left == e.Button) && (Keys.Alt == Control.ModifierKeys))
			{
				// The redraw is queued rather than run here, with no arguments, and its result is
				// handled by GeneralAfterDelegate after the queue processes it.
				_RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawSummaryHistoryLog, null,
					null, new RequestMethodData.AfterDelegate(GeneralAfterDelegate)),
					RequestQueue.Priority.LOW);
			}
		}

		/// <summary>
		/// ゲストマシンのCPU情報一覧からフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewCpuGuest_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			datagridviewCpuGuest.ClearSelection();
			// 表色変更
			SetChartColorSummary(datagridviewCpuGuest, chartCpuGuest, SeriesChartType.StackedArea, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのメモリ情報一覧からフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewMemoryGuest_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			datagridviewMemoryGuest.ClearSelection();
			// 表色変更
			SetChartColorSummary(datagridviewMemoryGuest, chartMemoryGuest, SeriesChartType.StackedArea, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのネットワーク情報一覧からフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewNetworkGuest_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			datagridviewNetworkGuest.ClearSelection();
			// 表色変更
			SetChartColorSummary(datagridviewNetworkGuest, chartNetworkGuest, SeriesChartType.Line, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのディスク情報一覧からフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewDiskGuest_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			datagridviewDiskGuest.ClearSelection();
			// 表色変更
			SetChartColorSummary(datagridviewDiskGuest, chartDiskGuest, SeriesChartType.Line, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのストレージ情報一覧からフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewStrageGuest_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			datagridviewStrageGuest.ClearSelection();
			// 表色変更
			SetChartColorSummary(datagridviewStrageGuest, chartStrageGuest, SeriesChartType.Line, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのCPU情報一覧の行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewCpuGuest_SelectionChanged(object sender, EventArgs e)
		{
			// 表色変更
			SetChartColorSummary(datagridviewCpuGuest, chartCpuGuest, SeriesChartType.StackedArea, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのメモリ情報一覧の行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewMemoryGuest_SelectionChanged(object sender, EventArgs e)
		{
			// 表色変更
			SetChartColorSummary(datagridviewMemoryGuest, chartMemoryGuest, SeriesChartType.StackedArea, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのネットワーク情報一覧の行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewNetworkGuest_SelectionChanged(object sender, EventArgs e)
		{
			// 表色変更
			SetChartColorSummary(datagridviewNetworkGuest, chartNetworkGuest, SeriesChartType.Line, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのディスク情報一覧の行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewDiskGuest_SelectionChanged(object sender, EventArgs e)
		{
			// 表色変更
			SetChartColorSummary(datagridviewDiskGuest, chartDiskGuest, SeriesChartType.Line, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのストレージ情報一覧の行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewStrageGuest_SelectionChanged(object sender, EventArgs e)
		{
			// 表色変更
			SetChartColorSummary(datagridviewStrageGuest, chartStrageGuest, SeriesChartType.Line, SeriesChartType.Line);
		}

		/// <summary>
		/// ゲストマシンのCPU情報一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewCpuGuest_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// 状態変更
				SetTableEnabledSummary(datagridviewCpuGuest, chartCpuGuest, e.RowIndex);
			}
		}

		/// <summary>
		/// ゲストマシンのメモリ情報一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewMemoryGuest_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// 状態変更
				SetTableEnabledSummary(datagridviewMemoryGuest, chartMemoryGuest, e.RowIndex);
			}
		}

		/// <summary>
		/// ゲストマシンのネットワーク情報一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewNetworkGuest_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// 状態変更
				SetTableEnabledSummary(datagridviewNetworkGuest, chartNetworkGuest, e.RowIndex);
			}
		}

		/// <summary>
		/// ゲストマシンのディスク情報一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewDiskGuest_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// 状態変更
				SetTableEnabledSummary(datagridviewDiskGuest, chartDiskGuest, e.RowIndex);
			}
		}

		/// <summary>
		/// ゲストマシンのストレージ情報一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewStrageGuest_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 選択有りの場合
			if (0 <= e.RowIndex)
			{
				// チャート未表示
				if (0 == chartStrageGuest.Series.Count)
				{
					// With no series on the storage chart there is nothing to show or hide, so the
					// change is ignored.
					return;
				}
				// 未選択の場合
				if (null == datagridviewStrageGuest.Rows[e.RowIndex].Tag)
				{
					// Rows without a ChartKey in Tag are not tied to any series, so they are
					// skipped; this also guards the cast below.
					return;
				}

				// 属性取得
				ChartKey key = (ChartKey)datagridviewStrageGuest.Rows[e.RowIndex].Tag;

				// Unlike the other guest grids, this handler does not check which column changed,
				// so it re-reads the checkbox column on every committed cell change in the row.
				// Only LISTCHECK_TRUE shows the series; LISTCHECK_FALSE, null or any other value
				// hides it.
				bool view = false;
				// グリッドのチェック状態判定
				if (LISTCHECK_TRUE == (string)datagridviewStrageGuest[LISTIDX_CHECKBOX, e.RowIndex].Value)
				{
					// 表示
					view = true;
				}
				else if (LISTCHECK_FALSE == (string)datagridviewStrageGuest[LISTIDX_CHECKBOX, e.RowIndex].Value)
				{
					// 非表示
					view = false;
				}
				else
				{
					// 非表示
					view = false;
				}
				// チャートの全凡例列挙
				foreach (Series series in chartStrageGuest.Series)
				{
					// キー一致判定
					if (null != series.Tag && (ChartKey)series.Tag == key)
					{
						// 表示状態変更
						series.Enabled = view;
						// Only the first series whose Tag matches the row's key is changed; any
						// later series with an equal key keeps its state. The axes are then
						// rescaled so the range fits the series still enabled.
						break;
					}
				}

				// チャートスケールの再計算
				chartStrageGuest.ChartAreas[0].RecalculateAxesScale();
			}
		}

		/// <summary>
		/// ゲストマシンのCPU情報一覧のチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewCpuGuest_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == datagridviewCpuGuest.CurrentCellAddress.X) && datagridviewCpuGuest.IsCurrentCellDirty)
			{
				// A checkbox cell stays dirty until it loses focus, so its value change would not
				// be raised while the user is still on it. Committing as soon as the checkbox
				// column becomes dirty makes CellValueChanged fire right after the click and the
				// chart update at once.
				datagridviewCpuGuest.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// ゲストマシンのメモリ情報一覧のチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewMemoryGuest_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == datagridviewMemoryGuest.CurrentCellAddress.X) && datagridviewMemoryGuest.IsCurrentCellDirty)
			{
				// Same early commit for the memory grid, so its CellValueChanged handler runs on
				// each checkbox click.
				datagridviewMemoryGuest.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// ゲストマシンのネットワーク情報一覧のチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewNetworkGuest_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == datagridviewNetworkGuest.CurrentCellAddress.X) && datagridviewNetworkGuest.IsCurrentCellDirty)
			{
				// Same early commit for the network grid.
				datagridviewNetworkGuest.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// ゲストマシンのディスク情報一覧のチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewDiskGuest_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == datagridviewDiskGuest.CurrentCellAddress.X) && datagridviewDiskGuest.IsCurrentCellDirty)
			{
				// Same early commit for the disk grid.
				datagridviewDiskGuest.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// ゲストマシンのストレージ情報一覧のチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void datagridviewStrageGuest_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == datagridviewStrageGuest.CurrentCellAddress.X) && datagridviewStrageGuest.IsCurrentCellDirty)
			{
				// Same early commit for the storage grid; it is what lets the storage
				// CellValueChanged handler above react immediately.
				datagridviewStrageGuest.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// ゲストマシンのCPU表示切替クリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void labelCpuGuestFold_Click(object sender, EventArgs e)
		{
			// The fold label forwards to the header label's handler, so clicking either label
			// flips the same guest flag.
			this.labelCpuGuest_Click(sender, e);
		}

		/// <summary>
		/// ゲストマシンのメモリ表示切替クリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void labelMemoryGuestFold_Click(object sender, EventArgs e)
		{
			// Forwards to the memory header handler so both labels share one toggle.
			this.labelMemoryGuest_Click(sender, e);
		}

		/// <summary>
		/// ゲストマシンのネットワーク表示切替クリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void labelNetworkGuestFold_Click(object sender, EventArgs e)
		{
			// Forwards to the network header handler.
			this.labelNetworkGuest_Click(sender, e);
		}

		/// <summary>
		/// ゲストマシンのディスク表示切替クリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void labelDiskGuestFold_Click(object sender, EventArgs e)
		{
			// Forwards to the disk header handler.
			this.labelDiskGuest_Click(sender, e);
		}

		/// <summary>
		/// ゲストマシンのストレージ表示切替クリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void labelStrageGuestFold_Click(object sender, EventArgs e)
		{
			// Forwards to the storage header handler.
			this.labelStrageGuest_Click(sender, e);
		}

		/// <summary>
		/// ゲストマシンのCPUの表示のオンオフ
		/// </summary>
		private void labelCpuGuest_Click(object sender, EventArgs e)
		{
			// Guest slot 0 is CPU. It is kept apart from the host array, so host and guest
			// sections fold independently.
			_GuestPerfEnabled[0] = !_GuestPerfEnabled[0];
			// Same helper as for the host, but with the guest table and chart layouts.
			PerformanceOutLine(TABLELAYOUT_INDEX_CPU, labelCpuGuest, labelCpuGuestFold, chartCpuGuest,
				tableLayoutGuestTable, tableLayoutGuestChart, _GuestPerfEnabled[0]);
		}

		/// <summary>
		/// ゲストマシンのメモリの表示のオンオフ
		/// </summary>
		private void labelMemoryGuest_Click(object sender, EventArgs e)
		{
			// Guest slot 1 is memory.
			_GuestPerfEnabled[1] = !_GuestPerfEnabled[1];
			// Memory section update with the flipped flag.
			PerformanceOutLine(TABLELAYOUT_INDEX_MEMORY, labelMemoryGuest, labelMemoryGuestFold, chartMemoryGuest,
				tableLayoutGuestTable, tableLayoutGuestChart, _GuestPerfEnabled[1]);
		}

		/// <summary>
		/// ゲストマシンのネットワークの表示のオンオフ
		/// </summary>
		private void labelNetworkGuest_Click(object sender, EventArgs e)
		{
			// Guest slot 2 is network.
			_GuestPerfEnabled[2] = !_GuestPerfEnabled[2];
			// Network section update with the flipped flag.
			PerformanceOutLine(TABLELAYOUT_INDEX_NETWORK, labelNetworkGuest, labelNetworkGuestFold, chartNetworkGuest,
				tableLayoutGuestTable, tableLayoutGuestChart, _GuestPerfEnabled[2]);
		}

		/// <summary>
		/// ゲストマシンのディスクの表示のオンオフ
		/// </summary>
		private void labelDiskGuest_Click(object sender, EventArgs e)
		{
			// Guest slot 3 is disk.
			_GuestPerfEnabled[3] = !_GuestPerfEnabled[3];
			// Disk section update with the flipped flag.
			PerformanceOutLine(TABLELAYOUT_INDEX_DISK, labelDiskGuest, labelDiskGuestFold, chartDiskGuest,
				tableLayoutGuestTable, tableLayoutGuestChart, _GuestPerfEnabled[3]);
		}

		/// <summary>
		/// ゲストマシンのストレージの表示のオンオフ
		/// </summary>
		private void labelStrageGuest_Click(object sender, EventArgs e)
		{
			// Guest slot 4 is storage.
			_GuestPerfEnabled[4] = !_GuestPerfEnabled[4];
			// Storage section update with the flipped flag.
			PerformanceOutLine(TABLELAYOUT_INDEX_STRAGE, labelStrageGuest, labelStrageGuestFold, chartStrageGuest,
				tableLayoutGuestTable, tableLayoutGuestChart, _GuestPerfEnabled[4]);
		}

		#endregion


		#region パフォーマンス情報のイベント
		/// <summary>
		/// リストからフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance0_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			dataGridViewPerformance0.ClearSelection();

			// チャート色の設定
			// デフォルトのチャートの場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget)
				&& (_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap.ContainsKey(0)))
			{
				// 選択値を変換する
				var kind = this.ToChartType(toolStripComboBoxChartKind0.SelectedItem);

				// 表色変更
				this.SetChartColorPerformance(chartPerformance0, dataGridViewPerformance0,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[0].Chart3D, kind);
			}
		}

		/// <summary>
		/// リストからフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance1_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			dataGridViewPerformance1.ClearSelection();

			// チャート色の設定
			// デフォルトのチャートの場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget)
				&& (_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap.ContainsKey(1)))
			{
				// 選択値を変換する
				var kind = this.ToChartType(toolStripComboBoxChartKind1.SelectedItem);

				// 表色変更
				this.SetChartColorPerformance(chartPerformance1, dataGridViewPerformance1,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[1].Chart3D, kind);
			}
		}

		/// <summary>
		/// リストからフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance2_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			dataGridViewPerformance2.ClearSelection();

			// チャート色の設定
			// デフォルトのチャートの場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget)
				&& (_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap.ContainsKey(2)))
			{
				// 選択値を変換する
				var kind = this.ToChartType(toolStripComboBoxChartKind2.SelectedItem);

				// 表色変更
				this.SetChartColorPerformance(chartPerformance2, dataGridViewPerformance2,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[2].Chart3D, kind);
			}
		}

		/// <summary>
		/// リストからフォーカスを失ったとき
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance3_Leave(object sender, EventArgs e)
		{
			// 選択状態解除
			dataGridViewPerformance3.ClearSelection();

			// チャート色の設定
			// デフォルトのチャートの場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget)
				&& (_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap.ContainsKey(3)))
			{
				// 選択値を変換する
				var kind = this.ToChartType(toolStripComboBoxChartKind3.SelectedItem);

				// 表色変更
				this.SetChartColorPerformance(chartPerformance3, dataGridViewPerformance3,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[3].Chart3D, kind);
			}
		}

		/// <summary>
		/// リストの行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance0_SelectionChanged(object sender, EventArgs e)
		{
			// パフォーマンスカウンタのグラフ切替状態リストに指定項目の情報が記録されている場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget))
			{
				// 表色変更
				this.SetChartColorPerformance(chartPerformance0, dataGridViewPerformance0,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[0].Chart3D,
					this.ToChartType(toolStripComboBoxChartKind0.SelectedItem));
			}
		}

		/// <summary>
		/// リストの行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance1_SelectionChanged(object sender, EventArgs e)
		{
			// パフォーマンスカウンタのグラフ切替状態リストに指定項目の情報が記録されている場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget))
			{
				// 表色変更
				this.SetChartColorPerformance(chartPerformance1, dataGridViewPerformance1,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[1].Chart3D,
					this.ToChartType(toolStripComboBoxChartKind1.SelectedItem));
			}
		}

		/// <summary>
		/// リストの行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance2_SelectionChanged(object sender, EventArgs e)
		{
			// パフォーマンスカウンタのグラフ切替状態リストに指定項目の情報が記録されている場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget))
			{
				// 表色変更
				this.SetChartColorPerformance(chartPerformance2, dataGridViewPerformance2,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[2].Chart3D,
					this.ToChartType(toolStripComboBoxChartKind2.SelectedItem));
			}
		}

		/// <summary>
		/// リストの行選択状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance3_SelectionChanged(object sender, EventArgs e)
		{
			// パフォーマンスカウンタのグラフ切替状態リストに指定項目の情報が記録されている場合
			if (null != _CurrentTarget && _ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget))
			{
				// 表色変更
				this.SetChartColorPerformance(chartPerformance3, dataGridViewPerformance3,
					_ChartPerformanceKind[(ViewTarget)_CurrentTarget].DisplayConditionMap[3].Chart3D,
					this.ToChartType(toolStripComboBoxChartKind3.SelectedItem));
			}
		}

		/// <summary>
		/// リストのチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance0_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == dataGridViewPerformance0.CurrentCellAddress.X) && dataGridViewPerformance0.IsCurrentCellDirty)
			{
				// Commits the checkbox edit at once so dataGridViewPerformance0_CellValueChanged
				// runs on the click rather than when focus leaves.
				dataGridViewPerformance0.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// リストのチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == dataGridViewPerformance1.CurrentCellAddress.X) && dataGridViewPerformance1.IsCurrentCellDirty)
			{
				// Early commit for pane 1's grid.
				dataGridViewPerformance1.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// リストのチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance2_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == dataGridViewPerformance2.CurrentCellAddress.X) && dataGridViewPerformance2.IsCurrentCellDirty)
			{
				// Early commit for pane 2's grid.
				dataGridViewPerformance2.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// リストのチェック状態変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance3_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// 変更後
			if ((LISTIDX_CHECKBOX == dataGridViewPerformance3.CurrentCellAddress.X) && dataGridViewPerformance3.IsCurrentCellDirty)
			{
				// Early commit for pane 3's grid.
				dataGridViewPerformance3.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// パフォーマンスカウンタの一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance0_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// Any exception from the per-pane enable logic is caught and shown as the full
				// exception text in an error dialog, so it does not escape the grid's event.
				try
				{
					// 状態変更
					SetTableEnabledPerformance(0, e.RowIndex);
				}
				catch (Exception ex)
				{
					// ex.ToString() includes the exception type and stack trace, not just the
					// message.
					ShowMessageBox(ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// パフォーマンスカウンタの一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// Pane 1: the same catch-and-show handling around the enable call.
				try
				{
					// 状態変更
					SetTableEnabledPerformance(1, e.RowIndex);
				}
				catch (Exception ex)
				{
					// Full exception text for pane 1.
					ShowMessageBox(ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// パフォーマンスカウンタの一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// Pane 2: the same catch-and-show handling.
				try
				{
					// 状態変更
					SetTableEnabledPerformance(2, e.RowIndex);
				}
				catch (Exception ex)
				{
					// Full exception text for pane 2.
					ShowMessageBox(ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// パフォーマンスカウンタの一覧のチェック状態リストスイッチ
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void dataGridViewPerformance3_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// 対象列の場合
			if (LISTIDX_CHECKBOX == e.ColumnIndex)
			{
				// Pane 3: the same catch-and-show handling.
				try
				{
					// 状態変更
					SetTableEnabledPerformance(3, e.RowIndex);
				}
				catch (Exception ex)
				{
					// Full exception text for pane 3.
					ShowMessageBox(ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// スクロールバーの値変更
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void trackBarScale_ValueChanged(object sender, EventArgs e)
		{
			// ツールチップ表示更新
			if (trackBarScale.Maximum == trackBarScale.Value)
			{
				// At the slider's maximum no past window is computed; the tooltip just shows the
				// real-time label.
				this.toolTip.SetToolTip(this.trackBarScale, "リアルタイム");
			}
			else
			{
				// 時間刻みの値を取得
				int addHour = Property.PerfScaleHour * (trackBarScale.Maximum - trackBarScale.Value);

				// 終端の時刻を取得
				DateTime endDateTime = DateTime.Now - new TimeSpan(addHour, 0, 0);

				// サンプリング秒の丸め
				DateTime cutValue = endDateTime;
				// Rounds the end time down to the sampling grid, which starts at midnight of the
				// end time's own day. dateCurrent walks forward one sampling period at a time from
				// that midnight.
				DateTime dateCurrent = endDateTime.Date;
				// The loop stops at the first grid point strictly after endDateTime and steps back
				// one period. Example: a 60-second period and an end of 10:15:30 reach 10:16:00
				// first, giving 10:15:00. An end of exactly 10:15:00 also gives 10:15:00, because
				// equality does not stop the loop.
				while (true)
				{
					// 今日超えた
					if (endDateTime < dateCurrent)
					{
						// Stepping back one period yields the last grid point at or before
						// endDateTime.
						cutValue = dateCurrent.AddSeconds(-Property.PerfSamplingSec);
						// The window start is then cutValue minus PerfScaleHour hours.
						break;
					}
					// Each pass adds one sampling period, so the walk covers at most one day of
					// steps before passing endDateTime.
					dateCurrent += new TimeSpan(0, 0, Property.PerfSamplingSec);
				}

				// 始端の時刻を取得
				DateTime startDateTime = (cutValue - new TimeSpan(Property.PerfScaleHour, 0, 0));

				// ツールチップ表示
				string text = string.Format("{0:MM/dd HH:mm} ～ {1:MM/dd HH:mm}",
					startDateTime,
					cutValue);

				// The tooltip shows the rounded window as month/day and hour:minute. Example: with
				// PerfScaleHour 6 and the slider two steps below its maximum, the end lies 12
				// hours before now and the window spans the 6 hours before the rounded end.
				this.toolTip.SetToolTip(this.trackBarScale, text);
			}

			// スライダ操作判定
			if (null == _TrackClickPoint)
			{
				// 下限と上限のリセット
				this.RenewPerformanceDateTime();

				// 下限と上限の取得
				DateTime startDateTime;
				// The reload uses the range returned by GetPerformanceDateTime after
				// RenewPerformanceDateTime, not the tooltip values computed above.
				DateTime endDateTime;
				// A null _TrackClickPoint means no left-button press is in progress, for example a
				// keyboard change or a MouseUp after a drag. Only then is a reload queued; during
				// a drag only the tooltip and the saved position are updated.
				this.GetPerformanceDateTime(out startDateTime, out endDateTime);

				// パフォーマンスカウンタの取得
				_RequestManage.QueuePush(new RequestMethodData(RequestID.EventReloadPerformance,
					new object[] { startDateTime, endDateTime },
					null, new RequestMethodData.AfterDelegate(GeneralAfterDelegate)),
					RequestQueue.Priority.LOW);
			}

			// スライダ位置の保存
			if (null != _CurrentTarget)
			{
				// The first slider change for a target creates its per-target record, seeded with
				// the current slider value.
				if (!_ChartPerformanceKind.ContainsKey((ViewTarget)_CurrentTarget))
				{
					// スライダ位置の保存
					_ChartPerformanceKind.Add((ViewTarget)_CurrentTarget, new PerformanceKind(trackBarScale.Value));
				}
				// The position is written on every change, whether the record is new or already
				// existed, so switching back to this target can restore it.
				_ChartPerformanceKind[(ViewTarget)_CurrentTarget].TrackPosition = trackBarScale.Value;
			}
		}

		/// <summary>
		/// スクロールバークリック時
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void trackBarScale_MouseDown(object sender, MouseEventArgs e)
		{
			// 左クリック
			if (MouseButtons.Left == e.Button)
			{
				// クリック位置の保存
				_TrackClickPoint = e.Location;
			}
		}

		/// <summary>
		/// スクロールバークリックの解除時
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void trackBarScale_MouseUp(object sender, MouseEventArgs e)
		{
			// 左クリックのクリック位置有りの場合
			if (null != _TrackClickPoint && (MouseButtons.Left == e.Button))
			{
				// クリック位置判定
				if ((Point)_TrackClickPoint != e.Location)
				{
					// クリック位置の破棄
					_TrackClickPoint = null;

					// メイン画面の更新
					this.trackBarScale_ValueChanged(sender, e);
				}

				// クリック位置の破棄
				_TrackClickPoint = null;
			}
		}

		/// <summary>
		/// リスト選択状態変更後
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripComboBoxChartKind0_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A SelectedIndex of -1 (no selection) skips the recolor, but the selection, possibly
			// null, is still stored for the current target below.
			if (0 <= toolStripComboBoxChartKind0.SelectedIndex)
			{
				// 表色変更
				var kind = this.ToChartType(toolStripComboBoxChartKind0.SelectedItem);
				// The 3D state comes from the pane's toolbar button here, while the Leave handlers
				// read it from the stored DisplayConditionMap entry.
				this.SetChartColorPerformance(chartPerformance0, dataGridViewPerformance0, toolStripButton3D0.Checked, kind);
			}

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// チャート種別設定
				this.SetPerformanceKindChart((ViewTarget)_CurrentTarget, 0, toolStripComboBoxChartKind0.SelectedItem);
			}
		}

		/// <summary>
		/// リスト選択状態変更後
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripComboBoxChartKind1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Pane 1: recolor only when an item is selected.
			if (0 <= toolStripComboBoxChartKind1.SelectedIndex)
			{
				// 表色変更
				var kind = this.ToChartType(toolStripComboBoxChartKind1.SelectedItem);
				// Pane 1 recolor with its own button's 3D state.
				this.SetChartColorPerformance(chartPerformance1, dataGridViewPerformance1, toolStripButton3D1.Checked, kind);
			}

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// チャート種別設定
				this.SetPerformanceKindChart((ViewTarget)_CurrentTarget, 1, toolStripComboBoxChartKind1.SelectedItem);
			}
		}

		/// <summary>
		/// リスト選択状態変更後
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripComboBoxChartKind2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Pane 2: recolor only when an item is selected.
			if (0 <= toolStripComboBoxChartKind2.SelectedIndex)
			{
				// 表色変更
				var kind = this.ToChartType(toolStripComboBoxChartKind2.SelectedItem);
				// Pane 2 recolor with its own button's 3D state.
				this.SetChartColorPerformance(chartPerformance2, dataGridViewPerformance2, toolStripButton3D2.Checked, kind);
			}

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// チャート種別設定
				this.SetPerformanceKindChart((ViewTarget)_CurrentTarget, 2, toolStripComboBoxChartKind2.SelectedItem);
			}
		}

		/// <summary>
		/// リスト選択状態変更後
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripComboBoxChartKind3_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Pane 3: recolor only when an item is selected.
			if (0 <= toolStripComboBoxChartKind3.SelectedIndex)
			{
				// 表色変更
				var kind = this.ToChartType(toolStripComboBoxChartKind3.SelectedItem);
				// Pane 3 recolor with its own button's 3D state.
				this.SetChartColorPerformance(chartPerformance3, dataGridViewPerformance3,
					toolStripButton3D3.Checked, kind);
			}

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// チャート種別設定
				this.SetPerformanceKindChart((ViewTarget)_CurrentTarget, 3, toolStripComboBoxChartKind3.SelectedItem);
			}
		}

		/// <summary>
		/// 登録ボタンクリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonRegistCounter0_Click(object sender, EventArgs e)
		{
			// パフォーマンス一覧登録
			this.RegistPerformanceCounterID(0);
		}

		/// <summary>
		/// 登録ボタンクリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonRegistCounter1_Click(object sender, EventArgs e)
		{
			// パフォーマンス一覧登録
			this.RegistPerformanceCounterID(1);
		}

		/// <summary>
		/// 登録ボタンクリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonRegistCounter2_Click(object sender, EventArgs e)
		{
			// パフォーマンス一覧登録
			this.RegistPerformanceCounterID(2);
		}

		/// <summary>
		/// 登録ボタンクリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonRegistCounter3_Click(object sender, EventArgs e)
		{
			// パフォーマンス一覧登録
			this.RegistPerformanceCounterID(3);
		}

		/// <summary>
		/// 3D表現チェック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButton3D0_CheckedChanged(object sender, EventArgs e)
		{
			// チャートエリアに対する反映
			foreach (ChartArea area in chartPerformance0.ChartAreas)
			{
				// Every chart area of the pane follows the button, not just the first one.
				area.Area3DStyle.Enable3D = (toolStripButton3D0.Checked);
				// Wall width and point depth are set whether 3D is switched on or off, so these
				// values are already in place when 3D is next enabled.
				area.Area3DStyle.WallWidth = 1;
				// The point depth of 50 is applied to each area alongside the wall width.
				area.Area3DStyle.PointDepth = 50;
			}

			// 表色変更
			var kind = this.ToChartType(toolStripComboBoxChartKind0.SelectedItem);
			// After the 3D switch the series are restyled with the current chart kind, then the 3D
			// state and kind are stored for the current target when one is set.
			this.SetChartColorPerformance(chartPerformance0, dataGridViewPerformance0, toolStripButton3D0.Checked, kind);

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// 3D設定
				this.SetPerformanceKind3D((ViewTarget)_CurrentTarget, 0, toolStripButton3D0.Checked,
					toolStripComboBoxChartKind0.SelectedItem);
			}
		}

		/// <summary>
		/// 3D表現チェック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButton3D1_CheckedChanged(object sender, EventArgs e)
		{
			// チャートエリアに対する反映
			foreach (ChartArea area in chartPerformance1.ChartAreas)
			{
				// Pane 1: every chart area follows its 3D button.
				area.Area3DStyle.Enable3D = (toolStripButton3D1.Checked);
				// The same wall width as pane 0.
				area.Area3DStyle.WallWidth = 1;
				// The same point depth as pane 0.
				area.Area3DStyle.PointDepth = 50;
			}

			// 表色変更
			var kind = this.ToChartType(toolStripComboBoxChartKind1.SelectedItem);
			// Pane 1 restyle after the 3D change.
			this.SetChartColorPerformance(chartPerformance1, dataGridViewPerformance1, toolStripButton3D1.Checked, kind);

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// 3D設定
				this.SetPerformanceKind3D((ViewTarget)_CurrentTarget, 1, toolStripButton3D1.Checked,
					toolStripComboBoxChartKind1.SelectedItem);
			}
		}

		/// <summary>
		/// 3D表現チェック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButton3D2_CheckedChanged(object sender, EventArgs e)
		{
			// チャートエリアに対する反映
			foreach (ChartArea area in chartPerformance2.ChartAreas)
			{
				// Pane 2: every chart area follows its 3D button.
				area.Area3DStyle.Enable3D = (toolStripButton3D2.Checked);
				// The same wall width as pane 0.
				area.Area3DStyle.WallWidth = 1;
				// The same point depth as pane 0.
				area.Area3DStyle.PointDepth = 50;
			}

			// 表色変更
			var kind = this.ToChartType(toolStripComboBoxChartKind2.SelectedItem);
			// Pane 2 restyle after the 3D change.
			this.SetChartColorPerformance(chartPerformance2, dataGridViewPerformance2, toolStripButton3D2.Checked, kind);

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// 3D設定
				this.SetPerformanceKind3D((ViewTarget)_CurrentTarget, 2, toolStripButton3D2.Checked,
					toolStripComboBoxChartKind2.SelectedItem);
			}
		}

		/// <summary>
		/// 3D表現チェック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButton3D3_CheckedChanged(object sender, EventArgs e)
		{
			// チャートエリアに対する反映
			foreach (ChartArea area in chartPerformance3.ChartAreas)
			{
				// Pane 3: every chart area follows its 3D button.
				area.Area3DStyle.Enable3D = (toolStripButton3D3.Checked);
				// The same wall width as pane 0.
				area.Area3DStyle.WallWidth = 1;
				// The same point depth as pane 0.
				area.Area3DStyle.PointDepth = 50;
			}

			// 表色変更
			var kind = this.ToChartType(toolStripComboBoxChartKind3.SelectedItem);
			// Pane 3 restyle after the 3D change.
			this.SetChartColorPerformance(chartPerformance3, dataGridViewPerformance3, toolStripButton3D3.Checked, kind);

			// 対象有りの場合
			if (null != _CurrentTarget)
			{
				// 3D設定
				this.SetPerformanceKind3D((ViewTarget)_CurrentTarget, 3, toolStripButton3D3.Checked,
					toolStripComboBoxChartKind3.SelectedItem);
			}
		}

		/// <summary>
		/// パフォーマンス一覧登録
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void menuRegistCounter_Click(object sender, EventArgs e)
		{
			// ソース名切り分け(aaa0はaaaの0番から後にあるパフォーマンス一覧からのイベント)
			string name = contextMenuStripRegistCounter.SourceControl.Name;
			// The pane number is the last character of the name of the control that opened the
			// context menu; a name ending in "2" gives pane 2. Any control that uses this menu
			// must end its name in a single digit, or int.Parse throws.
			int index = int.Parse(name.Substring(name.Length - 1));

			// パフォーマンス一覧登録
			this.RegistPerformanceCounterID(index);
		}
		/// <summary>
		/// 出力(リスト横並び)
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonCsvOut0_Click(object sender, EventArgs e)
		{
			// Exports pane 0's counters as CSV; the other buttons differ only in the pane number.
			this.OutCounterCsvList(0);
		}

		/// <summary>
		/// 出力(リスト横並び)
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonCsvOut1_Click(object sender, EventArgs e)
		{
			// CSV export for pane 1.
			this.OutCounterCsvList(1);
		}

		/// <summary>
		/// 出力(リスト横並び)
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonCsvOut2_Click(object sender, EventArgs e)
		{
			// CSV export for pane 2.
			this.OutCounterCsvList(2);
		}

		/// <summary>
		/// 出力(リスト横並び)
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void toolStripButtonCsvOut3_Click(object sender, EventArgs e)
		{
			// CSV export for pane 3.
			this.OutCounterCsvList(3);
		}

		/// <summary>
		/// 出力(リストから切り分け)
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void menuCsvOut_Click(object sender, EventArgs e)
		{
			// ソース名切り分け
			string name = contextMenuStripRegistCounter.SourceControl.Name;
			// Uses the same naming rule as menuRegistCounter_Click: the name's final digit selects
			// which pane's list is exported.
			int index = int.Parse(name.Substring(name.Length - 1));

			// CSV出力
			this.OutCounterCsvList(index);
		}
		#endregion

		/// <summary>
		/// センサーリスト項目ダブルクリック
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベント それぞれのイベントに必要なデータ引数</param>
		private void listviewHardWareState_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Like the guest summary grid, this responds only to a left double-click with Alt
			// alone held down.
			if ((MouseButtons.Left == e.Button) && (Keys.Alt == Control.ModifierKeys))
			{
				// Without a selected row the user gets an error dialog instead of a request.
				if (0 < listviewHardWareState.SelectedItems.Count)
				{
					// 現在値から観測値考察
					HardwareStatus hardware = (HardwareStatus)listviewHardWareState.SelectedItems[0].Tag;

					// The first selected item's Tag must hold a HardwareStatus. An empty reading
					// is reported as "cannot be obtained" rather than passed to the parser.
					if (0 < hardware.CurrentReading.Length)
					{
						// The return value of the parse is discarded; only the unit output is
						// used, and a non-null unit is taken as proof the reading could be parsed.
						string unit;
						// The unit output decides between queuing a chart redraw and showing the
						// parse error below.
						Utils.HardwareValueFromCurrentReading(hardware.CurrentReading, out unit);
						// A null unit means the reading could not be interpreted, so the raw
						// reading is shown in the error dialog instead.
						if (null != unit)
						{
							// ジョブを発行
							DateTime startDateTime;
							// The sensor chart uses the same current time range as the performance
							// charts.
							DateTime endDateTime;
							// The request carries the sensor's group name, its name and that
							// range.
							this.GetPerformanceDateTime(out startDateTime, out endDateTime);

							// パフォーマンスカウンタの取得
							_RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawHardwareChart,
								new object[] { hardware.GroupName, hardware.Name, startDateTime, endDateTime },
								null, new RequestMethodData.AfterDelegate(GeneralAfterDelegate)),
								RequestQueue.Priority.LOW);
						}
						else
						{
							// The unparsable reading is placed inside the square brackets of the
							// message so the user can see it.
							ShowMessageBox(string.Format(
								"現在値が解析できません。[{0}]", hardware.CurrentReading),
								"エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						// Shown when the reading string is empty.
						ShowMessageBox("現在値が取得できません。",
							"エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// Shown when Alt+double-click happens with no sensor selected.
					ShowMessageBox("センサーが選択されていません。",
						"エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion
	}
}
