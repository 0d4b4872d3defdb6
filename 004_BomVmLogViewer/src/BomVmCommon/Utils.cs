/*
 * Converts performance values to and from strings with size prefixes, converts between Unix
 * seconds and local DateTime, and picks sampling intervals for graphs. PerfDataToSiPrefixString
 * formats a value with its unit, then ToValueWithoutSiPrefix parses it back to split number from
 * unit, and ToStringWithSiPrefix rescales it. The prefix letters K through Y stand for powers of
 * 1024, not 1000, both when parsing and when formatting.
 */
using System;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace BomVmCommon
{
    /// <summary>
    /// ユーティリティクラス
    /// </summary>
    static class Utils
    {
		/// <summary>
		/// SIプレフィックス単位
		/// </summary>
		public enum SiPrefix
		{
			/// <summary>
			/// SP_NONE through SP_Y also serve as the exponent of 1024 in ToStringWithSiPrefix,
			/// from 0 for no prefix to 8 for Y; SP_AUTO asks that method to choose.
			/// </summary>
			SP_AUTO = -1,
			SP_NONE = 0, 
			SP_K,	//‘Kilo’キロ
			SP_M,	//‘Mega’メガ
			SP_G,	//‘Giga’ギガ
			SP_T,	//‘Tera’テラ
			SP_P,	//‘Peta’ペタ
			SP_E,	//‘Exa’エクサ
			SP_Z,	//‘Zetta’ゼタ
			SP_Y,	//‘Yotta’ヨタ
			SP_MAX
		}

		/// <summary>
		/// グラフに表示するための文字列に変換
		/// </summary>
		/// <param name="value">変換する値</param>
		/// <param name="unit">単位</param>
		/// <param name="systemUnits">調べた結果強制的にしたい場合</param>
		/// <param name="format">書式</param>
		public static string PerfDataToSiPrefixString(double value, string unit, SiPrefix systemUnits = SiPrefix.SP_AUTO, string format = "0")
		{
			// For value 2097152, unit "B" and format "0", this gives "2097152 B". The parse finds
			// no prefix and unit "B", and the rescale returns "2048 K" plus "B", that is "2048
			// KB". A unit starting with K through Y is read as a prefix: unit "MB" first
			// multiplies the number by 1048576.
			string val = string.Format("{0:" + format + "} {1}", value, unit);
			string units;
			value = ToValueWithoutSiPrefix(val, out units);
			// With an empty unit, the first formatted string is returned unchanged, trailing space
			// included.
			if ("" != units)
			{
				val = ToStringWithSiPrefix(value, systemUnits, format) + units;
			}
			return val;
		}

		/// <summary>
		/// 文字列の値からSIプレフィックスを取得する
		/// </summary>
		/// <param name="valueString">値</param>
		/// <returns>SIプレフィックス</returns>
		public static SiPrefix GetSiPrefix(string valueString)
		{
			Regex rx = new Regex(@"([+-])?([0-9,.]+) *([KMGTPEZY])?(.*)");
			Match m = rx.Match(valueString);
			if (m.Success == false)
			{
				return SiPrefix.SP_NONE;
			}

			// A number with no prefix letter returns SP_AUTO, not SP_NONE; SP_NONE comes back only
			// when the string holds no digits at all.
			SiPrefix scale = SiPrefix.SP_AUTO;

			switch (m.Groups[3].Value)
			{
				case "K":scale = SiPrefix.SP_K;break;
				case "M":scale = SiPrefix.SP_M; break;
				case "G": scale = SiPrefix.SP_G; break;
				case "T": scale = SiPrefix.SP_T; break;
				case "P": scale = SiPrefix.SP_P; break;
				case "E": scale = SiPrefix.SP_E; break;
				case "Z": scale = SiPrefix.SP_Z; break;
				case "Y": scale = SiPrefix.SP_Y; break;
			}

			return scale;
		}

		/// <summary>
		/// 文字列の値を数値に変換する
		/// 例:1.0M to 1048576.0
		/// </summary>
		/// <param name="valueString">変換する文字列</param>
		/// <param name="units">呼び出しもとに返す単位</param>
		/// <returns>SIプレフィックスがない値</returns>
		public static double ToValueWithoutSiPrefix(string valueString, out string units)
		{
			// The pattern is not anchored. It takes the first run of digits, commas and periods
			// anywhere in the string, an optional sign just before it, an optional prefix letter
			// after optional spaces, and the rest as the unit.
			Regex rx = new Regex(@"([+-])?([0-9,.]+) *([KMGTPEZY])?(.*)");
			Match m = rx.Match(valueString);
			if (m.Success == false)
			{
				units = null;
				// double.MinValue with a null unit marks a string with no number.
				return double.MinValue;
			}
			// Commas are stripped as group separators: "1,024 KB" gives 1024 × 1024 = 1048576 with
			// unit "B".
			double value = double.Parse(m.Groups[2].Value.Replace(",", ""));
			value *= (m.Groups[1].Value == "-") ? -1 : 1;
			switch (m.Groups[3].Value)
			{
				case "K": value *= 1024; break;
				case "M": value *= 1048576; break;
				case "G": value *= 1073741824; break;
				case "T": value *= 1099511627776; break;
				case "P": value *= 1125899906842624; break;
				case "E": value *= 1152921504606846976; break;
				case "Z": value *= 1180591620717411303424d; break;
				case "Y": value *= 1208925819614629174706176d; break;
			}
			units = m.Groups[4].Value;
			return value;
		}

		/// <summary>
		/// 数値からSIプレフィックス付きの文字列に変換する
		/// 例:1048576.0 to 1.0 M
		/// </summary>
		/// <param name="value">変換する値</param>
		/// <param name="systemUnits">単位</param>
		/// <param name="format">フォーマット</param>
		/// <returns>変換された文字列</returns>
		public static string ToStringWithSiPrefix(double value, SiPrefix systemUnits = SiPrefix.SP_AUTO, string format = "0")
		{
			if (systemUnits == SiPrefix.SP_AUTO)
			{
				systemUnits = SiPrefix.SP_NONE;
				// Auto mode picks the largest prefix for which the value exceeds ten times that
				// power of 1024. 20000 is above 10240 but not above 10485760, so it gets K and
				// prints "20 K" with format "0". Values of 10240 or less, negatives included, stay
				// unprefixed.
				for (SiPrefix unit = SiPrefix.SP_Y; unit > 0; unit--)
				{
					// 10 倍より大きいときに表示を切り替える
					if (value > 10 * Math.Pow(1024, (int)unit))
					{
						systemUnits = unit;
						break;
					}
				}
			}
			double scale = Math.Pow(1024, (int)systemUnits);

			string lastUnit = "";
			switch (systemUnits)
			{
				case SiPrefix.SP_K:lastUnit = "K";break;
				case SiPrefix.SP_M:lastUnit = "M"; break;
				case SiPrefix.SP_G: lastUnit = "G"; break;
				case SiPrefix.SP_T: lastUnit = "T"; break;
				case SiPrefix.SP_P: lastUnit = "P"; break;
				case SiPrefix.SP_E: lastUnit = "E"; break;
				case SiPrefix.SP_Z: lastUnit = "Z"; break;
				case SiPrefix.SP_Y: lastUnit = "Y"; break;
			}

			// With no prefix the letter is empty, so the result ends in a space, as in "123 ".
			return string.Format("{0:" + format + "} {1}", value / scale, lastUnit);
		}

		/// <summary>
		/// Unix Time_t秒数をDateTime形式に変換する
		/// </summary>
		/// <param name="time">Unix Time_t秒数</param>
		/// <returns>DateTime形式</returns>
		public static DateTime ToDateTimeFromTime_t(UInt64 time)
		{
			// The epoch is built without a Kind, which ToLocalTime treats as UTC, so seconds count
			// from UTC midnight and the result is local time.
			var dt = new DateTime(1970, 1, 1);
			dt = dt.AddSeconds(time);
			return dt.ToLocalTime();
		}

		/// <summary>
		/// DateTime形式をUnix timeにする
		/// </summary>
		/// <param name="time">DateTime形式</param>
		/// <returns>Unix Time_t形式</returns>
		public static UInt64 ToTime_t(DateTime time)
		{
			// The epoch is converted to local time before subtracting, so the argument is expected
			// in local time. Convert.ToUInt64 rounds the seconds to the nearest integer and throws
			// OverflowException when the rounded result is negative.
			return Convert.ToUInt64((time - new System.DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds);
		}

		/// <summary>
		/// サンプリング間隔チェック
		/// </summary>
		/// <param name="scaleSec">表示する範囲[sec]</param>
		/// <param name="intervalSec">サンプリング間隔[sec]</param>
		/// <param name="maxPointCount">最大値の個数(最大1グラフに表示する点数)</param>
		/// <param name="maxIntervalSec">最大限取れるサンプリング間隔[sec]</param>
		/// <returns>true:現在の配信レートで間に合う. false:間に合わない</returns>
		public static bool CheckSamplingInterval(int scaleSec, int intervalSec, int maxPointCount, out int maxIntervalSec)
		{
			// Both divisions are integer divisions, and a zero intervalSec or maxPointCount
			// throws. With scaleSec 3600, intervalSec 10 and maxPointCount 200, maxIntervalSec is
			// 18 and the result is false, because 360 points exceed 200.
			maxIntervalSec = scaleSec / maxPointCount;
			return (maxPointCount >= scaleSec / intervalSec);
		}


		/// <summary>
		/// サンプリング間隔を算出
		/// </summary>
		/// <param name="beginDateTime">問い合わせ開始日時</param>
		/// <param name="endDateTime">問い合わせ終了日時</param>
		/// <param name="maxPoint">グラフの最大点数</param>
		public static int CalculateSamplingInterval(DateTime beginDateTime, DateTime endDateTime, int maxPoint = 200)
		{
			return CalculateSamplingInterval(endDateTime - beginDateTime, maxPoint);
		}

		/// <summary>
		/// サンプリング間隔を算出
		/// </summary>
		/// <param name="span">問い合わせ期間</param>
		/// <param name="maxPoint">グラフの最大点数</param>
		public static int CalculateSamplingInterval(TimeSpan span, int maxPoint)
		{
			// Steps are in minutes, from 1 minute up to 2 days.
			int[] intervals = new int[] {
					1, 2, 5, 10, 15,
					30, 1 * 60, 2 * 60, 4 * 60, 6 * 60,
					12 * 60, 24 * 60, 2 * 24 * 60
			};
			foreach (int stepMinutes in intervals)
			{
				// The first step that keeps the point count under maxPoint wins, returned in
				// seconds. A one-day span of 1440 minutes with maxPoint 200 gives 1440, 720 and
				// 288 points for 1, 2 and 5 minutes, then 144 for 10, so the result is 600. Spans
				// too long even for 2-day steps fall through to one week, 604800 seconds.
				if ((span.TotalMinutes / stepMinutes) < maxPoint)
				{
					return stepMinutes * 60;
				}
			}
			return 7 * 24 * 3600;
		}

		/// <summary>
		/// SNMPで電流値を返すセンサーに対応させる。
		/// </summary>
		public static double HardwareValueFromCurrentReading(string stringValue, out string unit)
		{
			// Leading non-digit text is skipped, a minus sign included, so the value is never
			// negative: "Current: 1,234.5 mA" gives 1234.5 and unit "mA". A string with no digits
			// returns 0 and a null unit.
			Regex rx = new Regex(@"[^0-9,.]*([0-9,.]+) *(.*)");
			Match m = rx.Match(stringValue);
			if (m.Success == false)
			{
				unit = null;
				return 0;
			}
			double value = Double.Parse(m.Groups[1].Value.Replace(",", ""));
			unit = m.Groups[2].Value.Trim();
			return value;
		}
    }
}
