/*
 * Defines the integer identifiers for screen events, each passed to RequestIdBase through the
 * constructor. The values run from 2 to 12 and are all distinct. The trailing comments say which
 * state each redraw or reload event works from.
 */
namespace BomVmLogViewer
{
    public class RequestID : RequestIdBase
    {
        public const int EventInitialize               =  2;   // 画面初期化
        public const int EventChangeTarget             =  3;   // 対象変更
        public const int EventChangeProperty           =  4;   // プロパティ変更
        public const int EventRedrawTargetTree         =  5;   // 対象ツリー再表示   (ツリー変更状態から機能する)
        public const int EventRedrawSummary            =  6;   // サマリー再表示     (ターゲット状態から機能する)
        public const int EventRedrawPerformance        =  7;   // パフォーマンス再表示 (ターゲット状態から機能する)
        public const int EventReloadPerformance        =  8;   // パフォーマンス情報再取得 (ターゲット状態から機能する)
        public const int EventRegistPerformance        =  9;   // パフォーマンス情報再登録 (ターゲット状態から機能する)
        public const int EventRedrawHardware           = 10;   // ハードウェア健全性再表示 (ターゲット状態から機能する)
        public const int EventRedrawHardwareChart      = 11;   // ハードウェア健全性ステータス履歴再表示 (ターゲット状態から機能する)
        public const int EventRedrawSummaryHistoryLog  = 12;   // サマリーヒストリーログ再表示 (ターゲット状態から機能する)

        /// <summary>
        /// The id is passed to the base unchanged. Nothing here checks that it is one of the
        /// constants above.
        /// </summary>
        public RequestID(int id)
            : base(id)
        {
        }
    }
}
