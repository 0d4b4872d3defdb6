/*
 * Holds performance-counter requests as a two-level map that goes from bominstance to targetname
 * to a performanceCounterInfo. That object maps each counter ID to instance names. The map is read
 * from and written to four-column CSV through CsvParser. One constructor reads CSV text, while the
 * other constructor and AddPerformanceSerialize fill the map from a counter dictionary. GetString
 * writes one row per instance name, and GetCounterInfo picks out one bominstance and targetname
 * pair.
 */
using System;
using System.Collections.Generic;

namespace BomVmCommon
{
	/// <summary>
	/// シリアライズ対象の定義クラス
	/// </summary>
	internal class PerformanceSerialize
	{
		const int CSV_COLIDX_BOMINSTANCE = 0;
		const int CSV_COLIDX_TARGETNAME = 1;
		const int CSV_COLIDX_COUNTERID = 2;
		const int CSV_COLIDX_INSTANCE = 3;
		/// <summary>
		/// Each CSV row must have exactly this many fields, 4, in the column order of the constants
		/// above.
		/// </summary>
		const int CSV_COLIDX_MAX = (CSV_COLIDX_INSTANCE + 1);

		/// <summary>
		/// 呼び出しinstance名をキーに、
		/// targetname名をキーに、
		/// 取得したいパフォーマンスカウンターの定義リスト
		/// </summary>
        public Dictionary<string, Dictionary<string, performanceCounterInfo>> counterInfoList = new Dictionary<string, Dictionary<string, performanceCounterInfo>>();

		/// <summary>
		/// 文字列から生成。サーバー側から受け取った配信データ
		/// </summary>
		public PerformanceSerialize(string serializedata)
		{
			CsvParser data = new CsvParser(',');
			// Text that CsvParser rejects for unbalanced quotes leaves the map empty without an
			// error.
			if (data.Parse(serializedata) != 0)
			{
				return;
			}

			for (int i = 0; i < data.GetRowSize(); i++)
			{
				// The first row without exactly four fields stops reading: rows before it stay in
				// the map and later rows are ignored.
				if (data.GetColSize(i) != CSV_COLIDX_MAX)
				{
					return;
				}
				string bominstance = data.GetValue(i, CSV_COLIDX_BOMINSTANCE);
				string targetname = data.GetValue(i, CSV_COLIDX_TARGETNAME);
				// UInt64.Parse throws when the counter ID is not a non-negative integer, so such a
				// row ends the constructor with an exception.
				ulong counterid = UInt64.Parse(data.GetValue(i, CSV_COLIDX_COUNTERID));
				string instancename = data.GetValue(i, CSV_COLIDX_INSTANCE);

				if (counterInfoList.ContainsKey(bominstance) == false)
				{
					counterInfoList.Add(bominstance, new Dictionary<string, performanceCounterInfo>());
				}

				if (counterInfoList[bominstance].ContainsKey(targetname) == false)
				{
					counterInfoList[bominstance].Add(targetname, new performanceCounterInfo());
				}

				// The row vm1,host,42,_Total, for example, adds "_Total" to the list for counter
				// 42 under counterInfoList["vm1"]["host"]. Repeated rows add duplicate names.
				counterInfoList[bominstance][targetname].AddCounterInfo(counterid, instancename);
			}
		}

        /// <summary>
        /// データ定義から生成。クライアント側で作成する要求データ
        /// </summary>
        /// <param name="bominstance">呼び出し元のインスタンス名</param>
        /// <param name="targetname">対象先の名前</param>
        /// <param name="counterinfolist">パフォーマンスカウンタ情報のリスト</param>
        public PerformanceSerialize(string bominstance, string targetname, Dictionary<ulong, List<string>> counterinfolist)
		{
			counterInfoList.Add(bominstance, new Dictionary<string, performanceCounterInfo>());
			counterInfoList[bominstance].Add(targetname, new performanceCounterInfo());
			// The given dictionary is stored as is, not copied, so later changes the caller makes
			// to it show up here.
			counterInfoList[bominstance][targetname].SetCounterInfo(counterinfolist);
		}

        /// <summary>
        /// サンプリング定義の設定
        /// </summary>
        /// <param name="bominstance">呼び出し元のインスタンス名</param>
        /// <param name="targetname">対象先の名前</param>
        /// <param name="counterinfolist">パフォーマンスカウンタ情報のリスト</param>
        /// <returns>true:成功</returns>
        public bool AddPerformanceSerialize(string bominstance, string targetname, Dictionary<ulong, List<string>> counterinfolist)
		{
			if (counterInfoList.ContainsKey(bominstance) == false)
			{
				counterInfoList.Add(bominstance, new Dictionary<string, performanceCounterInfo>());
			}

			if (counterInfoList[bominstance].ContainsKey(targetname) == false)
			{
				counterInfoList[bominstance].Add(targetname, new performanceCounterInfo());
			}

			// For an existing pair, the whole counter list is replaced, not merged, and the method
			// returns true in every case.
			counterInfoList[bominstance][targetname].SetCounterInfo(counterinfolist);

			return true;
		}

