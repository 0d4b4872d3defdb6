/*
 * Gives the request IDs inherited from RequestID a second set of names with underscores. Each
 * constant equals its Event counterpart, so the two names can be mixed freely. The constructor
 * only passes the ID on to the base class.
 */
namespace BomVmLogViewer
{
    /// <summary>
    /// Request ids under the names RequestManage handles (on the values of RequestID).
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

        public RequestId(int id)
            : base(id)
        {
        }
    }
}
