/*
 * Holds one grid cell as display text plus a double for sorting; the text-only constructor stores
 * NaN, so that cell has no sort value.
 */
using System;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// 一覧のセル値：表示文字列と、並べ替えに使う数値を持つ。
    /// </summary>
    internal class CellData : IComparable
    {
        public double Value;
        public string Text;

        public CellData(double value, string unit, Utils.SiPrefix prefix, string format)
        {
            Value = value;
            Text = Utils.PerfDataToSiPrefixString(value, unit, prefix, format);
        }

        public CellData(double value)
        {
            Value = value;
            // Adds thousands separators and two decimals, so 1234.5 shows as 1,234.50 under a
            // culture that uses comma and period.
            Text = value.ToString("#,0.00");
        }

        public CellData(string text)
        {
            Value = double.NaN;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }

        // 値のないセルは先頭に並ぶ
        public int CompareTo(object obj)
        {
            CellData other = obj as CellData;
            // A null or non-CellData argument returns 1, placing this cell after it.
            if (other == null)
            {
                return 1;
            }
            return Value.CompareTo(other.Value);
        }
    }
}