        /// <summary>
        /// 指定したデータプロバイダのサンプリング定義を取得
        /// </summary>
        /// <param name="bominstance">問い合わせ元のインスタンス名</param>
        /// <param name="targetname">問い合わせ対象のインスタンス名</param>
        /// <returns>切り抜いた定義クラス</returns>
        public performanceCounterInfo GetCounterInfo(string bominstance, string targetname)
		{
			if (counterInfoList.ContainsKey(bominstance) == false)
			{
				// Either key missing gives null; otherwise the stored object itself is returned.
				return null;
			}

			if (counterInfoList[bominstance].ContainsKey(targetname) == false)
			{
				return null;
			}

			return counterInfoList[bominstance][targetname];
		}

        /// <summary>
        /// CSV文字列に変換
        /// </summary>
        /// <returns>CSV文字列</returns>
        public string GetString()
		{
			CsvParser csv = new CsvParser(',');
			int index = 0;
			int offset = 0;
			foreach (KeyValuePair<string, Dictionary<string, performanceCounterInfo>> bominstance in counterInfoList)
			{
				foreach (KeyValuePair<string, performanceCounterInfo> targetsvr in bominstance.Value)
				{
					foreach (KeyValuePair<ulong, List<string>> counterinfo in targetsvr.Value.CounterList)
					{
						foreach (string instance in counterinfo.Value)
						{
							// The column index restarts for each row while offset counts rows.
							// Counter 42 with instances a and b under vm1 and host yields the
							// lines vm1,host,42,a and vm1,host,42,b. A counter whose instance list
							// is empty writes no row, so it is absent from the text.
							index = 0;
							csv.SetValue(offset, index++, bominstance.Key);
							csv.SetValue(offset, index++, targetsvr.Key);
							csv.SetValue(offset, index++, counterinfo.Key.ToString());
							csv.SetValue(offset, index++, instance);
							offset++;
						}
					}
				}
			}
			// An empty map gives an empty string.
			return csv.GetText();
		}
	}

	///////////////////////////////////////////////////////////////////////////
	/// PerformanceCounterInfo
	///////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// データプロバイダごとのorInstanceId、取得したいパフォーマンスカウンタ
	/// </summary>
	public class performanceCounterInfo
    {
		/// <summary>
		/// パフォーマンスカウンタID,インスタンス
		/// </summary>
		public Dictionary<ulong, List<string>> CounterList = new Dictionary<ulong, List<string>>();

		/// <summary>
		/// 一要素分配信
		/// </summary>
		public performanceCounterInfo() { }

        /// <summary>
        /// 配信データ作成で使用
        /// </summary>
        /// <param name="counterid">カウンタID</param>
        /// <param name="instance">インスタンスリスト</param>
        public performanceCounterInfo(ulong counterid, string instance)
		{
			CounterList.Add(counterid, new List<string>());
			CounterList[counterid].Add(instance);
		}

        /// <summary>
        /// インスタンスの指定を行わないリストを作成します
        /// </summary>
        /// <param name="counterid">カウンタID</param>
        public performanceCounterInfo(ulong counterid)
		{
			CounterList.Add(counterid, new List<string>());
		}

        /// <summary>
        /// インスタンス定義のリストを指定して初期化を行います
        /// </summary>
        /// <param name="counterid">カウンタID</param>
        /// <param name="instancelist">インスタンスのリスト</param>
        public performanceCounterInfo(ulong counterid, List<string> instancelist)
		{
			// The list is stored by reference, so the caller and this object share it.
			CounterList.Add(counterid, instancelist);
		}

        /// <summary>
        /// パフォーマンスカウンタ情報を追加する
        /// </summary>
        /// <param name="counterid">カウンタID</param>
        /// <param name="instance">インスタンス名</param>
        public void AddCounterInfo(ulong counterid, string instance)
		{
			if (CounterList.ContainsKey(counterid) == false)
			{
				CounterList.Add(counterid, new List<string>());
			}
			// Repeated instance names are kept, not deduplicated.
			CounterList[counterid].Add(instance);
		}

        /// <summary>
        /// パフォーマンスカウンタ情報をまとめて設定する
        /// </summary>
        /// <param name="counterlist">取得したい情報</param>
        public void SetCounterInfo(Dictionary<ulong, List<string>> counterlist)
        {
			// Replaces the whole map with the caller's dictionary, by reference.
			CounterList = counterlist;
        }
    }
}
