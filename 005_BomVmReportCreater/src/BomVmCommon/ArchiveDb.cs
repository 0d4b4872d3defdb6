using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace BomVmCommon
{
    /// <summary>
    /// Archive DB にアクセスするための抽象クラス
    /// 個々のデータベースアクセスは、このクラスを継承して作成してください。
    /// </summary>
    public abstract class ArchiveDb
    {
        #region dll method

        [DllImport("BomHelperWrap.dll", EntryPoint = "fnEnumVmLogRecord", SetLastError = false,
           CharSet = CharSet.Unicode, ExactSpelling = false,
           CallingConvention = CallingConvention.StdCall)]
        protected extern static int EnumVmLogRecord(
                        string sComputer,
                        int nPortNo,
                        int nLoginUserMode,
                        string sCryptedPW,
                        string sInstanceID,
                        string sql_context,
                        ref uint szResult,
                        IntPtr sResult,
                        IntPtr sErrMsg,
                        int nLengthMsg );


        [DllImport("BomHelperWrap.dll", EntryPoint = "fnDecrypt", SetLastError = false,
           CharSet = CharSet.Unicode, ExactSpelling = false,
           CallingConvention = CallingConvention.StdCall)]
        protected extern static bool Decrypt(
                        string pwdEncode,
                        IntPtr pwdDecode,
                        int nLength );


        [DllImport("BomHelperWrap.dll", EntryPoint = "fnEncrypt", SetLastError = false,
           CharSet = CharSet.Unicode, ExactSpelling = false,
           CallingConvention = CallingConvention.StdCall)]
        protected extern static bool Encrypt(
                        string pwdDecode,
                        IntPtr pwdEncode,
                        int nLength );

        #endregion

        protected const int ERROR_SUCCESS = 0;
        protected const int ERROR_NOT_ENOUGH_MEMORY = 8;   //!< ウィンドウズエラー ERROR_NOT_ENOUGH_MEMORY を再定義

        /// <summary>
        /// This object is created once per instance in the constructor for derived classes to lock
        /// on. It is never replaced.
        /// </summary>
        protected object _lock;

        /// <summary>
        /// This stays null until a derived class stores the instance id text.
        /// </summary>
        protected string _InstanceId; //!< サーバーから取得した expressionOptimizedInstanceIdList / instanceIdList を保持する。 

        /// <summary>
        /// 指定された文字列を復号する
        /// </summary>
        /// <param name="cryptogram">復号したい文字列</param>
        /// <param name="plaintext">復号された文字列</param>
        /// <returns>成功した場合は、true。それ以外は false。</returns>
        public static bool DecryptString(string cryptogram, out string plaintext)
        {
            // The buffer is sized at eight bytes per input character, and that same byte count
            // goes to the native call as its limit. For example, a 10-character cryptogram gives
            // an 80-byte buffer. A null cryptogram throws before any memory is allocated.
            int len = cryptogram.Length * 8;
            IntPtr pPw = Marshal.AllocHGlobal(len);

            // The native call writes a UTF-16 string into the buffer. The result is read back
            // whether or not the call reports success, so plaintext is set on both paths.
            bool ret = Decrypt(cryptogram, pPw, len);
            // This reads up to the first null character in the buffer, so the native side must
            // terminate what it writes.
            plaintext = Marshal.PtrToStringUni(pPw);

            // The unmanaged buffer is freed only after the string has been copied into managed
            // memory. If either call throws first, this line is skipped.
            Marshal.FreeHGlobal(pPw);
            return ret;
        }

        /// <summary>
        /// 指定された文字列を暗号化する
        /// </summary>
        /// <param name="plaintext">暗号化したい文字列</param>
        /// <param name="cryptogram">暗号化された文字列</param>
        /// <returns>成功した場合は、true。それ以外は false。</returns>
        public static bool EncryptString(string plaintext, out string cryptogram)
        {
            // The buffer is sized at twelve bytes per input character, which is wider than the
            // decrypt buffer. For example, a 10-character plaintext gives a 120-byte buffer. A
            // null plaintext throws before allocation.
            int len = plaintext.Length * 12;
            IntPtr pPw = Marshal.AllocHGlobal(len);

            // As with decryption, the buffer is read back whatever the return value is, so the
            // caller must check ret before trusting cryptogram.
            bool ret = Encrypt(plaintext, pPw, len);
            cryptogram = Marshal.PtrToStringUni(pPw);

            Marshal.FreeHGlobal(pPw);
            return ret;
        }

        /// <summary>
        /// コンストラクタ 
        /// </summary>
        public ArchiveDb()
        {
            // The lock object is created before anything else, so it exists for the whole life of
            // the instance.
            _lock = new object();

            _InstanceId = null;
        }

        /// <summary>
        /// 対象マシンの一覧を返す
        /// </summary>
        /// <returns>対象マシン情報のリスト</returns>
        public abstract List<Target> GetTargets();

        /// <summary>
        /// 指定された仮想マシン/ゲストOS名一覧の最新時刻インベントリデータを返す
        /// targetNameListの要素はただし、以下の仕様とする。
        /// startsWith("DOMAIN\\")のとき       → hostの取得
        /// startsWith("HYPERVISOR\\")のとき   → 全guestの取得
        /// それ以外                          → 指定したVM
        /// </summary>
        /// <remarks>
        /// テーブル：T_AM_InventoryJournal 
        /// 指定された対象名のハードウェアデータを戻す
        /// </remarks>
        /// <param name="targetNameList">対象名称リスト</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:指定された時刻に最新の値を保持している Inventory データ, key1:Target, key2:Name</returns>
        public abstract Dictionary<string, Dictionary<string, Inventory>> GetInventoryLastTime(List<string> targetNameList = null, DateTime? endDateTime = null);

        /// <summary>
        /// 指定された対象名一覧の最終更新日時を返す
        /// </summary>
        /// <returns>データベースから取得した時刻</returns>
        public abstract DateTime? GetInventoryUpdatedDateTime();

        /// <summary>
        /// 指定された対象名一覧のインベントリを返す
        /// </summary>
        /// <remarks>
        /// テーブル：T_AM_InventoryJournal 
        /// 指定された対象名のハードウェアデータを戻す
        /// </remarks>
        /// <param name="targetNameList">対象名称リスト</param>
        /// <param name="beginDateTime">取り出す時刻の開始時刻</param>
            /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:指定された時刻に最新の値を保持している Inventory データ, key1:取得時刻, key2:Target, key3:Name</returns>
        public abstract Dictionary<DateTime, Dictionary<string, Dictionary<string, Inventory>>> GetInventoryTimelines(List<string> targetNameList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null);

        /// <summary>
        /// ホストストレージの最新時刻インベントリデータを返す
        /// </summary>
        /// <remarks>
        /// テーブル：T_AM_HostStorageJournal
        /// </remarks>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:時刻で降順に格納した Storage データ配列。</returns>
        public abstract List<Storage> GetHostStorageLastTime(DateTime? endDateTime = null);

        /// <summary>
        /// ホストストレージのインベントリデータを返す
        /// </summary>
        /// <remarks>
        /// テーブル：T_AM_HostStorageJournal
        /// </remarks>
        /// <param name="beginDateTime">取り出す時刻の開始時刻</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns></returns>
        public abstract List<Storage> GetHostStorageTimelines(DateTime? beginDateTime = null, DateTime? endDateTime = null);

        /// <summary>
        /// ゲストストレージの最新時刻インベントリデータを返す
        /// </summary>
        /// <remarks>
        /// テーブル：T_AM_HostStorageJournal: 基本データ
        /// ビュー　：v_Mktf_management_vmmonitor_storage_capacity：名称変換データ、取り出しフィルタ
        /// </remarks>
        /// <param name="targetNameList">対象GUEST名称リスト ※nullの場合は、すべての Target の情報を取得する</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:時刻で降順に格納した Storage データ配列。</returns>
        public abstract List<Storage> GetGuestStorageLastTime(List<string> targetNameList = null, DateTime? endDateTime = null);

        /// <summary>
        /// ゲストストレージのインベントリデータを返す
        /// </summary>
        /// <remarks>
        /// テーブル：T_AM_HostStorageJournal: 基本データ
        /// ビュー　：v_Mktf_management_vmmonitor_storage_capacity：名称変換データ、取り出しフィルタ
        /// </remarks>
        /// <param name="targetNameList">対象GUEST名称リスト ※nullの場合は、すべての Target の情報を取得する</param>
       /// <param name="beginDateTime">取り出す時刻の開始時刻</param>
                /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns></returns>
        public abstract List<Storage> GetGuestStorageTimelines(List<string> targetNameList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null);

        /// <summary>
        /// パフォーマンスカウンタ情報を取得する
        /// </summary>
        /// <remarks>
        /// テーブル：T_PF_PerformanceCounter,T_PF_PerformanceCounterGroup,T_PF_PerformanceCounterInstance
        /// </remarks>
        /// <returns>パフォーマンスカウンタ情報</returns>
        public abstract List<CounterData> GetPerformanceCounterInfo();

        /// <summary>
        /// 各対象の指定されたカウンタの最新時刻パフォーマンスデータを取得する
        /// </summary>
        /// <remarks>
        /// テーブル：T_PF_PerformanceCounter,T_PF_PerformanceCounterGroup,T_PF_PerformanceCounterInstance,T_PF_CounterDetailedData
        /// </remarks>
        /// <param name="targetNameList">対象名称リスト ※nullの場合は、すべての Target の情報を取得する</param>
        /// <param name="counterIdList">パフォーマンスカウンタリスト ※nullの場合は、すべての CounterId の情報を取得する</param>
        /// <param name="instanceIdList">カウンタインスタンスリスト ※nullの場合は、すべての Instance の情報を取得する</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:counter, 最新のすべての counter value; key:指定された時刻に最新の CounterOnTarget データ, value1:時刻, value2:値</returns>
        public abstract Dictionary<CounterData, CounterValue> GetPerformanceLastTime(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? endDateTime = null);

        /// <summary>
        /// その他のすべての仮想マシンの指定されたカウンタの最新時刻パフォーマンスデータを取得する
        /// </summary>
        /// <remarks>
        /// テーブル：T_PF_PerformanceCounter,T_PF_PerformanceCounterGroup,T_PF_PerformanceCounterInstance,T_PF_CounterDetailedData
        /// </remarks>
        /// <param name="targetNameList">対象名称リスト ※nullの場合は、すべての Target の情報を取得する</param>
        /// <param name="counterIdList">パフォーマンスカウンタリスト ※nullの場合は、すべての CounterId の情報を取得する</param>
        /// <param name="instanceIdList">カウンタインスタンスリスト ※nullの場合は、すべての Instance の情報を取得する</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:counter, 最新のすべての counter value; key:指定された時刻に最新の CounterOnTarget データ, value1:時刻, value2:値</returns>
        public abstract Dictionary<CounterData, CounterValue> GetPerformanceLastTimeEachVm(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? endDateTime = null);

        /// <summary>
        /// パフォーマンスデータを取得する
        /// ;各対象の指定された時刻から指定されたカウンタの時刻毎パフォーマンスデータを取得する
        /// </summary>
        /// <remarks>
        /// テーブル：T_PF_PerformanceCounter,T_PF_PerformanceCounterGroup,T_PF_PerformanceCounterInstance,T_PF_CounterDetailedData
        /// </remarks>
        /// <param name="targetNameList">対象名称リスト ※nullの場合は、すべての Target の情報を取得する</param>
        /// <param name="counterIdList">パフォーマンスカウンタリスト ※nullの場合は、すべての CounterId の情報を取得する</param>
        /// <param name="instanceIdList">カウンタインスタンスリスト ※nullの場合は、すべての Instance の情報を取得する</param>
        /// <param name="beginDateTime">取り出す時刻の開始時刻</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>指定された時刻に最新の値を保持している CounterOnTarget データ, key1:時刻, key2:CounterOnTarget</returns>
        public abstract Dictionary<CounterData, List<CounterValue>> GetPerformanceDetailsTimelines(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null);

        /// <summary>
        /// パフォーマンスデータを取得する
        /// 各対象の指定された時刻から指定されたカウンタの時刻単位（samplingInterval未指定の場合は１時間単位）のパフォーマンスデータを取得する(高速版)
        /// </summary>
        /// <remarks>
        /// テーブル：T_PF_HourlyPerformanceValueData=時刻単位データ準備済み
        ///           T_PF_CounterDetailedData = 時刻単位データ未作成
        ///           v_Performance_Counter       = 時刻単位カウンタビュー
        ///           v_Performance_CounterDetail = 時刻単位詳細データビュー
        /// </remarks>
        /// <param name="targetNames">対象名称リスト ※nullの場合は、すべての Target の情報を取得する</param>
        /// <param name="counterIdList">パフォーマンスカウンタリスト ※nullの場合は、すべての CounterId の情報を取得する</param>
        /// <param name="instanceIdList">カウンタインスタンスリスト ※nullの場合は、すべての Instance の情報を取得する</param>
        /// <param name="beginDateTime">取り出す時刻の開始時刻</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <param name="samplingInterval">取得する抜き取り間隔（秒指定）。-1:1分単位、0:無制限、それ以外はその値単位でデータを取得する</param>
        /// <returns>指定された時刻に最新の値を保持している CounterOnTarget データ, key1:時刻, key2:CounterOnTarget</returns>
        public abstract Dictionary<CounterKey, List<CounterValue>> GetPerformanceTimelines(List<string> targetNames = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null, int samplingInterval = -1);

        /// <summary>
        /// ハードウェアステータスの最新時刻データを返す
        /// 指定された対象は取得しない。全データを取得する
        /// </summary>
        /// <remarks>
        /// 共通：GetInventoryLastTime()
        /// </remarks>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:Hardwareデータ</returns>
        public virtual List<Hardware> GetHardwareLastTime(DateTime? endDateTime = null)
        {
            // Each entry comes from one sensor slot in the inventory of one target. Entries that
            // compare equal are kept only once across all targets.
            List<Hardware> hardwares = new List<Hardware>();

            List<string> targets = new List<string>();
            // A list holding one empty string is passed rather than null. This keeps the call away
            // from the null default of the targetNameList parameter, so which rows come back
            // depends on how the subclass treats that single entry.
            targets.Add(""); // targets.Add("hoge");の代わり
            Dictionary<string, Dictionary<string, Inventory>> result = GetInventoryLastTime(targets, endDateTime);
            // A null inventory result is passed on as null, not as an empty list, so callers have
            // to tell the two apart.
            if (result == null)
            {
                return null;
            }

            foreach(KeyValuePair<string, Dictionary<string, Inventory>> data in result)
            {
                Dictionary<string, Inventory> data2 = data.Value;

                // Each category's sensors are stored as flat property names of the form
                // category.index.field. For example, "cpuStatusInfo.0.name" is the name of the
                // first CPU sensor.
                string[] categorys = {"cpuStatusInfo", "memoryStatusInfo", "storageStatusInfo", "numericSensorInfo"};

                foreach(string category in categorys)
                {
                    // Indexes are read from 0 upward with no fixed limit. The loop ends at the
                    // first index missing any required key, so a sensor that follows a gap in the
                    // numbering is never read.
                    for (int i=0; ; ++i)
                    {
                        string keySensorType = string.Format(category + ".{0}.sensorType", i);
                        string keyName = string.Format(category + ".{0}.name", i);
                        string keyStatus = string.Format(category + ".{0}.status", i);
                        string keyReading = string.Format(category + ".{0}.currentReading", i);
                        // The sensor type, name and status are required. Without all three, the
                        // current slot ends the scan for this category.
                        if (!data2.ContainsKey(keySensorType) || !data2.ContainsKey(keyName) || !data2.ContainsKey(keyStatus)) break;

                        // The time comes from the sensorType entry alone. The name and status
                        // entries are assumed to share it.
                        DateTime time = data2[keySensorType].Time;
                        string groupName = data2[keySensorType].Value;
                        string name = data2[keyName].Value;
                        string status = data2[keyStatus].Value;
                        // The current reading is optional. A missing one becomes an empty string,
                        // so the Hardware constructor never receives null here.
                        string reading = data2.ContainsKey(keyReading) ? data2[keyReading].Value : "";

                        Hardware hardware = new Hardware(time, groupName, name, status, reading);
                        // Contains on a struct with no Equals override compares every field. Two
                        // sensors are merged only when time, group, name, status and reading all
                        // match.
                        if(!hardwares.Contains(hardware))
                            hardwares.Add(hardware);
                    }
                }


            }
            return hardwares;
        }

        /// <summary>
        /// ハードウェアステータスの時刻変化データを返す
        /// 指定された対象は取得しない。全データを取得する
        /// </summary>
        /// <remarks>
        /// 共通：GetInventoryTimelines()
        /// </remarks>
        /// <param name="beginDateTime">取り出す時刻の開始時刻</param>
        /// <param name="endDateTime">データベースから値を取得する時刻</param>
        /// <returns>戻り値:Hardwareデータのリスト</returns>
        public virtual Dictionary<DateTime, List<Hardware>> GetHardwareTimelines(DateTime? beginDateTime = null, DateTime? endDateTime = null)
        {
            // The result is keyed by the same timestamps as the inventory timeline. Each time gets
            // its own de-duplicated list.
            Dictionary<DateTime, List<Hardware>> hardwares = new Dictionary<DateTime, List<Hardware>>();

            List<string> targets = new List<string>();
            // This is the same single-empty-entry target list used by GetHardwareLastTime, so both
            // methods select rows the same way.
            targets.Add(""); // targets.Add("hoge");の代わり
            Dictionary<DateTime, Dictionary<string, Dictionary<string, Inventory>>> result = GetInventoryTimelines(targets, beginDateTime, endDateTime);
            // A null timeline is returned as null, not as an empty dictionary.
            if (result == null)
            {
                return null;
            }

            foreach (KeyValuePair<DateTime, Dictionary<string, Dictionary<string, Inventory>>> data in result)
            {
                DateTime time = data.Key;

                // Add cannot hit a duplicate key here, because the source is itself a dictionary
                // keyed by DateTime. Every time gets a list, even one that stays empty.
                hardwares.Add(time, new List<Hardware>());

                foreach (KeyValuePair<string,Dictionary<string,Inventory>> data2 in data.Value)
                {
                    Dictionary<string, Inventory> data3 = data2.Value;

                    // These are the same four categories and key layout as in GetHardwareLastTime.
                    // Both places must be changed together.
                    string[] categorys = { "cpuStatusInfo", "memoryStatusInfo", "storageStatusInfo", "numericSensorInfo" };

                    foreach (string category in categorys)
                    {
                        // The scan ends at the first index with a missing required key, exactly as
                        // in the last-time version.
                        for (int i = 0; ; ++i)
                        {
                            string keySensorType = string.Format(category + ".{0}.sensorType", i);
                            string keyName = string.Format(category + ".{0}.name", i);
                            string keyStatus = string.Format(category + ".{0}.status", i);
                            string keyReading = string.Format(category + ".{0}.currentReading", i);
                            if (!data3.ContainsKey(keySensorType) || !data3.ContainsKey(keyName) || !data3.ContainsKey(keyStatus)) break;

                            // Unlike GetHardwareLastTime, the time used here is the timeline key
                            // from the outer loop, not the Time field of the inventory entry.
                            string groupName = data3[keySensorType].Value;
                            string name = data3[keyName].Value;
                            string status = data3[keyStatus].Value;
                            string reading = data3.ContainsKey(keyReading) ? data3[keyReading].Value : "";

                            Hardware hardware = new Hardware(time, groupName, name, status, reading);
                            // Duplicates are removed only within one timestamp. The same sensor
                            // can still appear under several times.
                            if (!hardwares[time].Contains(hardware))
                                hardwares[time].Add(hardware);
                        }
                    }
                }
            }

            return hardwares;
        }

        /// <summary>
        /// リンカの制限によりviewが使えないので、ここで展開
        /// リストから展開文字列を作る 
        /// 例：｛"Openview.exe", "BOMPortal.exe"｝⇒'Openview.exe','BOMPortal.exe'
        /// "で囲まないことに注意！
        /// "で囲むと超遅くなる（原因不明）
        /// </summary>
        protected string ToExpression(List<string> lists)
        {
            // This builds a comma-separated list of quoted SQL literals. For example, {"a", "O'B"}
            // becomes 'a','O''B'. An empty list gives an empty string, and a null list or null
            // element throws.
            StringBuilder sb = new StringBuilder();
            foreach (string list in lists)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append('\'');
                // Each single quote is doubled, so a quote inside a value stays part of the
                // literal and does not end it.
                sb.Append(list.Replace("'", "''"));
                sb.Append('\'');
            }
            return sb.ToString();
        }

        /// <summary>
        /// リンカの制限によりviewが使えないので、ここで展開
        /// リストから展開文字列を作る
        /// 例：｛1, 2 ｝ ⇒1,2
        /// "で囲まないことに注意！
        /// "で囲むと超遅くなる（原因不明）
        /// </summary>
        protected string ToExpression(List<ulong> lists)
        {
            // Numbers are written unquoted in invariant digit form. For example, {1, 2} becomes
            // 1,2. An empty list gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (ulong list in lists)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append(list);
            }
            return sb.ToString();
        }

        /// <summary>
        /// リンカの制限によりviewが使えないので、ここで展開
        /// リストから展開文字列を作る 
        /// 例：("a", {"Openview.exe", "BOMPortal.exe"}) ⇒(a='Openview.exe' OR a='BOMPortal.exe')
        /// "で囲まないことに注意！
        /// "で囲むと超遅くなる（原因不明）
        /// </summary>
        protected string ToExpression(string column, List<string> lists)
        {
            // This builds a parenthesised OR chain of equality tests. For example, ("a", {"x",
            // "y"}) becomes (a='x' OR a='y'). The column name is inserted as given, with no
            // quoting or escaping.
            StringBuilder sb = new StringBuilder();
            foreach (string list in lists)
            {
                // The opening parenthesis is written only with the first element. The closing one
                // is always written after the loop.
                if (sb.Length == 0)
                {
                    sb.Append('(');
                }
                else
                {
                    sb.Append(" OR ");
                }
                sb.Append(column);
                sb.Append('=');
                sb.Append('\'');
                // Quotes inside each value are doubled, just as in the list form.
                sb.Append(list.Replace("'", "''"));
                sb.Append('\'');
            }
            sb.Append(')');

            return sb.ToString();
        }

        /// <summary>
        /// リンカの制限によりviewが使えないので、ここで展開
        /// リストから展開文字列を作る 
        /// 例：("a", { 1, 2 }) ⇒(a=1 OR a=2)
        /// "で囲まないことに注意！
        /// "で囲むと超遅くなる（原因不明）
        /// </summary>
        protected string ToExpression(string column, List<ulong> lists)
        {
            // This is the numeric form of the OR chain. For example, ("a", {1, 2}) becomes (a=1 OR
            // a=2). Values are unquoted and the column is inserted as given.
            StringBuilder sb = new StringBuilder();
            foreach (ulong list in lists)
            {
                if (sb.Length == 0)
                {
                    sb.Append('(');
                }
                else
                {
                    sb.Append(" OR ");
                }
                sb.Append(column);
                sb.Append('=');
                sb.Append(list);
            }
            sb.Append(')');

            return sb.ToString();
        }

        #region common struct

        /// <summary>
        /// 対象マシン情報
        ///  データベースからの返り値用構造体
        /// </summary>
        public struct Target
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="name">対象マシン名称</param>
            /// <param name="displayName">表示用対象マシン名称</param>
            public Target(string name, string displayName)
            {
                // Trailing whitespace is removed from both names, so comparisons against them
                // ignore any padding at the end. A null name or displayName throws.
                Name = name.TrimEnd();
                DisplayName = displayName.TrimEnd();
            }

            public string Name;        //!< 対象マシンのドメイン込みの名称 vm="MA-GUEST"/host="MA-HOST.(ドメイン名)"
            public string DisplayName; //!< 対象マシンの名称（パスなし） vm="MA-GUEST"/host="MA-HOST"
        }

        /// <summary>
        /// インベントリデータをDBから取った形式で保存する構造体
        /// </summary>
        public struct Inventory
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="target">マシン名</param>
            /// <param name="time">取得時間</param>
            /// <param name="propertyName">種別名 OS、Memory、HDD など</param>
            /// <param name="value">詳細情報 SUSE Linux Enterprise Server 11、32,414,068 厖乢勤裼 HDD0 など</param>
            public Inventory(string target, string time, string propertyName, string value)
            {
                // Every text field is trimmed at the end, and null arguments throw.
                this.Target = target.TrimEnd();
                // The time text must be a whole number of seconds that ulong.Parse accepts. A
                // negative or non-numeric value throws before the struct exists.
                this.Time = Utils.ToDateTimeFromTime_t(ulong.Parse(time));
                this.PropertyName = propertyName.TrimEnd();
                this.Value = value.TrimEnd();
            }

            /// <summary>
            /// コンストラクタ 別の時刻型を利用する時
            /// </summary>
            /// <param name="target">マシン名</param>
            /// <param name="time">取得時間</param>
            /// <param name="propertyName">種別名 OS、Memory、HDD など</param>
            /// <param name="value">詳細情報 SUSE Linux Enterprise Server 11、32,414,068 厖乢勤裼 HDD0 など</param>
            public Inventory(string target, DateTime time, string propertyName, string value)
            {
                this.Target = target.TrimEnd();
                // This overload takes an already converted time and keeps it unchanged.
                this.Time = time;
                this.PropertyName = propertyName.TrimEnd();
                this.Value = value.TrimEnd();
            }

            public string Target;       //!< マシン名
            public DateTime Time;       //!< データベースから取得した時間
            public string PropertyName; //!< 種別名 OS、Memory、HDD など
            public string Value;        //!< 詳細情報 SUSE Linux Enterprise Server 11、32,414,068 厖乢勤裼 HDD0 など
        }

        /// <summary>
        /// ストレージ情報 ※DB から取った情報を保存する構造体
        /// </summary>
        public struct Storage
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="target">マシン名</param>
            /// <param name="time">取得時間</param>
            /// <param name="name">デバイス名 例DriveLetter</param>
            /// <param name="freeSpace">フリースペース</param>
            /// <param name="capacity">総容量</param>
            /// <param name="type">ディスク種別 0 : ドライブはわからない
            ///                             1 : リムーバブル ディスク
            ///                             2 : ハード ディスク
            ///                             3 : ネットワーク ドライブ
            ///                             4 : CD ROM ドライブ
            ///                             5 : ラムディスク</param>
            public Storage(string target, string time, string name, string freeSpace, string capacity, string type)
            {
                this.Target = target.TrimEnd();
                // The time, free space and capacity text all go through ulong.Parse. Empty,
                // negative or decimal text throws.
                this.Time = Utils.ToDateTimeFromTime_t(ulong.Parse(time));
                this.Name = name.TrimEnd();
                // The free space and capacity are stored as parsed, with no check that free space
                // is not greater than capacity.
                this.FreeSpace = ulong.Parse(freeSpace);
                this.Capacity = ulong.Parse(capacity);
                // The type is kept as trimmed text, not parsed into a number.
                this.Type = type.TrimEnd();
            }

            /// <summary>
            /// コンストラクタ 別の時刻型を利用する時
            /// </summary>
            /// <param name="target">マシン名</param>
            /// <param name="time">取得時間</param>
            /// <param name="name">デバイス名 例DriveLetter</param>
            /// <param name="freeSpace">フリースペース</param>
            /// <param name="capacity">総容量</param>
            /// <param name="type">ディスク種別 0 : ドライブはわからない
            ///                             1 : リムーバブル ディスク
            ///                             2 : ハード ディスク
            ///                             3 : ネットワーク ドライブ
            ///                             4 : CD ROM ドライブ
            ///                             5 : ラムディスク</param>
            public Storage(string target, DateTime time, string name, string freeSpace, string capacity, string type)
            {
                this.Target = target.TrimEnd();
                this.Time = time;
                this.Name = name.TrimEnd();
                this.FreeSpace = ulong.Parse(freeSpace);
                this.Capacity = ulong.Parse(capacity);
                this.Type = type.TrimEnd();
            }

            public string Target;    //!< 対象名称
            public DateTime Time;    //!< 取得時間
            public string Name;      //!< デバイス名 例DriveLetter
            public ulong FreeSpace;  //!< フリースペース
            public ulong Capacity;   //!< 総容量
            public string Type;      //!< ディスク種別 0 : ドライブはわからない
                                     //!<               1 : リムーバブル ディスク
                                     //!<               2 : ハード ディスク
                                     //!<               3 : ネットワーク ドライブ
                                     //!<               4 : CD ROM ドライブ
                                     //!<               5 : ラムディスク
        }

        /// <summary>
        /// ハードウェア情報
        /// </summary>
        public struct Hardware
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="time">取得時間</param>
            /// <param name="groupName">グループ名</param>
            /// <param name="name">デバイス名</param>
            /// <param name="displayHealthState">ヘルスステータス ※漢字変換</param>
            /// <param name="currentReading">カレントリーディング モードを取得する機能がなさげ→現状未実装</param>
            public Hardware(string time, string groupName, string name, string displayHealthState, string currentReading)
            {
                // The time text must be a whole number of seconds that ulong.Parse accepts. Every
                // string argument must be non-null because each one is trimmed.
                this.Time = Utils.ToDateTimeFromTime_t(ulong.Parse(time));
                this.GroupName = groupName.TrimEnd();
                this.Name = name.TrimEnd();
                this.State = displayHealthState.TrimEnd();
                this.CurrentReading = currentReading.TrimEnd();
            }

            /// <summary>
            /// コンストラクタ 別の時刻型を利用する時
            /// </summary>
            /// <param name="time">取得時間</param>
            /// <param name="groupName">グループ名</param>
            /// <param name="name">デバイス名</param>
            /// <param name="displayHealthState">ヘルスステータス ※漢字変換</param>
            /// <param name="currentReading">カレントリーディング モードを取得する機能がなさげ→現状未実装</param>
            public Hardware(DateTime time, string groupName, string name, string displayHealthState, string currentReading)
            {
                // GetHardwareLastTime and GetHardwareTimelines use this overload, and they always
                // pass a non-null reading.
                this.Time = time;
                this.GroupName = groupName.TrimEnd();
                this.Name = name.TrimEnd();
                this.State = displayHealthState.TrimEnd();
                this.CurrentReading = currentReading.TrimEnd();
            }

            public DateTime Time;          //!< データベースから取った時刔
            public string GroupName;       //!< デバイスのグループ名 CPU,電圧,ファン・・・など
            public string Name;            //!< デバイス名
            public string State;           //!< ヘルスステータス
            public string CurrentReading;  //!< カレントリーディング モードを取得する機能がなさげ→現状未実装
        }

        /// <summary>
        /// パフォーマンスカウンタの種類情報 ※DB から取った情報を保存する構造体
        /// </summary>
        public struct CounterData
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="target">対象GUEST</param>
            /// <param name="counterID">カウンターID</param>
            /// <param name="counterName">カウンター名</param>
            /// <param name="groupName">グループ名</param>
            /// <param name="unitsString">単位</param>
            /// <param name="summary">サマリ値</param>
            /// <param name="instance">インスタンス名</param>
            public CounterData(string target, string counterID, string counterName, string groupName, string unitsString, string summary, string instance)
            {
                this.Target = target.TrimEnd();
                // The counter id text must parse as ulong.
                this.CounterId = ulong.Parse(counterID);
                this.CounterName = counterName.TrimEnd();
                this.GroupName = groupName.TrimEnd();
                this.UnitsString = unitsString.TrimEnd();
                this.Summary = summary.TrimEnd();
                // Instance is the only field that may be null. A null instance stays null instead
                // of throwing.
                this.Instance = instance != null ? instance.TrimEnd() : null;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="target">対象GUEST</param>
            /// <param name="counterID">カウンターID</param>
            /// <param name="counterName">カウンター名</param>
            /// <param name="groupName">グループ名</param>
            /// <param name="unitsString">単位</param>
            /// <param name="summary">サマリ値</param>
            /// <param name="instance">インスタンス名</param>
            public CounterData(string target, ulong counterID, string counterName, string groupName, string unitsString, string summary, string instance)
            {
                this.Target = target.TrimEnd();
                this.CounterId = counterID;
                this.CounterName = counterName.TrimEnd();
                this.GroupName = groupName.TrimEnd();
                this.UnitsString = unitsString.TrimEnd();
                this.Summary = summary.TrimEnd();
                // A null instance is kept as null here as well. Other null strings throw on
                // TrimEnd.
                this.Instance = instance != null ? instance.TrimEnd() : null;
            }

            public string Target;        //!< 対象GUEST
            public ulong CounterId;      //!< カウンターID
            public string CounterName;   //!< カウンター名
            public string GroupName;     //!< グループ名
            public string UnitsString;   //!< 単位
            public string Summary;       //!< サマリ値
            public string Instance;      //!< インスタンス名
        }

        /// <summary>
        /// パフォーマンスカウンタのキー情報 ※DB から取った情報をキーにするための構造体
        /// </summary>
        public struct CounterKey
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="target">対象GUEST</param>
            /// <param name="counterID">カウンターID</param>
            /// <param name="instance">インスタンス名</param>
            public CounterKey(string target, string counterID, string instance)
            {
                // Unlike CounterData, this struct trims instance without a null check, so a null
                // instance throws.
                this.Target = target.TrimEnd();
                this.CounterId = ulong.Parse(counterID);
                this.Instance = instance.TrimEnd();
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="target">対象GUEST</param>
            /// <param name="counterID">カウンターID</param>
            /// <param name="instance">インスタンス名</param>
            public CounterKey(string target, ulong counterID, string instance)
            {
                // Target and instance must both be non-null. Since there is no Equals override,
                // dictionary lookups compare all three fields.
                this.Target = target.TrimEnd();
                this.CounterId = counterID;
                this.Instance = instance.TrimEnd();
            }

            public string Target;        //!< 対象GUEST
            public ulong CounterId;      //!< カウンターID
            public string Instance;      //!< インスタンス名
        }

        /// <summary>
        /// パフォーマンスカウンタの値情報 ※DB から取った情報を保存する構造体
        /// </summary>
        public struct CounterValue
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="time">取得時間</param>
            /// <param name="value">値</param>
            public CounterValue(string time, string value)
            {
                // The value is parsed with the current culture, so the decimal separator in the
                // text must match that culture.
                this.Time = Utils.ToDateTimeFromTime_t(ulong.Parse(time));
                this.Value = double.Parse(value);
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="time">取得時間</param>
            /// <param name="value">値</param>
            public CounterValue(long time, decimal value)
            {
                // The time counts seconds from 1970-01-01 and gets an unspecified DateTimeKind.
                // For example, 86400 gives 1970-01-02 00:00.
                this.Time = new DateTime(1970, 1, 1).AddSeconds(time);
                // Turning the decimal into a double can lose precision for values with many
                // significant digits.
                this.Value = Convert.ToDouble(value);
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="time">取得時間</param>
            /// <param name="value">値</param>
            public CounterValue(DateTime time, decimal value)
            {
                this.Time = time;
                this.Value = Convert.ToDouble(value);
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="time">取得時間</param>
            /// <param name="value">値</param>
            public CounterValue(DateTime time, double value)
            {
                this.Time = time;
                this.Value = value;
            }

            public DateTime Time; //!< 取得時間
            public double Value;  //!< 値
        }

        /// <summary>
        /// 発生したエラーメッセージを取得、設定する
        /// </summary>
        public string LastErrorMessage { get; protected set; }

        #endregion
    }
}
