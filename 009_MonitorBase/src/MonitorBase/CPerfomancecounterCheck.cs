/*
 * Holds the state for one counter path: a map from instance name to a three-way flag, plus a
 * template monitor. IsGetCheckObjectExist returns null for an unseen instance. It returns true
 * when an existing monitor covers the instance or the instance is ignored, and false when a
 * monitor should be created for it.
 */
using LibXml;
using System.Collections.Generic;
using System.Linq;

namespace MonitorBase
{
    class CPerfomancecounterCheck
    {
        //監視チェック中の監視のいずれか
        private CMonitorItem m_FirstMonitor;
        //チェック用にリストを持つ
        private Dictionary<string, bool> CheckObjects { get; set; } = new Dictionary<string, bool>();

        public CMonitorItem FirstMonitor
        {
            get
            {
                // Returns null until a monitor is assigned; the creator assigns it once, from the
                // first matching monitor.
                if (m_FirstMonitor == null)
                {
                    return null;
                }
                return m_FirstMonitor;
            }
            set
            {
                m_FirstMonitor = value;
            }
        }

        public bool? IsGetCheckObjectExist(string key)
        {
            bool? rtn;
            if (CheckObjects.ContainsKey(key))
            {
                rtn = CheckObjects[key];
            }
            else
            {
                rtn = null;
            }
            return rtn;
        }

        /// <summary>
        /// Adds the key or overwrites its flag, so the last call for a key wins.
        /// </summary>
        public void IsSetCheckObjectExist(string key, bool val)
        {
            if (CheckObjects.ContainsKey(key))
            {
                CheckObjects[key] = val;
            }
            else
            {
                CheckObjects.Add(key, val);
            }
        }
        public string[] Keys()
        {
            var keys = new List<string>(CheckObjects.Keys);
            return keys.ToArray();
        }
    }
}
