/*
 * Collects date and time settings: it builds two AdditionalClocks from the arguments "1" and "2",
 * and reads the DstNotification value from RegDateAndTime.TimeDate as formatted text.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.DateAndTime
{
    public class TimeDate
    {
        private List<AdditionalClocks> _clocks;
        public List<AdditionalClocks> Clocks { get { return _clocks; } }

        private string _dstNotification;
        public string DstNotification { get { return _dstNotification; } }

        public TimeDate()
        {
            _clocks = new List<AdditionalClocks>();

            _clocks.Add(new AdditionalClocks("1"));
            _clocks.Add(new AdditionalClocks("2"));

            var timeDateCate = RegDateAndTime.TimeDate;

            // When RegDateAndTime.TimeDate is null, DstNotification stays null.
            if(timeDateCate != null)
            {
                _dstNotification = CollectCommon.FormatBoolString(timeDateCate.GetValueOrDefault("DstNotification"));
            }
        }


    }
}
