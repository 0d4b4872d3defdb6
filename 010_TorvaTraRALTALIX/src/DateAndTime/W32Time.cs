using System;
using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.Configuration;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// W32Time
    /// </summary>
    public class W32Time
    {
        #region -- Config --

        private string _frequencyCorrectRate;
        /// <summary>
        /// 1 世紀ごとのコンピューターのクロックのミリ秒数で、Windows Time サービスがクロックを正確に分類できます (既定値は 570 です)。
        /// </summary>
        public string FrequencyCorrectRate
        {
            get { return _frequencyCorrectRate; }
        }

        private string _holdPeriod;
        /// <summary>
        /// Windows が同期機能をオフにしてから、クロックの割り当てエラー情報の取得を再開するまでに待機する、90 秒を単位とする時間単位 (既定値は 5 です)。
        /// </summary>
        public string HoldPeriod
        {
            get { return _holdPeriod; }
        }

        private string _largePhaseOffset;
        /// <summary>
        /// w32time がクロックの調整を中止するミリ秒数 (既定値は 50 です)。
        /// </summary>
        public string LargePhaseOffset
        {
            get { return _largePhaseOffset; }
        }

        private string _maxAllowedPhaseOffset;
        /// <summary>
        /// Windows Time サービスを使用して同期できるクロックのオフセット。 このエントリは、クロック調整を制御します。 (Server エディションの既定値は 1 です)。
        /// </summary>
        public string MaxAllowedPhaseOffset
        {
            get { return _maxAllowedPhaseOffset; }
        }

        private string _maxNegPhaseCorrection;
        /// <summary>
        /// Windows の時刻を同期する間に Windows が許容する、コンピューター クロックに対する負の修正のエンタープライズ全体での最大値 (秒単位) (既定値は 172800 秒、または 48 時間です)。
        /// </summary>
        public string MaxNegPhaseCorrection
        {
            get { return _maxNegPhaseCorrection; }
        }

        private string _maxPosPhaseCorrection;
        /// <summary>
        /// Windows の時刻を同期する間に Windows が許容する、コンピューター クロックに対する正の修正のエンタープライズ全体での最大値 (秒単位) (既定値は 172800 秒、または 48 時間です)。
        /// </summary>
        public string MaxPosPhaseCorrection
        {
            get { return _maxPosPhaseCorrection; }
        }

        private string _phaseCorrectRate;
        /// <summary>
        /// 32 ビットのオペレーティング システムが稼働しているコンピューターのクロックと同期するときに適用される修正の量。このクロックの 1 秒のドリフトあたり、最大 1 秒単位 (2^23 の 1 秒単位) になります (既定値は 1 です)。
        /// </summary>
        public string PhaseCorrectRate
        {
            get { return _phaseCorrectRate; }
        }

        private string _pollAdjustFactor;
        /// <summary>
        /// アプリケーション同期への情報キャッシュへのポーリング間隔調整機能 (既定値は 5 です)。
        /// </summary>
        public string PollAdjustFactor
        {
            get { return _pollAdjustFactor; }
        }

        private string _spikeWatchPeriod;
        /// <summary>
        /// Windows が応答不良の時刻同期を検出してそれを無視できる日単位の時間の長さ (既定値は 900 秒です)。
        /// </summary>
        public string SpikeWatchPeriod
        {
            get { return _spikeWatchPeriod; }
        }

        private string _updateInterval;
        /// <summary>
        /// Windows の最小クロック調整用に許容するコンピューター クロックのオフセットをミリ秒単位で定義します。 メンバーシップ サーバー上で 1、（必要に応じて）ローカル コンピューター上で 0 に設定することを強くお勧めします（既定値は 100 ミリ秒です）。
        /// </summary>
        public string UpdateInterval
        {
            get { return _updateInterval; }
        }

        private string _announceFlags;
        /// <summary>
        /// 信頼性の低い NTP 参照に対しては 5、セキュリティで保護された NTP 参照に対しては 10 に設定します。 関連するグループ ポリシー設定: シェルをシャットダウンし、終了する前にページ ファイルをクリアします (既定値は 10 です)。
        /// </summary>
        public string AnnounceFlags
        {
            get { return _announceFlags; }
        }

        private string _eventLogFlags;
        /// <summary>
        ///値を 0 に設定すると、Windows Time サービスからのイベント ログ メッセージはすべて抑制されます。 値を 1 に設定すると、単一のエラーが生成されます。 値を 2 に設定すると、時刻同期に影響する間隔が追加されます (既定値は 2 です)。
        /// </summary>
        public string EventLogFlags
        {
            get { return _eventLogFlags; }
        }

        private string _localClockDispersion;
        /// <summary>
        /// 外部時間ソースの参照時に使用される、秒単位で表す追加の時間の不確かさ (既定値は 10 秒です)。
        /// </summary>
        public string LocalClockDispersion
        {
            get { return _localClockDispersion; }
        }

        private string _maxPollInterval;
        /// <summary>
        /// Windows の時刻同期間に最大に許容する、最大作用クロックで同期をポーリングする最大ポーリング間隔 (秒単位の 2 のべき乗) (既定値は 15 です)。
        /// </summary>
        public string MaxPollInterval
        {
            get { return _maxPollInterval; }
        }

        private string _minPollInterval;
        /// <summary>
        /// Windows 時刻同期間の最小作用クロック間の同期を制御する、最小ポーリング間隔 (秒単位の 2 のべき乗) (既定値は 6 です)。
        /// </summary>
        public string MinPollInterval
        {
            get { return _minPollInterval; }
        }

        private string _requireSecureTimeSyncRequests;
        /// <summary>
        /// 値 1 は、セキュリティで保護された時刻同期要求以外は、すべて時刻同期サービスによって無視される必要があることを示します (Server エディションの既定値は 0 です)。
        /// </summary>
        public string RequireSecureTimeSyncRequests
        {
            get { return _requireSecureTimeSyncRequests; }
        }

        private string _utilizeSslTimeData;
        /// <summary>
        /// Windows のセキュリティ レベルの時刻同期を構成します (サーバーの既定値は 1 です)。
        /// </summary>
        public string UtilizeSslTimeData
        {
            get { return _utilizeSslTimeData; }
        }

        private string _chainEntryTimeout;
        /// <summary>
        /// 接続試行が失敗したことを Windows タイム ツールが認識した後にタイムアウトが発生するまでに、新しい接続試行の発生前に待機する時間 (つまり、ITEM_CHAIN_IN_PROGRESS テーブルエントリの有効期間)。 このアイテム テーブルエントリは、指定された一連の新しいピアを構成します (既定値は 16 秒です)。
        /// </summary>
        public string ChainEntryTimeout
        {
            get { return _chainEntryTimeout; }
        }

        private string _chainMaxEntries;
        /// <summary>
        /// アカウント テーブルに追加する新しいピアを、所定のホストが同期チェーンに許可できる、新しい、または無限数を定義します (既定値は 128 です)。
        /// </summary>
        public string ChainMaxEntries
        {
            get { return _chainMaxEntries; }
        }

        private string _chainMaxHostEntries;
        /// <summary>
        /// Windows Time ツールが新しいピアを自動検出できるホストの新しいまたは無限の数を定義します。つまり、ネットワーク上の他のホストが同期に使用するタイム ソースを自動的に検出します (既定値は 8 です)。
        /// </summary>
        public string ChainMaxHostEntries
        {
            get { return _chainMaxHostEntries; }
        }

        private string _chainDisable;
        /// <summary>
        /// Windows の同期が無効かどうかを完全に決定します (既定値は 0 です)。
        /// </summary>
        public string ChainDisable
        {
            get { return _chainDisable; }
        }

        private string _chainLoggingRate;
        /// <summary>
        /// 同期 (WTM_CHAIN_Sample) のステータスをイベント ログにログ記録する頻度を指定します (既定値は 30 秒)。
        /// </summary>
        public string ChainLoggingRate
        {
            get { return _chainLoggingRate; }
        }

        #endregion

        #region -- Parameters --

        private string _type;
        /// <summary>同期元リモート デバイスを特定できる値</summary>
        public string SyncType
        {
            get { return _type; }
        }

        private string _ntpServer;
        /// <summary>NTP 同期元サーバー アドレス</summary>
        public string NtpServer
        {
            get { return _ntpServer; }
        }

        #endregion

        #region -- NtpClient --

        private string _crossSiteSyncFlags;
        /// <summary>
        /// クロスサイトの同期を制御してクロスサイト同期の下方修正を実行し、ドメイン周期的な同期の上方修正を制御するときに、内部同期分類器によってどのソースを使用できるかが記述されます。
        /// </summary>
        public string CrossSiteSyncFlags
        {
            get { return _crossSiteSyncFlags; }
        }

        private string _resolvePeerBackoffMinutes;
        /// <summary>PeerBackoffmInutes リモート NTP サーバー ホスト名を解決できない場合（つまり、ホスト名が使用できない場合）、Windows タイム サービスは、次に詳細な再試行を行うまで待機する時間（分単位）を決定するアルゴリズムを適用します（既定値は⑮です）。</summary>
        public string ResolvePeerBackoffMinutes
        {
            get { return _resolvePeerBackoffMinutes; }
        }

        private string _resolvePeerBackoffMaxTimes;
        /// <summary>MaxTimes 時刻サービスがリモート ピア ホストを解決しようとした回数 (つまり、他の時刻サーバーの DNS 名を IP アドレスに解決しようとしています)。 この回数の解決が使えなくなると、時刻サービスは、ResolvePeerBackox 分相当の時間待機してから、リモート ピアの解決を再度試行します。既定値は 7 です)。</summary>
        public string ResolvePeerBackoffMaxTimes
        {
            get { return _resolvePeerBackoffMaxTimes; }
        }

        private string _specialPollInterval;
        /// <summary>SpecialPollInterval 他のコンピューターと SNTP/NTP 間のピア間の状況間隔 (既定値は 604800 秒、つまり 1 週間)。</summary>
        public string SpecialPollInterval
        {
            get { return _specialPollInterval; }
        }

        private string _eventLogFlagsNtpClient;
        /// <summary>イベント ログのエントリのレベルを制御するフラグです。３に設定することをお勧めします（既定値は０です）</summary>
        public string EventLogFlagsNtpClient
        {
            get { return _eventLogFlagsNtpClient; }
        }

        private string _ntpClientEnabled;
        /// <summary>NTP クライアント機能の状況</summary>
        public string NtpClientEnabled
        {
            get { return _ntpClientEnabled; }
        }

        #endregion

        #region -- NtpServer --

        private string _ntpServerEnabled;
        /// <summary>NTP サーバー機能の状況</summary>
        public string NtpServerEnabled
        {
            get { return _ntpServerEnabled; }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public W32Time()
        {
            // 情報収集
            SetConfig();
            // The four readers are independent, and each one that finds no data leaves its own
            // group of properties null.
            SetParameters();
            SetNtpClient();
            SetNtpServer();
        }

        private void SetConfig()
        {
            // A null table means the Config key could not be read, and every Config property stays
            // null; a value missing from a table that was read comes from GetValueOrDefault.
            var dt = RegDateAndTime.GetW32TimeConfigData();
            if (dt == null)
            {
                return;
            }
            // All Config values are copied as strings without parsing, so units and defaults in
            // the summaries apply only to how the values are read, not to any check here.
            _frequencyCorrectRate = dt.GetValueOrDefault("FrequencyCorrectRate");
            _holdPeriod = dt.GetValueOrDefault("HoldPeriod");
            _largePhaseOffset = dt.GetValueOrDefault("LargePhaseOffset");
            _maxAllowedPhaseOffset = dt.GetValueOrDefault("MaxAllowedPhaseOffset");
            // 172800 seconds divided by 3600 is 48 hours, the default stated in the summary.
            _maxNegPhaseCorrection = dt.GetValueOrDefault("MaxNegPhaseCorrection");
            _maxPosPhaseCorrection = dt.GetValueOrDefault("MaxPosPhaseCorrection");
            _phaseCorrectRate = dt.GetValueOrDefault("PhaseCorrectRate");
            _pollAdjustFactor = dt.GetValueOrDefault("PollAdjustFactor");
            _spikeWatchPeriod = dt.GetValueOrDefault("SpikeWatchPeriod");
            _updateInterval = dt.GetValueOrDefault("UpdateInterval");
            _announceFlags = dt.GetValueOrDefault("AnnounceFlags");
            _eventLogFlags = dt.GetValueOrDefault("EventLogFlags");
            _localClockDispersion = dt.GetValueOrDefault("LocalClockDispersion");
            // Max and min poll intervals are powers of two in seconds, so a value of 6 means 2^6 =
            // 64 seconds and 15 means 2^15 = 32768 seconds.
            _maxPollInterval = dt.GetValueOrDefault("MaxPollInterval");
            _minPollInterval = dt.GetValueOrDefault("MinPollInterval");
            _requireSecureTimeSyncRequests = dt.GetValueOrDefault("RequireSecureTimeSyncRequests");
            _utilizeSslTimeData = dt.GetValueOrDefault("UtilizeSslTimeData");
            _chainEntryTimeout = dt.GetValueOrDefault("ChainEntryTimeout");
            _chainMaxEntries = dt.GetValueOrDefault("ChainMaxEntries");
            _chainMaxHostEntries = dt.GetValueOrDefault("ChainMaxHostEntries");
            _chainDisable = dt.GetValueOrDefault("ChainDisable");
            _chainLoggingRate = dt.GetValueOrDefault("ChainLoggingRate");
        }
        private void SetParameters()
        {
            // Parameters supplies the sync source type and the NTP server list; a null table
            // leaves both null.
            var dt = RegDateAndTime.GetW32TimeParametersData();
            if (dt == null)
            {
                return;
            }
            _type = dt.GetValueOrDefault("Type");
            // NtpServer is kept as one string, and any list of servers inside it is not split
            // here.
            _ntpServer = dt.GetValueOrDefault("NtpServer");
        }
        private void SetNtpClient()
        {
            var dt = RegDateAndTime.GetW32TimeNtpClient();
            if (dt == null)
            {
                return;
            }
            // Same null rule as the other readers; no value in the NtpClient table is parsed.
            _crossSiteSyncFlags = dt.GetValueOrDefault("CrossSiteSyncFlags");
            _resolvePeerBackoffMinutes = dt.GetValueOrDefault("ResolvePeerBackoffMinutes");
            _resolvePeerBackoffMaxTimes = dt.GetValueOrDefault("ResolvePeerBackoffMaxTimes");
            // 604800 seconds is 7 × 86400, one week.
            _specialPollInterval = dt.GetValueOrDefault("SpecialPollInterval");
            // The NtpClient key has its own EventLogFlags value, kept in a separate field so it
            // does not overwrite the Config value read earlier.
            _eventLogFlagsNtpClient = dt.GetValueOrDefault("EventLogFlags");

            // Enabled values from both the client and server keys are formatted the same way, so
            // the two report in matching form.
            _ntpClientEnabled = CollectCommon.FormatBoolString(dt.GetValueOrDefault("Enabled"));
        }
        private void SetNtpServer()
        {
            var dt = RegDateAndTime.GetW32TimeNtpServer();
            if (dt == null)
            {
                return;
            }
            // Only the Enabled flag is read from the NtpServer key.
            _ntpServerEnabled = CollectCommon.FormatBoolString(dt.GetValueOrDefault("Enabled"));
        }
    }
}
