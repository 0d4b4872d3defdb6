using System;
using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.Configuration;

namespace TorvaTra.RALTALIX.DateAndTime
{
    /// <summary>
    /// Holds one extra clock read from a registry subkey; every property stays null when that
    /// subkey yields no values.
    /// </summary>
    public class AdditionalClocks
    {
        private string _displayName;
        /// <summary>表示名</summary>
        public string DisplayName
        {
            get { return _displayName; }
        }
        private string _enable;
        /// <summary>有効状態</summary>
        public string Enable
        {
            get { return _enable; }
        }
        private string _tzRegKeyName;
        /// <summary>TZRegistryName</summary>
        public string TzRegKeyName
        {
            get { return _tzRegKeyName; }
        }
        private string _tzRegDisplayName;
        /// <summary>TZ表示名</summary>
        public string TzRegDisplayName
        {
            get { return _tzRegDisplayName; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="subKey">レジストリサブキー</param>
        public AdditionalClocks(string subKey)
        {
            var dt = RegDateAndTime.GetTimeDateAdditionalClocks(subKey);
            // A missing or empty subkey leaves all fields null rather than throwing, so callers
            // must handle null properties.
            if (dt == null || dt.Count == 0)
            {
                return;
            }

            _displayName = dt.GetValueOrDefault("DisplayName");
            // Enable is stored as the formatted string from FormatBoolString, not the raw registry
            // value.
            _enable = CollectCommon.FormatBoolString(dt.GetValueOrDefault("Enable"));
            _tzRegKeyName = dt.GetValueOrDefault("TzRegKeyName");
            // FindSystemTimeZoneById throws for an id not found on the machine and for a null id,
            // so a missing or unknown TzRegKeyName value leaves the display name null.
            TimeZoneInfo info = null;
            if (!string.IsNullOrEmpty(_tzRegKeyName))
            {
                try { info = TimeZoneInfo.FindSystemTimeZoneById(_tzRegKeyName); }
                catch (TimeZoneNotFoundException) { }
                catch (InvalidTimeZoneException) { }
            }
            // info stays null when the id is missing or cannot be resolved on this machine.
            if (info != null)
            {
                _tzRegDisplayName = info.DisplayName;
            }
        }

    }
}
