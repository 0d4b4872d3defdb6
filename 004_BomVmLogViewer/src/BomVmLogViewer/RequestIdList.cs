namespace BomVmLogViewer
{
    /// <summary>
    /// Request ids under the names RequestManage handles (on the values of RequestID) and under
    /// the names FormMain pushes.
    /// </summary>
    public class RequestId : RequestID
    {
        // RequestManageが処理する要求
        public const int Initialize               = EventInitialize;
        public const int Change_Target            = EventChangeTarget;
        public const int Change_Property          = EventChangeProperty;
        public const int Redraw_TargetTree        = EventRedrawTargetTree;
        public const int Redraw_Summary           = EventRedrawSummary;
        public const int Redraw_Performance       = EventRedrawPerformance;
        public const int Reload_Performance       = EventReloadPerformance;
        public const int Regist_Performance       = EventRegistPerformance;
        public const int Redraw_Hardware          = EventRedrawHardware;
        public const int Redraw_HardwareChart     = EventRedrawHardwareChart;
        public const int Redraw_SummaryHistoryLog = EventRedrawSummaryHistoryLog;

        // 画面から発行する要求
        public const int CPUGET                    = 14;   // CPU情報取得
        public const int LOG_RENEW                 = 15;   // ログ更新
        public const int RESET                     = 16;   // 設定変更による再構築
        public const int SELECT_TARGET             = 17;   // 対象選択
        public const int PERFORMANCE_RENEW_HOST    = 18;   // 仮想マシンパフォーマンスログ更新
        public const int ADD_TITLE                 = 19;   // タイトル更新
        public const int GuestInformationSummary   = 20;   // ゲスト詳細情報
        public const int GetPerformanceCounterList = 21;   // パフォーマンスカウンタの取得
        public const int GetMetric                 = 22;   // センサー履歴の取得

        public RequestId(int id)
            : base(id)
        {
        }
    }
}
