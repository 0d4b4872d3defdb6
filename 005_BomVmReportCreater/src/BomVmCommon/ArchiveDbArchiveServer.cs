/*
 * Reads inventory, storage and performance data from a PostgreSQL archive database through Npgsql,
 * for one instance ID and one source computer, or for every computer when that is null. Each
 * public method builds its SQL from the shared WHERE fragments and passes it to Query. Query puts
 * the optional filters into named parameters, runs one query at a time under a lock, and turns any
 * exception into a null result with LastErrorMessage set. Query calls the virtual Execute, which
 * opens a new connection per call and returns every column as an invariant-culture string. The
 * callers turn those rows into Target, Inventory, Storage, CounterData and CounterValue objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Npgsql;

namespace BomVmCommon
{
    /// <summary>
    /// アーカイブサーバー (bom6_archive) に直接接続する Archive DB
    /// テーブル定義：bom6_archive.sql
    /// 時刻は Unix time_t 秒で受け渡しする。
    /// </summary>
    public class ArchiveDbArchiveServer : ArchiveDb
    {
        /// <summary>
        /// 全クエリ共通の取り出し条件（ソースコンピューター、インスタンス）
        /// </summary>
        private const string WHERE_SOURCE = "SourceComputer = coalesce(@src, SourceComputer) AND InstanceId = @inst";
        private const string WHERE_TARGET = " AND (@targets::text[] IS NULL OR TargetName = ANY(@targets::text[]))";
        private const string WHERE_COUNTER = " AND (@counters::bigint[] IS NULL OR CounterId = ANY(@counters::bigint[]))"
                                             + " AND (@instances::text[] IS NULL OR Instance = ANY(@instances::text[]))";
        /// <summary>
        /// Both time bounds are inclusive. They arrive as time_t seconds and are turned back into
        /// timestamps by to_timestamp.
        /// </summary>
        private const string WHERE_BEGIN = " AND (@begin::bigint IS NULL OR CollectTime >= to_timestamp(@begin::bigint))";
        private const string WHERE_END = " AND (@end::bigint IS NULL OR CollectTime <= to_timestamp(@end::bigint))";
        /// <summary>
        /// Collect time as whole seconds since the Unix epoch; every query returns time in this
        /// form.
        /// </summary>
        private const string TIME_T = "extract(epoch from CollectTime)::bigint";

        /// <summary>
        /// Null means data from any source computer.
        /// </summary>
        private string _SourceComputer;
        private string _ConnectionString;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceComputer">データを収集したコンピューター名</param>
        /// <param name="instanceId">インスタンスID</param>
        /// <param name="server">アーカイブサーバー</param>
        /// <param name="database">データベース名</param>
        /// <param name="user">ユーザー</param>
        /// <param name="password">パスワード（平文）</param>
        /// <param name="connectTimeout">接続タイムアウト[sec]</param>
        /// <param name="sqlCommandTimeout">SQLコマンドタイムアウト[sec]</param>
        public ArchiveDbArchiveServer(string sourceComputer, string instanceId, string server, string database, string user, string password, int connectTimeout, int sqlCommandTimeout)
            : this(sourceComputer, instanceId)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            builder.Host = server;
            builder.Database = database;
            builder.Username = user;
            builder.Password = password;
            builder.Timeout = connectTimeout;
            builder.CommandTimeout = sqlCommandTimeout;
            // Timeout and CommandTimeout are in seconds. The password is kept inside the
            // connection string that Execute uses for every connection it opens.
            _ConnectionString = builder.ConnectionString;
        }

        /// <summary>
        /// コンストラクタ 接続先を持たない派生クラス用
        /// </summary>
        /// <param name="sourceComputer">データを収集したコンピューター名 ※nullの場合は、すべて</param>
        /// <param name="instanceId">インスタンスID</param>
        protected ArchiveDbArchiveServer(string sourceComputer, string instanceId)
        {
            // Leaves _ConnectionString null; only Execute reads it.
            _SourceComputer = sourceComputer;
            _InstanceId = instanceId;
        }

        public override List<Target> GetTargets()
        {
            List<string[]> rows = Query("SELECT TargetName, DisplayName FROM T_AM_Target WHERE " + WHERE_SOURCE + " ORDER BY TargetName");
            // Targets are sorted by name; the result is null when the query failed.
            return (rows == null) ? null : rows.ConvertAll(row => new Target(row[0], row[1]));
        }

        /// <summary>
        /// The window function finds each target's latest CollectTime at or before endDateTime, and
        /// only rows from that collection are kept. A property missing from the latest collection
        /// is therefore not filled in from an older one. No begin bound is applied.
        /// </summary>
        public override Dictionary<string, Dictionary<string, Inventory>> GetInventoryLastTime(List<string> targetNameList = null, DateTime? endDateTime = null)
        {
            // 対象毎に最新の取得時刻のインベントリ
            List<string[]> rows = Query("SELECT TargetName, " + TIME_T + ", PropertyName, Value FROM"
                                      + " (SELECT *, max(CollectTime) OVER (PARTITION BY TargetName) AS LastTime FROM T_AM_InventoryJournal"
                                      + "  WHERE " + WHERE_SOURCE + WHERE_TARGET + WHERE_END + ") j"
                                      + " WHERE CollectTime = LastTime ORDER BY TargetName, PropertyName",
                                        targetNameList, null, null, null, endDateTime);
            if (rows == null)
            {
                return null;
            }

            // The result maps target name to property name to its Inventory; a property repeated
            // within one target keeps the last row read.
            Dictionary<string, Dictionary<string, Inventory>> result = new Dictionary<string, Dictionary<string, Inventory>>();
            foreach (string[] row in rows)
            {
                Inventory inventory = new Inventory(row[0], row[1], row[2], row[3]);
                if (!result.ContainsKey(inventory.Target))
                {
                    result.Add(inventory.Target, new Dictionary<string, Inventory>());
                }
                result[inventory.Target][inventory.PropertyName] = inventory;
            }
            return result;
        }

        public override DateTime? GetInventoryUpdatedDateTime()
        {
            // Latest collect time over all targets, as time_t.
            List<string[]> rows = Query("SELECT extract(epoch from max(CollectTime))::bigint FROM T_AM_InventoryJournal WHERE " + WHERE_SOURCE);
            // With no journal rows, max returns NULL, which Execute turns into an empty string, so
            // the method returns null instead of parsing it.
            if ((rows == null) || (rows.Count == 0) || (rows[0][0].Length == 0))
            {
                return null;
            }
            return Utils.ToDateTimeFromTime_t(ulong.Parse(rows[0][0]));
        }

        public override Dictionary<DateTime, Dictionary<string, Dictionary<string, Inventory>>> GetInventoryTimelines(List<string> targetNameList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null)
        {
            // Returns every journal row in the range, ordered by time so the entries of each
            // collection come together.
            List<string[]> rows = Query("SELECT TargetName, " + TIME_T + ", PropertyName, Value FROM T_AM_InventoryJournal"
                                      + " WHERE " + WHERE_SOURCE + WHERE_TARGET + WHERE_BEGIN + WHERE_END
                                      + " ORDER BY CollectTime, TargetName, PropertyName",
                                        targetNameList, null, null, beginDateTime, endDateTime);
            if (rows == null)
            {
                return null;
            }

            // Grouped by collect time, then target, then property. For example, two collections of
            // one target give two time keys, each holding that target's properties from that
            // collection.
            Dictionary<DateTime, Dictionary<string, Dictionary<string, Inventory>>> result = new Dictionary<DateTime, Dictionary<string, Dictionary<string, Inventory>>>();
            foreach (string[] row in rows)
            {
                Inventory inventory = new Inventory(row[0], row[1], row[2], row[3]);
                if (!result.ContainsKey(inventory.Time))
                {
                    result.Add(inventory.Time, new Dictionary<string, Dictionary<string, Inventory>>());
                }
                if (!result[inventory.Time].ContainsKey(inventory.Target))
                {
                    result[inventory.Time].Add(inventory.Target, new Dictionary<string, Inventory>());
                }
                result[inventory.Time][inventory.Target][inventory.PropertyName] = inventory;
            }
            return result;
        }

        public override List<Storage> GetHostStorageLastTime(DateTime? endDateTime = null)
        {
            // Host storage rows carry an empty TargetName, so the target filter is the single name
            // "".
            return GetStorage(new List<string> { "" }, true, null, endDateTime);
        }

        public override List<Storage> GetHostStorageTimelines(DateTime? beginDateTime = null, DateTime? endDateTime = null)
        {
            return GetStorage(new List<string> { "" }, false, beginDateTime, endDateTime);
        }

        public override List<Storage> GetGuestStorageLastTime(List<string> targetNameList = null, DateTime? endDateTime = null)
        {
            // Guest rows are those with a non-empty TargetName. A null list returns every guest; a
            // list narrows the result to those guests.
            return GetStorage(targetNameList, true, null, endDateTime, " AND TargetName <> ''");
        }

        public override List<Storage> GetGuestStorageTimelines(List<string> targetNameList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null)
        {
            return GetStorage(targetNameList, false, beginDateTime, endDateTime, " AND TargetName <> ''");
        }

        /// <summary>
        /// ストレージ情報を取得する（ホストは対象名 ""、ゲストはゲスト名）
        /// </summary>
        /// <param name="lastTime">true:デバイス毎に最新時刻のデータ（時刻の降順） false:期間内のデータ（時刻順）</param>
        private List<Storage> GetStorage(List<string> targetNameList, bool lastTime, DateTime? beginDateTime, DateTime? endDateTime, string where = "")
        {
            // The extra where fragment goes after the target filter and before the time filters.
            string columns = "SELECT TargetName, " + TIME_T + ", Name, FreeSpace, Capacity, Type FROM";
            string journal = " T_AM_HostStorageJournal WHERE " + WHERE_SOURCE + WHERE_TARGET + where + WHERE_BEGIN + WHERE_END;
            // With lastTime, the window is per target and device name, so each device yields its
            // own latest rows, newest first. Otherwise every row in the time range comes back in
            // time order.
            string sql = lastTime ? columns + " (SELECT *, max(CollectTime) OVER (PARTITION BY TargetName, Name) AS LastTime FROM" + journal
                                  + ") s WHERE CollectTime = LastTime ORDER BY CollectTime DESC, TargetName, Name"
                                  : columns + journal + " ORDER BY CollectTime, TargetName, Name";
            List<string[]> rows = Query(sql, targetNameList, null, null, beginDateTime, endDateTime);
            return (rows == null) ? null : rows.ConvertAll(row => new Storage(row[0], row[1], row[2], row[3], row[4], row[5]));
        }

        public override List<CounterData> GetPerformanceCounterInfo()
        {
            // Counter definitions for all targets of this source and instance, with no time
            // filter.
            List<string[]> rows = Query("SELECT TargetName, CounterId, CounterName, GroupName, UnitsString, Summary, Instance FROM T_PF_PerformanceCounter"
                                      + " WHERE " + WHERE_SOURCE + " ORDER BY TargetName, CounterId, Instance");
            return (rows == null) ? null : rows.ConvertAll(row => new CounterData(row[0], row[1], row[2], row[3], row[4], row[5], row[6]));
        }

        public override Dictionary<CounterData, CounterValue> GetPerformanceLastTime(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? endDateTime = null)
        {
            // An empty where fragment keeps host and guest counters alike.
            return GetPerformanceLastTime(targetNameList, counterIdList, instanceIdList, endDateTime, "");
        }

        public override Dictionary<CounterData, CounterValue> GetPerformanceLastTimeEachVm(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? endDateTime = null)
        {
            // 仮想マシン（対象名が "" 以外）のみ
            return GetPerformanceLastTime(targetNameList, counterIdList, instanceIdList, endDateTime, " AND TargetName <> ''");
        }

        private Dictionary<CounterData, CounterValue> GetPerformanceLastTime(List<string> targetNameList, List<ulong> counterIdList, List<string> instanceIdList, DateTime? endDateTime, string where)
        {
            // Counter definitions are joined with their samples on the full key, and the window
            // picks the latest sample at or before endDateTime for each target, counter and
            // instance.
            List<string[]> rows = Query("SELECT TargetName, CounterId, CounterName, GroupName, UnitsString, Summary, Instance, " + TIME_T + ", Value FROM"
                                      + " (SELECT *, max(CollectTime) OVER (PARTITION BY TargetName, CounterId, Instance) AS LastTime"
                                      + "  FROM T_PF_PerformanceCounter JOIN T_PF_CounterDetailedData USING (SourceComputer, InstanceId, TargetName, CounterId, Instance)"
                                      + "  WHERE " + WHERE_SOURCE + WHERE_TARGET + WHERE_COUNTER + where + WHERE_END + ") d"
                                      + " WHERE CollectTime = LastTime ORDER BY TargetName, CounterId, Instance",
                                        targetNameList, counterIdList, instanceIdList, null, endDateTime);
            if (rows == null)
            {
                return null;
            }

            Dictionary<CounterData, CounterValue> result = new Dictionary<CounterData, CounterValue>();
            foreach (string[] row in rows)
            {
                // Each row pairs a definition with its latest time and value; a key equal to an
                // earlier one overwrites it.
                result[new CounterData(row[0], row[1], row[2], row[3], row[4], row[5], row[6])] = new CounterValue(row[7], row[8]);
            }
            return result;
        }

        public override Dictionary<CounterData, List<CounterValue>> GetPerformanceDetailsTimelines(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null)
        {
            // Ordering by the key columns and then CollectTime puts each counter's values in
            // chronological order.
            List<string[]> rows = Query("SELECT TargetName, CounterId, CounterName, GroupName, UnitsString, Summary, Instance, " + TIME_T + ", Value"
                                      + " FROM T_PF_PerformanceCounter JOIN T_PF_CounterDetailedData USING (SourceComputer, InstanceId, TargetName, CounterId, Instance)"
                                      + " WHERE " + WHERE_SOURCE + WHERE_TARGET + WHERE_COUNTER + WHERE_BEGIN + WHERE_END
                                      + " ORDER BY TargetName, CounterId, Instance, CollectTime",
                                        targetNameList, counterIdList, instanceIdList, beginDateTime, endDateTime);
            if (rows == null)
            {
                return null;
            }

            Dictionary<CounterData, List<CounterValue>> result = new Dictionary<CounterData, List<CounterValue>>();
            foreach (string[] row in rows)
            {
                CounterData counter = new CounterData(row[0], row[1], row[2], row[3], row[4], row[5], row[6]);
                if (!result.ContainsKey(counter))
                {
                    result.Add(counter, new List<CounterValue>());
                }
                result[counter].Add(new CounterValue(row[7], row[8]));
            }
            return result;
        }

        public override Dictionary<CounterKey, List<CounterValue>> GetPerformanceTimelines(List<string> targetNames = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null, int samplingInterval = -1)
        {
            // -1:1分単位、0:無制限（1秒単位）、それ以外はその秒数単位の平均値
            // 時間単位の抜き取りは時刻単位データ (T_PF_HourlyPerformanceValueData) から取得する
            int interval = (samplingInterval < 0) ? 60 : (samplingInterval == 0) ? 1 : samplingInterval;
            string table = (interval % 3600 == 0) ? "T_PF_HourlyPerformanceValueData" : "T_PF_CounterDetailedData";
            // Integer division floors each time to the start of its interval, and avg(Value) is
            // taken per bucket. For example, time 1000 with interval 60 falls in bucket 960.
            List<string[]> rows = Query("SELECT TargetName, CounterId, Instance, " + TIME_T + " / @interval * @interval AS SampleTime, avg(Value) FROM " + table
                                      + " WHERE " + WHERE_SOURCE + WHERE_TARGET + WHERE_COUNTER + WHERE_BEGIN + WHERE_END
                                      + " GROUP BY TargetName, CounterId, Instance, SampleTime ORDER BY TargetName, CounterId, Instance, SampleTime",
                                        targetNames, counterIdList, instanceIdList, beginDateTime, endDateTime, interval);
            if (rows == null)
            {
                return null;
            }

            Dictionary<CounterKey, List<CounterValue>> result = new Dictionary<CounterKey, List<CounterValue>>();
            foreach (string[] row in rows)
            {
                // Keys hold only the target, counter ID and instance; rows arrive in time order,
                // so each list is chronological.
                CounterKey key = new CounterKey(row[0], row[1], row[2]);
                if (!result.ContainsKey(key))
                {
                    result.Add(key, new List<CounterValue>());
                }
                result[key].Add(new CounterValue(row[3], row[4]));
            }
            return result;
        }

        /// <summary>
        /// SQL を実行し、結果を文字列の行で返す
        /// </summary>
        /// <returns>結果の行。失敗した場合は null（LastErrorMessage にエラー内容）</returns>
        private List<string[]> Query(string sql, List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null, int interval = 1)
        {
            // The same eight parameters are added for every query; a null list or time goes in as
            // NULL and turns its filter off.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("src", _SourceComputer);
            parameters.Add("inst", _InstanceId);
            parameters.Add("targets", targetNameList);
            parameters.Add("counters", counterIdList);
            parameters.Add("instances", instanceIdList);
            parameters.Add("begin", beginDateTime.HasValue ? (long?)Utils.ToTime_t(beginDateTime.Value) : null);
            parameters.Add("end", endDateTime.HasValue ? (long?)Utils.ToTime_t(endDateTime.Value) : null);
            parameters.Add("interval", interval);

            // The lock runs queries on this instance one at a time, so two calls never interleave
            // their LastErrorMessage updates.
            lock (_lock)
            {
                try
                {
                    // Cleared first, so a successful call leaves no error from an earlier one.
                    LastErrorMessage = null;
                    return Execute(sql, parameters);
                }
                catch (Exception e)
                {
                    // Any failure, whether connecting, running the SQL or reading, becomes null,
                    // and the message is kept for callers.
                    LastErrorMessage = e.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// パラメータ付きの SQL を実行する
        /// </summary>
        protected virtual List<string[]> Execute(string sql, Dictionary<string, object> parameters)
        {
            // A new connection is opened per call and disposed by the using blocks, even when
            // reading throws.
            List<string[]> rows = new List<string[]>();
            using (NpgsqlConnection connection = new NpgsqlConnection(_ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    object value = parameter.Value;
                    // bigint is signed, so counter IDs are sent as long[]; in the default
                    // unchecked context, a value above long.MaxValue becomes negative.
                    if (value is List<ulong>)
                    {
                        value = ((List<ulong>)value).ConvertAll(id => (long)id).ToArray();
                    }
                    else if (value is List<string>)
                    {
                        // Lists are sent as arrays to match the text[] casts in the SQL.
                        value = ((List<string>)value).ToArray();
                    }
                    // A null value has to be sent as DBNull.Value to become SQL NULL.
                    command.Parameters.AddWithValue(parameter.Key, value ?? DBNull.Value);
                }

                connection.Open();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string[] row = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // SQL NULL reads back as DBNull and converts to "". The invariant
                            // culture keeps numbers and times parseable whatever the machine's
                            // locale.
                            row[i] = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }
    }
}
