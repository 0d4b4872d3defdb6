/*
 * Reads the current time zone registry values once in the constructor. It then resolves
 * TimeZoneKeyName through TimeZoneInfo to fill the display name and daylight saving support.
 */
using System;
using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.Configuration;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// TimeZoneInformation レジストリ値格納クラス
    /// </summary>
    public class TimeZoneInformation
    {
        private string _dynamicDaylightTimeDisabled;
        /// <summary>動的なサマータイム自動切り替えが無効かどうか</summary>
        public string DynamicDaylightTimeDisabled
        {
            get { return _dynamicDaylightTimeDisabled; }
        }

        private string _timeZoneKeyName;
        /// <summary>タイムゾーン キー名</summary>
        public string TimeZoneKeyName
        {
            get { return _timeZoneKeyName; }
        }

        private string _timeZoneDisplayName;
        /// <summary>タイムゾーン 表示名</summary>
        public string TimeZoneDisplayName
        {
            get { return _timeZoneDisplayName; }
        }

        private string _supportsDaylightSavingTime;
        /// <summary>サマータイムの対応状況</summary>
        public string SupportsDaylightSavingTime
        {
            get { return _supportsDaylightSavingTime; }
        }
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeZoneInformation()
        {
            var dt = RegDateAndTime.TimeZoneInformation;

            // This flag goes through CollectCommon.FormatBoolString, as SupportsDaylightSavingTime
            // does below, so both hold that method's text form rather than the raw value.
            _dynamicDaylightTimeDisabled = CollectCommon.FormatBoolString(dt.GetValueOrDefault("DynamicDaylightTimeDisabled"));
            _timeZoneKeyName = dt.GetValueOrDefault("TimeZoneKeyName");
            // FindSystemTimeZoneById throws for a null id or one not found on this machine. A
            // missing or unknown key name therefore makes this constructor throw instead of
            // leaving the display fields null.
            var info = TimeZoneInfo.FindSystemTimeZoneById(_timeZoneKeyName);
            if (info != null)
            {
                _timeZoneDisplayName = info.DisplayName;
                _supportsDaylightSavingTime = CollectCommon.FormatBoolString(info.SupportsDaylightSavingTime);
            }
        }
    }
}
