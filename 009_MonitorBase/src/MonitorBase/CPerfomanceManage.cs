/*
 * Groups the performance-counter check state by counter key, with one CPerfomancecounterCheck per
 * key, for the automatic creation pass.
 */
using LibXml;
using System.Collections.Generic;
using System.Linq;

namespace MonitorBase
{
    class CPerfomanceManage
    {
        /// <summary>
        /// "Key"の確認
        /// </summary>
        /// <returns></returns>
        public CPerfomancecounterCheck FnGetPerfomancecounterCheck(string key)
        {
            // For a missing key, a new empty container is returned but not stored. The caller must
            // pass it to FnSetPerfomancecounterCheck to keep it.
            CPerfomancecounterCheck container;
            if (m_counterMap.ContainsKey(key))
            {
                container = m_counterMap[key];
            }
            else
            {
                container = new CPerfomancecounterCheck();
            }
            return container;
        }

        public void FnSetPerfomancecounterCheck(string key,CPerfomancecounterCheck val)
        {
            if (m_counterMap.ContainsKey(key))
            {
                m_counterMap[key] = val;
            }
            else
            {
                m_counterMap.Add(key, val);
            }
        }

        public string[] FnGetkeys()
        {
            // Copies the keys into an array that stays fixed while the caller works with the
            // containers; the order follows the Dictionary's enumeration.
            var  keys = new List<string>(this.m_counterMap.Keys);
            return keys.ToArray();
        }

        private readonly Dictionary<string, CPerfomancecounterCheck> m_counterMap = new Dictionary<string, CPerfomancecounterCheck>();
    }
}
