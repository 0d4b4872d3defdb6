/*
 * Holds the performance tab's view state for one target: the slider position and, for each chart
 * index, which chart is shown and whether it is drawn in 3D. DisplayConditionMap starts empty, and
 * callers fill it.
 */
using System.Collections.Generic;

namespace BomVmLogViewer
{
    /// <summary>
    /// パフォーマンスタブの表示状態（ターゲットごと）
    /// </summary>
    public class PerformanceKind
    {
        /// <summary>
        /// チャートごとの表示条件
        /// </summary>
        public class DisplayCondition
        {
            public object ChartName;
            public bool Chart3D;

            public DisplayCondition(object chartName, bool chart3D)
            {
                ChartName = chartName;
                Chart3D = chart3D;
            }
        }

        // スライダ位置
        public int TrackPosition;
        // チャートインデックスごとの表示条件
        public Dictionary<int, DisplayCondition> DisplayConditionMap = new Dictionary<int, DisplayCondition>();

        public PerformanceKind(int trackPosition)
        {
            TrackPosition = trackPosition;
        }
    }
}
