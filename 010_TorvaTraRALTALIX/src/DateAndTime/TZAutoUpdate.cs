/*
 * Reads the Start value once, in the constructor, from the registry data that
 * RegDateAndTime.TZAutoUpdate returns. The getter only hands back that stored string.
 */
using System.Collections.Generic;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.Configuration;

namespace TorvaTra.RALTALIX.DateAndTime
{
    public class TZAutoUpdate
    {
        private string _start;
        /// <summary>サービスの開始状態 無効の場合 "4","N/A"</summary>
        public string Start
        {
            get { return _start; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TZAutoUpdate()
        {
            var dt = RegDateAndTime.TZAutoUpdate;

            _start = dt.GetValueOrDefault("Start");
        }
    }
}
